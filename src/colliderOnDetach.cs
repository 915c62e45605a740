using System;
using UnityEngine;

[Serializable]
public class colliderOnDetach : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    /// <summary>
    /// Unity calls this when a joint on this object breaks. The part then collides and moves free
    /// of its former parent.
    /// </summary>
    public virtual void OnJointBreak(float breakForce)
    {
        collider.enabled = true;
        transform.parent = null;
    }
}
