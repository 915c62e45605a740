using UnityEngine;

/// <summary>
/// Pushes toward "Lander - Body v2" at a fixed strength whenever it was within 60 units at the last
/// check.
/// </summary>
[System.Serializable]
public class LanderChaser : MonoBehaviour
{
    private GameObject playerObject;
    private bool closeEnough;
    private Vector3 offset;
    // Out of range until UpdateDistance first measures it.
    private float distance = Mathf.Infinity;

    // Use this for initialization
    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander - Body v2");
        // Distance is refreshed only every 3 seconds, so the check below can be up to 3 seconds
        // stale.
        InvokeRepeating("UpdateDistance", Random.Range(.1f, .9f), 3);
        InvokeRepeating("MoveTowardPlayer", Random.Range(.1f, .9f), .6f);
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
        // 3600 is 60 units squared.
        if (distance >= 3600) return;

        Vector3 forwardPlayer = playerObject.transform.position - gameObject.transform.position;
        forwardPlayer.Normalize();
        rigidbody.AddForce(forwardPlayer * 200);
    }
}
