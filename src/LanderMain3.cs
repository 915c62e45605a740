/*
 * Runs one lander level. Awake finds the lander's parts, pads, lights and menu items by scene name
 * and sets up the camera. Start reads the saved best time and stars for this level and mode, may
 * move the pads or build a random terrain, and begins the fade-in and countdown. Each frame Update
 * turns input into forces at the tanks and thrusters, checks the landing flags that
 * OnCollisionStay sets, and runs the pause menu; pads count only in order 1, 2, 3, final. The
 * final pad stops the timer, and Winner later saves stars and shows the menu, which the crash path
 * also shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LanderMain3 : MonoBehaviour
{
    /// <summary>
    /// Set by OnCollisionStay during physics steps while the front-left tank touches something,
    /// then read and cleared by Update each frame; the other three flags below work the same way
    /// for their tanks.
    /// </summary>
    [NonSerialized]
    public static bool landedFL = false;

    [NonSerialized]
    public static bool landedFR = false;

    [NonSerialized]
    public static bool landedBL = false;

    [NonSerialized]
    public static bool landedBR = false;

    /// <summary>
    /// What the tanks last touched; a landing counts only when this is nextPad.
    /// </summary>
    [NonSerialized]
    public static GameObject whichPad = null;

    private GameObject pad1;

    /// <summary>
    /// landed1 to landed3 mark pads already landed; SetNextPad picks the first of them still false.
    /// </summary>
    private bool landed1 = false;

    private GameObject pad2;

    private bool landed2 = false;

    private GameObject pad3;

    private bool landed3 = false;

    private GameObject padFinal;

    private GameObject landedLight1;

    private GameObject landedLight2;

    private GameObject landedLight3;

    private GameObject landedLightFinal;

    /// <summary>
    /// The pad to land on now, as chosen by SetNextPad; both the landing check and the compass ring
    /// use it.
    /// </summary>
    private GameObject nextPad;

    private bool finalUnlocked = false;

    /// <summary>
    /// Set once the final pad is landed; it freezes the timer in UpdateHUD, makes later hits
    /// harmless, ignores the Pause button and stops the landing block from running again.
    /// </summary>
    private bool aWinnerIsYou = false;

    /// <summary>
    /// Whether the pause menu shows; Update copies it onto the menu object every frame.
    /// </summary>
    private bool pauseMenu = false;

    /// <summary>
    /// Set by OnCollisionEnter on a hard hit; it stops all thrust, and Start clears it on each
    /// level load.
    /// </summary>
    [NonSerialized]
    public static bool landerBroken = false;

    private bool gameOver = false;

    /// <summary>
    /// Lets the crash sequence in Update run on the first frame after landerBroken and on no later
    /// one.
    /// </summary>
    private bool gameEnding = false;

    /// <summary>
    /// Set when the finish beats the saved time; Winner reads it to play a best-time sound.
    /// </summary>
    private bool newBestTime = false;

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

    /// <summary>
    /// Legacy emitters switched through their emit flag, unlike the four tank ParticleSystems,
    /// which use enableEmission.
    /// </summary>
    private ParticleEmitter particlesRotateLeft;

    private ParticleEmitter particlesRotateRight;

    /// <summary>
    /// Worked out afresh in every Update from the keys; they drive both the forces and the exhaust
    /// particles.
    /// </summary>
    private bool thrustOnBL = false;

    private bool thrustOnBR = false;

    private bool thrustOnFL = false;

    private bool thrustOnFR = false;

    private bool thrustOnRotateLeft = false;

    private bool thrustOnRotateRight = false;

    private GameObject camMainObject;

    public GameObject camOculusObject;

    public GameObject vrController;

    private GameObject targetTransporting;

    /// <summary>
    /// Full-power values; Start lowers them and StartCountdown puts these numbers back at GO.
    /// </summary>
    private float thrustPowerSingle = 450f;

    private float thrustPowerForward = 400f;

    private float thrustPowerCorrect = 25f;

    private float thrustPowerRotate = 800f;

    private float xboxUpPower = 1f;

    private float xboxLeftPower = 1f;

    private float xboxStrafeLeftPower = 1f;

    private float xboxStrafeRightPower = 1f;

    /// <summary>
    /// True in normal mode, where forward and backward use the side thrusters and the craft is
    /// levelled; Start sets it from the saved preference.
    /// </summary>
    [NonSerialized]
    public static bool autoPilot = true;

    private bool autoLevel = false;

    /// <summary>
    /// Pitch and roll in degrees, folded by Update into the range -180 to 180.
    /// </summary>
    private float angleX = 0f;

    private float angleZ = 0f;

    private bool keyForward = false;

    private bool keyBackward = false;

    private bool keyLeft = false;

    private bool keyRight = false;

    private bool keyThrust = false;

    private bool keyStrafeRight = false;

    private bool keyStrafeLeft = false;

    private float maxX = 0;

    private float minX = 0;

    private float maxZ = 0;

    private float minZ = 0;

    private bool keyHardFL = false;

    private bool keyHardFR = false;

    private bool keyHardBL = false;

    private bool keyHardBR = false;

    private bool keyHardRotateRight = false;

    private bool keyHardRotateLeft = false;

    private bool keyHardThrust = false;

    /// <summary>
    /// gameTimer when the final pad is landed; compared with bestTime and with the star thresholds.
    /// </summary>
    private float finishTime = 0;

    /// <summary>
    /// Saved best for this level and mode, or 999 when none is saved, so a first finish under 999
    /// seconds becomes the best.
    /// </summary>
    private float bestTime = 0;

    public GameObject fireworksPrefab;

    public Text hudTime;

    public Text hudBest;

    private Text startText;

    private Text startTextBestTime;

    /// <summary>
    /// PlayerPrefs key prefix for this level and mode, such as level-5Normal, to which -BestTime or
    /// -NumStars is added.
    /// </summary>
    private string currentSave;

    private string hudFinishTime;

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

    private bool compassRingOn = false;

    public Material materialCompassRingOn;

    public Material materialCompassRingOff;

    private GameObject pauseMenuObject;

    public Material materialMenuOn;

    public Material materialMenuOff;

    [NonSerialized]
    public static bool gamePaused = false;

    /// <summary>
    /// The material the highlighted menu item had before it was lit; ActivateMenuObject puts it
    /// back when the highlight moves on.
    /// </summary>
    private object lastMaterial;

    private GameObject menuMain;

    private GameObject menuRestart;

    /// <summary>
    /// The menu item now lit and raised; a select press acts on it.
    /// </summary>
    private GameObject activeMenuObject;

    private GameObject musicPauseObject;

    private GameObject musicPlayObject;

    private GameObject musicNextObject;

    private GameObject musicTextObject;

    private GameObject nextLevelObject;

    private GameObject musicLabelObject;

    public AudioClip sndTap;

    public AudioClip sndMenuSelect;

    public AudioClip sndGoBoom;

    private GameObject oculusCursor;

    /// <summary>
    /// Pausing slows time to 0.05 rather than stopping it. The slow fixed and maximum deltas are
    /// the normal ones times 0.05, so physics keeps about 75 steps per real second: 1 / 0.0133 at
    /// normal speed, 0.05 / 0.000665 when slowed.
    /// </summary>
    private float normalTimeScale = 1f;

    private float slowTimeScale = 0.05f;

    private float normalFixedDelta = 0.0133f;

    private float slowFixedDelta = 0.000665f;

    private float normalMaxDelta = 0.133f;

    private float slowMaxDelta = 0.00665f;

    /// <summary>
    /// Seconds since GO in scaled time, refreshed once a second by UpdateHUD.
    /// </summary>
    private float gameTimer = 0.0f;

    private Vector3 localTarget;

    private float targetAngle;

    private bool trailsOn = false;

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
    /// Index into xObject of the highlighted menu item, kept between 1 and 6.
    /// </summary>
    private int currentX;

    private GameObject[] xObject;

    /// <summary>
    /// Real time of the last highlight move, for the 0.2 s repeat gate in Update.
    /// </summary>
    private float lastXTime;

    private int i;

    /// <summary>
    /// Set when a menu choice starts loading another scene; menu input is ignored from then on
    /// while the fade runs.
    /// </summary>
    private bool launching;

    private bool xboxMode = false;

    private bool terrainDone = false;

    /// <summary>
    /// UpdateFPS recomputes fps once this many real seconds have passed.
    /// </summary>
    private float updateInterval = 0.5f;

    private double lastInterval;

    private int frames;

    private float fps;

    private bool showFPS;

    private GameObject blacknessObject;

    /// <summary>
    /// False until GO; UpdateHUD leaves the timer alone before that.
    /// </summary>
    private bool gameOn;

    private GameObject startSignObject;

    /// <summary>
    /// Scaled Time.time at GO; gameTimer counts from it.
    /// </summary>
    private float startTime;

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

    private Image starsImage;

    private Image collect1Image;

    private Image collect2Image;

    private Image collect3Image;

    private Text starMessage;

    /// <summary>
    /// Stars already saved for this level and mode: 0 to 3 in normal mode, 0 or 1 in hard mode,
    /// since Winner gives hard mode one star.
    /// </summary>
    private int numStars;

    /// <summary>
    /// thisGameStars is what this run earns, and newStarsEarned is how many more that is than
    /// numStars.
    /// </summary>
    private int thisGameStars;

    private int newStarsEarned;

    private GameObject bestScoreMenuObject;

    private GameObject newStarMenuObject;

    public Material newStarMaterial1;

    public Material newStarMaterial2;

    private Camera camComponent;

    public LanderMain3()
    {
        // The same values as the field initializers: the full-power settings that StartCountdown
        // restores at GO.
        thrustPowerSingle = 450f;
        thrustPowerForward = 400f;
        thrustPowerCorrect = 25f;
        thrustPowerRotate = 800f;
        xboxUpPower = 1f;
        xboxLeftPower = 1f;
        xboxStrafeLeftPower = 1f;
        xboxStrafeRightPower = 1f;
        normalTimeScale = 1f;
        slowTimeScale = 0.05f;
        normalFixedDelta = 0.0133f;
        slowFixedDelta = 0.000665f;
        normalMaxDelta = 0.133f;
        slowMaxDelta = 0.00665f;
        updateInterval = 0.5f;
    }

    public virtual void Awake()
    {
        // Each lookup is by exact scene name, so an object renamed in the scene leaves its field
        // null.
        tankBL = GameObject.Find("Lander v3 - Tank BL");
        tankBR = GameObject.Find("Lander v3 - Tank BR");
        tankFL = GameObject.Find("Lander v3 - Tank FL");
        tankFR = GameObject.Find("Lander v3 - Tank FR");
        thrusterForward = GameObject.Find("Lander v3 - Thruster forward");
        thrusterBackward = GameObject.Find("Lander v3 - Thruster backward");
        particlesRotateLeft =
            (GameObject.Find("ThrustParticles RotateR").GetComponent(typeof(ParticleEmitter))) as
            ParticleEmitter;
        particlesRotateRight =
            (GameObject.Find("ThrustParticles RotateL").GetComponent(typeof(ParticleEmitter))) as
            ParticleEmitter;
        pad1 = GameObject.Find("Pad - Pad 1");
        pad2 = GameObject.Find("Pad - Pad 2");
        pad3 = GameObject.Find("Pad - Pad 3");
        padFinal = GameObject.Find("Pad - Pad Final");
        landedLight1 = GameObject.Find("pad-lights 1");
        landedLight2 = GameObject.Find("pad-lights 2");
        landedLight3 = GameObject.Find("pad-lights 3");
        landedLightFinal = GameObject.Find("pad-lights final");
        camMainObject = GameObject.Find("Main Camera");
        oculusCursor = GameObject.Find("OculusCursor");
        pauseMenuObject =
            GameObject.Find("Pasue Menu - wrap");
        menuMain =
            GameObject.Find("Skin-MainMenu");
        menuRestart =
            GameObject.Find("Skin-Restart Level");
        musicPauseObject =
            GameObject.Find("skin-pause");
        musicTextObject =
            GameObject.Find("skin-music");
        musicPlayObject =
            GameObject.Find("skin-play");
        musicNextObject =
            GameObject.Find("skin-skip");
        nextLevelObject =
            GameObject.Find("skin-next level");
        musicLabelObject =
            GameObject.Find("skin-music");
        targetTransporting =
            GameObject.Find("targetTransporting");
        startSignObject =
            GameObject.Find("StartSign");
        blacknessObject =
            GameObject.Find("blackness");
        startText =
            (GameObject.Find("TextGetReady").GetComponent(typeof(Text))) as
            Text;
        startTextBestTime =
            (GameObject.Find("TextBestTime").GetComponent(typeof(Text))) as
            Text;
        starsImage =
            (GameObject.Find("ImageStars").GetComponent("Image")) as
            Image;
        collect1Image =
            (GameObject.Find("ImageCollect1").GetComponent("Image")) as
            Image;
        collect2Image =
            (GameObject.Find("ImageCollect2").GetComponent("Image")) as
            Image;
        collect3Image =
            (GameObject.Find("ImageCollect3").GetComponent("Image")) as
            Image;
        starMessage =
            (GameObject.Find("TextNextStar").GetComponent("Text")) as
            Text;
        bestScoreMenuObject =
            GameObject.Find("skin-BestTime");
        // The best-time and new-star signs start hidden; the finish shows them.
        bestScoreMenuObject.SetActive(false);
        newStarMenuObject =
            GameObject.Find("skin-NewStar");
        newStarMenuObject.SetActive(false);
        camComponent =
            (camMainObject.GetComponent("Camera")) as
            Camera;
        // Field of view comes from the stored preference on theOracle.
        camComponent.fieldOfView = theOracle.fov;
        if (theOracle.prefsOculusMode)
        {
            // VR mode: the VR rig replaces the main camera, the follow camera sits lower and
            // closer (2.03 up, 3.6 away), and the cursor is locked and hidden.
            vrController.active = true;
            (camMainObject.GetComponent(typeof(Camera)) as Camera).enabled = false;
            CameraFollower.cameraTargetOffset = new Vector3(
                0f,
                2.03f,
                0f
            );
            CameraFollower.cameraOffset = new Vector3(
                0f,
                2.03f,
                0f
            );
            CameraFollower.cameraDistance = 3.6f;
            Screen.lockCursor = true;
            Screen.showCursor = false;
        }
        if (!theOracle.prefsOculusMode)
        {
            // Flat-screen mode: the main camera is on and sits higher and further back (3.5 up,
            // 5.05 away), and the cursor stays hidden until Winner or GoodbyeCruelWorld shows it.
            vrController.active = false;
            (camMainObject.GetComponent(typeof(Camera)) as Camera).enabled = true;
            CameraFollower.cameraTargetOffset = new Vector3(
                0f,
                2.03f,
                0f
            );
            CameraFollower.cameraOffset = new Vector3(
                0f,
                3.5f,
                0f
            );
            CameraFollower.cameraDistance = 5.05f;
            Screen.lockCursor = false;
            Screen.showCursor = false;
        }
    }

    public virtual void Start()
    {
        // With no object named theOracle, scene 0 is loaded; the rest of Start still runs this
        // frame.
        if (!GameObject.Find("theOracle"))
        {
            Application.LoadLevel(0);
        }
        // The transport target stays hidden until GotoNextLevel aims the camera at it.
        targetTransporting.SetActive(false);
        // Level 24 moves the pads to random marked places and level 11 builds its terrain; both
        // run before the SetNextPad call below.
        if (theOracle.currentLevelID == 24)
        {
            RandomPads();
        }
        if (theOracle.currentLevelID == 11)
        {
            ProcGenTerrain();
        }
        // For level 5 in normal mode the prefix becomes level-5Normal, and in hard mode
        // level-5Hard, so each mode keeps its own best time and stars.
        currentSave =
            "level-" + theOracle.currentLevelID.ToString();
        if (theOracle.prefsAutoPilot)
        {
            currentSave =
                currentSave + "Normal";
        }
        else
        {
            currentSave =
                currentSave + "Hard";
        }
        // The lit material marks whichever of pause or play is current; a paused preference also
        // stops the music.
        if (theOracle.prefsMusicPaused)
        {
            musicPauseObject.GetComponent<Renderer>().material = materialMenuOn;
            musicPlayObject.GetComponent<Renderer>().material = materialMenuOff;
            SoundManager.StopMusic();
        }
        else
        {
            musicPlayObject.GetComponent<Renderer>().material = materialMenuOn;
            musicPauseObject.GetComponent<Renderer>().material = materialMenuOff;
        }
        // The hard-mode marker shows only when the autopilot preference is off.
        if (theOracle.prefsAutoPilot)
        {
            hardModeObject.active = false;
            autoPilot = true;
        }
        else
        {
            hardModeObject.active = true;
            autoPilot = false;
        }
        // HasKey is checked because a missing key would read as 0, and no finish time is below 0,
        // so no best would ever be saved.
        if (PlayerPrefs.HasKey(
                currentSave + "-BestTime"))
        {
            bestTime =
                PlayerPrefs.GetFloat(
                    currentSave + "-BestTime"
                );
        }
        else
        {
            bestTime = 999;
        }
        if (PlayerPrefs.HasKey(
                currentSave + "-NumStars"))
        {
            numStars =
                PlayerPrefs.GetInt(
                    currentSave + "-NumStars"
                );
        }
        else
        {
            numStars = 0;
        }
        // Static fields keep their values across scene loads, so they are reset here for the new
        // level.
        landerBroken = false;
        pauseMenu = false;
        gamePaused = false;
        gameTimer = 0;
        // Chooses pad 1 as the first target, since no pad is landed yet.
        SetNextPad();
        // The compass ring is checked every half second from 0.3 s on, not every frame.
        InvokeRepeating("SetCompassRingColor", 0.3f, 0.5f);
        // The "#.0" format shows one decimal, so the default 999 shows as 999.0.
        startTextBestTime.text =
            "Best Time: " + bestTime.ToString("#.0");
        // Normal mode shows 0 to 3 stars and the time needed for the next one, taken from
        // starValues columns 2 and 3 for this level; hard mode has one star.
        if (theOracle.prefsAutoPilot)
        {
            if (numStars == 0)
            {
                starsImage.sprite = stars0;
            }
            if (numStars == 1)
            {
                starsImage.sprite = stars1;
            }
            if (numStars == 2)
            {
                starsImage.sprite = stars2;
            }
            if (numStars == 3)
            {
                starsImage.sprite = stars3;
            }
            if (numStars == 0)
            {
                starMessage.text = "Finish level to earn 1 star";
            }
            if (numStars == 1)
            {
                starMessage.text =
                    "Score " + theOracle.starValues[theOracle.currentLevelID, 2] + " to earn 2nd star";
            }
            if (numStars == 2)
            {
                starMessage.text =
                    "Score " + theOracle.starValues[theOracle.currentLevelID, 3] + " to earn 3rd star";
            }
            if (numStars == 3)
            {
                starMessage.text = "All 3 stars earned!";
            }
        }
        else
        {
            if (numStars == 0)
            {
                starsImage.sprite = starsHard0;
            }
            if (numStars == 1)
            {
                starsImage.sprite = starsHard1;
            }
            if (numStars == 0)
            {
                starMessage.text = "Finish level to earn a star";
            }
            if (numStars == 1)
            {
                starMessage.text = "Hard Mode star earned!";
            }
        }
        // Each collectable shows in colour when its PlayerPrefs flag for this level is 1; a
        // missing key reads as 0 and shows grey.
        if (PlayerPrefs.GetInt(
                "collect1-level" + theOracle.currentLevelID) ==
            1)
        {
            collect1Image.sprite = collect1Color;
        }
        else
        {
            collect1Image.sprite = collect1Grey;
        }
        if (PlayerPrefs.GetInt(
                "collect2-level" + theOracle.currentLevelID) ==
            1)
        {
            collect2Image.sprite = collect2Color;
        }
        else
        {
            collect2Image.sprite = collect2Grey;
        }
        if (PlayerPrefs.GetInt(
                "collect3-level" + theOracle.currentLevelID) ==
            1)
        {
            collect3Image.sprite = collect3Color;
        }
        else
        {
            collect3Image.sprite = collect3Grey;
        }
        oculusCursor.SetActive(false);
        // Slots 1 to 6 hold the menu items in the order that Left and Right step through them.
        xObject = new GameObject[7];
        xObject[1] = menuMain;
        xObject[2] = nextLevelObject;
        xObject[3] = menuRestart;
        xObject[4] = musicPauseObject;
        xObject[5] = musicPlayObject;
        xObject[6] = musicNextObject;
        currentX = 1;
        // The main-menu item starts highlighted; activeMenuObject is still null, so nothing needs
        // restoring yet.
        ActivateMenuObject(xObject[currentX]);
        lastXTime = Time.time;
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        showFPS = false;
        // The HUD and the timer refresh once a second from 0.01 s on.
        InvokeRepeating("UpdateHUD", 0.01f, 1f);
        // All tank exhaust starts off; Update switches it each frame after this.
        particlesBL.enableEmission = false;
        particlesBR.enableEmission = false;
        particlesFL.enableEmission = false;
        particlesFR.enableEmission = false;
        gameOn = false;
        // The fade-in and the countdown run side by side; gameOn becomes true only at GO.
        StartCoroutine(BlackOff());
        StartCoroutine(StartCountdown());
        // Until GO, thrust is a third of full (450 / 3 = 150, 400 / 3 ≈ 133.3, 25 / 3 ≈ 8.33) and
        // rotation is half (800 / 2 = 400).
        thrustPowerSingle = 150f;
        thrustPowerForward = 133.33333f;
        thrustPowerCorrect = 8.333333f;
        thrustPowerRotate = 400f;
    }

    public virtual void Update()
    {
        UpdateFPS();
        // A key or button counts, or the gamepad stick past a 0.2 dead zone; a negative xbox up
        // axis reads as Forward and a positive one as Backward.
        keyThrust = Input.GetButton("Thrust") || Input.GetButton("xbox thrust");
        keyForward = Input.GetButton("Forward") || Input.GetAxis("xbox up") < -0.2f;
        keyBackward = Input.GetButton("Backward") || Input.GetAxis("xbox up") > 0.2f;
        keyLeft = Input.GetButton("Left") || Input.GetAxis("xbox left") < -0.2f;
        keyRight = Input.GetButton("Right") || Input.GetAxis("xbox left") > 0.2f;
        // Flight runs from the countdown on, at the cut thrust until GO, and stops while the menu
        // shows or once the lander is broken. Thrust fires all four tanks. In hard mode Forward
        // fires only the back tanks and Backward only the front ones, tipping the craft, and
        // nothing levels it; in normal mode the thrusters push and thrustPowerCorrect turns the
        // craft back towards level.
        bool flying = !gamePaused && !landerBroken;
        thrustOnFL = flying && (keyThrust || (!autoPilot && keyBackward));
        thrustOnFR = thrustOnFL;
        thrustOnBL = flying && (keyThrust || (!autoPilot && keyForward));
        thrustOnBR = thrustOnBL;
        thrustOnRotateLeft = flying && keyLeft;
        thrustOnRotateRight = flying && keyRight;
        Rigidbody body = GetComponent<Rigidbody>();
        // Each flag pushes along the lander's own up at two tanks, 450 × deltaTime per tank at
        // full power; pushing at the tanks rather than the centre tips the craft when only the
        // front pair or the back pair fires.
        if (thrustOnFL)
        {
            body.AddForceAtPosition(this.transform.up * thrustPowerSingle * Time.deltaTime, tankFL.transform.position);
            body.AddForceAtPosition(this.transform.up * thrustPowerSingle * Time.deltaTime, tankFR.transform.position);
        }
        if (thrustOnBL)
        {
            body.AddForceAtPosition(this.transform.up * thrustPowerSingle * Time.deltaTime, tankBL.transform.position);
            body.AddForceAtPosition(this.transform.up * thrustPowerSingle * Time.deltaTime, tankBR.transform.position);
        }
        // Normal mode only: the forward and backward thrusters push along the lander's facing.
        if (flying && autoPilot && keyForward)
        {
            body.AddForceAtPosition(this.transform.forward * thrustPowerForward * Time.deltaTime, thrusterForward.transform.position);
        }
        if (flying && autoPilot && keyBackward)
        {
            body.AddForceAtPosition(-this.transform.forward * thrustPowerForward * Time.deltaTime, thrusterBackward.transform.position);
        }
        // Yaw torque of 800 × deltaTime at full power, about the lander's own up axis.
        if (thrustOnRotateLeft)
        {
            body.AddRelativeTorque(0, -thrustPowerRotate * Time.deltaTime, 0);
        }
        if (thrustOnRotateRight)
        {
            body.AddRelativeTorque(0, thrustPowerRotate * Time.deltaTime, 0);
        }
        // Tilt as -180 to 180: a nose-down pitch or a left-down roll is positive.
        angleX = this.transform.eulerAngles.x;
        angleZ = this.transform.eulerAngles.z;
        // eulerAngles are 0 to 360, so a pitch of 350 becomes -10 here.
        if (angleX > 180)
        {
            angleX -= 360;
        }
        if (angleZ > 180)
        {
            angleZ -= 360;
        }
        // The levelling torque grows with tilt: with 10 degrees of pitch, power 25 and a 0.02 s
        // frame, it is -10 × 25 × 0.02 = -5 about x.
        if (flying && autoPilot)
        {
            body.AddRelativeTorque(-angleX * thrustPowerCorrect * Time.deltaTime, 0, -angleZ * thrustPowerCorrect * Time.deltaTime);
        }
        // The exhaust shows exactly when its force was applied this frame.
        particlesFL.enableEmission = thrustOnFL;
        particlesFR.enableEmission = thrustOnFR;
        particlesBL.enableEmission = thrustOnBL;
        particlesBR.enableEmission = thrustOnBR;
        particlesRotateLeft.emit = thrustOnRotateLeft;
        particlesRotateRight.emit = thrustOnRotateRight;
        // All four tanks down on the next pad lands it and lights it green. The final pad, next
        // only after pads 1 to 3, finishes the level as LanderMainRR's LastRing does.
        if (landedFL && landedFR && landedBL && landedBR && whichPad == nextPad && !aWinnerIsYou)
        {
            // The first landing sound plays at the pad just landed.
            AudioSource.PlayClipAtPoint(padLandSounds[0], whichPad.transform.position);
            // nextPad is one pad, so at most one of these four blocks runs; the lights on that pad
            // and on the HUD turn green.
            if (nextPad == pad1)
            {
                landed1 = true;
                landedLight1.GetComponent<Renderer>().material = greenLight;
                indicatorLight1.GetComponent<Renderer>().material = materialIndicatorGreen;
            }
            if (nextPad == pad2)
            {
                landed2 = true;
                landedLight2.GetComponent<Renderer>().material = greenLight;
                indicatorLight2.GetComponent<Renderer>().material = materialIndicatorGreen;
            }
            if (nextPad == pad3)
            {
                landed3 = true;
                landedLight3.GetComponent<Renderer>().material = greenLight;
                indicatorLight3.GetComponent<Renderer>().material = materialIndicatorGreen;
            }
            if (nextPad == padFinal)
            {
                aWinnerIsYou = true;
                landedLightFinal.GetComponent<Renderer>().material = greenLight;
                indicatorLightFinal.GetComponent<Renderer>().material = materialIndicatorGreen;
                // gameTimer is the value UpdateHUD last wrote, which it stops changing now that
                // aWinnerIsYou is set.
                finishTime = gameTimer;
                // Only a positive time strictly under the best is saved.
                if (finishTime < bestTime && finishTime > 0)
                {
                    newBestTime = true;
                    bestTime = finishTime;
                    PlayerPrefs.SetFloat(currentSave + "-BestTime", bestTime);
                }
                if (newBestTime)
                {
                    StartCoroutine(FlashBest("Best Time!"));
                    bestScoreMenuObject.SetActive(true);
                }
                // Fireworks start 3 units above the lander and are removed after 15 seconds.
                GameObject fireworksObject =
                    Instantiate(
                        fireworksPrefab,
                        this.transform.position + new Vector3(0f, 3f, 0f),
                        this.transform.rotation
                    ) as GameObject;
                Destroy(fireworksObject, 15f);
                // Winner, looked up by name, runs 7 scaled seconds later.
                Invoke("Winner", 7f);
            }
            // Moves nextPad on; after the final pad it stays padFinal.
            SetNextPad();
        }
        // OnCollisionStay sets the tank flags again at each physics step the tanks touch.
        landedFL = landedFR = landedBL = landedBR = false;
        // A hard hit (OnCollisionEnter) breaks the lander: fire, blast and the game-over menu,
        // once.
        if (landerBroken && !gameEnding)
        {
            gameEnding = true;
            StartFire();
            GoBoom();
            GoodbyeCruelWorld();
        }
        // Pause shows or hides the menu, which the finish and the crash show through Winner and
        // GoodbyeCruelWorld.
        if (Input.GetButtonDown("Pause") && !aWinnerIsYou && !landerBroken)
        {
            // Setting gamePaused cuts all thrust through the flying check on the next frame.
            pauseMenu = !pauseMenu;
            gamePaused = pauseMenu;
            if (pauseMenu)
            {
                PauseTime();
            }
            else
            {
                UnPauseTime();
            }
        }
        // Copied every frame, so setting pauseMenu anywhere is enough to show or hide the menu.
        pauseMenuObject.active = pauseMenu;
        if (pauseMenu && !launching)
        {
            // As MenuButton's gamepad gate, one move per 0.2 s while held, but in real time, since
            // the menu shows in slowed time.
            if ((keyLeft || keyRight) && Time.realtimeSinceStartup > lastXTime + 0.2f)
            {
                // Clamped to 1 to 6, so the highlight stops at either end instead of wrapping
                // round.
                currentX = Mathf.Clamp(keyRight ? currentX + 1 : currentX - 1, 1, 6);
                ActivateMenuObject(xObject[currentX]);
                lastXTime = Time.realtimeSinceStartup;
            }
            // A mouse click or either thrust button selects the highlighted item.
            if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Thrust") || Input.GetButtonDown("xbox thrust"))
            {
                GetComponent<AudioSource>().clip = sndMenuSelect;
                GetComponent<AudioSource>().Play();
                // Only the three items that leave the scene set launching; the music items leave
                // the menu usable.
                launching = activeMenuObject == menuMain || activeMenuObject == nextLevelObject || activeMenuObject == menuRestart;
                if (activeMenuObject == menuMain)
                {
                    StartCoroutine(LoadMainMenu());
                }
                if (activeMenuObject == nextLevelObject)
                {
                    StartCoroutine(GotoNextLevel());
                }
                if (activeMenuObject == menuRestart)
                {
                    StartCoroutine(ReloadLevel());
                }
                // The chosen music item keeps the lit material when the highlight moves on.
                if (activeMenuObject == musicPauseObject)
                {
                    // Saved to PlayerPrefs under musicPaused, so the choice holds in later levels.
                    theOracle.prefsMusicPaused = true;
                    PlayerPrefs.SetInt("musicPaused", 1);
                    musicPlayObject.GetComponent<Renderer>().material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    SoundManager.StopMusic();
                }
                if (activeMenuObject == musicPlayObject)
                {
                    theOracle.prefsMusicPaused = false;
                    PlayerPrefs.SetInt("musicPaused", 0);
                    musicPauseObject.GetComponent<Renderer>().material = materialMenuOff;
                    lastMaterial = materialMenuOn;
                    // The menu's playlist, which carries on across the level loads.
                    SoundManager.PlayConnection("level-mainmenu");
                }
                if (activeMenuObject == musicNextObject)
                {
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
        // Only the first contact is checked, so each call names at most one of the lander's
        // colliders.
        GameObject tank = collision.contacts[0].thisCollider.gameObject;
        if (tank == tankFL || tank == tankFR || tank == tankBL || tank == tankBR)
        {
            // Contacts from colliders other than the tanks leave whichPad as it was.
            whichPad = collision.gameObject;
        }
        // OR keeps a flag that an earlier call set, because each tank's contact arrives in its own
        // call until Update clears the flags.
        landedFL = landedFL || tank == tankFL;
        landedFR = landedFR || tank == tankFR;
        landedBL = landedBL || tank == tankBL;
        landedBR = landedBR || tank == tankBR;
    }

    /// <summary>
    /// A hit faster than 6 units a second is harder than a landing and breaks the lander, unless
    /// the level is already won.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        // The magnitude of the two bodies' relative velocity: a touchdown at 5 keeps the lander
        // whole, one at 7 breaks it.
        if (collision.relativeVelocity.magnitude > 6 && !aWinnerIsYou)
        {
            landerBroken = true;
        }
    }

    /// <summary>
    /// The checks run from the last pad back to the first, so the lowest unlanded pad wins: with
    /// pad 1 landed and pad 2 not, nextPad ends as pad2; with all three landed it stays padFinal.
    /// </summary>
    public virtual void SetNextPad()
    {
        nextPad = padFinal;
        if (!landed3)
        {
            nextPad = pad3;
        }
        if (!landed2)
        {
            nextPad = pad2;
        }
        if (!landed1)
        {
            nextPad = pad1;
        }
    }

    public virtual IEnumerator GotoNextLevel()
    {
        theOracle.currentLevelID++;
        // Level ids go up to 46; stepping past 46 goes back to 2.
        if (theOracle.currentLevelID == 47)
        {
            theOracle.currentLevelID = 2;
        }
        // The menu items are destroyed before the transport view starts.
        Destroy(menuMain);
        Destroy(menuRestart);
        Destroy(musicPlayObject);
        Destroy(musicPauseObject);
        Destroy(musicNextObject);
        Destroy(musicLabelObject);
        // Normal speed again, so the 1.5 s wait and the fade are not slowed twenty-fold.
        UnPauseTime();
        targetTransporting.SetActive(true);
        CameraFollower camTemp =
        (camMainObject.GetComponent("CameraFollower")) as
        CameraFollower;
        // The follow camera swings to the transport target during the wait.
        camTemp.target = targetTransporting.transform;
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(BlackOn());
        Application.LoadLevel(theOracle.currentLevelID);
    }

    public virtual void SetCompassRingColor()
    {
        UnityEngine.Vector3 levelPosition;
        float distance;
        // The lander's position lowered to the pad's height, so the distance ignores altitude: 3
        // units across and 50 above still lights the ring.
        levelPosition =
        new Vector3(this.transform.position.x, nextPad.transform.position.y, this.transform.position.z);
        distance =
        Vector3.Distance(nextPad.transform.position, levelPosition);
        if (distance < 4)
        {
            // The flag makes the material change only when the state flips, not every half second.
            if (!compassRingOn)
            {
                compassRingObject.GetComponent<Renderer>().material = materialCompassRingOn;
                compassRingOn = true;
            }
        }
        else if (compassRingOn)
        {
            compassRingObject.GetComponent<Renderer>().material = materialCompassRingOff;
            compassRingOn = false;
        }
    }

    /// <summary>
    /// Restores and lowers the old highlight, then stores the new item's material, lights it, plays
    /// a tap with slightly random pitch and volume, and raises it 0.3 along its own up.
    /// </summary>
    public virtual void ActivateMenuObject(GameObject whichObject)
    {
        if (activeMenuObject)
        {
            // Put back the material stored when this item was lit, then drop it the 0.3 it was
            // raised.
            activeMenuObject.GetComponent<Renderer>().material = lastMaterial as Material;
            activeMenuObject.transform.position =
                activeMenuObject.transform.position -
                activeMenuObject.transform.up *
                0.3f;
        }
        lastMaterial = whichObject.GetComponent<Renderer>().material;
        whichObject.GetComponent<Renderer>().material = materialMenuOn;
        GetComponent<AudioSource>().clip = sndTap;
        GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        GetComponent<AudioSource>().volume = UnityEngine.Random.Range(0.7f, 0.8f);
        GetComponent<AudioSource>().Play();
        activeMenuObject = whichObject;
        activeMenuObject.transform.position =
            activeMenuObject.transform.position +
            activeMenuObject.transform.up *
            0.3f;
    }

    /// <summary>
    /// Time runs at 0.05, with the fixed and maximum deltas scaled by the same factor.
    /// </summary>
    public virtual void PauseTime()
    {
        Time.fixedDeltaTime = slowFixedDelta;
        Time.maximumDeltaTime = slowMaxDelta;
        Time.timeScale = slowTimeScale;
    }

    /// <summary>
    /// Brings back the normal time scale and deltas; BlackOn and GotoNextLevel call this before
    /// their waits.
    /// </summary>
    public virtual void UnPauseTime()
    {
        Time.fixedDeltaTime = normalFixedDelta;
        Time.maximumDeltaTime = normalMaxDelta;
        Time.timeScale = normalTimeScale;
    }

    /// <summary>
    /// Fades to black, then reloads the current level id.
    /// </summary>
    public virtual IEnumerator ReloadLevel()
    {
        yield return StartCoroutine(BlackOn());
        Application.LoadLevel(theOracle.currentLevelID);
    }

    /// <summary>
    /// Plays a clip at a world point after delay seconds, on a temporary object removed once the
    /// clip ends; the delay is in scaled time.
    /// </summary>
    public virtual IEnumerator PlayAudioClip(
        AudioClip clip,
        Vector3 position,
        float volume,
        float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject go =
            new GameObject("One shot audio");
        go.transform.position = position;
        AudioSource source =
            (go.AddComponent(typeof(AudioSource))) as
            AudioSource;
        source.clip = clip;
        source.volume = volume;
        source.Play();
        Destroy(go, clip.length);
    }

    /// <summary>
    /// Runs seven seconds after the final landing, through Invoke.
    /// </summary>
    public virtual void Winner()
    {
        if (newBestTime)
        {
            // A random best-time clip plays 0.1 s later at the pad just landed.
            StartCoroutine(
                PlayAudioClip(
                    bestSounds[UnityEngine.Random.Range(
                        0,
                        bestSounds.Length
                    )],
                    whichPad.transform.position,
                    1f,
                    0.1f
                ));
        }
        // With star thresholds of 60 and 45 for this level, a finish of 50 earns 2 stars and one
        // of 44 earns 3; hard mode always earns 1.
        thisGameStars = 1;
        if (theOracle.prefsAutoPilot)
        {
            if (finishTime <= theOracle.starValues[theOracle.currentLevelID, 2])
            {
                thisGameStars = 2;
            }
            if (finishTime <= theOracle.starValues[theOracle.currentLevelID, 3])
            {
                thisGameStars = 3;
            }
        }
        // With 1 star saved and 2 earned, newStarsEarned is 1; a run that earns no more than is
        // saved gives 0 or less and saves nothing.
        newStarsEarned = thisGameStars - numStars;
        if (newStarsEarned > 0)
        {
            newStarMenuObject.SetActive(true);
            PlayerPrefs.SetInt(currentSave + "-NumStars",
                               thisGameStars
            );
            // Only the new stars are added to the running total for the mode, so a level never
            // counts twice.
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
        // FlashMenu swaps the materials on the best-time and new-star signs.
        StartCoroutine(FlashMenu());
        // The best-time flash that began at landing ran 12 × 0.5 = 6 s and has ended by now, so
        // these messages do not overlap it.
        if (newStarsEarned == 1)
        {
            StartCoroutine(FlashBest("1 New Star!"));
        }
        if (newStarsEarned == 2)
        {
            StartCoroutine(FlashBest("2 New Stars!"));
        }
        if (newStarsEarned == 3)
        {
            StartCoroutine(FlashBest("3 New Stars!"));
        }
        // The menu is forced on and enlarged to 1.6, and time slows; with aWinnerIsYou set, Pause
        // can no longer close it.
        gamePaused = true;
        pauseMenu = true;
        pauseMenuObject.active = true;
        pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        PauseTime();
        oculusCursor.SetActive(true);
        // The system cursor shows only in flat-screen mode; VR uses the in-scene cursor.
        if (!theOracle.prefsOculusMode) Screen.showCursor = true;
    }

    /// <summary>
    /// The same menu as Winner, with no stars, sounds or saves; Pause is ignored because
    /// landerBroken is set.
    /// </summary>
    public virtual void GoodbyeCruelWorld()
    {
        gamePaused = true;
        pauseMenu = true;
        pauseMenuObject.active = true;
        pauseMenuObject.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        PauseTime();
        oculusCursor.SetActive(true);
        if (!theOracle.prefsOculusMode) Screen.showCursor = true;
    }

    public virtual void StartFire()
    {
        // The fire follows the lander as its child and is removed after 15 seconds.
        GameObject fireObject =
            Instantiate(
                landerFire,
                this.transform.position,
                this.transform.rotation
            ) as GameObject;
        fireObject.transform.parent = this.gameObject.transform;
        Destroy(
            fireObject.gameObject,
            15f
        );
    }

    public virtual void GoBoom()
    {
        GameObject boomObject =
            Instantiate(
                landerBoom,
                this.transform.position,
                this.transform.rotation
            ) as GameObject;
        boomObject.transform.parent = this.gameObject.transform;
        Destroy(
            boomObject.gameObject,
            15f
        );
        GetComponent<AudioSource>().clip = sndGoBoom;
        GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        GetComponent<AudioSource>().volume = UnityEngine.Random.Range(0.7f, 0.8f);
        GetComponent<AudioSource>().Play();
        // An upward kick of 600 to 3000 along the lander's up, applied up to 0.3 off centre
        // sideways and 0.1 to 0.3 below it, so the wreck also spins.
        GetComponent<Rigidbody>().AddForceAtPosition(
            UnityEngine.Random.Range(600f, 3000f) *
            this.transform.up, this.transform.position + new Vector3(
                UnityEngine.Random.Range(-0.3f, 0.3f),
                UnityEngine.Random.Range(-0.3f, -0.1f),
                UnityEngine.Random.Range(-0.3f, 0.3f))
        );
    }

    /// <summary>
    /// Picks four different places among objects tagged PadPlace, drawing again until an index is
    /// unused, then moves the pads there and removes all the markers; the draws end only when there
    /// are at least four places.
    /// </summary>
    public virtual void RandomPads()
    {
        GameObject[] places =
            GameObject.FindGameObjectsWithTag("PadPlace");
        int index1 = 0;
        int index2 = 0;
        int index3 = 0;
        int indexFinal = 0;
        bool found;
        int candidate;
        index1 = UnityEngine.Random.Range(0, places.Length);
        found = false;
        while (!found)
        {
            candidate = UnityEngine.Random.Range(0, places.Length);
            if (candidate != index1)
            {
                found = true;
            }
            // The index always takes the latest draw; the loop leaves only after a draw that
            // differs from those already taken.
            index2 = candidate;
        }
        found = false;
        while (!found)
        {
            candidate = UnityEngine.Random.Range(0, places.Length);
            if (candidate != index1 && candidate != index2)
            {
                found = true;
            }
            index3 = candidate;
        }
        found = false;
        while (!found)
        {
            candidate = UnityEngine.Random.Range(0, places.Length);
            if (candidate != index1 && candidate != index2 && candidate != index3)
            {
                found = true;
            }
            indexFinal = candidate;
        }
        pad1.transform.position = places[index1].transform.position;
        pad2.transform.position = places[index2].transform.position;
        pad3.transform.position = places[index3].transform.position;
        padFinal.transform.position =
            places[indexFinal].transform.position;
        // Every marker is removed, the used ones too, once the pads have their positions.
        for (int placeIndex = 0; placeIndex < places.Length; placeIndex++)
        {
            Destroy(places[placeIndex]);
        }
        SetNextPad();
    }

    /// <summary>
    /// Builds a random heightmap from four Perlin noise layers, paints four texture layers by
    /// height and slope, scatters three detail layers on gentle ground, flattens a spot for each
    /// pad, then places tree clusters and props.
    /// </summary>
    public virtual void ProcGenTerrain()
    {
        int emptyDetail = 0;
        Terrain terrain = null;
        TerrainData terrainData = null;
        int heightmapWidth;
        int heightmapHeight;
        int detailWidth;
        int detailHeight;
        Vector3 heightmapScale;
        int col;
        int row;
        int k;
        int index;
        float height;
        float scale1;
        float scale2;
        float scale3;
        float scale4;
        float offset1;
        float offset2;
        float offset3;
        float offset4;
        float noise1;
        float noise2;
        float noise3;
        float noise4;
        float[] splatWeights = null;
        terrain = GameObject.Find("Terrain").transform.GetComponent(typeof(Terrain)) as Terrain;
        terrainData = terrain.terrainData;
        heightmapWidth = terrainData.heightmapWidth;
        heightmapHeight = terrainData.heightmapHeight;
        detailWidth = terrainData.detailWidth;
        detailHeight = terrainData.detailHeight;
        float[,] heights =
            terrainData.GetHeights(0,
                         0,
                         heightmapWidth,
                         heightmapHeight);
        // Random offsets move each layer to a fresh part of the noise field, so each load gives
        // new ground; the scales set feature size in cells, from 120–160 down to 17–25.
        offset1 = UnityEngine.Random.Range(1, 100000);
        offset2 = UnityEngine.Random.Range(1, 100000);
        offset3 = UnityEngine.Random.Range(1, 100000);
        offset4 = UnityEngine.Random.Range(1, 100000);
        scale1 = UnityEngine.Random.Range(120f, 160f);
        scale2 = UnityEngine.Random.Range(70f, 100f);
        scale3 = UnityEngine.Random.Range(40f, 50f);
        scale4 = UnityEngine.Random.Range(17f, 25f);
        row = 0;
        while (row < heightmapHeight)
        {
            col = 0;
            while (col < heightmapWidth)
            {
                // With samples of 0.5, 0.7, 0.5 and 0.2: 0.6 + 0.1 + 0 + (0.05 - 0.5) × 0.125 =
                // 0.64375.
                noise1 = Mathf.PerlinNoise(offset1 + col / scale1, offset1 + row / scale1) * 1.2f;
                noise2 = Mathf.PerlinNoise(offset2 + col / scale2, offset2 + row / scale2);
                noise3 = Mathf.PerlinNoise(offset3 + col / scale3, offset3 + row / scale3);
                noise4 = Mathf.PerlinNoise(offset4 + col / scale4, offset4 + row / scale4);
                // Dividing low values of the finest layer by 4 deepens its dips.
                if (noise4 < 0.3f)
                {
                    noise4 /= 4f;
                }
                // These three layers are moved to centre on zero, with amplitudes halving: 0.5,
                // 0.25, 0.125.
                noise2 = (noise2 - 0.5f) * 0.5f;
                noise3 = (noise3 - 0.5f) * 0.25f;
                noise4 = (noise4 - 0.5f) * 0.125f;
                height = noise1 + noise2 + noise3 + noise4;
                // Heights outside 0 to 1 are clamped to 0.999 or 0.001.
                if (height > 1f)
                {
                    height = 0.999f;
                }
                if (height < 0)
                {
                    height = 0.001f;
                }
                heights[col, row] = height;
                col++;
            }
            row++;
        }
        // Heights are written before painting, because GetInterpolatedHeight and GetSteepness
        // below read the terrain as it now stands.
        terrainData.SetHeights(0, 0, heights);
        float[,,] alphamaps =
        (float[,,])Array.CreateInstance(
            typeof(float),
            new int[] {
            terrainData.alphamapWidth, terrainData.alphamapHeight,
            4 }
        );
        heightmapScale = terrainData.heightmapScale;
        row = 0;
        while (row < terrainData.alphamapHeight)
        {
            col = 0;
            while (col < terrainData.alphamapWidth)
            {
                float normX;
                float normY;
                float normHeight;
                float steepness;
                float weightSum;
                normX = col *
                1f / (terrainData.alphamapWidth - 1);
                normY = row *
                1f / (terrainData.alphamapHeight - 1);
                // World height over the height scale gives 0 to 1, and steepness in degrees over
                // 90 does too.
                normHeight = terrainData.GetInterpolatedHeight(normY, normX) / heightmapScale.y;
                steepness = terrainData.GetSteepness(normY, normX) / 90;
                splatWeights =
                new float[4];
                // Low ground, flat ground, steep ground and high ground: at height 0.5 and
                // steepness 0.2 the raw weights are 1.2, 0.38, 0.48 and 0.75.
                splatWeights[0] = 0.2f +
                (1 - normHeight) *
                2;
                splatWeights[1] =
                Mathf.Clamp((1 -
                             steepness *
                             steepness) *
                            3 - normHeight *
                            5, 0f,
                            5f);
                splatWeights[2] =
                steepness *
                steepness *
                12;
                splatWeights[3] =
                normHeight * normHeight *
                3;
                // Dividing by the sum makes the weights total 1: the example becomes about 0.427,
                // 0.135, 0.171 and 0.267.
                weightSum = 0;
                k = 0;
                while (k < 4)
                {
                    weightSum += splatWeights[k];
                    k++;
                }
                index = 0;
                while (index < 4)
                {
                    splatWeights[index] =
                    splatWeights[index] /
                    weightSum;
                    alphamaps[col, row, index] =
                    splatWeights[index];
                    index++;
                }
                col++;
            }
            row++;
        }
        terrainData.SetAlphamaps(0, 0, alphamaps);
        // All three detail layers are read so that each cell can be cleared first and then given
        // to one layer.
        int[,] detailLayer0 =
            terrainData.GetDetailLayer(0,
                             0,
                             terrainData.detailWidth,
                             terrainData.detailHeight,
                             0);
        int[,] detailLayer1 =
            terrainData.GetDetailLayer(0,
                             0,
                             terrainData.detailWidth,
                             terrainData.detailHeight,
                             1);
        int[,] detailLayer2 =
            terrainData.GetDetailLayer(0,
                             0,
                             terrainData.detailWidth,
                             terrainData.detailHeight,
                             2);
        row = 0;
        while (row < terrainData.detailHeight)
        {
            col = 0;
            while (col < terrainData.detailWidth)
            {
                float normX;
                float normY;
                float density;
                float roll;
                normX = col *
                1f / (terrainData.detailWidth - 1);
                normY = row *
                1f / (terrainData.detailHeight - 1);
                detailLayer0[col, row] = emptyDetail;
                detailLayer1[col, row] = emptyDetail;
                detailLayer2[col, row] = emptyDetail;
                // Only slopes under 30 degrees get detail; steeper cells stay empty.
                if (!(terrainData.GetSteepness(normY, normX) >= 30))
                {
                    // Noise times 16 is cut to 0 below 5 and then divided by 2.5: a sample of 0.5
                    // gives 8, then 3.2, stored as 3; the most is 6.
                    density = Mathf.PerlinNoise(offset2 + row / (scale1 * 2), offset2 + col / (scale1 * 2)) * 16;
                    if (density < 5)
                    {
                        density = 0;
                    }
                    density /= 2.5f;
                    // The roll sends about 70% of cells to layer 0, 20% to layer 1 and the rest to
                    // layer 2.
                    roll = UnityEngine.Random.Range(0f,
                                                  10f);
                    if (roll < 7)
                    {
                        detailLayer0[col, row] =
                        (int)density;
                    }
                    if (roll >= 7 && roll < 9)
                    {
                        detailLayer1[col, row] =
                        (int)density;
                    }
                    if (roll > 9)
                    {
                        detailLayer2[col, row] =
                        (int)density;
                    }
                }
                col++;
            }
            row++;
        }
        terrainData.SetDetailLayer(0, 0, 0, detailLayer0);
        terrainData.SetDetailLayer(0, 0, 1, detailLayer1);
        terrainData.SetDetailLayer(0, 0, 2, detailLayer2);
        GameObject[] pads = new GameObject[] {
            pad1,
            pad2,
            pad3,
            padFinal
        };
        index = 0;
        while (index <
               pads.Length)
        {
            // A point within 800 of (1000, 1000), turned into grid cells by dividing by 2000: x of
            // 1400 on a 513-cell heightmap gives column 359.
            Vector2 padSpot =
            new Vector2(1000f,
                        1000f) +
            UnityEngine.Random.insideUnitCircle *
            800f;
            int heightRow =
            (int)(padSpot.y / 2000 * heightmapHeight);
            int heightCol =
            (int)(padSpot.x / 2000 * heightmapWidth);
            int detailRow =
            (int)(padSpot.y / 2000 * detailHeight);
            int detailCol =
            (int)(padSpot.x / 2000 * detailWidth);
            float padHeight =
            heights[heightRow, heightCol];
            // A 9 × 9 block around the pad is set to the pad's height and cleared of detail; its
            // outer ring only goes halfway, so 0.4 next to a pad at 0.6 becomes 0.5.
            col = -4;
            while (col < 5)
            {
                row = -4;
                while (row < 5)
                {
                    detailLayer0[detailRow + col, detailCol + row] =
                    emptyDetail;
                    detailLayer1[detailRow + col, detailCol + row] =
                    emptyDetail;
                    detailLayer2[detailRow + col, detailCol + row] =
                    emptyDetail;
                    if (col == -4 || col == 4 || row == -4 || row == 4)
                    {
                        heights[heightRow + col, heightCol + row] =
                        (
                            heights[heightRow + col, heightCol + row] +
                            padHeight
                        ) /
                        2;
                    }
                    else
                    {
                        heights[heightRow + col, heightCol + row] =
                        padHeight;
                    }
                    row++;
                }
                col++;
            }
            // The pad stands on the flattened height times the vertical scale.
            pads[index].transform.position =
            new Vector3(padSpot.x, heights[heightRow, heightCol] * heightmapScale.y, padSpot.y);
            index++;
        }
        // Heights and details are written again to keep the flattened pad spots.
        terrainData.SetHeights(0, 0, heights);
        terrainData.SetDetailLayer(0, 0, 0, detailLayer0);
        terrainData.SetDetailLayer(0, 0, 1, detailLayer1);
        terrainData.SetDetailLayer(0, 0, 2, detailLayer2);
        // Tree prefabs are loaded by name from Resources.
        GameObject[] treePrefabs = new GameObject[] {
            Resources.Load(
                    "Lace Acacia Tree - group 3",
                    typeof(GameObject)
        ) as GameObject,Resources.Load(
                    "Lace Acacia Tree - group 5",
                    typeof(GameObject)
        ) as GameObject,Resources.Load(
                    "Lace Acacia Tree - single bent",
                    typeof(GameObject)
        ) as GameObject,Resources.Load(
                    "Lace Acacia Tree - single tall",
                    typeof(GameObject)
        ) as GameObject}
        ;
        index = 0;
        // The bound is drawn again at each check, so the loop ends the first time index is not
        // below a fresh draw between 13 and 20.
        while (index <
               UnityEngine.Random.Range(13,
                                        21))
        {
            Vector2 clusterCenter =
            UnityEngine.Random.insideUnitCircle *
            700f;
            k = 0;
            while (k <
                   UnityEngine.Random.Range(1,
                                            8))
            {
                // Only x and z matter to SampleHeight; each tree falls within 65 of a cluster
                // centre up to 700 from the middle.
                UnityEngine.Vector3 spawnPoint =
                new Vector3(1000 + clusterCenter.x + UnityEngine.Random.Range(-65f, 65f),
                            300f,
                            1000 + clusterCenter.y + UnityEngine.Random.Range(-65f, 65f)
                );
                GameObject spawned =
                    Instantiate(
                        treePrefabs[UnityEngine.Random.Range(0,
                                              treePrefabs.Length
                    )],
                        new Vector3(spawnPoint.x,
                                    terrain.SampleHeight(spawnPoint),
                                    spawnPoint.z),
                        Quaternion.identity
                ) as
                GameObject;
                // Each axis scales on its own, from 2.5 to 3.2, with a tilt of -8 to 5 degrees and
                // any heading.
                spawned.transform.localScale =
                new Vector3(UnityEngine.Random.Range(2.5f,
                                               3.2f),
                            UnityEngine.Random.Range(2.5f,
                                               3.2f),
                            UnityEngine.Random.Range(2.5f,
                                               3.2f));
                spawned.transform.localEulerAngles =
                new Vector3(UnityEngine.Random.Range(-8f,
                                               5f),
                            UnityEngine.Random.Range(-179, 179),
                            UnityEngine.Random.Range(-8f,
                                               5f));
                k++;
            }
            index++;
        }
        GameObject[] propPrefabs = new GameObject[] {
            Resources.Load(
                    "JagNut-Terrain",
                    typeof(GameObject)
        ) as GameObject,Resources.Load(
                    "TriHorn-Terrain",
                    typeof(GameObject)
        ) as GameObject,Resources.Load(
                    "SpikedClam-Terrain",
                    typeof(GameObject)
        ) as GameObject}
        ;
        index = 0;
        // As with the trees, the bound of 5 to 7 is drawn again at each check; each prop stands
        // alone rather than in a cluster.
        while (index <
               UnityEngine.Random.Range(5,
                                        8))
        {
            Vector2 clusterCenter =
            UnityEngine.Random.insideUnitCircle *
            700f;
            UnityEngine.Vector3 spawnPoint =
            new Vector3(1000 + clusterCenter.x + UnityEngine.Random.Range(-65f, 65f),
                        300f,
                        1000 + clusterCenter.y + UnityEngine.Random.Range(-65f, 65f)); GameObject spawned =
                Instantiate(
                    propPrefabs[UnityEngine.Random.Range(
                            0,
                            propPrefabs.Length
                )],
                    new Vector3(spawnPoint.x,
                                terrain.SampleHeight(spawnPoint),
                                spawnPoint.z),
                    Quaternion.identity
            ) as
            GameObject;
            spawned.transform.localEulerAngles =
            new Vector3(UnityEngine.Random.Range(-8f,
                                           5f),
                        UnityEngine.Random.Range(-179, 179),
                        UnityEngine.Random.Range(-8f,
                                           5f));
            index++;
        }
    }

    /// <summary>
    /// Runs once a second through InvokeRepeating; Time.time is scaled, so slowed time also slows
    /// the timer.
    /// </summary>
    public virtual void UpdateHUD()
    {
        if (gameOn
                &&
                !aWinnerIsYou)
        {
            gameTimer =
            Time.time - startTime;
            if (showFPS)
            {
                hudTime.text =
                fps.ToString("#");
            }
            else
            {
                // The "#" format rounds to whole seconds: 12.6 shows as 13.
                hudTime.text =
                gameTimer.ToString("#");
            }
        }
    }

    /// <summary>
    /// Counts the frames in each half second of real time: 36 frames over 0.6 s gives 60.
    /// </summary>
    public virtual void UpdateFPS()
    {
        frames++;
        float now =
        Time.realtimeSinceStartup;
        if (now > lastInterval + updateInterval)
        {
            fps = (float)(frames / (now - lastInterval));
            frames = 0;
            lastInterval = now;
        }
    }

    /// <summary>
    /// After 0.2 s, the black cover's alpha falls from 1 in steps of 0.033 every 0.033 s, about one
    /// second in all, then the cover is hidden.
    /// </summary>
    public virtual IEnumerator BlackOff()
    {
        yield return new WaitForSeconds(0.2f);
        float i = 1f;
        while (i > 0L)
        {
            blacknessObject.GetComponent<Renderer>().material.color =
            new
            Color(0f,
                  0f,
                  0f, i);
            yield return new WaitForSeconds(0.033f);
            i -= 0.033f;
        }
        blacknessObject.GetComponent<Renderer>().material.color =
        new
        Color(0f,
              0f,
              0f, 0f);
        blacknessObject.SetActive(false);
    }

    public virtual IEnumerator BlackOn()
    {
        // Normal speed first, so a fade begun from the slowed menu still takes about a second.
        UnPauseTime();
        blacknessObject.GetComponent<Renderer>().material.color =
        new
        Color(0f,
              0f,
              0f, 0f);
        blacknessObject.SetActive(true);
        float i = 0;
        while (i < 1f)
        {
            blacknessObject.GetComponent<Renderer>().material.color =
            new
            Color(0f,
                  0f,
                  0f, i);
            yield return new WaitForSeconds(0.033f);
            i += 0.033f;
        }
        blacknessObject.GetComponent<Renderer>().material.color =
        new
        Color(0f,
              0f,
              0f, 1f);
    }

    /// <summary>
    /// Fades to black, then loads scene 1.
    /// </summary>
    public virtual IEnumerator LoadMainMenu()
    {
        yield return StartCoroutine(BlackOn());
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Alternates yellow and teal twelve times, half a second each, through rich-text colour tags;
    /// the waits are scaled, so slowed time stretches each one twenty-fold.
    /// </summary>
    public virtual IEnumerator FlashBest(string message)
    {
        hudBest.text = message;
        bool whichColor = false;
        int i = 0;
        while (i < 12)
        {
            if (whichColor)
            {
                hudBest.text =
                    "<color=teal>" + message + "</color>";
            }
            if (!whichColor)
            {
                hudBest.text =
                    "<color=yellow>" + message + "</color>";
            }
            yield return new WaitForSeconds(0.5f);
            whichColor = !whichColor;
            i++;
        }
    }

    /// <summary>
    /// Fifty times, the two menu signs swap between the two materials in opposite phase, 0.01 s
    /// apart.
    /// </summary>
    public virtual IEnumerator FlashMenu()
    {
        yield return new
        WaitForSeconds(0.05f);
        bool whichColor = false;
        int i = 0;
        while (i < 50)
        {
            if (whichColor)
            {
                bestScoreMenuObject.GetComponent<Renderer>().material = newStarMaterial1;
            }
            if (!whichColor)
            {
                bestScoreMenuObject.GetComponent<Renderer>().material = newStarMaterial2;
            }
            yield return new
            WaitForSeconds(0.01f);
            if (whichColor)
            {
                newStarMenuObject.GetComponent<Renderer>().material = newStarMaterial2;
            }
            if (!whichColor)
            {
                newStarMenuObject.GetComponent<Renderer>().material = newStarMaterial1;
            }
            yield return new
            WaitForSeconds(0.01f);
            whichColor = !whichColor;
            i++;
        }
    }

    public virtual IEnumerator StartCountdown()
    {
        // The start sign's particles burst at GO.
        ParticleSystem goParticle =
            (startSignObject.GetComponent("ParticleSystem")) as
            ParticleSystem;
        // 2 s, then Get Ready, 1.3 s, Get Set, 1.3 s, GO: 4.6 s in all, with the first sound twice
        // and the second at GO.
        yield return new WaitForSeconds(2f);
        GetComponent<AudioSource>().clip = countdown1;
        GetComponent<AudioSource>().volume = UnityEngine.Random.Range(0.5f, 0.6f);
        GetComponent<AudioSource>().Play();
        startText.text = "Get Ready";
        yield return new WaitForSeconds(1.3f);
        GetComponent<AudioSource>().clip = countdown1;
        GetComponent<AudioSource>().volume = UnityEngine.Random.Range(0.5f, 0.6f);
        GetComponent<AudioSource>().Play();
        startText.text = "Get Set";
        yield return new WaitForSeconds(1.3f);
        GetComponent<AudioSource>().clip = countdown2;
        GetComponent<AudioSource>().volume = UnityEngine.Random.Range(0.5f, 0.6f);
        GetComponent<AudioSource>().Play();
        startText.text = "GO!";
        // The timer counts from here, and full thrust returns with it.
        startTime = Time.time;
        hudTime.text = "0";
        gameOn = true;
        thrustPowerSingle = 450f;
        thrustPowerForward = 400f;
        thrustPowerCorrect = 25f;
        thrustPowerRotate = 800f;
        goParticle.Play();
        yield return new WaitForSeconds(0.4f);
        // The sign goes 0.4 s after GO, and the message line on the HUD is cleared.
        Destroy(startSignObject);
        hudBest.text =
        string.Empty;
    }
}
