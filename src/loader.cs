/*
 * Shows a centred 256-pixel image and the streaming percentage for level 1, and loads that level
 * once it can be loaded.
 */
using UnityEngine;

public class loader : MonoBehaviour {
	public Texture2D loadImage;
	
	void Start () {
	
	}
	
	void Update () {
		if (Application.CanStreamedLevelBeLoaded(1)) {
			Application.LoadLevel(1);
		}
	}
	
	void OnGUI () {
		GUI.Box(new Rect((Screen.width / 2) - 128, (Screen.height/2) - 128, 256, 256), loadImage);
		GUI.Label(new Rect(0, 0, 128, 32), string.Empty + (Application.GetStreamProgressForLevel(1)*100) + "%");
	}
}
