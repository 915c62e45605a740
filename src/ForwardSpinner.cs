using System;
using UnityEngine;

[Serializable]
public class ForwardSpinner : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {
        // Needs a ConstantForce component. The torque is applied about the local Z axis on every
        // physics step.
        constantForce.relativeTorque = Vector3.forward * 7000;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        
    }
}
