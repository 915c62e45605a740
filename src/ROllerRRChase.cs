/*
 * Wakes a chaser the first time the player object comes within about 70.7 units. From then on it
 * keeps pushing toward the player. UpdateDistance first runs after 3 to 3.7 seconds and then at a
 * random 1 to 2 second interval. The first close reading sets alive and starts MoveTowardPlayer,
 * which pushes from the last measured distance whatever the range.
 */
using UnityEngine;

[System.Serializable]
public class ROllerRRChase : MonoBehaviour
{

    private GameObject playerObject;
    private bool closeEnough;
    private Vector3 offset;
    private float distance;
    private float size;
    private bool alive;

    // Use this for initialization
    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander RR");
        InvokeRepeating("UpdateDistance", Random.Range(3f, 3.7f), Random.Range(1f, 2f));
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void UpdateDistance()
    {
        offset = playerObject.transform.position - transform.position;
        distance = offset.sqrMagnitude;
        // 5000 is the squared range. Farther readings still update distance but start nothing.
        if (distance >= 5000) return;
        if (!alive) {
            alive = true;
            InvokeRepeating("MoveTowardPlayer", Random.Range(.3f, 1.3f), Random.Range(0.5f, 1f));
        }
    }

    public virtual void MoveTowardPlayer()
    {
        Vector3 forwardPlayer = playerObject.transform.position - gameObject.transform.position;
        forwardPlayer.Normalize();
        rigidbody.AddForce(forwardPlayer * (170 + distance / 12));
    }
}
