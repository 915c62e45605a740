/*
 * While the zoom key is held, the MasterCamera's preferred distance is set to zoomDistance; the
 * distance saved at key-down returns on release.
 */
using UnityEngine;

[System.Serializable]
public class MCKeyToZoom : MonoBehaviour {
    MasterCamera mc;
	public string zoomKey;
	public float zoomDistance;
	private float returnDistance;
	
	public MCKeyToZoom() {
		zoomKey = "z";
	}
	
	void Start () {
		mc = (MasterCamera)GetComponent(typeof(MasterCamera));
	}
	
	void Update () {
		if(Input.GetKeyDown(zoomKey)) returnDistance = mc.preferredDistance;
		if(Input.GetKey(zoomKey)) mc.preferredDistance = zoomDistance;
		if(Input.GetKeyUp(zoomKey)) mc.preferredDistance = returnDistance;
	}
}
