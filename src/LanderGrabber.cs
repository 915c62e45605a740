/*
 * Lunges at the player when close and latches on by joint on contact. A 1-second timer caches the
 * squared distance. A 3-second timer sets grabNow when within 40 units and not yet grabbed. The
 * next FixedUpdate then applies a single push and clears the flag, so the force goes through the
 * physics step.
 */
using UnityEngine;

[System.Serializable]
public class LanderGrabber : MonoBehaviour
{
    private GameObject playerObject;
    private bool closeEnough;
    private Vector3 offset;
    // Out of range until UpdateDistance first measures it.
    private float distance = Mathf.Infinity;
    private bool grabbed;
    private bool grabNow;

    // Use this for initialization
    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander v3");
        InvokeRepeating("UpdateDistance", Random.Range(.1f, .9f), 1);
        InvokeRepeating("MoveTowardPlayer", Random.Range(.1f, .9f), 3);
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
        if (!grabNow) return;
        Vector3 forwardPlayer = playerObject.transform.position - gameObject.transform.position;
        forwardPlayer.Normalize();
        // At 20 units the distance is 400, giving 1100 + 400/7, about 1157.
        rigidbody.AddForce(forwardPlayer * (1100 + distance / 7));
        grabNow = false;

    }

    public virtual void UpdateDistance()
    {
        offset = playerObject.transform.position - transform.position;
        distance = offset.sqrMagnitude;
    }

    public virtual void MoveTowardPlayer()
    {
        if (distance >= 1600) return;
        if (grabbed) return;

        grabNow = true;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {

        if (collision.transform.gameObject == playerObject) {
            // The joint ties this object to the player's rigidbody. Setting grabbed then stops
            // MoveTowardPlayer from queueing further lunges.
            FixedJoint gripper = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
            gripper.connectedBody = playerObject.rigidbody;
            grabbed = true;

        }
    }
}
