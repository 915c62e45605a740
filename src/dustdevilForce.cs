/*
 * While something stays in this trigger, twists the player's rigidbody with a steady spin about
 * its own up axis plus random wobble on the other two. The attached audio plays from entry until
 * exit.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class dustdevilForce : MonoBehaviour
{
    public GameObject playerObject;

    // Use this for initialization
    public virtual void Start()
    {
    }


    public virtual void OnTriggerEnter()
    {
        audio.Play();
    }

    public virtual void OnTriggerStay(Collider other)
    {
        playerObject.rigidbody.AddRelativeTorque(Random.Range(-5f, 5f), 110 * Time.deltaTime, Random.Range(-5f, 5f));
    }

    public virtual void OnTriggerExit()
    {
        audio.Stop();
    }
}
