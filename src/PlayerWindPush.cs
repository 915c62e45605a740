using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class PlayerWindPush : MonoBehaviour
{
    public GameObject playerObject;

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    /// <summary>
    /// Runs every physics step for each collider inside, with no filter, and pushes the player
    /// toward negative X and Z.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        playerObject.rigidbody.AddForce(Random.Range(-30f, -38f)*Time.deltaTime, Random.Range(-3f, 3f), Random.Range(-38f, -42f)*Time.deltaTime);
    }
}
