/*
 * Pulls this object toward the object named "Lander v3" using repeating timed calls instead of
 * per-frame updates. UpdateDistance caches the squared distance every two seconds, and
 * MoveTowardPlayer uses that cached value each second to scale its pull. A five-second call
 * jitters the position, and Start randomizes tint and size.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PlayerChaser : MonoBehaviour
{
    private GameObject playerObject;

    private bool closeEnough;

    private Vector3 offset;

    private float distance;

    private float size;

    private float lastDistance;

    public virtual void Start()
    {
        playerObject = GameObject.Find("Lander v3");
        InvokeRepeating("TestLocation", 5, 5);
        InvokeRepeating("UpdateDistance", UnityEngine.Random.Range(0.1f, 0.9f), 2);
        InvokeRepeating("MoveTowardPlayer", UnityEngine.Random.Range(0.1f, 0.9f), 1);
        renderer.material.color = new Color(UnityEngine.Random.Range(0.8f, 0.95f), UnityEngine.Random.Range(0.8f, 0.95f), UnityEngine.Random.Range(0.8f, 0.95f));
        transform.localScale = transform.localScale * UnityEngine.Random.Range(0.8f, 1.2f);
    }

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
        Vector3 direction = playerObject.transform.position - gameObject.transform.position;
        direction.Normalize();
        // Capping writes into the cached field, so 3000 stays in use until the next UpdateDistance
        // call.
        if (distance > 3200)
        {
            distance = 3000;
        }
        // The pull is 30 plus the squared distance over 20. Any squared distance above 3200 is
        // capped, giving 30 + 3000/20 = 180.
        rigidbody.AddForce(direction * (30 + distance / 20));
    }

    public virtual void TestLocation()
    {
        transform.localPosition = transform.localPosition + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f));
    }

    public virtual void OnParticleCollision(GameObject other)
    {
        if (other == playerObject)
        {
            playerObject.rigidbody.AddForce(new Vector3(0, -1000, 0));
        }
    }
}
