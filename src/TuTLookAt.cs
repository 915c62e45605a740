using UnityEngine;

/// <summary>
/// Turns this object every frame so it faces target, which must be assigned.
/// </summary>
[System.Serializable]
public class TuTLookAt : MonoBehaviour
{
    public Transform target;

    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.LookAt(target);
    }
}
