/*
 * Gives each instance a slight random tint and size, then pushes its rigidbody toward the player
 * object found by name. A 2-second timer caches the squared distance and a 0.7-second timer pushes
 * from that cache. Both start at random offsets, which spreads instances apart in time.
 */
using UnityEngine;

[System.Serializable]
public class TintedLanderChaser : MonoBehaviour
{
    private GameObject playerObject;
    private bool closeEnough;
    private Vector3 offset;
    // Out of range until UpdateDistance first measures it.
    private float distance = Mathf.Infinity;
    private float size;

    // Use this for initialization
    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander v3");
        InvokeRepeating("UpdateDistance", Random.Range(.1f, .9f), 2);
        InvokeRepeating("MoveTowardPlayer", Random.Range(.1f, .9f), .7f);
        // Each channel falls in 0.8 to 0.95, a pale tint that varies per instance.
        renderer.material.color = new Color(Random.Range(.8f, .95f), Random.Range(.8f, .95f), Random.Range(.8f, .95f));
        transform.localScale = transform.localScale * Random.Range(.8f, 1.2f);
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
        // 3200 squared is about 56.6 units of range.
        if (distance >= 3200) return;

        Vector3 forwardPlayer = playerObject.transform.position - gameObject.transform.position;
        forwardPlayer.Normalize();
        // At the edge of range the push is 270 + 3200/6, about 803.
        rigidbody.AddForce(forwardPlayer * (270 + distance / 6));
    }
}
