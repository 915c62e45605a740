/*
 * Runs one lander level: each frame it reads keyboard and gamepad input and turns it into forces
 * on the lander's rigidbody. It spends fuel and tracks landings on four pads, which must be
 * touched in the order 1, 2, 3 and then final. Physics callbacks set static tank flags that Update
 * reads and then clears, so the landing check depends on collisions being reported at each physics
 * step. Start resets the shared state, may shuffle the pads or build a random terrain, and then
 * runs the fade-in and the countdown that unlocks full thrust. Winning, crashing or pressing Pause
 * slows time and shows a menu, walked with left and right, that offers main menu, next level,
 * restart and music controls.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LanderTutorial : MonoBehaviour
{
	/// <summary>
	/// The values set here are full flight power and the time settings; Start cuts the thrust
	/// values until the countdown's "GO!" puts them back.
	/// </summary>
	public LanderTutorial()
	{
		this.thrustPowerSingle = 450f;
		this.thrustPowerForward = 400f;
		this.thrustPowerCorrect = 25f;
		this.thrustPowerRotate = 800f;
		this.xboxUpPower = 1f;
		this.xboxLeftPower = 1f;
		this.xboxStrafeLeftPower = 1f;
		this.xboxStrafeRightPower = 1f;
		this.normalTimeScale = 1f;
		this.slowTimeScale = 0.05f;
		this.normalFixedDelta = 0.0133f;
		// The slow physics step and the slow maximum delta are scaled by the same 0.05 as the time
		// scale. The normal step of 0.0133 scaled seconds gives about 75 physics steps a real
		// second. At scale 0.05 a step of 0.000665 scaled seconds is still 0.0133 real seconds, so
		// slowed time keeps the same number of steps a real second.
		this.slowFixedDelta = ((float)(0.05 * 0.0133));
		this.normalMaxDelta = 0.133f;
		this.slowMaxDelta = ((float)(0.05 * 0.133));
		this.updateInterval = 0.5f;
	}

	public virtual void Awake()
	{
		// Every scene object is looked up by its exact name, and GameObject.Find returns null for
		// a missing name, so a renamed scene object leaves its field null.
		this.tankBL = GameObject.Find("Lander v3 - Tank BL");
		this.tankBR = GameObject.Find("Lander v3 - Tank BR");
		this.tankFL = GameObject.Find("Lander v3 - Tank FL");
		this.tankFR = GameObject.Find("Lander v3 - Tank FR");
		this.thrusterForward = GameObject.Find("Lander v3 - Thruster forward");
		this.thrusterBackward = GameObject.Find("Lander v3 - Thruster backward");
		this.particlesRotateLeft = ((ParticleEmitter)GameObject.Find("ThrustParticles RotateR").GetComponent(typeof(ParticleEmitter)));
		this.particlesRotateRight = ((ParticleEmitter)GameObject.Find("ThrustParticles RotateL").GetComponent(typeof(ParticleEmitter)));
		this.pad1 = GameObject.Find("Pad - Pad 1");
		this.pad2 = GameObject.Find("Pad - Pad 2");
		this.pad3 = GameObject.Find("Pad - Pad 3");
		this.padFinal = GameObject.Find("Pad - Pad Final");
		this.landedLight1 = GameObject.Find("pad-lights 1");
		this.landedLight2 = GameObject.Find("pad-lights 2");
		this.landedLight3 = GameObject.Find("pad-lights 3");
		this.landedLightFinal = GameObject.Find("pad-lights final");
		this.camMainObject = GameObject.Find("Main Camera");
		this.oculusCursor = GameObject.Find("OculusCursor");
		this.pauseMenuObject = GameObject.Find("Pasue Menu - wrap");
		this.menuMain = GameObject.Find("Skin-MainMenu");
		this.menuRestart = GameObject.Find("Skin-Restart Level");
		this.musicPauseObject = GameObject.Find("skin-pause");
		this.musicPlayObject = GameObject.Find("skin-play");
		this.musicNextObject = GameObject.Find("skin-skip");
		this.nextLevelObject = GameObject.Find("skin-next level");
		this.musicLabelObject = GameObject.Find("skin-music");
		this.targetTransporting = GameObject.Find("targetTransporting");
		this.blacknessObject = GameObject.Find("blackness");
		this.startSignObject = GameObject.Find("StartSign");
		this.startText = (Text)GameObject.Find("TextGetReady").GetComponent(typeof(Text));
		// Both branches aim the camera at the same point. Oculus mode switches off the main
		// camera, sets the camera height to 2.03 and the distance to 3.6, and locks the cursor.
		// The other mode keeps the main camera, with a height of 3.5 and a distance of 5.05.
		if (theOracle.prefsOculusMode)
		{
			this.vrController.active = true;
			((Camera)this.camMainObject.GetComponent(typeof(Camera))).enabled = false;
			CameraFollower.cameraTargetOffset = new Vector3(0f, 2.03f, 0f);
			CameraFollower.cameraOffset = new Vector3(0f, 2.03f, 0f);
			CameraFollower.cameraDistance = 3.6f;
			Screen.lockCursor = true;
			Screen.showCursor = false;
		}
		if (!theOracle.prefsOculusMode)
		{
			this.vrController.active = false;
			((Camera)this.camMainObject.GetComponent(typeof(Camera))).enabled = true;
			CameraFollower.cameraTargetOffset = new Vector3(0f, 2.03f, 0f);
			CameraFollower.cameraOffset = new Vector3(0f, 3.5f, 0f);
			CameraFollower.cameraDistance = 5.05f;
			Screen.lockCursor = false;
			Screen.showCursor = false;
		}
	}

	public virtual void Start()
	{
		// Without the theOracle object the game returns to scene 0. Start has no return after this
		// call, so the rest of it still runs.
		if (!GameObject.Find("theOracle"))
		{
			Application.LoadLevel(0);
		}
		this.targetTransporting.SetActive(false);
		// Levels 24 and 20 move the pads onto random tagged spots. Level 11 builds its own
		// terrain, and that method places the pads as well.
		if (theOracle.currentLevelID == 24 || theOracle.currentLevelID == 20)
		{
			this.RandomPads();
		}
		if (theOracle.currentLevelID == 11)
		{
			this.terrainDone = false;
			this.ProcGenTerrain();
		}
		// The key joins the level number and the mode: for example, level 7 with prefsAutoPilot
		// off gives "level-7Normal".
		this.currentSave = "level-" + theOracle.currentLevelID.ToString();
		if (theOracle.prefsAutoPilot)
		{
			this.currentSave = this.currentSave + "Hard";
		}
		else
		{
			this.currentSave = this.currentSave + "Normal";
		}
		// The lit material marks whichever music control is in force, paused or playing.
		if (theOracle.prefsMusicPaused)
		{
			this.musicPauseObject.renderer.material = this.materialMenuOn;
			this.musicPlayObject.renderer.material = this.materialMenuOff;
			SoundManager.StopMusic();
		}
		if (!theOracle.prefsMusicPaused)
		{
			this.musicPlayObject.renderer.material = this.materialMenuOn;
			this.musicPauseObject.renderer.material = this.materialMenuOff;
		}
		// Static fields outlive a scene load, so every level start resets them here.
		LanderTutorial.autoPilot = true;
		LanderTutorial.landerBroken = false;
		this.pauseMenu = false;
		LanderTutorial.gamePaused = false;
		this.gameTimer = 0f;
		this.fuelUsed = 0f;
		this.fuelAvailable = 100f;
		// No pad is landed yet, so this picks pad1.
		this.SetNextPad();
		// InvokeRepeating runs on scaled time: the first call comes after 0.3 s and then one every
		// 0.5 s, so the calls come more slowly while time is slowed.
		this.InvokeRepeating("SetCompassRingColor", 0.3f, 0.5f);
		this.oculusCursor.SetActive(false);
		// Seven slots with index 0 left empty, so menu positions 1 to 6 line up with the clamp in
		// Update. The array order is the order of the left-to-right walk.
		this.xObject = new GameObject[7];
		this.xObject[1] = this.menuMain;
		this.xObject[2] = this.nextLevelObject;
		this.xObject[3] = this.menuRestart;
		this.xObject[4] = this.musicPauseObject;
		this.xObject[5] = this.musicPlayObject;
		this.xObject[6] = this.musicNextObject;
		this.currentX = 1;
		// On this first call no item is highlighted yet, so nothing is restored or lowered; the
		// main-menu item is lit, raised and the tap sound plays.
		this.ActivateMenuObject(this.xObject[this.currentX]);
		this.lastXTime = Time.time;
		// Starts the first FPS sampling window in real time.
		this.lastInterval = Time.realtimeSinceStartup;
		this.frames = 0;
		this.showFPS = false;
		// Refreshes the HUD once a scaled second; UpdateHUD shows nothing until gameOn is set.
		this.InvokeRepeating("UpdateHUD", 0.01f, 1f);
		this.particlesBL.enableEmission = false;
		this.particlesBR.enableEmission = false;
		this.particlesFL.enableEmission = false;
		this.particlesFR.enableEmission = false;
		// UpdateHUD stays idle until the countdown reaches "GO!".
		this.gameOn = false;
		// The fade-in and the countdown run side by side; neither waits for the other.
		StartCoroutine_Auto(this.BlackOff());
		StartCoroutine_Auto(this.StartCountdown());
		// Countdown thrust is one third of the full values (450/3 = 150, 400/3 ≈ 133.33, 25/3 ≈
		// 8.33) and half the rotation (800/2 = 400). The lander can move during the countdown, but
		// weakly.
		this.thrustPowerSingle = 150f;
		this.thrustPowerForward = 133.33333f;
		this.thrustPowerCorrect = 8.333333f;
		this.thrustPowerRotate = 400f;
	}

	public virtual void Update()
	{
		this.UpdateFPS();
		this.keyThrust = Input.GetButton("Thrust") || Input.GetButton("xbox thrust");
		// Stick axes count only past a 0.2 dead zone. A negative "xbox up" value means forward,
		// and a negative "xbox left" value means left.
		this.keyForward = Input.GetButton("Forward") || Input.GetAxis("xbox up") < -0.2f;
		this.keyBackward = Input.GetButton("Backward") || Input.GetAxis("xbox up") > 0.2f;
		this.keyLeft = Input.GetButton("Left") || Input.GetAxis("xbox left") < -0.2f;
		this.keyRight = Input.GetButton("Right") || Input.GetAxis("xbox left") > 0.2f;
		// Flight runs from the countdown on, at the cut thrust until "GO!", and stops while the
		// menu shows, once the lander is broken or once the fuel is spent. The tutorial always
		// flies in normal mode: Thrust fires all four tanks, the thrusters push, and
		// thrustPowerCorrect turns the craft back towards level.
		bool flying = !LanderTutorial.gamePaused && !LanderTutorial.landerBroken && this.fuelUsed < this.fuelAvailable;
		this.thrustOnFL = flying && this.keyThrust;
		this.thrustOnFR = this.thrustOnFL;
		this.thrustOnBL = this.thrustOnFL;
		this.thrustOnBR = this.thrustOnFL;
		this.thrustOnRotateLeft = flying && this.keyLeft;
		this.thrustOnRotateRight = flying && this.keyRight;
		// The force is multiplied by Time.deltaTime in Update, so each frame's push grows with the
		// frame's length. At 60 fps, one tank gets about 450 × 0.0167 ≈ 7.5.
		if (this.thrustOnFL)
		{
			this.rigidbody.AddForceAtPosition(this.transform.up * this.thrustPowerSingle * Time.deltaTime, this.tankFL.transform.position);
			this.rigidbody.AddForceAtPosition(this.transform.up * this.thrustPowerSingle * Time.deltaTime, this.tankFR.transform.position);
			this.rigidbody.AddForceAtPosition(this.transform.up * this.thrustPowerSingle * Time.deltaTime, this.tankBL.transform.position);
			this.rigidbody.AddForceAtPosition(this.transform.up * this.thrustPowerSingle * Time.deltaTime, this.tankBR.transform.position);
			// Thrust spends one unit of fuel a second.
			this.fuelUsed += Time.deltaTime;
		}
		if (flying && this.keyForward)
		{
			// Forward and backward thrust push at their own thruster positions and spend no fuel.
			this.rigidbody.AddForceAtPosition(this.transform.forward * this.thrustPowerForward * Time.deltaTime, this.thrusterForward.transform.position);
		}
		if (flying && this.keyBackward)
		{
			this.rigidbody.AddForceAtPosition(-this.transform.forward * this.thrustPowerForward * Time.deltaTime, this.thrusterBackward.transform.position);
		}
		if (this.thrustOnRotateLeft)
		{
			// Rotation is a torque about the lander's own up axis: negative turns left, positive
			// turns right. Like forward thrust, it spends no fuel.
			this.rigidbody.AddRelativeTorque(0f, -this.thrustPowerRotate * Time.deltaTime, 0f);
		}
		if (this.thrustOnRotateRight)
		{
			this.rigidbody.AddRelativeTorque(0f, this.thrustPowerRotate * Time.deltaTime, 0f);
		}
		// Tilt as -180 to 180: nose down or left side down is positive.
		this.angleX = this.transform.eulerAngles.x;
		this.angleZ = this.transform.eulerAngles.z;
		if (this.angleX > 180f)
		{
			this.angleX -= 360f;
		}
		if (this.angleZ > 180f)
		{
			this.angleZ -= 360f;
		}
		if (flying)
		{
			// Correction torque opposes the tilt in proportion to its size. Worked example:
			// eulerAngles.x of 350 becomes -10, and the torque about x is +10 × 25 × deltaTime,
			// about 4.2 at 60 fps. Because of the sign flip it always pushes back towards zero
			// tilt.
			this.rigidbody.AddRelativeTorque(-this.angleX * this.thrustPowerCorrect * Time.deltaTime, 0f, -this.angleZ * this.thrustPowerCorrect * Time.deltaTime);
		}
		// The particle flags follow the thrust flags every frame, so effects stop at once when
		// fuel runs out or the game pauses.
		this.particlesFL.enableEmission = this.thrustOnFL;
		this.particlesFR.enableEmission = this.thrustOnFR;
		this.particlesBL.enableEmission = this.thrustOnBL;
		this.particlesBR.enableEmission = this.thrustOnBR;
		this.particlesRotateLeft.emit = this.thrustOnRotateLeft;
		this.particlesRotateRight.emit = this.thrustOnRotateRight;
		// All four tanks down on the next pad lands it and lights it green. The final pad, next
		// only after pads 1 to 3, finishes the level.
		if (LanderTutorial.landedFL && LanderTutorial.landedFR && LanderTutorial.landedBL && LanderTutorial.landedBR && LanderTutorial.whichPad == this.nextPad && !this.aWinnerIsYou)
		{
			// The sound plays at the pad that was touched, not at the lander.
			AudioSource.PlayClipAtPoint(this.padLandSounds[0], LanderTutorial.whichPad.transform.position);
			// Only one of these four checks can match, since nextPad is a single object.
			if (this.nextPad == this.pad1)
			{
				this.landed1 = true;
				this.landedLight1.renderer.material = this.greenLight;
				this.indicatorLight1.renderer.material = this.materialIndicatorGreen;
			}
			if (this.nextPad == this.pad2)
			{
				this.landed2 = true;
				this.landedLight2.renderer.material = this.greenLight;
				this.indicatorLight2.renderer.material = this.materialIndicatorGreen;
			}
			if (this.nextPad == this.pad3)
			{
				this.landed3 = true;
				this.landedLight3.renderer.material = this.greenLight;
				this.indicatorLight3.renderer.material = this.materialIndicatorGreen;
			}
			if (this.nextPad == this.padFinal)
			{
				this.aWinnerIsYou = true;
				this.landedLightFinal.renderer.material = this.greenLight;
				this.indicatorLightFinal.renderer.material = this.materialIndicatorGreen;
				// The timer freezes here: UpdateHUD stops once aWinnerIsYou is set.
				this.finishTime = this.gameTimer;
				// The fireworks spawn 3 units above the lander and are removed after 15 seconds.
				GameObject fireworks = (GameObject)Instantiate(this.fireworksPrefab, this.transform.position + new Vector3(0f, 3f, 0f), this.transform.rotation);
				Destroy(fireworks, 15f);
				// Winner is looked up by name and runs 7 scaled seconds later.
				this.Invoke("Winner", 7f);
			}
			// After the final pad, SetNextPad leaves padFinal as next; the aWinnerIsYou check
			// above stops the landing from counting again.
			this.SetNextPad();
		}
		// OnCollisionStay sets the tank flags again at each physics step the tanks touch.
		LanderTutorial.landedFL = LanderTutorial.landedFR = LanderTutorial.landedBL = LanderTutorial.landedBR = false;
		// A hard hit (OnCollisionEnter) breaks the lander: fire, blast and the game-over menu,
		// once.
		if (LanderTutorial.landerBroken && !this.gameEnding)
		{
			// gameEnding is never reset in this class, so the fire, the blast and the menu run
			// only for the first frame that sees the crash.
			this.gameEnding = true;
			this.StartFire();
			this.GoBoom();
			this.GoodbyeCruelWorld();
		}
		// Pause shows or hides the menu, which the finish and the crash show through Winner and
		// GoodbyeCruelWorld.
		if (Input.GetButtonDown("Pause") && !this.aWinnerIsYou && !LanderTutorial.landerBroken)
		{
			this.pauseMenu = !this.pauseMenu;
			// The static gamePaused is what stops flight in the next frame's flying check.
			LanderTutorial.gamePaused = this.pauseMenu;
			if (this.pauseMenu)
			{
				this.PauseTime();
			}
			else
			{
				this.UnPauseTime();
			}
		}
		// The menu's visibility is reapplied every frame from pauseMenu, so Winner and
		// GoodbyeCruelWorld only need to set the flag.
		this.pauseMenuObject.active = this.pauseMenu;
		// launching stays set once a scene-changing item is picked, which blocks any further menu
		// input during the fade.
		if (this.pauseMenu && !this.launching)
		{
			// As MenuButton's gamepad gate, one move per 0.2 s while held, but in real time, since
			// the menu shows in slowed time.
			if ((this.keyLeft || this.keyRight) && Time.realtimeSinceStartup > this.lastXTime + 0.2f)
			{
				// The position stops at both ends instead of wrapping: with 6 selected, right
				// gives 7, which is clamped back to 6.
				this.currentX = Mathf.Clamp(this.keyRight ? this.currentX + 1 : this.currentX - 1, 1, 6);
				this.ActivateMenuObject(this.xObject[this.currentX]);
				this.lastXTime = Time.realtimeSinceStartup;
			}
			// A mouse click or a thrust button picks the highlighted item. Thrust does not fire at
			// the same time, because gamePaused makes flying false.
			if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Thrust") || Input.GetButtonDown("xbox thrust"))
			{
				this.audio.clip = this.sndMenuSelect;
				this.audio.Play();
				// Only main menu, next level and restart lock the menu; the music items can be
				// used again and again.
				this.launching = this.activeMenuObject == this.menuMain || this.activeMenuObject == this.nextLevelObject || this.activeMenuObject == this.menuRestart;
				if (this.activeMenuObject == this.menuMain)
				{
					StartCoroutine_Auto(this.LoadMainMenu());
				}
				if (this.activeMenuObject == this.nextLevelObject)
				{
					StartCoroutine_Auto(this.GotoNextLevel());
				}
				if (this.activeMenuObject == this.menuRestart)
				{
					StartCoroutine_Auto(this.ReloadLevel());
				}
				// The chosen music item keeps the lit material when the highlight moves on.
				if (this.activeMenuObject == this.musicPauseObject)
				{
					theOracle.prefsMusicPaused = true;
					// The choice is saved in PlayerPrefs as 1 for paused and 0 for playing, and
					// the static preference is updated at the same time.
					PlayerPrefs.SetInt("musicPaused", 1);
					this.musicPlayObject.renderer.material = this.materialMenuOff;
					this.lastMaterial = this.materialMenuOn;
					SoundManager.StopMusic();
				}
				if (this.activeMenuObject == this.musicPlayObject)
				{
					theOracle.prefsMusicPaused = false;
					PlayerPrefs.SetInt("musicPaused", 0);
					this.musicPauseObject.renderer.material = this.materialMenuOff;
					this.lastMaterial = this.materialMenuOn;
					// The menu's playlist, which carries on across the level loads.
					SoundManager.PlayConnection("level-mainmenu");
				}
				if (this.activeMenuObject == this.musicNextObject)
				{
					// Skipping a track leaves the paused-or-playing materials as they are.
					SoundManager.Next();
				}
			}
		}
	}

	/// <summary>
	/// The four tanks are the lander's feet: each contact names the tank that touches, and
	/// whichPad is what a tank touches. Update reads and clears the flags.
	/// </summary>
	public virtual void OnCollisionStay(Collision collision)
	{
		// The contact's thisCollider is the collider on the lander's side of the contact, so it
		// says which tank, if any, made the touch.
		GameObject tank = collision.contacts[0].thisCollider.gameObject;
		if (tank == this.tankFL || tank == this.tankFR || tank == this.tankBL || tank == this.tankBR)
		{
			LanderTutorial.whichPad = collision.gameObject;
		}
		// The OR keeps a flag set by an earlier contact in the same step, so contacts from
		// different tanks add up until Update clears them.
		LanderTutorial.landedFL = LanderTutorial.landedFL || tank == this.tankFL;
		LanderTutorial.landedFR = LanderTutorial.landedFR || tank == this.tankFR;
		LanderTutorial.landedBL = LanderTutorial.landedBL || tank == this.tankBL;
		LanderTutorial.landedBR = LanderTutorial.landedBR || tank == this.tankBR;
	}

	/// <summary>
	/// A hit faster than 6 units a second is harder than a landing and breaks the lander, unless
	/// the level is already won.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > 6f && !this.aWinnerIsYou)
		{
			LanderTutorial.landerBroken = true;
		}
	}

	/// <summary>
	/// Later checks override earlier ones, so the first unlanded pad wins. Example: with landed1
	/// set and landed2 and landed3 clear, the result is first pad3, then pad2, and pad2 stands.
	/// With all three landed, padFinal remains.
	/// </summary>
	public virtual void SetNextPad()
	{
		this.nextPad = this.padFinal;
		if (!this.landed3)
		{
			this.nextPad = this.pad3;
		}
		if (!this.landed2)
		{
			this.nextPad = this.pad2;
		}
		if (!this.landed1)
		{
			this.nextPad = this.pad1;
		}
	}

	public virtual IEnumerator GotoNextLevel()
	{
		// Level IDs are also scene indices: going past 35 wraps to 1, so 35 leads to level 1.
		theOracle.currentLevelID++;
		if (theOracle.currentLevelID > 35)
		{
			theOracle.currentLevelID = 1;
		}
		// The menu items are destroyed before the fly-away. The next-level item itself is not in
		// this list.
		Destroy(this.menuMain);
		Destroy(this.menuRestart);
		Destroy(this.musicPlayObject);
		Destroy(this.musicPauseObject);
		Destroy(this.musicNextObject);
		Destroy(this.musicLabelObject);
		// Normal time must come back first: WaitForSeconds counts scaled time, so 1.5 s at scale
		// 0.05 would last 30 real seconds.
		this.UnPauseTime();
		this.targetTransporting.SetActive(true);
		CameraFollower camTemp = (CameraFollower)this.camMainObject.GetComponent("CameraFollower");
		// The camera follows the transport target during the wait instead of the lander.
		camTemp.target = this.targetTransporting.transform;
		yield return new WaitForSeconds(1.5f);
		// The level loads only after the screen is fully black.
		yield return StartCoroutine_Auto(this.BlackOn());
		Application.LoadLevel(theOracle.currentLevelID);
	}

	public virtual void SetCompassRingColor()
	{
		// The lander's point is moved to the pad's height, so only the horizontal distance counts.
		// Example: lander at (3, 50, 0) and pad at (0, 10, 0) gives 3, which is under 4, so the
		// ring lights.
		Vector3 levelPosition = new Vector3(this.transform.position.x, this.nextPad.transform.position.y, this.transform.position.z);
		float distance = Vector3.Distance(this.nextPad.transform.position, levelPosition);
		if (distance < 4f)
		{
			// The material is swapped only when the state changes, not on every call.
			if (!this.compassRingOn)
			{
				this.compassRingObject.renderer.material = this.materialCompassRingOn;
				this.compassRingOn = true;
			}
		}
		else if (this.compassRingOn)
		{
			this.compassRingObject.renderer.material = this.materialCompassRingOff;
			this.compassRingOn = false;
		}
	}

	public virtual void ActivateMenuObject(GameObject whichObject)
	{
		// The previously highlighted item gets back the material saved when it was lit and is
		// lowered by the 0.3 it was raised, so each raise is undone by the next highlight.
		if (this.activeMenuObject)
		{
			this.activeMenuObject.renderer.material = (Material)this.lastMaterial;
			this.activeMenuObject.transform.position = this.activeMenuObject.transform.position - this.activeMenuObject.transform.up * 0.3f;
		}
		// The new item's current material is saved before lighting it. The music branches in
		// Update overwrite this saved value to keep a chosen item lit.
		this.lastMaterial = whichObject.renderer.material;
		whichObject.renderer.material = this.materialMenuOn;
		this.audio.clip = this.sndTap;
		this.audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		this.audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		this.audio.Play();
		this.activeMenuObject = whichObject;
		this.activeMenuObject.transform.position = this.activeMenuObject.transform.position + this.activeMenuObject.transform.up * 0.3f;
	}

	/// <summary>
	/// Time is slowed to 5 percent, not stopped, so physics and Invoke calls keep running slowly
	/// behind the menu.
	/// </summary>
	public virtual void PauseTime()
	{
		Time.fixedDeltaTime = this.slowFixedDelta;
		Time.maximumDeltaTime = this.slowMaxDelta;
		Time.timeScale = this.slowTimeScale;
	}

	public virtual void UnPauseTime()
	{
		Time.fixedDeltaTime = this.normalFixedDelta;
		Time.maximumDeltaTime = this.normalMaxDelta;
		Time.timeScale = this.normalTimeScale;
	}

	public virtual IEnumerator ReloadLevel()
	{
		// The level loads only once the fade to black is finished.
		yield return StartCoroutine_Auto(this.BlackOn());
		Application.LoadLevel(theOracle.currentLevelID);
	}

	/// <summary>
	/// Waits in scaled time, then plays the clip from a temporary object at the given position and
	/// removes it once the clip's length has passed.
	/// </summary>
	public virtual IEnumerator PlayAudioClip(AudioClip clip, Vector3 position, float volume, float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy(go, clip.length);
	}

	public virtual void Winner()
	{
		// The best-time sound plays at the pad last touched, 0.1 s after the menu opens.
		if (this.newBestTime)
		{
			StartCoroutine_Auto(this.PlayAudioClip(this.bestSounds[UnityEngine.Random.Range(0, this.bestSounds.Length)], LanderTutorial.whichPad.transform.position, 1f, 0.1f));
		}
		// Opens the same enlarged menu as the crash path. The Pause button cannot close it,
		// because Update ignores Pause once aWinnerIsYou is set.
		LanderTutorial.gamePaused = true;
		this.pauseMenu = true;
		this.pauseMenuObject.active = true;
		// The end-of-level menu is shown at 1.6 times its scale.
		this.pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		this.PauseTime();
		this.oculusCursor.SetActive(true);
		if (!theOracle.prefsOculusMode)
		{
			Screen.showCursor = true;
		}
	}

	/// <summary>
	/// Opens the game-over menu. It stays open because Update ignores Pause while landerBroken is
	/// set.
	/// </summary>
	public virtual void GoodbyeCruelWorld()
	{
		LanderTutorial.gamePaused = true;
		this.pauseMenu = true;
		this.pauseMenuObject.active = true;
		this.pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		this.PauseTime();
		this.oculusCursor.SetActive(true);
		if (!theOracle.prefsOculusMode)
		{
			Screen.showCursor = true;
		}
	}

	public virtual void StartFire()
	{
		GameObject fireObject = (GameObject)Instantiate(this.landerFire, this.transform.position, this.transform.rotation);
		// The fire is parented to the lander so it moves with the wreck, and it is removed after
		// 15 seconds.
		fireObject.transform.parent = this.gameObject.transform;
		Destroy(fireObject.gameObject, 15f);
	}

	public virtual void GoBoom()
	{
		GameObject boomObject = (GameObject)Instantiate(this.landerBoom, this.transform.position, this.transform.rotation);
		boomObject.transform.parent = this.gameObject.transform;
		Destroy(boomObject.gameObject, 15f);
		this.audio.clip = this.sndGoBoom;
		this.audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		this.audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
		this.audio.Play();
		// One push of 600 to 3000 along the lander's up axis, not scaled by deltaTime. It is
		// applied at a random point just below and beside the centre, so the wreck tumbles as well
		// as lifts.
		this.rigidbody.AddForceAtPosition(UnityEngine.Random.Range(600f, 3000f) * this.transform.up, this.transform.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, -0.1f), UnityEngine.Random.Range(-0.3f, 0.3f)));
	}

	public virtual void RandomPads()
	{
		// There must be at least four PadPlace objects: each loop below rerolls until it finds an
		// index not used yet, and with fewer spots it never does.
		GameObject[] places = GameObject.FindGameObjectsWithTag("PadPlace");
		int index1 = UnityEngine.Random.Range(0, places.Length);
		bool found = false;
		int index2;
		for (;;)
		{
			index2 = UnityEngine.Random.Range(0, places.Length);
			if (index2 != index1)
			{
				found = true;
			}
			if (found)
			{
				break;
			}
		}
		found = false;
		int index3;
		for (;;)
		{
			index3 = UnityEngine.Random.Range(0, places.Length);
			if (index3 != index1 && index3 != index2)
			{
				found = true;
			}
			if (found)
			{
				break;
			}
		}
		found = false;
		int indexFinal;
		for (;;)
		{
			indexFinal = UnityEngine.Random.Range(0, places.Length);
			if (indexFinal != index1 && indexFinal != index2 && indexFinal != index3)
			{
				found = true;
			}
			if (found)
			{
				break;
			}
		}
		// Each pad takes a different spot. All the spots are then destroyed, and the next pad is
		// recalculated.
		this.pad1.transform.position = places[index1].transform.position;
		this.pad2.transform.position = places[index2].transform.position;
		this.pad3.transform.position = places[index3].transform.position;
		this.padFinal.transform.position = places[indexFinal].transform.position;
		for (int placeIndex = 0; placeIndex < places.Length; placeIndex++)
		{
			Destroy(places[placeIndex]);
		}
		this.SetNextPad();
	}

	public virtual void ProcGenTerrain()
	{
		int emptyDetail = 0;
		Terrain terrain = null;
		TerrainData terrainData = null;
		terrain = ((Terrain)GameObject.Find("Terrain").transform.GetComponent(typeof(Terrain)));
		terrainData = terrain.terrainData;
		int heightmapWidth = terrainData.heightmapWidth;
		int heightmapHeight = terrainData.heightmapHeight;
		int detailWidth = terrainData.detailWidth;
		int detailHeight = terrainData.detailHeight;
		float[,] heights = terrainData.GetHeights(0, 0, heightmapWidth, heightmapHeight);
		// Random.Range with integer bounds excludes the upper one, so each noise offset falls
		// between 1 and 99999.
		float offset1 = UnityEngine.Random.Range(1, 100000);
		float offset2 = UnityEngine.Random.Range(1, 100000);
		float offset3 = UnityEngine.Random.Range(1, 100000);
		float offset4 = UnityEngine.Random.Range(1, 100000);
		float scale1 = UnityEngine.Random.Range(120f, 160f);
		float scale2 = UnityEngine.Random.Range(70f, 100f);
		float scale3 = UnityEngine.Random.Range(40f, 50f);
		float scale4 = UnityEngine.Random.Range(17f, 25f);
		for (int row = 0; row < heightmapHeight; row++)
		{
			for (int col = 0; col < heightmapWidth; col++)
			{
				// Four layers of Perlin noise, each at a finer scale: the base is multiplied by
				// 1.2, and the other three are centred on zero and weighted 0.5, 0.25 and 0.125.
				float noise1 = Mathf.PerlinNoise(offset1 + col / scale1, offset1 + row / scale1) * 1.2f;
				float noise2 = Mathf.PerlinNoise(offset2 + col / scale2, offset2 + row / scale2);
				float noise3 = Mathf.PerlinNoise(offset3 + col / scale3, offset3 + row / scale3);
				float noise4 = Mathf.PerlinNoise(offset4 + col / scale4, offset4 + row / scale4);
				// Values below 0.3 in the finest layer are divided by four, which deepens its low
				// spots.
				if (noise4 < 0.3f)
				{
					noise4 /= 4f;
				}
				noise2 = (noise2 - 0.5f) * 0.5f;
				noise3 = (noise3 - 0.5f) * 0.25f;
				noise4 = (noise4 - 0.5f) * 0.125f;
				// Worked example: noise1 of 0.5 × 1.2 = 0.6, noise2 of 0.7 gives 0.1, noise3 of
				// 0.5 gives 0, and noise4 of 0.2 gives 0.05, which becomes -0.05625. The height is
				// about 0.644, inside the 0–1 range that the clamps below keep.
				float height = noise1 + noise2 + noise3 + noise4;
				if (height > 1f)
				{
					height = 0.999f;
				}
				if (height < 0f)
				{
					height = 0.001f;
				}
				heights[col, row] = height;
			}
		}
		terrainData.SetHeights(0, 0, heights);
		float[,,] alphamaps = new float[terrainData.alphamapWidth, terrainData.alphamapHeight, 4];
		Vector3 heightmapScale = terrainData.heightmapScale;
		for (int row = 0; row < terrainData.alphamapHeight; row++)
		{
			for (int col = 0; col < terrainData.alphamapWidth; col++)
			{
				float normX = col * 1f / (terrainData.alphamapWidth - 1);
				float normY = row * 1f / (terrainData.alphamapHeight - 1);
				// The height is normalised by the heightmap scale, and the steepness is divided by
				// 90 so that a vertical slope gives 1.
				float normHeight = terrainData.GetInterpolatedHeight(normY, normX) / heightmapScale.y;
				float steepness = terrainData.GetSteepness(normY, normX) / 90f;
				float[] splatWeights = new float[4];
				// Four ground layers: layer 0 for low ground, layer 1 for flat, lower ground,
				// layer 2 for steep slopes and layer 3 for high ground.
				splatWeights[0] = 0.2f + (1f - normHeight) * 2f;
				splatWeights[1] = Mathf.Clamp((1f - steepness * steepness) * 3f - normHeight * 5f, 0f, 5f);
				splatWeights[2] = steepness * steepness * 12f;
				splatWeights[3] = normHeight * normHeight * 3f;
				float weightSum = 0f;
				for (int m = 0; m < 4; m++)
				{
					weightSum += splatWeights[m];
				}
				// The weights are divided by their sum so they total 1. Example: normHeight 0.5 on
				// flat ground gives 1.2, 0.5, 0 and 0.75, with a sum of 2.45, so about 0.49, 0.20,
				// 0 and 0.31.
				for (int n = 0; n < 4; n++)
				{
					splatWeights[n] /= weightSum;
					alphamaps[col, row, n] = splatWeights[n];
				}
			}
		}
		terrainData.SetAlphamaps(0, 0, alphamaps);
		int[,] detailLayer0 = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 0);
		int[,] detailLayer1 = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 1);
		int[,] detailLayer2 = terrainData.GetDetailLayer(0, 0, terrainData.detailWidth, terrainData.detailHeight, 2);
		for (int row = 0; row < terrainData.detailHeight; row++)
		{
			for (int col = 0; col < terrainData.detailWidth; col++)
			{
				float normX = col * 1f / (terrainData.detailWidth - 1);
				float normY = row * 1f / (terrainData.detailHeight - 1);
				// Every detail cell is cleared first; only slopes under 30 degrees are given
				// detail again.
				detailLayer0[col, row] = emptyDetail;
				detailLayer1[col, row] = emptyDetail;
				detailLayer2[col, row] = emptyDetail;
				if (terrainData.GetSteepness(normY, normX) < 30f)
				{
					// The density runs from 0 to 16, values under 5 become 0, and the rest are
					// divided by 2.5, so a cell holds either 0 or a count from 2 to 6.
					float density = Mathf.PerlinNoise(offset2 + row / (scale1 * 2f), offset2 + col / (scale1 * 2f)) * 16f;
					if (density < 5f)
					{
						density = 0f;
					}
					density /= 2.5f;
					// A roll from 0 to 10 places the cell's detail in layer 0 about 70 percent of
					// the time, in layer 1 about 20 percent and in layer 2 about 10 percent.
					float roll = UnityEngine.Random.Range(0f, 10f);
					if (roll < 7f)
					{
						detailLayer0[col, row] = (int)density;
					}
					if (roll >= 7f && roll < 9f)
					{
						detailLayer1[col, row] = (int)density;
					}
					if (roll > 9f)
					{
						detailLayer2[col, row] = (int)density;
					}
				}
			}
		}
		terrainData.SetDetailLayer(0, 0, 0, detailLayer0);
		terrainData.SetDetailLayer(0, 0, 1, detailLayer1);
		terrainData.SetDetailLayer(0, 0, 2, detailLayer2);
		GameObject[] pads = new GameObject[]
		{
			this.pad1,
			this.pad2,
			this.pad3,
			this.padFinal,
			GameObject.Find("Pad - Home")
		};
		for (int padIndex = 0; padIndex < pads.Length; padIndex++)
		{
			// Each pad, including "Pad - Home", lands within 800 units of (1000, 1000); the
			// positions are turned into grid cells as if the terrain were 2000 units across.
			Vector2 padSpot = new Vector2(1000f, 1000f) + UnityEngine.Random.insideUnitCircle * 800f;
			int heightRow = (int)(padSpot.y / 2000f * heightmapHeight);
			// Example: padSpot.x of 1400 on a heightmap 513 wide gives a column of (int)(0.7 ×
			// 513) = 359.
			int heightCol = (int)(padSpot.x / 2000f * heightmapWidth);
			int detailRow = (int)(padSpot.y / 2000f * detailHeight);
			int detailCol = (int)(padSpot.x / 2000f * detailWidth);
			float padHeight = heights[heightRow, heightCol];
			for (int row = -4; row < 5; row++)
			{
				for (int col = -4; col < 5; col++)
				{
					detailLayer0[detailRow + row, detailCol + col] = emptyDetail;
					detailLayer1[detailRow + row, detailCol + col] = emptyDetail;
					detailLayer2[detailRow + row, detailCol + col] = emptyDetail;
					// A 9×9 block around the pad is cleared of detail. Its inner 7×7 is set flat
					// to the pad's height, and its outer ring is moved halfway towards that height
					// to soften the edge.
					if (row == -4 || row == 4 || col == -4 || col == 4)
					{
						heights[heightRow + row, heightCol + col] = (heights[heightRow + row, heightCol + col] + padHeight) / 2f;
					}
					else
					{
						heights[heightRow + row, heightCol + col] = padHeight;
					}
				}
			}
			// The pad sits on the flattened height, converted to world units by the heightmap
			// scale.
			pads[padIndex].transform.position = new Vector3(padSpot.x, heights[heightRow, heightCol] * heightmapScale.y, padSpot.y);
		}
		// The edited heights and details are written back, so the flattened pad sites replace the
		// earlier results.
		terrainData.SetHeights(0, 0, heights);
		terrainData.SetDetailLayer(0, 0, 0, detailLayer0);
		terrainData.SetDetailLayer(0, 0, 1, detailLayer1);
		terrainData.SetDetailLayer(0, 0, 2, detailLayer2);
		GameObject[] treePrefabs = new GameObject[]
		{
			(GameObject)Resources.Load("Lace Acacia Tree - group 3", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - group 5", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - single bent", typeof(GameObject)),
			(GameObject)Resources.Load("Lace Acacia Tree - single tall", typeof(GameObject))
		};
		// The loop bound is rolled again at every check, so the number of clusters ends up between
		// 13 and 20.
		for (int cluster = 0; cluster < UnityEngine.Random.Range(13, 21); cluster++)
		{
			Vector2 clusterCenter = UnityEngine.Random.insideUnitCircle * 700f;
			// The per-cluster bound is also rolled at each check, giving 1 to 7 trees, each within
			// 65 units of the cluster centre.
			for (int tree = 0; tree < UnityEngine.Random.Range(1, 8); tree++)
			{
				Vector3 spawnPoint = new Vector3(1000f + clusterCenter.x + UnityEngine.Random.Range(-65f, 65f), 300f, 1000f + clusterCenter.y + UnityEngine.Random.Range(-65f, 65f));
				// SampleHeight reads the terrain height at the point's x and z, so the 300 in y
				// only makes up the point and does not set the height.
				GameObject spawned = (GameObject)Instantiate(treePrefabs[UnityEngine.Random.Range(0, treePrefabs.Length)], new Vector3(spawnPoint.x, terrain.SampleHeight(spawnPoint), spawnPoint.z), Quaternion.identity);
				spawned.transform.localScale = new Vector3(UnityEngine.Random.Range(2.5f, 3.2f), UnityEngine.Random.Range(2.5f, 3.2f), UnityEngine.Random.Range(2.5f, 3.2f));
				// Each tree is tilted between -8 and 5 degrees on x and z and turned between -179
				// and 178 degrees about its up axis.
				spawned.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(-8f, 5f), UnityEngine.Random.Range(-179, 179), UnityEngine.Random.Range(-8f, 5f));
			}
		}
		GameObject[] propPrefabs = new GameObject[]
		{
			(GameObject)Resources.Load("JagNut-Terrain", typeof(GameObject)),
			(GameObject)Resources.Load("TriHorn-Terrain", typeof(GameObject)),
			(GameObject)Resources.Load("SpikedClam-Terrain", typeof(GameObject))
		};
		// As with the trees, the bound is rolled at each check, giving 5 to 7 props.
		for (int prop = 0; prop < UnityEngine.Random.Range(5, 8); prop++)
		{
			Vector2 clusterCenter = UnityEngine.Random.insideUnitCircle * 700f;
			Vector3 spawnPoint = new Vector3(1000f + clusterCenter.x + UnityEngine.Random.Range(-65f, 65f), 300f, 1000f + clusterCenter.y + UnityEngine.Random.Range(-65f, 65f));
			GameObject spawned = (GameObject)Instantiate(propPrefabs[UnityEngine.Random.Range(0, propPrefabs.Length)], new Vector3(spawnPoint.x, terrain.SampleHeight(spawnPoint), spawnPoint.z), Quaternion.identity);
			spawned.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(-8f, 5f), UnityEngine.Random.Range(-179, 179), UnityEngine.Random.Range(-8f, 5f));
		}
		this.terrainDone = true;
	}

	public virtual void UpdateHUD()
	{
		// Runs only between "GO!" and winning, so the timer and fuel readouts freeze at the
		// finish.
		if (this.gameOn && !this.aWinnerIsYou)
		{
			this.gameTimer = Time.time - this.startTime;
			if (this.showFPS)
			{
				// The "#" format rounds to a whole number, so 12.6 is shown as "13".
				this.hudTime.text = this.fps.ToString("#");
			}
			else
			{
				this.hudTime.text = this.gameTimer.ToString("#");
			}
			float fuelLeft = this.fuelAvailable - this.fuelUsed;
			if (fuelLeft < 0f)
			{
				fuelLeft = 0f;
			}
			this.hudFuel.text = fuelLeft.ToString("#");
			Vector3 localScale = this.fuelBarObject.transform.localScale;
			// The bar's z scale is the fraction of fuel left: with 25 of 100 used, it is 0.75.
			localScale.z = fuelLeft / this.fuelAvailable;
			this.fuelBarObject.transform.localScale = localScale;
		}
	}

	public virtual void UpdateFPS()
	{
		this.frames++;
		float now = Time.realtimeSinceStartup;
		// Frames are counted over windows of at least 0.5 real seconds; for example, 40 frames in
		// 0.52 s give about 76.9 fps.
		if (now > this.lastInterval + this.updateInterval)
		{
			this.fps = (float)(this.frames / (now - this.lastInterval));
			this.frames = 0;
			this.lastInterval = now;
		}
	}

	public virtual IEnumerator BlackOff()
	{
		// After a 0.2 s wait, alpha falls by 0.033 roughly every 0.033 s, about 31 steps, before
		// the cover is switched off.
		yield return new WaitForSeconds(0.2f);
		float alpha = 1f;
		while (alpha > 0f)
		{
			this.blacknessObject.renderer.material.color = new Color(0f, 0f, 0f, alpha);
			yield return new WaitForSeconds(0.033f);
			alpha -= 0.033f;
		}
		this.blacknessObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
		this.blacknessObject.SetActive(false);
	}

	public virtual IEnumerator BlackOn()
	{
		// The cover is switched on fully transparent and ends at exactly alpha 1, so the screen is
		// fully black before a scene loads.
		this.blacknessObject.renderer.material.color = new Color(0f, 0f, 0f, 0f);
		this.blacknessObject.SetActive(true);
		float alpha = 0f;
		while (alpha < 1f)
		{
			this.blacknessObject.renderer.material.color = new Color(0f, 0f, 0f, alpha);
			yield return new WaitForSeconds(0.033f);
			alpha += 0.033f;
		}
		this.blacknessObject.renderer.material.color = new Color(0f, 0f, 0f, 1f);
	}

	public virtual IEnumerator LoadMainMenu()
	{
		yield return StartCoroutine_Auto(this.BlackOn());
		// Scene index 1 is loaded as the main menu.
		Application.LoadLevel(1);
	}

	public virtual IEnumerator FlashBest(string message)
	{
		this.hudBest.text = message;
		bool whichColor = false;
		int count = 0;
		// Twelve half-second steps, six seconds in all, alternate rich-text colours starting with
		// yellow; the last one shown is teal.
		while (count < 12)
		{
			if (whichColor)
			{
				this.hudBest.text = "<color=teal>" + message + "</color>";
			}
			if (!whichColor)
			{
				this.hudBest.text = "<color=yellow>" + message + "</color>";
			}
			yield return new WaitForSeconds(0.5f);
			whichColor = !whichColor;
			count++;
		}
	}

	public virtual IEnumerator StartCountdown()
	{
		// The countdown takes 6 scaled seconds in three 2-second steps. At "GO!" it starts the
		// timer, switches on the HUD and puts back the full thrust values from the constructor.
		ParticleSystem goParticle = (ParticleSystem)this.startSignObject.GetComponent("ParticleSystem");
		yield return new WaitForSeconds(2f);
		this.audio.clip = this.countdown1;
		this.audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
		this.audio.Play();
		this.startText.text = "Get Ready";
		yield return new WaitForSeconds(2f);
		this.audio.clip = this.countdown1;
		this.audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
		this.audio.Play();
		this.startText.text = "Get Set";
		yield return new WaitForSeconds(2f);
		this.audio.clip = this.countdown2;
		this.audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
		this.audio.Play();
		this.startText.text = "GO!";
		this.startTime = Time.time;
		this.hudTime.text = "0";
		this.hudFuel.text = this.fuelAvailable.ToString("#");
		this.gameOn = true;
		this.thrustPowerSingle = 450f;
		this.thrustPowerForward = 400f;
		this.thrustPowerCorrect = 25f;
		this.thrustPowerRotate = 800f;
		goParticle.Play();
		yield return new WaitForSeconds(0.4f);
		// The sign is removed 0.4 s after its particles start playing.
		Destroy(this.startSignObject);
	}

	[HideInInspector]
	public static bool autoPilot = true;

	[HideInInspector]
	public static bool gamePaused;

	[HideInInspector]
	public static bool landedFL;

	[HideInInspector]
	public static bool landedFR;

	[HideInInspector]
	public static bool landedBL;

	[HideInInspector]
	public static bool landedBR;

	[HideInInspector]
	public static GameObject whichPad;

	private GameObject pad1;

	private bool landed1;

	private GameObject pad2;

	private bool landed2;

	private GameObject pad3;

	private bool landed3;

	private GameObject padFinal;

	private GameObject landedLight1;

	private GameObject landedLight2;

	private GameObject landedLight3;

	private GameObject landedLightFinal;

	private GameObject nextPad;

	private bool finalUnlocked;

	private bool aWinnerIsYou;

	private bool pauseMenu;

	[HideInInspector]
	public static bool landerBroken;

	private bool gameOver;

	private bool gameEnding;

	private bool newBestTime;

	private bool newBestFuel;

	private GameObject tankBL;

	private GameObject tankBR;

	private GameObject tankFL;

	private GameObject tankFR;

	private GameObject thrusterForward;

	private GameObject thrusterBackward;

	public ParticleSystem particlesBL;

	public ParticleSystem particlesBR;

	public ParticleSystem particlesFL;

	public ParticleSystem particlesFR;

	private ParticleEmitter particlesRotateLeft;

	private ParticleEmitter particlesRotateRight;

	private bool thrustOnBL;

	private bool thrustOnBR;

	private bool thrustOnFL;

	private bool thrustOnFR;

	private bool thrustOnRotateLeft;

	private bool thrustOnRotateRight;

	private GameObject camMainObject;

	public GameObject camOculusObject;

	public GameObject vrController;

	private GameObject targetTransporting;

	private float thrustPowerSingle;

	private float thrustPowerForward;

	private float thrustPowerCorrect;

	private float thrustPowerRotate;

	private float xboxUpPower;

	private float xboxLeftPower;

	private float xboxStrafeLeftPower;

	private float xboxStrafeRightPower;

	private bool autoLevel;

	private float angleX;

	private float angleZ;

	private bool keyForward;

	private bool keyBackward;

	private bool keyLeft;

	private bool keyRight;

	private bool keyThrust;

	private bool keyStrafeRight;

	private bool keyStrafeLeft;

	private float maxX;

	private float minX;

	private float maxZ;

	private float minZ;

	private bool keyHardFL;

	private bool keyHardFR;

	private bool keyHardBL;

	private bool keyHardBR;

	private bool keyHardRotateRight;

	private bool keyHardRotateLeft;

	private bool keyHardThrust;

	private float finishTime;

	private float finishFuel;

	private float bestTime;

	private float bestFuel;

	public GameObject fireworksPrefab;

	public Text hudTime;

	public Text hudBest;

	public Text hudFuel;

	private Text startText;

	private Text startTextBestTime;

	private Text startTextBestFuel;

	private string currentSave;

	private string hudFinishTime;

	private string hudFinishFuel;

	private string bestTimeString;

	public GameObject indicatorLight1;

	public GameObject indicatorLight2;

	public GameObject indicatorLight3;

	public GameObject indicatorLightFinal;

	public GameObject hardModeObject;

	public Material materialIndicatorRed;

	public Material materialIndicatorYellow;

	public Material materialIndicatorGreen;

	public GameObject compassObject;

	public GameObject compassRingObject;

	public GameObject fuelBarObject;

	private bool compassRingOn;

	public Material materialCompassRingOn;

	public Material materialCompassRingOff;

	private GameObject pauseMenuObject;

	public Material materialMenuOn;

	public Material materialMenuOff;

	/// <summary>
	/// Holds the highlighted item's material from before it was lit, so ActivateMenuObject can put
	/// it back; the music branches in Update set it to the lit material.
	/// </summary>
	private object lastMaterial;

	private GameObject menuMain;

	private GameObject menuRestart;

	private GameObject activeMenuObject;

	private GameObject musicPauseObject;

	private GameObject musicPlayObject;

	private GameObject musicNextObject;

	private GameObject nextLevelObject;

	private GameObject musicLabelObject;

	public AudioClip sndTap;

	public AudioClip sndMenuSelect;

	public AudioClip sndGoBoom;

	private GameObject oculusCursor;

	private float normalTimeScale;

	private float slowTimeScale;

	private float normalFixedDelta;

	private float slowFixedDelta;

	private float normalMaxDelta;

	private float slowMaxDelta;

	private float gameTimer;

	private Vector3 localTarget;

	private float targetAngle;

	private bool trailsOn;

	public AudioClip[] padLandSounds;

	public AudioClip[] restartSounds;

	public AudioClip[] station1Sounds;

	public AudioClip[] station2Sounds;

	public AudioClip[] station3Sounds;

	public AudioClip[] finishedSounds;

	public AudioClip[] bestSounds;

	public AudioClip countdown1;

	public AudioClip countdown2;

	public Material greenLight;

	public Material redLight;

	public GameObject landerFire;

	public GameObject landerBoom;

	/// <summary>
	/// Thrust adds one unit a second, so the 100 units of fuelAvailable give 100 seconds of lift.
	/// </summary>
	private float fuelUsed;

	private float fuelAvailable;

	/// <summary>
	/// Menu position, kept between 1 and 6 as an index into xObject.
	/// </summary>
	private int currentX;

	/// <summary>
	/// Slot 0 is never filled; slots 1 to 6 hold the menu items in walk order.
	/// </summary>
	private GameObject[] xObject;

	private float lastXTime;

	private int i;

	private bool launching;

	private bool xboxMode;

	private bool terrainDone;

	private float updateInterval;

	private double lastInterval;

	private int frames;

	private float fps;

	private bool showFPS;

	private GameObject blacknessObject;

	private bool gameOn;

	private GameObject startSignObject;

	private float startTime;
}
