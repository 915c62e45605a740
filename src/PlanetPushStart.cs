using UnityEngine;

/// <summary>
/// Gives the rigidbody a single push along its forward axis when the scene starts.
/// </summary>
[System.Serializable]
public class PlanetPushStart : MonoBehaviour
{
    public float force;

    // Use this for initialization
    public virtual void Start()
    {
        rigidbody.AddForce(transform.forward * force);
        // Removes only this component, not the object, so the push is never repeated.
        Destroy(this);
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}
