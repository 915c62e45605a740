using UnityEngine;

public class AirVentZone : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
	void OnTriggerStay (Collider other) { //adds tink as long as it's inside the water trigger
		if(other.attachedRigidbody) {
			// Applied every physics step while inside: 20 extra downward force plus a random push
			// up to 50 per axis.
			other.attachedRigidbody.AddForce(Vector3.up * -20);	//gravity
			other.attachedRigidbody.AddForce(new Vector3(Random.Range(-1f,1f), Random.Range(-1f,1f),Random.Range(-1f,1f)) * 50);	//wind
			}
	}
	/// <summary>
	/// Any collider entering restarts the sound and any leaving pauses it.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		audio.Play ();
	}
	void OnTriggerExit (Collider other) {
		audio.Pause ();
	}
}
