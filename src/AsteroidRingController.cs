using UnityEngine;

public class AsteroidRingController : MonoBehaviour {
	
	public GameObject[] allTinks; 
    	private Vector3 offset;	//between two asteroids 
	private Vector3 totalForce;	//from all gravity combined,
	void Start () {
	
	}
	void Update () {
	
	}
	void FixedUpdate () {
		foreach(var tink1 in allTinks) 
		{
			totalForce = new Vector3(0f, 0f, 0f);	//reset total force
			foreach (var tink2 in allTinks) 
			{
				// Skips self, which would divide a zero offset by zero.
				if (tink1 != tink2) 
				{
					offset = tink2.transform.position - tink1.transform.position;	//get differential
					// offset over its squared length has length 1/distance, so the pull falls off
					// as 1/d: distance 2 and mass 4 give 2.
					totalForce += offset / offset.sqrMagnitude * tink2.rigidbody.mass;
				}
			}
			
		tink1.rigidbody.AddForce(totalForce);	//add calcualted gravitation to asteroid
		}
	}
}
