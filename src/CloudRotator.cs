/*
 * Makes an object orbit slowly around a pivot picked at random within 5 units of its start, about
 * its starting up axis. Speed and direction are set once in Start.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class CloudRotator : MonoBehaviour
{
    public float offsetX;
    public float offsetZ;
    public float degreesPerSecond;
    private Vector3 cloudPos;

    private Vector3 rotUp;

    // Use this for initialization
    public virtual void Start()
    {
        offsetX = Random.Range(-5f , 5f);
        offsetZ = Random.Range(-5f , 5f);
        cloudPos = transform.position + new Vector3(offsetX, 0f, offsetZ);
        rotUp = transform.up;
        degreesPerSecond = Random.Range(1f, 3f);;
        // The coin flip gives about half the clouds a reversed turn, so degreesPerSecond ends in
        // -3..-1 or 1..3.
        if (Random.Range(0, 1f) > 0.5f)
           degreesPerSecond= -degreesPerSecond;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.RotateAround(cloudPos, rotUp, degreesPerSecond * Time.deltaTime);
    }
}
