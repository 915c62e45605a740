using System;
using UnityEngine;

[Serializable]
public class gravpadBooster : MonoBehaviour
{
    public gravpadBooster()
    {
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Boosts speed along the current direction only between 0.05 and 11. A body at rest stays
        // at rest.
        if(rigidbody.velocity.magnitude<11)
        {
            if(rigidbody.velocity.magnitude>0.05f)
                rigidbody.AddForce(rigidbody.velocity * 100 * Time.deltaTime);
        }
    }
}
