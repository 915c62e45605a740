using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LanderMainRR : MonoBehaviour
{
    GameObject nextRing;

    bool finalUnlocked = false;
    // VR
    bool aWinnerIsYou = false;
    bool pauseMenu = false;

    public static bool landerBroken;
    public static bool autoPilot = true;       // toggle xbox control
    bool gameOver = false; // Turns into true when the player presses R in the "Oh no" screen to break the code loop    
    bool gameEnding = false; // lets certain functions know the road has terminated and you should be dead

    // Special effects.
    bool newBestTime = false;

    GameObject tankBL;
    GameObject tankBR;
    GameObject tankFL;
    GameObject tankFR;
    GameObject thrusterForward;
    GameObject thrusterBackward;

    public ParticleSystem particlesBL;
    public ParticleSystem particlesBR;
    public ParticleSystem particlesFL;
    public ParticleSystem particlesFR;
    ParticleEmitter particlesRotateLeft;
    ParticleEmitter particlesRotateRight;

    // Thrusters.  These turn on and off when the player presses the keys.
    bool thrustOnBL = false, thrustOnBR = false, thrustOnFL = false, thrustOnFR = false, thrustOnRotateLeft = false, thrustOnRotateRight = false;

    // The cameras - Main (normal mode) and Oculus (VR). Both objects must be in the scene, only one turned on.
    GameObject camMainObject;
    public GameObject camOculusObject;
    public GameObject vrController;

    // This targetTransporting object is sent through rings.
    GameObject targetTransporting;

    // XBOX
    // Thruster strength controls.  This is related to the mass of the ship. Tweak carefully. 
    // I have the particles set to a single fixed amount, but if you want to change them back, you can
    float thrustPowerSingle = 450;
    float thrustPowerForward = 400;
    float thrustPowerCorrect = 25;
    float thrustPowerRotate = 800;
    float xboxUpPower = 1;
    float xboxLeftPower = 1;

    float xboxStrafeLeftPower = 1;

    float xboxStrafeRightPower = 1;
    
    // autoLevel is a cheat for the controller, I don't think I use it anymore.
    bool autoLevel = false; // levels the ship automatically
    float angleX;
    float angleZ;

    // Cheats
    bool keyForward = false; // forward thruster
    bool keyBackward = false; // backward thruster strafe
    bool keyLeft = false; // left thruster
    bool keyRight = false; // right thruster

    bool keyThrust = false; // lifts.  all.

    bool keyStrafeRight = false; // strafe right thruster

    bool keyStrafeLeft = false; // strafe left thruster

    float maxX = 70;
    float minX = -90;
    float maxZ = 5;
    float minZ = -80;

    bool keyHardFL = false, keyHardFR = false, keyHardBL = false, keyHardBR = false, keyHardRotateRight = false, keyHardRotateLeft = false, keyHardThrust = false;

    // Timer related stuffs
    float finishTime = new float();
    float bestTime;
    public GameObject fireworksPrefab;
    public Text hudTime;
    public Text hudBest;
    Text startText;
    Text startTextBestTime;
    string currentSave;
    string hudFinishTime;
    string bestTimeString;

    // Easter egg
    public GameObject hardModeObject;

	// Indicator bits and pieces
    public Material materialIndicatorRed;  // Next ring color
    public Material materialIndicatorYellow;  // No longer used - may want to blink the next ring instead
    public Material materialIndicatorGreen; // Passed rings color

    // Compass
    public GameObject compassObject;
    public GameObject compassRingObject;
    bool compassRingOn = false;
    public Material materialCompassRingOn;
    public Material materialCompassRingOff;

    // Menu items
    GameObject pauseMenuObject;
    public Material materialMenuOn;
    public Material materialMenuOff;
    object lastMaterial;
    GameObject menuMain;
    GameObject menuRestart;
    GameObject activeMenuObject;
    GameObject musicPauseObject;
    GameObject musicPlayObject;
    GameObject musicNextObject;
    GameObject musicTextObject;
    GameObject nextLevelObject;
    GameObject musicLabelObject;

    // sounds
    public AudioClip sndTap;
    public AudioClip sndMenuSelect;
    public AudioClip sndGoBoom;

    GameObject oculusCursor;

    // The slowdown code for game pause.
    float normalTimeScale = 1;
    float slowTimeScale = 0.05f;

    /// <summary>
    /// Each slow value is the normal value times slowTimeScale: 0.0133 × 0.05 = 0.000665 and 0.133
    /// × 0.05 = 0.00665. Scaling the physics step along with timeScale keeps the same number of
    /// physics steps per real second, so slowed motion stays smooth. Change these in pairs.
    /// </summary>
    float normalFixedDelta = 0.0133f;
    float slowFixedDelta = 0.000665f;

    float normalMaxDelta = 0.133f;
    float slowMaxDelta = 0.00665f;

    public static bool gamePaused;

    // Game countdown
    float gameTimer;

    // VR headset stuffs
    Vector3 localTarget;
    float targetAngle;
    bool trailsOn = false;

    // ---------------  AUDIO CLIP GROUPS -------------------------->

    // Pad Audio is played when you crash on a platform- THIS IS ON
    public AudioClip[] padLandSounds;

    // Restart Audio is played when the level resets.
    public AudioClip[] restartSounds;

    // Stations: 1 -> A,B,C
    public AudioClip[] station1Sounds;

    // Stations: 2 -> D,E,F
    public AudioClip[] station2Sounds;

    // Stations: 3 -> G,H,I
    public AudioClip[] station3Sounds;

    // "Finished" Audio is creepy "This course must have been deadly" voices- THIS IS ON
    public AudioClip[] finishedSounds;

    // "Best" Audio are congrats clips
    public AudioClip[] bestSounds;

    // "Countdown" one and two are low tones that play during the countdown.  Three is a tone to indicate "GO" state.
    public AudioClip countdown1;
    public AudioClip countdown2;

    public Material greenLight;
    public Material redLight;

    // ----------FIRE AND EXPLOSIONS--------->
    public GameObject landerFire;
    public GameObject landerBoom;

   // X counter

    int currentX = 0;  // This counts the number of Xs (NextTankX) and when it hits 48 it calls the fire game over screen
    GameObject[] xObject; //This is an array of the NEXT TANK Xs
    float lastXTime = new float();
    int i = 0;
    bool launching = false;

    // XBox mode needs this
    bool xboxMode = false;

    // New functions to handle loading of terrains
    bool terrainDone = true;

    public GameObject[] rings;
    int currentRing = 0;
    int finalRing = 0;

	public virtual void Awake()
	{
        // These objects must be named exactly this way!
       
        // Lander engine objects (this is a game object that has the particle emitters on it, when you turn on a thruster, you turn these objects on). Uses Find("name") because there are multiple objects with the same name.  Rename this and you will break the code.
        tankBL = GameObject.Find("Lander v3 - Tank BL");
        tankBR = GameObject.Find("Lander v3 - Tank BR");
        tankFL = GameObject.Find("Lander v3 - Tank FL");
        tankFR = GameObject.Find("Lander v3 - Tank FR");
        thrusterForward = GameObject.Find("Lander v3 - Thruster forward");
        thrusterBackward = GameObject.Find("Lander v3 - Thruster backward");

        particlesRotateLeft = (ParticleEmitter)GameObject.Find("ThrustParticles RotateR").GetComponent(typeof(ParticleEmitter));
        particlesRotateRight = (ParticleEmitter)GameObject.Find("ThrustParticles RotateL").GetComponent(typeof(ParticleEmitter));

        // The cameras - select one and activate it in the inspector, so select Camera Main or Camera Oculus.
        camMainObject = GameObject.Find("Main Camera");

        // I use this game object for cursor on Oculus
        oculusCursor = GameObject.Find("OculusCursor");

        // These objects must be named exactly this way.  You can move them somewhere else (underwater, or rename them to "Unused Menu Skin - " and they won't show.
        pauseMenuObject = GameObject.Find("Pasue Menu - wrap");
        menuMain = GameObject.Find("Skin-MainMenu");
        menuRestart = GameObject.Find("Skin-Restart Level");
        musicPauseObject = GameObject.Find("skin-pause");
        musicTextObject = GameObject.Find("skin-music");
        musicPlayObject = GameObject.Find("skin-play");
        musicNextObject = GameObject.Find("skin-skip");
        nextLevelObject = GameObject.Find("skin-next level");
        musicLabelObject = GameObject.Find("skin-music");

        // The teleporting animation--you spawn at the target in the next level after passing through the ring.
        targetTransporting = GameObject.Find("targetTransporting");

        startSignObject = GameObject.Find("StartSign");
        blacknessObject = GameObject.Find("blackness");

        // Text items fo In-Game display
        startText = (Text)GameObject.Find("TextGetReady").GetComponent(typeof(Text));
        startTextBestTime = (Text)GameObject.Find("TextBestTime").GetComponent(typeof(Text));

        starsImage = (Image)GameObject.Find("ImageStars").GetComponent("Image");
        collect1Image = (Image)GameObject.Find("ImageCollect1").GetComponent("Image");
        collect2Image = (Image)GameObject.Find("ImageCollect2").GetComponent("Image");
        collect3Image = (Image)GameObject.Find("ImageCollect3").GetComponent("Image");

        starMessage = (Text)GameObject.Find("TextNextStar").GetComponent("Text");;

        // GameObject.Find only returns active objects. These menu objects must be active in the
        // scene when Awake runs, and are hidden right after being found.
        bestScoreMenuObject = GameObject.Find("skin-BestTime");
        bestScoreMenuObject.SetActive(false);

        newStarMenuObject = GameObject.Find("skin-NewStar");
        newStarMenuObject.SetActive(false);

         // New things
        camComponent = (Camera)camMainObject.GetComponent("Camera");
        camComponent.fieldOfView = theOracle.fov;

        // The two branches are exact opposites, so exactly one camera setup is applied. VR
        // disables the main camera and uses a lower camera offset and a shorter follow distance.
        if (theOracle.prefsOculusMode)
        {
            vrController.active = true;
            ((Camera) camMainObject.GetComponent(typeof(Camera))).enabled = false;
            CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
            CameraFollower.cameraOffset = new Vector3(0, 2.03f, 0);
            CameraFollower.cameraDistance = 3.6f;
            Screen.lockCursor = true;
            Screen.showCursor = false;
        }
        if (!theOracle.prefsOculusMode)
        {
            vrController.active = false;
            ((Camera)camMainObject.GetComponent(typeof(Camera))).enabled = true;
            CameraFollower.cameraTargetOffset = new Vector3(0, 2.03f, 0);
            CameraFollower.cameraOffset = new Vector3(0, 3.5f, 0);
            CameraFollower.cameraDistance = 5.05f;
            Screen.lockCursor = false;
            Screen.showCursor = false;
        }
   }

    public virtual void Start()
    {
        // Without theOracle the game restarts from scene 0. The load happens later, so the rest of
        // Start still runs.
        if (!GameObject.Find("theOracle")) Application.LoadLevel(0);
        targetTransporting.SetActive(false);

        // Ring saves are "RRlevel-" + level + mode, the key theOracle's recount and MenuButton's
        // level panel read. Level 26 in normal mode gives "RRlevel-26Normal".
        currentSave = "RRlevel-" + theOracle.currentLevelID;
        if (theOracle.prefsAutoPilot) currentSave = currentSave + "Normal";
        else currentSave = currentSave + "Hard";

        if (theOracle.prefsMusicPaused)
        {
            musicPauseObject.renderer.material = materialMenuOn;
            musicPlayObject.renderer.material = materialMenuOff;
            SoundManager.StopMusic();
        }
        else
        {
            musicPlayObject.renderer.material = materialMenuOn;
            musicPauseObject.renderer.material = materialMenuOff;
        }
        hardModeObject.active = !theOracle.prefsAutoPilot;
        autoPilot = theOracle.prefsAutoPilot;

        // 999 stands for no recorded time, and a missing star count reads as 0.
        if (PlayerPrefs.HasKey(currentSave + "-BestTime")) bestTime = PlayerPrefs.GetFloat(currentSave + "-BestTime");
        else bestTime = 999;
        numStars = PlayerPrefs.GetInt(currentSave + "-NumStars");

        // These statics keep their values across scene loads, so they are cleared for each run.
        landerBroken = false;
        pauseMenu = false;
        gamePaused = false;
        gameTimer = 0;

        startTextBestTime.text = "Best Time: " + bestTime.ToString("#.0");
        if (theOracle.prefsAutoPilot)
        {
            if (numStars == 0) starsImage.sprite = stars0;
            if (numStars == 1) starsImage.sprite = stars1;
            if (numStars == 2) starsImage.sprite = stars2;
            if (numStars == 3) starsImage.sprite = stars3;
            if (numStars == 0) starMessage.text = "Finish level to earn 1 star";
            if (numStars == 1) starMessage.text = "Score " + theOracle.starValues[theOracle.currentLevelID, 2] + " to earn 2nd star";
            if (numStars == 2) starMessage.text = "Score " + theOracle.starValues[theOracle.currentLevelID, 3] + " to earn 3rd star";
            if (numStars == 3) starMessage.text = "All 3 stars earned!";
        }
        else
        {
            if (numStars == 0) starsImage.sprite = starsHard0;
            if (numStars == 1) starsImage.sprite = starsHard1;
            if (numStars == 0) starMessage.text = "Finish level to earn a star";
            if (numStars == 1) starMessage.text = "Hard Mode star earned!";
        }

        // The rings are passed in array order. The next one is red with its particles playing.
        finalRing = rings.Length - 1;
        currentRing = 0;
        nextRing = rings[0];
        rings[0].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorRed;
        ((ParticleSystem)rings[0].GetComponent(typeof(ParticleSystem))).Play();

        oculusCursor.SetActive(false);
        // Slot 0 stays empty. The menu slots are 1 to 6, starting on the main-menu item.
        xObject = new GameObject[7];
        xObject[1] = menuMain;
        xObject[2] = nextLevelObject;
        xObject[3] = menuRestart;
        xObject[4] = musicPauseObject;
        xObject[5] = musicPlayObject;
        xObject[6] = musicNextObject;
        currentX = 1;
        ActivateMenuObject(xObject[currentX]);
        lastInterval = Time.realtimeSinceStartup;
        InvokeRepeating("UpdateHUD", 0.01f, 1);
        particlesBL.enableEmission = false;
        particlesBR.enableEmission = false;
        particlesFL.enableEmission = false;
        particlesFR.enableEmission = false;
        StartCoroutine(BlackOff());
        StartCoroutine(StartCountdown());

        // Thrust is cut during the countdown, StartCountdown puts the full values back at GO.
        thrustPowerSingle = 150;
        thrustPowerForward = 133.33333f;
        thrustPowerCorrect = 8.333333f;
        thrustPowerRotate = 400;
    }

    public virtual void Update()
    {
        UpdateFPS();
        keyThrust = Input.GetButton("Thrust") || Input.GetButton("xbox thrust");
        keyForward = Input.GetButton("Forward") || Input.GetAxis("xbox up") < -0.2f;
        keyBackward = Input.GetButton("Backward") || Input.GetAxis("xbox up") > 0.2f;
        keyLeft = Input.GetButton("Left") || Input.GetAxis("xbox left") < -0.2f;
        keyRight = Input.GetButton("Right") || Input.GetAxis("xbox left") > 0.2f;

        // Flight runs from the countdown on (cut thrust until GO) and stops while the menu shows or
        // once the lander is broken. Thrust fires all four tanks. In hard mode Forward fires only
        // the back tanks and Backward only the front ones, and nothing levels the ship. In normal
        // mode the thrusters push and thrustPowerCorrect turns the ship back towards level.
        bool flying = !gamePaused && !landerBroken;
        thrustOnFL = flying && (keyThrust || (!autoPilot && keyBackward));
        thrustOnFR = thrustOnFL;
        thrustOnBL = flying && (keyThrust || (!autoPilot && keyForward));
        thrustOnBR = thrustOnBL;
        thrustOnRotateLeft = flying && keyLeft;
        thrustOnRotateRight = flying && keyRight;
        if (thrustOnFL)
        {
            rigidbody.AddForceAtPosition(transform.up * thrustPowerSingle * Time.deltaTime, tankFL.transform.position);
            rigidbody.AddForceAtPosition(transform.up * thrustPowerSingle * Time.deltaTime, tankFR.transform.position);
        }
        if (thrustOnBL)
        {
            rigidbody.AddForceAtPosition(transform.up * thrustPowerSingle * Time.deltaTime, tankBL.transform.position);
            rigidbody.AddForceAtPosition(transform.up * thrustPowerSingle * Time.deltaTime, tankBR.transform.position);
        }
        if (flying && autoPilot && keyForward) rigidbody.AddForceAtPosition(transform.forward * thrustPowerForward * Time.deltaTime, thrusterForward.transform.position);
        if (flying && autoPilot && keyBackward) rigidbody.AddForceAtPosition(-transform.forward * thrustPowerForward * Time.deltaTime, thrusterBackward.transform.position);
        if (thrustOnRotateLeft) rigidbody.AddRelativeTorque(0, -thrustPowerRotate * Time.deltaTime, 0);
        if (thrustOnRotateRight) rigidbody.AddRelativeTorque(0, thrustPowerRotate * Time.deltaTime, 0);

        // Tilt as -180 to 180: nose down or left side down is positive.
        angleX = transform.eulerAngles.x;
        angleZ = transform.eulerAngles.z;
        if (angleX > 180) angleX -= 360;
        if (angleZ > 180) angleZ -= 360;
        if (flying && autoPilot) rigidbody.AddRelativeTorque(-angleX * thrustPowerCorrect * Time.deltaTime, 0, -angleZ * thrustPowerCorrect * Time.deltaTime);

        particlesFL.enableEmission = thrustOnFL;
        particlesFR.enableEmission = thrustOnFR;
        particlesBL.enableEmission = thrustOnBL;
        particlesBR.enableEmission = thrustOnBR;
        particlesRotateLeft.emit = thrustOnRotateLeft;
        particlesRotateRight.emit = thrustOnRotateRight;

        // A hard hit (OnCollisionEnter) breaks the lander: fire, boom and the game over menu,
        // once.
        if (landerBroken && !gameEnding)
        {
            gameEnding = true;
            StartFire();
            GoBoom();
            GoodbyeCruelWorld();
        }

        // Pause shows or hides the menu. The finish and the crash show it through Winner and
        // GoodbyeCruelWorld.
        if (Input.GetButtonDown("Pause") && !aWinnerIsYou && !landerBroken)
        {
            pauseMenu = !pauseMenu;
            gamePaused = pauseMenu;
            if (pauseMenu) PauseTime();
            else UnPauseTime();
        }
        pauseMenuObject.active = pauseMenu;
        if (pauseMenu && !launching)
        {
            // MenuButton's 0.2 s gamepad gate, in real time because the menu shows in slowed
            // time.
            if ((keyLeft || keyRight) && Time.realtimeSinceStartup > lastXTime + 0.2f)
            {
                currentX = Mathf.Clamp(keyRight ? currentX + 1 : currentX - 1, 1, 6);
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.realtimeSinceStartup;
            }
            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Thrust") || Input.GetButtonDown("xbox thrust"))
            {
                audio.clip = sndMenuSelect;
                audio.Play();
                launching = activeMenuObject == menuMain || activeMenuObject == nextLevelObject || activeMenuObject == menuRestart;
                if (activeMenuObject == menuMain) StartCoroutine(LoadMainMenu());
                if (activeMenuObject == nextLevelObject) StartCoroutine(GotoNextLevel());
                if (activeMenuObject == menuRestart) StartCoroutine(ReloadLevel());
                // The chosen music item keeps the lit material when the highlight moves on.
                if (activeMenuObject == musicPauseObject)
                {
                    theOracle.prefsMusicPaused = true;
                    PlayerPrefs.SetInt("musicPaused", 1);
                    musicPlayObject.renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    SoundManager.StopMusic();
                }
                if (activeMenuObject == musicPlayObject)
                {
                    theOracle.prefsMusicPaused = false;
                    PlayerPrefs.SetInt("musicPaused", 0);
                    musicPauseObject.renderer.material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    // The menu's playlist, which carries on across the level loads.
                    SoundManager.PlayConnection("level-mainmenu");
                }
                if (activeMenuObject == musicNextObject) SoundManager.Next();
            }
        }
    }

    // A hit faster than 6 units a second is harder than a landing and breaks the lander, unless the
    // race is already won.
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > 6 && !aWinnerIsYou) landerBroken = true;
    }

    public virtual IEnumerator GotoNextLevel()
    {
        theOracle.currentLevelID++;
        // Level IDs wrap after 45, so finishing level 45 loads level 1 next (45 → 46 → 1).
        if (theOracle.currentLevelID > 45) theOracle.currentLevelID = 1;
        Destroy(menuMain);
        Destroy(menuRestart);
        Destroy(musicPlayObject);
        Destroy(musicPauseObject);
        Destroy(musicNextObject);
        Destroy(musicLabelObject);

        // Get rid of the wait
        UnPauseTime();

        // activate the teleport transporter charge and move it to the next level
        targetTransporting.SetActive(true);
        CameraFollower camTemp = (CameraFollower) camMainObject.GetComponent("CameraFollower");
        camTemp.target = targetTransporting.transform;
        // The camera follows the transporter for 1.5 s before the fade and level load.
        yield return new WaitForSeconds(1.5f);

        // Load next level

		yield return StartCoroutine(BlackOn());   
        Application.LoadLevel(theOracle.currentLevelID);
    }

    public virtual void ActivateMenuObject(GameObject whichObject)
    {
        // The previous item gets its saved material back and drops by 0.3 before the new item is
        // raised by 0.3. This keeps only one item raised at a time.
        if (activeMenuObject)
        {
            activeMenuObject.renderer.material = (Material)lastMaterial;
            activeMenuObject.transform.position = activeMenuObject.transform.position - activeMenuObject.transform.up * 0.3f;
        }


        // The new item's own material is stored so it can be restored when another item is chosen.
        lastMaterial = whichObject.renderer.material;

        whichObject.renderer.material = materialMenuOn;
        audio.clip = sndTap;
        // Small random pitch and volume changes keep repeated taps from sounding identical.
        audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
        audio.Play();
        activeMenuObject = whichObject;
        activeMenuObject.transform.position = activeMenuObject.transform.position + activeMenuObject.transform.up * 0.3f;
    }
    
    public virtual void PauseTime()
    {
        Time.timeScale = slowTimeScale;
        Time.fixedDeltaTime = slowFixedDelta;
        Time.maximumDeltaTime = slowMaxDelta;
    }
    public virtual void UnPauseTime()
    {
        Time.timeScale = normalTimeScale;
        Time.fixedDeltaTime = normalFixedDelta;
        Time.maximumDeltaTime = normalMaxDelta;
    }
    public virtual IEnumerator ReloadLevel()
    {
        yield return StartCoroutine(BlackOn());
        Application.LoadLevel(theOracle.currentLevelID);
    }

    public virtual IEnumerator PlayAudioClip(AudioClip clip, Vector3 position, float volume, float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject go = new GameObject("One shot audio");
        go.transform.position = position;
        AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.volume = volume;
        source.Play();
        // The temporary audio object is removed once the clip has had time to finish.
        GameObject.Destroy(go, clip.length);
    }
    public virtual void Winner()
    {
        //if it's a new best time, there are special audio clips
        if (newBestTime) StartCoroutine(PlayAudioClip(bestSounds[UnityEngine.Random.Range(0, bestSounds.Length)], rings[currentRing].transform.position, 1.0f, 0.1f));
        // Else, no special clips, let LastRing() handle it
		
        //figure out the star count and set the objects appropriately - first one is automatic, the others only in 120% mode.
        
        thisGameStars = 1;
        
        if (theOracle.prefsAutoPilot)
		{
			// Both checks run in order, so meeting the third threshold overrides the second.
			// Example: thresholds of 60 and 45 with a finish of 50 give 2 stars, and a finish of
			// 40 gives 3. Extra stars are only possible when prefsAutoPilot is on. Otherwise the
			// count stays at 1.
			if (	finishTime <= theOracle.starValues[theOracle.currentLevelID,2]	)
				thisGameStars = 2;

			if (	finishTime <= theOracle.starValues[theOracle.currentLevelID,3]	) 
				thisGameStars = 3;
        }
        //if the player has earned new stars this game, they appear on the menu.
        newStarsEarned = thisGameStars - numStars;
        if (newStarsEarned > 0)
        {
            newStarMenuObject.SetActive(true);
            PlayerPrefs.SetInt((currentSave + "-NumStars"), thisGameStars); //also up the player prefs score AND the Static total score
            if (theOracle.prefsAutoPilot)
            {
                theOracle.totalStars += newStarsEarned;
                PlayerPrefs.SetInt("totalStars", theOracle.totalStars);
            }
            else
            {
                theOracle.totalStarsHard += newStarsEarned;
                PlayerPrefs.SetInt("totalStarsHard", theOracle.totalStarsHard);
            }
        }

        StartCoroutine(FlashMenu());

        // Only gains of 1 to 3 get a message.
        if (newStarsEarned == 1) StartCoroutine(FlashBest("1 New Star!"));
        if (newStarsEarned == 2) StartCoroutine(FlashBest("2 New Stars!"));
        if (newStarsEarned == 3) StartCoroutine(FlashBest("3 New Stars!"));

        // Winner starts its flashing coroutines just before PauseTime. Their scaled waits then run
        // about twenty times slower in real time.
        gamePaused = true;
        pauseMenu = true;
        pauseMenuObject.active = true;
        // The menu is scaled up to 1.6 when shown at the finish or game-over pause.
        pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        PauseTime();

        // oculus mouse cursor
        oculusCursor.SetActive(true);
        // On desktop the system cursor is shown for the menu. In VR only oculusCursor is used.
        if (!theOracle.prefsOculusMode) Screen.showCursor = true;
    }
 	public virtual void GoodbyeCruelWorld()
 	{
 		gamePaused = true;
        pauseMenu = true;
        pauseMenuObject.active = true;
        pauseMenuObject.transform.localScale = new Vector3(1.6f,1.6f,1.6f);
        PauseTime();

        // oculus mouse cursor
        oculusCursor.SetActive(true);
        if(!theOracle.prefsOculusMode)Screen.showCursor = true;
 	}

	public virtual void StartFire()
    {
        GameObject go = (GameObject)Instantiate(landerFire, transform.position, transform.rotation); // this is the big fire
        // Parenting makes the effect move with the ship. It is destroyed after 15 s either way.
        go.transform.parent = gameObject.transform;	// the fire is always with the ship
        Destroy(go.gameObject, 15);
    }
    public virtual void GoBoom()
    {
    	// Instantiate the fire with the ship
        GameObject go = (GameObject)Instantiate(landerBoom, transform.position, transform.rotation);
        go.transform.parent = gameObject.transform;	// the boom is always with the ship
        Destroy(go.gameObject, 15);

    	// kablooey.
        audio.clip = sndGoBoom;
        audio.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        audio.volume = UnityEngine.Random.Range(0.7f, 0.8f);
        audio.Play();
        // The push is 600 to 3000 along the ship's up axis. It is applied slightly off centre and
        // below the ship, so it also spins the lander.
        rigidbody.AddForceAtPosition(UnityEngine.Random.Range(600f, 3000f) * transform.up, transform.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, -0.1f), UnityEngine.Random.Range(-0.3f, 0.3f)));
    

    }
    //THIS IS REALLY SIMPLE.  Find out when you have hit a ring, and increment our number or, if the ring number is larger than #rings, then we are done.
    public virtual void IncrementRing()
    {
        // Once aWinnerIsYou is set by LastRing, further ring hits are ignored.
        if (!aWinnerIsYou)
        {
            //ring passed sound & indicator
            rings[currentRing].audio.pitch = UnityEngine.Random.Range(0.8f, 1.15f);
            rings[currentRing].audio.volume = UnityEngine.Random.Range(0.6f, 0.7f);
            rings[currentRing].audio.Play();
            ((ParticleSystem)rings[currentRing].GetComponent(typeof(ParticleSystem))).Stop();
            ((ParticleSystem)rings[currentRing].GetComponent(typeof(ParticleSystem))).Clear();
            rings[currentRing].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorGreen;
            currentRing++;

            // Going past the final ring clamps the index back to finalRing, which stays green, and
            // LastRing runs; otherwise the next ring is lit.
            if (currentRing > finalRing)
            {
                currentRing = finalRing;
                LastRing();
            }
            else
            {
                nextRing = rings[currentRing];
                ((ParticleSystem)rings[currentRing].GetComponent(typeof(ParticleSystem))).Play();
                rings[currentRing].transform.Find("RingInner").gameObject.renderer.material = materialIndicatorRed;
            }
        }
    }
    
    // On hitting a ring trigger if it's not a collect, if it's the next ring, increment the ring
    public virtual void OnTriggerEnter(Collider other)
    {
        // Only a trigger whose parent is the current ring counts, so flying through rings out of
        // order does nothing. Any non-"Collect" trigger the lander enters must have a parent
        // transform, or reading parent here fails.
        if (other.tag != "Collect" && other.transform.parent.gameObject == rings[currentRing]) IncrementRing();
    }
    //Last landing pad mojo
    public virtual void LastRing()
    {
        // If you didn't use a ring to speed up the time - this is a bit uneccesary, still needs to make sure you don't have a finish time of 0
        if (finishTime == 0) finishTime = gameTimer;
        // ignore everything else if you have already finished.
        if (!aWinnerIsYou)
        {
            aWinnerIsYou = true;
            // padLandSounds must hold at least one clip. finishedSounds must not be empty either,
            // because an int Random.Range excludes its upper bound and would index 0 of an empty
            // array.
            AudioSource.PlayClipAtPoint(padLandSounds[0], rings[currentRing].transform.position);
            StartCoroutine(PlayAudioClip(finishedSounds[UnityEngine.Random.Range(0, finishedSounds.Length)], rings[currentRing].transform.position, 1.0f, 2.0f));
            GameObject go = (GameObject)Instantiate(fireworksPrefab, transform.position + new Vector3(0, 3, 0), transform.rotation);
            Destroy(go.gameObject, 15);
            // A new best is recorded only when the time is positive and strictly lower than the
            // current best. An equal time does not count.
            if ((finishTime < bestTime) && (finishTime > 0))
            {
                newBestTime = true;
                bestTime = finishTime;
                PlayerPrefs.SetFloat((currentSave + "-BestTime"), bestTime);
            }

            if (newBestTime)
            {
                StartCoroutine(FlashBest("Best Time!"));
                bestScoreMenuObject.SetActive(true);
            }

            // The music controls are hidden once the course is finished.
            musicNextObject.SetActive(false);
            musicTextObject.SetActive(false);
            musicPlayObject.SetActive(false);
            musicPauseObject.SetActive(false);
            // Invoke looks the method up by name, so renaming Winner breaks this. The 7 s runs in
            // scaled time, and the game is not paused yet at this point.
            Invoke("Winner", 7);
        }
    }
    
    // The Player Timer (Oculus is FPS - but you can change that to be a game timer in the inspector, otherwise will show the HUD)
    public virtual void UpdateHUD()
    {
        // Version 1 - keep a timer
        if ((gameOn == true) && (!aWinnerIsYou))
        {
            // Time.time is scaled, so while paused the timer advances at 1/20 speed.
            gameTimer = Time.time - startTime;
            // With the "#" format a value of 0 prints as an empty string, and fractions are
            // rounded. Example: 12.6 shows "13".
            if (showFPS) hudTime.text = fps.ToString("#");
            else hudTime.text = gameTimer.ToString("#");
        }
    }
    
    public virtual void UpdateFPS()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Elapsed time comes from realtimeSinceStartup, so the pause time scale does not
            // affect the rate. Example: 30 frames over 0.5 s gives 60.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }

    public virtual IEnumerator BlackOff()
    {
        yield return new WaitForSeconds(0.2f);

        // The float steps stop short of zero, at about 0.01. The line after the loop forces alpha
        // to exactly 0 before the object is hidden.
        for (float i = 1.0f; i > 0; i = i - 0.033f)
        {
           blacknessObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, i);
           yield return new WaitForSeconds(0.033f);
        }
        blacknessObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		blacknessObject.SetActive(false);
    }
    
    public virtual IEnumerator BlackOn()
    {
    	// WaitForSeconds runs on scaled time, so the normal time scale is restored before fading.
    	// With the 0.05 pause scale still active, the fade would take about twenty times longer.
    	// It runs about 31 steps of 0.033 s, roughly one second at normal speed and about twenty
    	// seconds paused.
    	UnPauseTime();
        blacknessObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        blacknessObject.SetActive(true);
        for (float i = 0; i<1.0f; i = i + 0.033f)
        {
           blacknessObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, i);
           yield return new WaitForSeconds(0.033f);
        }
           // The loop ends at about 0.99, so the final alpha is set to exactly 1.
           blacknessObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    }

    public virtual IEnumerator LoadMainMenu()
    {
        yield return StartCoroutine(BlackOn());
        Application.LoadLevel(1);
    }
    
    public virtual IEnumerator FlashBest(string message)
    {
        hudBest.text = message;
        bool whichColor = false;
        // There are 12 toggles of 0.5 s, which is 6 s of scaled time. When started from Winner
        // after the pause, each half second lasts about ten real seconds.
        for (int i = 0; i < 12; i++)
        {
            if (whichColor) hudBest.text = "<color=teal>" + message + "</color>";
            if (!whichColor) hudBest.text = "<color=yellow>" + message + "</color>";
            yield return new WaitForSeconds(0.5f);
            whichColor = !whichColor;
        }
        yield break;
    }
    
    public virtual IEnumerator FlashMenu()
    {
        yield return new WaitForSeconds(0.05f);
        bool whichColor = false;
        // There are 50 rounds of two 0.01 s waits, which is about 1 s of scaled time. A wait never
        // finishes before the next frame, so the real length depends on the frame rate.
        for (int i = 0; i < 50; i++)
        {
            if (whichColor) bestScoreMenuObject.renderer.material = newStarMaterial1;
            if (!whichColor) bestScoreMenuObject.renderer.material = newStarMaterial2;
            yield return new WaitForSeconds(0.01f);
            if (whichColor) newStarMenuObject.renderer.material = newStarMaterial2;
            if (!whichColor) newStarMenuObject.renderer.material = newStarMaterial1;
            yield return new WaitForSeconds(0.01f);
            whichColor = !whichColor;
        }
        yield break;
    }
    
    public virtual IEnumerator StartCountdown()
    {
        ParticleSystem goParticle = (ParticleSystem)startSignObject.GetComponent("ParticleSystem");

        yield return new WaitForSeconds(2);
        audio.clip = countdown1;
        audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
        audio.Play();
        startText.text = "Get Ready";
        yield return new WaitForSeconds(2);

        audio.clip = countdown1;
        audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
        audio.Play();
        startText.text = "Get Set";
        yield return new WaitForSeconds(2);

        audio.clip = countdown2;
        audio.volume = UnityEngine.Random.Range(0.5f, 0.6f);
        audio.Play();
        startText.text = "GO!";

        // Set game mode
        startTime = Time.time;
        hudTime.text = "0";
        gameOn = true;
        
        // Return the controls to regular settings
        thrustPowerSingle = 450;
        thrustPowerForward = 400;
        thrustPowerCorrect = 25;
        thrustPowerRotate = 800;

        goParticle.Play();
		// The start sign stays 0.4 s after "GO!" so its particle burst can be seen.
		yield return new WaitForSeconds(.4f);
        GameObject.Destroy(startSignObject);
        hudBest.text = string.Empty;
    }   

    float updateInterval = 0.5f;
    double lastInterval;
    int frames = 0;
    float fps;
    bool showFPS = false;

    GameObject blacknessObject;
    float startTime;
    bool gameOn = false;

    GameObject startSignObject;
    
    public Sprite stars0;
    public Sprite stars1;
    public Sprite stars2;
    public Sprite stars3;
    public Sprite starsHard0;
    public Sprite starsHard1;
    public Sprite collect1Color;
    public Sprite collect2Color;
    public Sprite collect3Color;
    public Sprite collect1Grey;
    public Sprite collect2Grey;
    public Sprite collect3Grey;

    Image starsImage;
    Image collect1Image;
    Image collect2Image;
    Image collect3Image;

    Text starMessage;

    int numStars;
    int thisGameStars;
    int newStarsEarned;

    GameObject bestScoreMenuObject;
    GameObject newStarMenuObject;
    public Material newStarMaterial1;
    public Material newStarMaterial2;

    // the camera handle
    Camera camComponent;
}
