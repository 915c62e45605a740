using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class dustWIndForce : MonoBehaviour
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
    /// Same as PlayerWindPush but stronger: -36 to -48 on X and -42 to -54 on Z, scaled by
    /// deltaTime.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        playerObject.rigidbody.AddForce(Random.Range(-36f, -48f) * Time.deltaTime, Random.Range(-3f, 3f), Random.Range(-42f, -54f) * Time.deltaTime);
    }
}
