/*
 * While any collider stays inside this object's trigger, pushes the assigned player's rigidbody
 * along this object's up axis, scaled by frame time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HollowWind : MonoBehaviour
{
    public GameObject playerObject;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
        playerObject.rigidbody.AddForce(transform.up * 60 * Time.deltaTime);
    }
}
