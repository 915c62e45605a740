using UnityEngine;

/// <summary>
/// Has no behaviour of its own; every method is empty.
/// </summary>
[System.Serializable]
public class IdleBehaviour : MonoBehaviour
{

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}
