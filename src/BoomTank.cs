/*
 * On spawn, plays its sound at a random pitch and pushes each rigidbody within radius away from
 * this point once, with an upward modifier of 3.
 */
using UnityEngine;
 
public class BoomTank : MonoBehaviour {
    public float radius = 15.0F;
    public float power = 100.0F;
   
    void Start () {
		audio.pitch = Random.Range (0.5f, 1.5f);
		audio.Play();
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders) {
			if (!hit)
			{
	 		   continue;
			}
			if (hit.rigidbody)
			{
	            hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0F);
			}
		
        }
    }
   
}
