/*
 * Pushes this rigidbody toward the player object, found by name in Start, while it is in range.
 * Two timers start at random offsets: one refreshes the squared distance every 2 seconds, and the
 * other pushes every 0.7 seconds from that cached value.
 */
using UnityEngine;

[System.Serializable]
public class FastLanderChaser : MonoBehaviour
{
    private GameObject playerObject;
    private bool closeEnough;
    private Vector3 offset;
    // Out of range until UpdateDistance first measures it.
    private float distance = Mathf.Infinity;

    // Use this for initialization
    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander v3");
        InvokeRepeating("UpdateDistance", Random.Range(.1f, .9f), 2);
        InvokeRepeating("MoveTowardPlayer", Random.Range(.1f, .9f), .7f);
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void UpdateDistance()
    {
        offset = playerObject.transform.position - transform.position;
        distance = offset.sqrMagnitude;
    }

    public virtual void MoveTowardPlayer()
    {
        // 3600 is 60 units squared. Farther away, or before the first measurement, nothing is
        // pushed.
        if (distance >= 3600) return;

        Vector3 forwardPlayer = playerObject.transform.position - gameObject.transform.position;
        forwardPlayer.Normalize();
        // Force grows with squared distance. At 30 units, 900/6 adds 150 to the base 200, giving
        // 350.
        rigidbody.AddForce(forwardPlayer * (200 + distance / 6));
    }
}
