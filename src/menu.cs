/*
 * Draws the main menu with immediate-mode GUI and switches pages through the screenMode integer: 0
 * is the main menu, 1 to 4 are help pages and 5 to 8 are credits. Level buttons record the level's
 * index and name on theOracle, then load it. Every button plays the attached AudioSource.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public GUISkin customSkinMainMenu;
	
	public Texture2D menuBackground;
	public Texture2D menuHelp1;
	public Texture2D menuHelp2;
	public Texture2D menuHelp3;
	public Texture2D menuHelp4;
	
	public Texture2D credits1;
	public Texture2D credits2;
	public Texture2D credits3;
	public Texture2D credits4;
	
	public Texture2D menuLoading;
	
	public bool loading=false;
	
	public AudioClip sndButtonClick;

	/// <summary>
	/// Help runs 1, 2, 3, 4 and back to 0, showing menuHelp1, menuHelp3, menuHelp4 and menuHelp2 in
	/// that order; credits run 5 to 8 and back to 0.
	/// </summary>
	private int screenMode=0;

	void Start () {
		// High priority lets background loading run faster at some cost to frame rate.
		Application.backgroundLoadingPriority = ThreadPriority.High;
	}
	

	void Update () {
	
	}
	
	void OnGUI () {

		// Set on every call, since OnGUI can run several times per frame and GUI.skin is global
		// state.
		GUI.skin=customSkinMainMenu;
		
		// Main menu //
		if(screenMode == 0){
			// Every page uses the same 512-pixel box at the top left, with buttons placed in
			// absolute pixels inside it.
			GUI.Box(new Rect(10,10,512,512),menuBackground);
			
			// Wait until we can play level //
			if(Application.CanStreamedLevelBeLoaded(2)){
				if(GUI.Button(new Rect(40,160,350,40),"Play:      Baby Steps")){
					audio.Play();
					loading=true;
					// Level index and name are stored on theOracle before LoadLevel replaces this
					// scene.
					theOracle.currentLevelID = 2;
					theOracle.currentLevelName = "Baby Steps";
					Application.LoadLevel(2);
				}
			}else{
				// GetStreamProgressForLevel returns 0..1, so 0.42 prints as 42; this label takes
				// the button's place until the level can load.
				GUI.Label(new Rect(40,160,350,40),"Loading Level 1..."+Application.GetStreamProgressForLevel(2)*100+"%");
			}
			
			if(Application.CanStreamedLevelBeLoaded(4)){
				if(GUI.Button(new Rect(40,210,350,40),"Play:  InstaWorld(tm)")){
					audio.Play();
					loading=true;
					theOracle.currentLevelID = 4;
					theOracle.currentLevelName = "InstaWorld(tm)";
					Application.LoadLevel(4);
				}
			}else{
				GUI.Label(new Rect(40,210,350,40),"Loading Level 2..."+Application.GetStreamProgressForLevel(4)*100+"%");
			}
			
			if(Application.CanStreamedLevelBeLoaded(3)){
				if(GUI.Button(new Rect(40,260,350,40),"Play: La Mancha Ridge")){
					audio.Play();
					loading=true;
					theOracle.currentLevelID = 3;
					theOracle.currentLevelName = "La Mancha Ridge";
					Application.LoadLevel(3);
				}
			}else{
				GUI.Label(new Rect(40,260,350,40),"Loading Level 4..."+Application.GetStreamProgressForLevel(3)*100+"%");
			}
			
			if(GUI.Button(new Rect(40,360,350,40),"How To Fly")){
				audio.Play();
				screenMode=1;
			}
			
			if(GUI.Button(new Rect(230,460,160,40),"Credits")){
				audio.Play();
				screenMode=5;
			}
		}
		
		
		///// Help screen ////
		if(screenMode == 4){
			GUI.Box(new Rect(10,10,512,512),menuHelp2);
			
			// Last help page; its button goes back to the main menu.
			if(GUI.Button(new Rect(230,460,160,40),"Menu >>")){
				audio.Play();
				screenMode=0;
			}
		}
		
		///// Help screen ////
		if(screenMode == 3){
			GUI.Box(new Rect(10,10,512,512),menuHelp4);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=4;
			}
		}
		
		///// Help screen ////
		if(screenMode == 2){
			GUI.Box(new Rect(10,10,512,512),menuHelp3);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=3;
			}
		}
		
		///// Help screen ////
		if(screenMode == 1){
			///// Help screen ////
			GUI.Box(new Rect(10,10,512,512),menuHelp1);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=2;
			}
		}
		
		///// Credits screen ////
		if(screenMode == 5)	{
			GUI.Box(new Rect(10,10,512,512),credits1);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=6;
			}
		}	
		
		///// Credits screen ////
		if(screenMode == 6)	{
			GUI.Box(new Rect(10,10,512,512),credits2);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=7;
			}
		}
		///// Credits screen ////
		if(screenMode == 7)	{
			GUI.Box(new Rect(10,10,512,512),credits3);
			
			if(GUI.Button(new Rect(230,460,160,40),"Next >>")){
				audio.Play();
				screenMode=8;
			}
		}
		
		///// Credits screen ////
		if(screenMode == 8)	{
			GUI.Box(new Rect(10,10,512,512),credits4);
			
			if(GUI.Button(new Rect(230,460,160,40),"Menu >>")){
				audio.Play();
				screenMode=0;
			}
		}
	}
}
