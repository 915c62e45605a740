/*
 * Runs a 3D main menu in which one menu object at a time is highlighted, either by a pointer ray
 * (from camOculusObject's forward direction or from the mouse through the main camera) or by the
 * gamepad stick. A click or thrust press then acts on that object. ActivateMenuObject is the
 * single path that moves the highlight: it swaps materials, lifts the chosen object, works out its
 * index and refreshes the level panel from saved stars and widgets. On a press, Update can launch
 * a level through GotoLevel, switch between the time grid (xObject 1–25) and the rings grid
 * (41–60), page through help screens or change saved preferences. MenuXboxTime and MenuXboxRings
 * turn stick input into a new currentX through fixed tables, and BlackOff and BlackOn fade a
 * full-screen black object out and in around scene changes.
 */
using System.Collections;

[System.Serializable]
public class MenuButton : UnityEngine.MonoBehaviour {
 private bool lookingAtMenuItem = false;
 /// <summary>
 /// Object that is highlighted now. It is null before the first activation and after GotoLevel
 /// clears it; in that case a select press skips the select sound.
 /// </summary>
 private UnityEngine.GameObject activeMenuObject ;
 private UnityEngine.GameObject lastMovedObject ;
 /// <summary>
 /// materialMenuOn marks both the highlighted item and the active choice of each on/off pair, and
 /// materialMenuOff marks the inactive choice.
 /// </summary>
 public UnityEngine.Material materialMenuOn ;
 public UnityEngine.Material materialMenuOff ;
 /// <summary>
 /// Material the highlighted object had before it was highlighted, put back when the highlight
 /// moves on. Branches that toggle an option overwrite it with materialMenuOn, so the toggled
 /// button keeps its on look after the highlight leaves it.
 /// </summary>
 private UnityEngine.Material lastMaterial ;
 /// <summary>
 /// menuHelp, menuQuit, menuNext and menuBack are compared by reference against activeMenuObject in
 /// Update.
 /// </summary>
 public UnityEngine.GameObject menuHelp ;
 public UnityEngine.GameObject menuQuit ;
 public UnityEngine.GameObject menuNext ;
 public UnityEngine.GameObject menuBack ;
 /// <summary>
 /// The levels, TV, options and time/ring panels are shown and hidden as groups when help opens and
 /// when Back closes it.
 /// </summary>
 public UnityEngine.GameObject menuLevelsObject ;
 public UnityEngine.GameObject menuTVObject ;
 public UnityEngine.GameObject menuBackObject ;
 public UnityEngine.GameObject menuScreenObject ;
 public UnityEngine.GameObject menuOptionsObject ;
 public UnityEngine.GameObject menuLevelsTimeObject ;
 public UnityEngine.GameObject menuLevelsRingObject ;
 /// <summary>
 /// Each on/off option pair shows its current state through materialMenuOn and materialMenuOff, set
 /// in Start and in the select branches.
 /// </summary>
 public UnityEngine.GameObject menuOculusOnObject ;
 public UnityEngine.GameObject menuOculusOffObject ;
 public UnityEngine.GameObject menuFlightHardObject ;
 public UnityEngine.GameObject menuFlightNormalObject ;
 public UnityEngine.GameObject menuMusicOnObject ;
 public UnityEngine.GameObject menuMusicOffObject ;
 /// <summary>
 /// help1Material to help8Material are the help pages that the Next branch steps through by
 /// helpScreen.
 /// </summary>
 public UnityEngine.Material help1Material ;
 public UnityEngine.Material help2Material ;
 public UnityEngine.Material help3Material ;
 public UnityEngine.Material help4Material ;
 public UnityEngine.Material help5Material ;
 public UnityEngine.Material help6Material ;
 public UnityEngine.Material help7Material ;
 public UnityEngine.Material help8Material ;
 /// <summary>
 /// Moved to the ray's hit point each frame. When nothing is hit it is parked at (0, -20000, 0).
 /// </summary>
 public UnityEngine.GameObject oculusCursor ;
 public UnityEngine.AudioClip sndTap ;
 public UnityEngine.AudioClip sndMenuSelect;
 /// <summary>
 /// camMainObject supplies the mouse ray and carries the CameraFollower that GotoLevel enables;
 /// camOculusObject supplies the forward ray in prefsOculusMode.
 /// </summary>
 public UnityEngine.GameObject camMainObject ;
 public UnityEngine.GameObject camOculusObject ;
 public UnityEngine.GameObject vrController ;
 /// <summary>
 /// Help page number, which the Next branch keeps between 1 and 8.
 /// </summary>
 private int helpScreen = 0;
 /// <summary>
 /// xObject index of the highlighted item. The stick tables read and write it, and
 /// ActivateMenuObject derives it again from the object reference. Slots 1–25 are time-grid levels,
 /// 26 and 27 the mode buttons, 41–60 rings-grid levels, and 28–37 other items that the stick
 /// tables reach.
 /// </summary>
 private int currentX ;
 /// <summary>
 /// Menu objects by index. The code reads indices up to 60, so the array needs at least 61 entries.
 /// </summary>
 public UnityEngine.GameObject[]  xObject ;
 /// <summary>
 /// Indexed directly by currentX for 0–25 and 41–60.
 /// </summary>
 public UnityEngine.Sprite[]  levelSprites ;
 /// <summary>
 /// A held stick needs more than 0.2 s since this time before it moves again, which gives
 /// navigation its repeat rate.
 /// </summary>
 public UnityEngine.GameObject levelScreenObject ;
 private float lastXTime ;
 private int i = 0;
 /// <summary>
 /// Set true by GotoLevel and reset only in Start. While it is set, select presses and stick
 /// navigation are ignored.
 /// </summary>
 private bool launching;
 /// <summary>
 /// True after any stick move. While it is true the mouse ray no longer moves the highlight; the
 /// Thrust and Pause buttons clear it.
 /// </summary>
 private bool xboxMode = false;
 /// <summary>
 /// 0 in time mode and 40 in rings mode, so Back returns the highlight to index 1 or 41.
 /// </summary>
 private int buttonOffset = 0;
 /// <summary>
 /// True for the time grid (1–25) and false for the rings grid (41–60). It picks which navigation
 /// table Update runs.
 /// </summary>
 private bool buttonModeTime = true;
 /// <summary>
 /// Tint of the levels box: blue in time mode, green in rings mode.
 /// </summary>
 public UnityEngine.Material tvBoxBlueMaterial ;
 public UnityEngine.Material tvBoxGreenMaterial ;
 /// <summary>
 /// Found by the name "blackness" in Start. BlackOff and BlackOn fade its alpha.
 /// </summary>
 private UnityEngine.GameObject blacknessObject ;
 /// <summary>
 /// HUD totals, written once in Start from theOracle.
 /// </summary>
 public UnityEngine.UI.Text hudStarsNormal;
 public UnityEngine.UI.Text hudStarsHard;
 public UnityEngine.UI.Text hudWidgets;
 private int numStars = 0;
 private int numWidgets = 0;
 /// <summary>
 /// Save key prefix for the highlighted level, rebuilt on each activation of a level item.
 /// </summary>
 private string currentSave;
 public UnityEngine.GameObject starsObject;
 public UnityEngine.Material stars0;
 public UnityEngine.Material stars1;
 public UnityEngine.Material stars2;
 public UnityEngine.Material stars3;
 public UnityEngine.Material starsHard0;
 public UnityEngine.Material starsHard1;
 public UnityEngine.Material starsEmpty;
 /// <summary>
 /// The level panel that ActivateMenuObject fills: image, stars/widgets line and name.
 /// </summary>
 public UnityEngine.UI.Image levelImage;
 public UnityEngine.UI.Text levelStars;
 public UnityEngine.UI.Text levelName;
 /// <summary>
 /// Display names indexed like currentX. Awake fills 1–25 and 41–60 and leaves 0 and 26–40 null.
 /// </summary>
 private string[]  levelNames;

/// <summary>
/// Uses theOracle.prefsOculusMode to set the CameraFollower offsets, this object's pose, the cursor
/// state and which camera renders, then fills levelNames. Awake runs before Start, so everything is
/// in place before the first Update.
/// </summary>
virtual public void Awake () 
{
if ( theOracle.prefsOculusMode )
{
// In prefsOculusMode the follower uses distance 3.5 and offset height 2; screen mode below uses
// distance 5 and offset height 3.5.
CameraFollower. cameraTargetOffset = new UnityEngine.Vector3 ( 0 , 2 , 0 );
CameraFollower. cameraOffset = new UnityEngine.Vector3 ( 0 , 2 , 0 );
CameraFollower. cameraDistance = 3.5f ;
this. transform.position = new UnityEngine.Vector3 ( 192.9205f , 19.20511f , 158.5f );
this. transform.eulerAngles = new UnityEngine.Vector3 ( 0.0f , 330.685f , 0.0f );
// The mouse cursor is locked and hidden because in this mode Update takes the pointer from
// camOculusObject's forward ray instead of the mouse.
UnityEngine.Screen. lockCursor = true ;
UnityEngine.Screen. showCursor = false ;
// The button that matches the current mode gets materialMenuOn and its partner gets
// materialMenuOff.
this. menuOculusOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuOculusOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
// vrController is active only in this mode, and the main camera stops rendering.
this. vrController.SetActive( true );
( this. camMainObject.GetComponent ("Camera") as UnityEngine.Camera ).enabled = false;
}
if ( ! theOracle.prefsOculusMode )
{
// Screen mode: vrController is off and the main camera renders and casts the mouse ray.
this. vrController.SetActive( false );
CameraFollower. cameraTargetOffset = new UnityEngine.Vector3 ( 0 , 2 , 0 );
CameraFollower. cameraOffset = new UnityEngine.Vector3 ( 0 , 3.5f , 0 );
CameraFollower. cameraDistance = 5f ;
this. transform.position = new UnityEngine.Vector3 ( 203.252f , 29.502f , 149.012f );
this. transform.eulerAngles = new UnityEngine.Vector3 ( 14.674f , 342.428f , 0.162f );
UnityEngine.Screen. lockCursor = false ;
UnityEngine.Screen. showCursor = true ;
this. menuOculusOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuOculusOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
( this. camMainObject.GetComponent ("Camera") as UnityEngine.Camera ).enabled = true;
}
// 61 slots let levelNames be indexed by currentX up to 60 with no offset, so the names at 41–60
// line up with xObject 41–60.
levelNames = new string[61];
levelNames[1]="Tutorial";
levelNames[2]="Baby Steps";
levelNames[3]="InstaWorld";
levelNames[4]="Fleuron";
levelNames[5]="Jungle Fog";
levelNames[6]="LaMancha Ridge";
levelNames[7]="Oribtz";
levelNames[8]="Rollin'";
levelNames[9]="Sky is Falling";
levelNames[10]="GravPads";
levelNames[11]="ProcGen Hills";
levelNames[12]="Hollow";
levelNames[13]="Rococo Arch";
levelNames[14]="BasketBalls";
levelNames[15]="Switcheroo";
levelNames[16]="Tippy Tops";
levelNames[17]="Menger Maze";
levelNames[18]="Crowd Control";
levelNames[19]="DodecaVoid";
levelNames[20]="Overview";
levelNames[21]="Outside In";
levelNames[22]="Caged";
levelNames[23]="SwingSet";
levelNames[24]="Seeker's Canyon";
levelNames[25]="Credits";
levelNames[41]="Baby Rings";
levelNames[42]="InstaRings";
levelNames[43]="Rings of Fleuron";
levelNames[44]="Jungle Run";
levelNames[45]="LaMancha Rings";
levelNames[46]="Rococo Rings";
levelNames[47]="Hollow Rings";
levelNames[48]="Twins";
levelNames[49]="Canyon Runner";
levelNames[50]="Geo";
levelNames[51]="Horologe";
levelNames[52]="Jumbled Menger";
levelNames[53]="Nested";
levelNames[54]="Cosmic Rings";
levelNames[55]="Horns";
levelNames[56]="Swirled";
levelNames[57]="Swarm";
levelNames[58]="Floaters";
levelNames[59]="Helix";
levelNames[60]="Ring Swing";
}

/// <summary>
/// Returns to scene 0 if no object named theOracle exists. It then restores each option button's
/// look from theOracle flags, rebuilds the saved grid mode, starts the fade-in and fills the HUD
/// totals.
/// </summary>
virtual public void Start () 
{
// The (bool) cast uses Unity's object-to-bool conversion, which is false when Find returns null.
if ( ! ( ( bool ) UnityEngine.GameObject.Find ( "theOracle" ) ) ) UnityEngine.Application. LoadLevel ( 0 );
// Help opens with this same value, so help always starts from page state 3.
this. helpScreen = 3;
SoundManager. SetIgnoreLevelLoad ( true );
if ( theOracle.prefsMusicPaused ) SoundManager. StopMusic ( );
// This first activation highlights xObject[2]; the mode branch below moves or redoes the
// highlight.
this. currentX = 2;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
this. launching = false;
if ( theOracle.prefsOculusMode )
{
this. menuOculusOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuOculusOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
}
if ( ! theOracle.prefsOculusMode )
{
this. menuOculusOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuOculusOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
}
if ( theOracle.prefsAutoPilot )
{
this. menuFlightHardObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuFlightNormalObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
}
if ( ! theOracle.prefsAutoPilot )
{
this. menuFlightHardObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuFlightNormalObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
}
if ( theOracle.prefsMusicPaused )
{
this. menuMusicOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuMusicOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
}
if ( ! theOracle.prefsMusicPaused )
{
this. menuMusicOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuMusicOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
}
// theOracle.padHopperMode carries the grid mode across reloads of this scene; buttons 26 and 27 in
// Update set it.
if ( theOracle.padHopperMode )
{
this. buttonOffset = 0;
this. buttonModeTime = true;
this. menuLevelsTimeObject.SetActive( this. buttonModeTime );
this. menuLevelsRingObject.SetActive( ! this. buttonModeTime );
this. currentX = 2;
// Mode buttons 26 and 27 form a pair, and the button of the active mode shows materialMenuOn.
this. xObject[ 26 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. xObject[ 27 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
// xObject[2] is still highlighted from the call above, so lastMaterial would hold the highlight
// look. Borrowing xObject[3]'s material first means the next call restores xObject[2] with an
// unhighlighted look before highlighting it again, and it ends up lifted once, not twice.
this. lastMaterial = this. xObject[ 3 ].GetComponent<UnityEngine.Renderer> ().material ;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
// Blue box tint for time mode.
this. menuLevelsObject.GetComponent<UnityEngine.Renderer> ().material = this. tvBoxBlueMaterial ;
}
if ( ! theOracle.padHopperMode )
{
// Rings mode starts on index 41, the first rings level, with offset 40.
this. buttonOffset = 40;
this. buttonModeTime = false;
this. menuLevelsTimeObject.SetActive( this. buttonModeTime );
this. menuLevelsRingObject.SetActive( ! this. buttonModeTime );
this. currentX = 41;
this. xObject[ 27 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. xObject[ 26 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. lastMaterial = this. xObject[ 3 ].GetComponent<UnityEngine.Renderer> ().material ;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
// Green box tint for rings mode.
this. menuLevelsObject.GetComponent<UnityEngine.Renderer> ().material = this. tvBoxGreenMaterial ;
theOracle.padHopperMode = false;
}
// Must be set before BlackOff starts, because that coroutine reads it after its first wait.
this. blacknessObject = UnityEngine.GameObject. Find ( "blackness" );
// Fades the blackness object from opaque to clear, starting 0.2 s in.
this. StartCoroutine_Auto ( this. BlackOff ( ) );
// The totals come from theOracle, and the "of 135" and "of 45" limits are fixed text.
this. hudStarsNormal.GetComponent<UnityEngine.UI.Text> ().text = "Normal: " + theOracle.totalStars + " of 135" ;
this. hudStarsHard.GetComponent<UnityEngine.UI.Text> ().text = "Hard: " + theOracle.totalStarsHard + " of 45" ;
this. hudWidgets.GetComponent<UnityEngine.UI.Text> ().text = "" + theOracle.totalWidgets + " of 135" ;
}

/// <summary>
/// Each frame, in this order: move the highlight from the pointer ray, run stick navigation for the
/// current grid, act on a select press, then handle the 'Oculus' and 'Pause' buttons, which save a
/// preference and reload scene 1.
/// </summary>
virtual public void Update () 
{
UnityEngine.RaycastHit raycastHit = new UnityEngine.RaycastHit ();
// The else below binds to the inner Raycast if. So in prefsOculusMode a miss parks the cursor, and
// in screen mode that else never runs.
if ( theOracle.prefsOculusMode ) if ( UnityEngine.Physics. Raycast ( this. camOculusObject.transform.position , this. camOculusObject.transform.forward , out raycastHit ) )
{
this. oculusCursor.transform.position = raycastHit.point;
// Only objects tagged MenuItem take the highlight, and only when they are not already active.
// Resting the ray on an item therefore does not replay the tap sound every frame.
if ( raycastHit.collider.GetComponent<UnityEngine.Collider> ().tag == "MenuItem" && this. activeMenuObject != raycastHit.collider.GetComponent<UnityEngine.Collider> ().gameObject ) this. ActivateMenuObject ( raycastHit.collider.GetComponent<UnityEngine.Collider> ().gameObject );
}
else this. oculusCursor.transform.position = new UnityEngine.Vector3 ( 0 , - 20000 , 0 );
if ( ! theOracle.prefsOculusMode )
{
// The ray runs from the main camera through the mouse position.
UnityEngine.Ray ray = ( this. camMainObject.GetComponent ("Camera") as UnityEngine.Camera ).ScreenPointToRay(UnityEngine.Input.mousePosition);
// While xboxMode is set the mouse ray is ignored and the cursor parked, so a still mouse over an
// item cannot pull the highlight back from stick navigation.
if ( UnityEngine.Physics. Raycast ( ray, out raycastHit ) && ! this. xboxMode )
{
this. oculusCursor.transform.position = raycastHit.point;
if ( raycastHit.collider.GetComponent<UnityEngine.Collider> ().tag == "MenuItem" && this. activeMenuObject != raycastHit.collider.GetComponent<UnityEngine.Collider> ().gameObject ) this. ActivateMenuObject ( raycastHit.collider.GetComponent<UnityEngine.Collider> ().gameObject );
}
else this. oculusCursor.transform.position = new UnityEngine.Vector3 ( 0 , - 20000 , 0 );
}
// One navigation grid runs each frame, chosen by the current mode, and none while launching.
if ( this. buttonModeTime && ! this. launching ) this. MenuXboxTime ( );
// Only one grid's table runs per frame, chosen by buttonModeTime, and none runs during a launch.
if ( ! this. buttonModeTime && ! this. launching ) this. MenuXboxRings ( );
// Thrust clears xboxMode before the select check below, so one press both acts and hands the
// pointer back to the mouse.
if ( UnityEngine.Input. GetButtonDown("Thrust") ) this. xboxMode = false;
// Selection comes from a mouse click or either thrust button. The checks that follow are separate
// ifs, so a branch that changes activeMenuObject lets later checks in the same frame test the new
// object; keep this in mind when reordering them.
if ( ( UnityEngine.Input. GetMouseButtonDown(0) || UnityEngine.Input. GetButtonDown("Thrust") || UnityEngine.Input. GetButtonDown("xbox thrust") ) && ! this. launching ) {
if ( ( bool ) this. activeMenuObject ) {
// The select sound borrows the AudioSource that the tap sound uses, with pitch drawn from
// 0.95–1.05 and volume from 0.7–0.8.
this. gameObject.GetComponent<UnityEngine.AudioSource> ().clip = this. sndMenuSelect;
this. gameObject.GetComponent<UnityEngine.AudioSource> ().pitch = UnityEngine.Random. Range ( 0.95f , 1.05f );
this. gameObject.GetComponent<UnityEngine.AudioSource> ().volume = UnityEngine.Random. Range ( 0.7f , 0.8f );
this. gameObject.GetComponent<UnityEngine.AudioSource> ().Play();
}
// xObject[1] loads scene 46, not 1. Time-grid buttons 2–25 load the scene with their own index.
if ( this. activeMenuObject == this. xObject[ 1 ] ) {
// Each level button plays its particle effect, records the ID on theOracle and starts GotoLevel,
// which sets launching so further presses are ignored.
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 46;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 2 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 2;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 3 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 3;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 4 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 4;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 5 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 5;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 6 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 6;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 7 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 7;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 8 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 8;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 9 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 9;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 10 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 10;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 11 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 11;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 12 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 12;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 13 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 13;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 14 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 14;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 15 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 15;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 16 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 16;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 17 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 17;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 18 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 18;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 19 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 19;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 20 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 20;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 21 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 21;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 22 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 22;
// This is the only level branch that also sets theOracle.currentLevelName.
theOracle.currentLevelName = "Mobile";
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 23 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 23;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 24 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 24;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 25 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 25;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
// Rings buttons load scene index minus 15: xObject[41] loads 26 and xObject[60] loads 45.
// ActivateMenuObject uses the same shift for level numbers.
if ( this. activeMenuObject == this. xObject[ 41 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 26;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 42 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 27;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 43 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 28;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 44 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 29;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 45 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 30;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 46 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 31;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 47 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 32;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 48 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 33;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 49 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 34;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 50 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 35;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 51 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 36;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 52 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 37;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 53 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 38;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 54 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 39;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 55 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 40;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 56 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 41;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 57 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 42;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 58 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 43;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 59 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 44;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. xObject[ 60 ] ) {
this. activeMenuObject.GetComponent<UnityEngine.ParticleSystem> ().Play();
theOracle.currentLevelID = 45;
this. StartCoroutine_Auto ( this. GotoLevel ( theOracle.currentLevelID ) );
}
if ( this. activeMenuObject == this. menuQuit ) {
UnityEngine.Application. Quit ( );
}
// Help swaps the level and option panels for the TV object, shows help4Material and moves the
// highlight to xObject[37].
if ( this. activeMenuObject == this. menuHelp ) {
this. menuLevelsObject.SetActive( false );
this. menuOptionsObject.SetActive( false );
this. menuLevelsTimeObject.SetActive( false );
this. menuLevelsRingObject.SetActive( false );
this. helpScreen = 3;
this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help4Material ;
this. menuTVObject.SetActive( true );
this. currentX = 37;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
// Back restores the panels for the current mode and returns to its first level: 1 in time mode, 41
// in rings mode.
if ( this. activeMenuObject == this. menuBack ) {
this. menuTVObject.SetActive( false );
this. menuLevelsObject.SetActive( true );
this. menuOptionsObject.SetActive( true );
this. menuLevelsTimeObject.SetActive( this. buttonModeTime );
this. menuLevelsRingObject.SetActive( ! this. buttonModeTime );
this. currentX = 1 + this. buttonOffset;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
// Switches to the time grid. lastMaterial is set to materialMenuOn so that when the highlight
// moves to xObject[1] and restores xObject[26], the button keeps its on look.
if ( this. activeMenuObject == this. xObject[ 26 ] ) {
this. buttonOffset = 0;
this. buttonModeTime = true;
this. menuLevelsTimeObject.SetActive( this. buttonModeTime );
this. menuLevelsRingObject.SetActive( ! this. buttonModeTime );
this. currentX = 1;
this. xObject[ 26 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. xObject[ 27 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. lastMaterial = this. materialMenuOn ;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
this. menuLevelsObject.GetComponent<UnityEngine.Renderer> ().material = this. tvBoxBlueMaterial ;
// Stored so that Start rebuilds time mode after the next reload of this scene.
theOracle.padHopperMode = true;
}
// Mirror of the branch above for the rings grid, starting at index 41 with the green box.
if ( this. activeMenuObject == this. xObject[ 27 ] ) {
this. buttonOffset = 40;
this. buttonModeTime = false;
this. menuLevelsTimeObject.SetActive( this. buttonModeTime );
this. menuLevelsRingObject.SetActive( ! this. buttonModeTime );
this. currentX = 41;
this. xObject[ 27 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. xObject[ 26 ].GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. lastMaterial = this. materialMenuOn ;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
this. menuLevelsObject.GetComponent<UnityEngine.Renderer> ().material = this. tvBoxGreenMaterial ;
theOracle.padHopperMode = false;
}
// Next cycles helpScreen through 1–8. From 8 it becomes 9, wraps to 1 and help1Material is shown.
if ( this. activeMenuObject == this. menuNext ) {
this. helpScreen++;
if ( this. helpScreen > 8 ) this. helpScreen = 1;
if ( this. helpScreen == 1 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help1Material;
if ( this. helpScreen == 2 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help2Material;
if ( this. helpScreen == 3 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help3Material;
if ( this. helpScreen == 4 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help4Material;
if ( this. helpScreen == 5 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help5Material;
if ( this. helpScreen == 6 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help6Material;
if ( this. helpScreen == 7 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help7Material;
if ( this. helpScreen == 8 ) this. menuScreenObject.GetComponent<UnityEngine.Renderer> ().material = this. help8Material;
}
// Changing this option saves it under the PlayerPrefs key oculusMode and reloads scene 1, so Awake
// sets up the cameras for the new mode.
if ( this. activeMenuObject == this. menuOculusOnObject ) {
UnityEngine.PlayerPrefs. SetInt ( "oculusMode" , 1 );
theOracle.prefsOculusMode = true;
UnityEngine.Application. LoadLevel ( 1 );
}
if ( this. activeMenuObject == this. menuOculusOffObject ) {
UnityEngine.PlayerPrefs. SetInt ( "oculusMode" , 0 );
theOracle.prefsOculusMode = false;
UnityEngine.Application. LoadLevel ( 1 );
}
// prefsAutoPilot false is the Hard choice. It also selects the Hard suffix of the save keys that
// ActivateMenuObject reads, but the panel shows the new values only at the next activation.
if ( this. activeMenuObject == this. menuFlightHardObject ) {
theOracle.prefsAutoPilot = false;
this. menuFlightHardObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuFlightNormalObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. lastMaterial = this. materialMenuOn ;
UnityEngine.PlayerPrefs. SetInt ( "autoPilot" , 0 );
}
// Normal choice: prefsAutoPilot true, saved as autoPilot 1, with the same lastMaterial handling as
// Hard.
if ( this. activeMenuObject == this. menuFlightNormalObject ) {
theOracle.prefsAutoPilot = true;
this. menuFlightHardObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuFlightNormalObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. lastMaterial = this. materialMenuOn ;
UnityEngine.PlayerPrefs. SetInt ( "autoPilot" , 1 );
}
// Music on: clears the paused flag, saves musicPaused 0 and asks SoundManager to play the menu
// connection.
if ( this. activeMenuObject == this. menuMusicOnObject ) {
theOracle.prefsMusicPaused = false;
this. menuMusicOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. menuMusicOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. lastMaterial = this. materialMenuOn ;
UnityEngine.PlayerPrefs. SetInt ( "musicPaused" , 0 );
SoundManager. PlayConnection ( "level-mainmenu" );
}
// Music off: saves musicPaused 1 and stops music. Start also stops it at load time when this flag
// is set.
if ( this. activeMenuObject == this. menuMusicOffObject ) {
theOracle.prefsMusicPaused = true;
this. menuMusicOnObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOff ;
this. menuMusicOffObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn ;
this. lastMaterial = this. materialMenuOn ;
UnityEngine.PlayerPrefs. SetInt ( "musicPaused" , 1 );
SoundManager. StopMusic ( );
}
}
// The 'Oculus' button flips the flag, saves the new value under oculusMode and reloads scene 1. It
// works even during a launch, because it is outside the launching check.
if ( UnityEngine.Input. GetButtonUp("Oculus") ) {
theOracle.prefsOculusMode = ! ( theOracle.prefsOculusMode );
if ( theOracle.prefsOculusMode ) {
UnityEngine.PlayerPrefs. SetInt ( "oculusMode" , 1 );
theOracle.prefsOculusMode = true;
}
else {
UnityEngine.PlayerPrefs. SetInt ( "oculusMode" , 0 );
theOracle.prefsOculusMode = false;
}
UnityEngine.Application. LoadLevel ( 1 );
}
// 'Pause' always returns to screen mode and reloads scene 1, clearing xboxMode first.
if ( UnityEngine.Input. GetButtonUp("Pause") ) {
this. xboxMode = false;
UnityEngine.PlayerPrefs. SetInt ( "oculusMode" , 0 );
theOracle.prefsOculusMode = false;
UnityEngine.Application. LoadLevel ( 1 );
}
}

/// <summary>
/// Moves the highlight to whichObject. It restores and lowers the old object, saves and replaces
/// the new one's material, plays the tap sound, lifts the new one, finds its index and refreshes
/// the level panel. Each 0.3 lift along an object's up axis is undone only by the drop in the next
/// call, so the two must stay paired.
/// </summary>
virtual public void ActivateMenuObject ( UnityEngine.GameObject whichObject )
{
// Skipped on the first call and after GotoLevel clears activeMenuObject, so nothing is restored or
// lowered then.
if ( ( bool ) this. activeMenuObject ) {
this. activeMenuObject.GetComponent<UnityEngine.Renderer> ().material = this. lastMaterial;
this. activeMenuObject.transform.position = this. activeMenuObject.transform.position - this. activeMenuObject.transform.up * 0.3f;
}
// Read before it is replaced, so lastMaterial holds the look to restore later. If whichObject is
// already active, the restore above has just run, the same material is read back, and the only net
// effect is the tap sound.
this. lastMaterial = whichObject.GetComponent<UnityEngine.Renderer> ().material;
whichObject.GetComponent<UnityEngine.Renderer> ().material = this. materialMenuOn;
// The tap sound uses the same random pitch and volume ranges as the select sound.
this. gameObject.GetComponent<UnityEngine.AudioSource> ().clip = this. sndTap;
this. gameObject.GetComponent<UnityEngine.AudioSource> ().pitch = UnityEngine.Random. Range ( 0.95f , 1.05f );
this. gameObject.GetComponent<UnityEngine.AudioSource> ().volume = UnityEngine.Random. Range ( 0.7f , 0.8f );
this. gameObject.GetComponent<UnityEngine.AudioSource> ().Play();
this. activeMenuObject = whichObject;
this. activeMenuObject.transform.position = this. activeMenuObject.transform.position + this. activeMenuObject.transform.up * 0.3f;
// Scans all 61 slots by reference. If whichObject is in none of them, currentX keeps its previous
// value and the panel below redraws for that index.
for ( int i = 0; i < 61; i++ ) if ( this. xObject[ i ] == this. activeMenuObject ) this. currentX = i;
int levelNumber = 0;
// The panel refreshes only for level indices below 26 or above 40; indices 26–40 leave it as it
// was.
if ( this. currentX < 26 || this. currentX > 40 ) {
this. levelImage.GetComponent<UnityEngine.UI.Image> ().sprite = this. levelSprites[ this. currentX ];
// The level number is the time index as it stands, or the rings index minus 15: 41 gives 26 and 60
// gives 45.
if ( this. currentX < 26 ) levelNumber = this. currentX;
if ( this. currentX > 40 ) levelNumber = this. currentX - 15;
// Key example: currentX 3 with prefsAutoPilot set gives currentSave "level-3Normal" and star key
// "level-3Normal-NumStars"; currentX 41 in Hard gives "RRlevel-26Hard".
if ( this. currentX < 26 ) this. currentSave = "level-" + levelNumber;
if ( this. currentX > 40 ) this. currentSave = "RRlevel-" + levelNumber;
if ( theOracle.prefsAutoPilot ) this. currentSave = this. currentSave + "Normal";
else this. currentSave = this. currentSave + "Hard";
// A level with no saved star key shows 0 stars.
if ( UnityEngine.PlayerPrefs. HasKey ( this. currentSave + "-NumStars" ) ) this. numStars = UnityEngine.PlayerPrefs. GetInt ( this. currentSave + "-NumStars" );
else this. numStars = 0;
this. numWidgets = 0;
// Widgets are the sum of three keys per level number with no Normal/Hard suffix, for example
// collect1-level3. Unity's GetInt returns 0 for a key that was never set.
this. numWidgets = this. numWidgets + UnityEngine.PlayerPrefs. GetInt ( "collect1-level" + levelNumber ) + UnityEngine.PlayerPrefs. GetInt ( "collect2-level" + levelNumber ) + UnityEngine.PlayerPrefs. GetInt ( "collect3-level" + levelNumber );
this. levelStars.GetComponent<UnityEngine.UI.Text> ().text = "Stars: " + this. numStars + "    Widgets: " + this. numWidgets;
this. levelName.GetComponent<UnityEngine.UI.Text> ().text = this. levelNames[ this. currentX ];
// Index 1 shows no stars/widgets line.
if ( this. currentX == 1 ) this. levelStars.GetComponent<UnityEngine.UI.Text> ().text = "";
}
}

/// <summary>
/// Launch sequence: block input, remove the other time buttons, wait 1 s, enable CameraFollower,
/// clear the highlight, wait 1.5 s, fade to black and load whichLevel. About 2.5 s plus the fade
/// pass between the press and the load.
/// </summary>
virtual public IEnumerator GotoLevel ( int whichLevel  )
{
this. launching = true;
// Called with currentX, which the press has just made the launched button.
this. DeleteOtherButtons ( this. currentX );
yield return new UnityEngine.WaitForSeconds ( 1 );
// CameraFollower on the main camera is turned on here, using the static offsets that Awake set.
CameraFollower camTemp = ( this. camMainObject.GetComponent ("CameraFollower") as CameraFollower );
camTemp.enabled = true;
// With activeMenuObject cleared, a later ActivateMenuObject does not restore or lower the launched
// button.
this. activeMenuObject = null ;
yield return new UnityEngine.WaitForSeconds ( 1.5f );
// Yielding on StartCoroutine waits for BlackOn to finish, so the load starts at full black.
yield return this. StartCoroutine_Auto ( this. BlackOn ( ) );
UnityEngine.Application. LoadLevel ( whichLevel );
}

/// <summary>
/// Destroys xObject 0–25 except saveButton. Rings buttons 41–60 stay; for a rings level saveButton
/// is above 25, so every time button is removed.
/// </summary>
virtual public void DeleteOtherButtons ( int saveButton )
{
for ( int i = 0; i < 26; i++ ) if ( i != saveButton ) UnityEngine.GameObject. Destroy ( this. xObject[ i ] );
}

/// <summary>
/// Stick navigation for the time grid. Levels form five rows of five (1–5, 6–10, …, 21–25): 'xbox
/// up' moves by 5 and 'xbox left' by 1, edges lead to 26/27 or to a side column of 28–35, and 36
/// and 37 swap sideways. Each direction fires only when its axis is past ±0.2 and more than 0.2 s
/// has passed since the last move.
/// </summary>
virtual public void MenuXboxTime ()
{
// Negative 'xbox up' moves back a row: 13 goes to 8, the 1–5 row goes to 27, 27 to 26 and 26 to
// 21.
if ( UnityEngine.Input. GetAxis("xbox up") < - 0.2f )
{
// Written as not(time <= last + 0.2), which means strictly more than 0.2 s. After a move at 5.0 s,
// the next can come at any time after 5.2 s.
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 1 ) this. currentX = 27;
else if ( this. currentX == 2 ) this. currentX = 27;
else if ( this. currentX == 3 ) this. currentX = 27;
else if ( this. currentX == 4 ) this. currentX = 27;
else if ( this. currentX == 5 ) this. currentX = 27;
else if ( this. currentX == 6 ) this. currentX = 1;
else if ( this. currentX == 7 ) this. currentX = 2;
else if ( this. currentX == 8 ) this. currentX = 3;
else if ( this. currentX == 9 ) this. currentX = 4;
else if ( this. currentX == 10 ) this. currentX = 5;
else if ( this. currentX == 11 ) this. currentX = 6;
else if ( this. currentX == 12 ) this. currentX = 7;
else if ( this. currentX == 13 ) this. currentX = 8;
else if ( this. currentX == 14 ) this. currentX = 9;
else if ( this. currentX == 15 ) this. currentX = 10;
else if ( this. currentX == 16 ) this. currentX = 11;
else if ( this. currentX == 17 ) this. currentX = 12;
else if ( this. currentX == 18 ) this. currentX = 13;
else if ( this. currentX == 19 ) this. currentX = 14;
else if ( this. currentX == 20 ) this. currentX = 15;
else if ( this. currentX == 21 ) this. currentX = 16;
else if ( this. currentX == 22 ) this. currentX = 17;
else if ( this. currentX == 23 ) this. currentX = 18;
else if ( this. currentX == 24 ) this. currentX = 19;
else if ( this. currentX == 25 ) this. currentX = 20;
else if ( this. currentX == 26 ) this. currentX = 21;
else if ( this. currentX == 27 ) this. currentX = 26;
else if ( this. currentX == 28 ) this. currentX = 25;
else if ( this. currentX == 29 ) this. currentX = 25;
else if ( this. currentX == 30 ) this. currentX = 28;
else if ( this. currentX == 31 ) this. currentX = 29;
else if ( this. currentX == 32 ) this. currentX = 30;
else if ( this. currentX == 33 ) this. currentX = 31;
else if ( this. currentX == 34 ) this. currentX = 32;
else if ( this. currentX == 35 ) this. currentX = 34;
// Runs even when no case matched, for example with currentX 36. currentX stays the same and only
// the tap sound replays.
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Positive 'xbox up' moves forward a row: 8 goes to 13, the 21–25 row goes to 26, 26 to 27, and 27
// wraps to 1.
if ( UnityEngine.Input. GetAxis("xbox up") > 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 1 ) this. currentX = 6;
else if ( this. currentX == 2 ) this. currentX = 7;
else if ( this. currentX == 3 ) this. currentX = 8;
else if ( this. currentX == 4 ) this. currentX = 9;
else if ( this. currentX == 5 ) this. currentX = 10;
else if ( this. currentX == 6 ) this. currentX = 11;
else if ( this. currentX == 7 ) this. currentX = 12;
else if ( this. currentX == 8 ) this. currentX = 13;
else if ( this. currentX == 9 ) this. currentX = 14;
else if ( this. currentX == 10 ) this. currentX = 15;
else if ( this. currentX == 11 ) this. currentX = 16;
else if ( this. currentX == 12 ) this. currentX = 17;
else if ( this. currentX == 13 ) this. currentX = 18;
else if ( this. currentX == 14 ) this. currentX = 19;
else if ( this. currentX == 15 ) this. currentX = 20;
else if ( this. currentX == 16 ) this. currentX = 21;
else if ( this. currentX == 17 ) this. currentX = 22;
else if ( this. currentX == 18 ) this. currentX = 23;
else if ( this. currentX == 19 ) this. currentX = 24;
else if ( this. currentX == 20 ) this. currentX = 25;
else if ( this. currentX == 21 ) this. currentX = 26;
else if ( this. currentX == 22 ) this. currentX = 26;
else if ( this. currentX == 23 ) this. currentX = 26;
else if ( this. currentX == 24 ) this. currentX = 26;
else if ( this. currentX == 25 ) this. currentX = 26;
else if ( this. currentX == 26 ) this. currentX = 27;
else if ( this. currentX == 27 ) this. currentX = 1;
else if ( this. currentX == 28 ) this. currentX = 30;
else if ( this. currentX == 29 ) this. currentX = 31;
else if ( this. currentX == 30 ) this. currentX = 32;
else if ( this. currentX == 31 ) this. currentX = 33;
else if ( this. currentX == 32 ) this. currentX = 34;
else if ( this. currentX == 33 ) this. currentX = 34;
else if ( this. currentX == 34 ) this. currentX = 35;
else if ( this. currentX == 35 ) this. currentX = 28;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Negative 'xbox left' steps back within a row, for example 8 to 7. Each row start jumps to the
// side column (1 to 29, 6 to 31, 11 to 33, 16 to 34, 21 to 35), and the column's items lead back
// to row ends (28 to 5, 30 to 10, 32 to 15).
if ( UnityEngine.Input. GetAxis("xbox left") < - 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 1 ) this. currentX = 29;
else if ( this. currentX == 2 ) this. currentX = 1;
else if ( this. currentX == 3 ) this. currentX = 2;
else if ( this. currentX == 4 ) this. currentX = 3;
else if ( this. currentX == 5 ) this. currentX = 4;
else if ( this. currentX == 6 ) this. currentX = 31;
else if ( this. currentX == 7 ) this. currentX = 6;
else if ( this. currentX == 8 ) this. currentX = 7;
else if ( this. currentX == 9 ) this. currentX = 8;
else if ( this. currentX == 10 ) this. currentX = 9;
else if ( this. currentX == 11 ) this. currentX = 33;
else if ( this. currentX == 12 ) this. currentX = 11;
else if ( this. currentX == 13 ) this. currentX = 12;
else if ( this. currentX == 14 ) this. currentX = 13;
else if ( this. currentX == 15 ) this. currentX = 14;
else if ( this. currentX == 16 ) this. currentX = 34;
else if ( this. currentX == 17 ) this. currentX = 16;
else if ( this. currentX == 18 ) this. currentX = 17;
else if ( this. currentX == 19 ) this. currentX = 18;
else if ( this. currentX == 20 ) this. currentX = 19;
else if ( this. currentX == 21 ) this. currentX = 35;
else if ( this. currentX == 22 ) this. currentX = 21;
else if ( this. currentX == 23 ) this. currentX = 22;
else if ( this. currentX == 24 ) this. currentX = 23;
else if ( this. currentX == 25 ) this. currentX = 24;
else if ( this. currentX == 26 ) this. currentX = 35;
else if ( this. currentX == 27 ) this. currentX = 35;
else if ( this. currentX == 28 ) this. currentX = 5;
else if ( this. currentX == 29 ) this. currentX = 28;
else if ( this. currentX == 30 ) this. currentX = 10;
else if ( this. currentX == 31 ) this. currentX = 30;
else if ( this. currentX == 32 ) this. currentX = 15;
else if ( this. currentX == 33 ) this. currentX = 32;
else if ( this. currentX == 34 ) this. currentX = 20;
else if ( this. currentX == 35 ) this. currentX = 25;
else if ( this. currentX == 36 ) this. currentX = 37;
else if ( this. currentX == 37 ) this. currentX = 36;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Positive 'xbox left' steps forward, for example 8 to 9. Each row end jumps to the side column (5
// to 28, 10 to 30, 15 to 32, 20 to 34, 25 to 35), and 29, 31 and 33 lead back to row starts 1, 6
// and 11.
if ( UnityEngine.Input. GetAxis("xbox left") > 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 1 ) this. currentX = 2;
else if ( this. currentX == 2 ) this. currentX = 3;
else if ( this. currentX == 3 ) this. currentX = 4;
else if ( this. currentX == 4 ) this. currentX = 5;
else if ( this. currentX == 5 ) this. currentX = 28;
else if ( this. currentX == 6 ) this. currentX = 7;
else if ( this. currentX == 7 ) this. currentX = 8;
else if ( this. currentX == 8 ) this. currentX = 9;
else if ( this. currentX == 9 ) this. currentX = 10;
else if ( this. currentX == 10 ) this. currentX = 30;
else if ( this. currentX == 11 ) this. currentX = 12;
else if ( this. currentX == 12 ) this. currentX = 13;
else if ( this. currentX == 13 ) this. currentX = 14;
else if ( this. currentX == 14 ) this. currentX = 15;
else if ( this. currentX == 15 ) this. currentX = 32;
else if ( this. currentX == 16 ) this. currentX = 17;
else if ( this. currentX == 17 ) this. currentX = 18;
else if ( this. currentX == 18 ) this. currentX = 19;
else if ( this. currentX == 19 ) this. currentX = 20;
else if ( this. currentX == 20 ) this. currentX = 34;
else if ( this. currentX == 21 ) this. currentX = 22;
else if ( this. currentX == 22 ) this. currentX = 23;
else if ( this. currentX == 23 ) this. currentX = 24;
else if ( this. currentX == 24 ) this. currentX = 25;
else if ( this. currentX == 25 ) this. currentX = 35;
else if ( this. currentX == 26 ) this. currentX = 35;
else if ( this. currentX == 27 ) this. currentX = 35;
else if ( this. currentX == 28 ) this. currentX = 29;
else if ( this. currentX == 29 ) this. currentX = 1;
else if ( this. currentX == 30 ) this. currentX = 31;
else if ( this. currentX == 31 ) this. currentX = 6;
else if ( this. currentX == 32 ) this. currentX = 33;
else if ( this. currentX == 33 ) this. currentX = 11;
else if ( this. currentX == 34 ) this. currentX = 16;
else if ( this. currentX == 35 ) this. currentX = 21;
else if ( this. currentX == 36 ) this. currentX = 37;
else if ( this. currentX == 37 ) this. currentX = 36;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
}

/// <summary>
/// Same scheme for the rings grid: rows 41–45 through 56–60, steps of 5 and 1, the same ±0.2
/// threshold and 0.2 s spacing. Here the mode buttons and the side column 28–35 link to rings
/// indices instead of 1–25, so a change to the side column needs matching edits in both navigation
/// methods.
/// </summary>
virtual public void MenuXboxRings ()
{
// Negative 'xbox up': 51 goes to 46, the 41–45 row to 27, 27 to 26, 26 to 58, and 28 and 29 to 60.
if ( UnityEngine.Input. GetAxis("xbox up") < - 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 26 ) this. currentX = 58;
else if ( this. currentX == 27 ) this. currentX = 26;
else if ( this. currentX == 28 ) this. currentX = 60;
else if ( this. currentX == 29 ) this. currentX = 60;
else if ( this. currentX == 30 ) this. currentX = 28;
else if ( this. currentX == 31 ) this. currentX = 29;
else if ( this. currentX == 32 ) this. currentX = 30;
else if ( this. currentX == 33 ) this. currentX = 31;
else if ( this. currentX == 34 ) this. currentX = 32;
else if ( this. currentX == 35 ) this. currentX = 34;
else if ( this. currentX == 41 ) this. currentX = 27;
else if ( this. currentX == 42 ) this. currentX = 27;
else if ( this. currentX == 43 ) this. currentX = 27;
else if ( this. currentX == 44 ) this. currentX = 27;
else if ( this. currentX == 45 ) this. currentX = 27;
else if ( this. currentX == 46 ) this. currentX = 41;
else if ( this. currentX == 47 ) this. currentX = 42;
else if ( this. currentX == 48 ) this. currentX = 43;
else if ( this. currentX == 49 ) this. currentX = 44;
else if ( this. currentX == 50 ) this. currentX = 45;
else if ( this. currentX == 51 ) this. currentX = 46;
else if ( this. currentX == 52 ) this. currentX = 47;
else if ( this. currentX == 53 ) this. currentX = 48;
else if ( this. currentX == 54 ) this. currentX = 49;
else if ( this. currentX == 55 ) this. currentX = 50;
else if ( this. currentX == 56 ) this. currentX = 51;
else if ( this. currentX == 57 ) this. currentX = 52;
else if ( this. currentX == 58 ) this. currentX = 53;
else if ( this. currentX == 59 ) this. currentX = 54;
else if ( this. currentX == 60 ) this. currentX = 55;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Positive 'xbox up': 46 goes to 51, the 56–60 row to 26, 26 to 27, and 27 to 43.
if ( UnityEngine.Input. GetAxis("xbox up") > 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 26 ) this. currentX = 27;
else if ( this. currentX == 27 ) this. currentX = 43;
else if ( this. currentX == 28 ) this. currentX = 30;
else if ( this. currentX == 29 ) this. currentX = 31;
else if ( this. currentX == 30 ) this. currentX = 32;
else if ( this. currentX == 31 ) this. currentX = 33;
else if ( this. currentX == 32 ) this. currentX = 34;
else if ( this. currentX == 33 ) this. currentX = 34;
else if ( this. currentX == 34 ) this. currentX = 35;
else if ( this. currentX == 35 ) this. currentX = 28;
else if ( this. currentX == 41 ) this. currentX = 46;
else if ( this. currentX == 42 ) this. currentX = 47;
else if ( this. currentX == 43 ) this. currentX = 48;
else if ( this. currentX == 44 ) this. currentX = 49;
else if ( this. currentX == 45 ) this. currentX = 50;
else if ( this. currentX == 46 ) this. currentX = 51;
else if ( this. currentX == 47 ) this. currentX = 52;
else if ( this. currentX == 48 ) this. currentX = 53;
else if ( this. currentX == 49 ) this. currentX = 54;
else if ( this. currentX == 50 ) this. currentX = 55;
else if ( this. currentX == 51 ) this. currentX = 56;
else if ( this. currentX == 52 ) this. currentX = 57;
else if ( this. currentX == 53 ) this. currentX = 58;
else if ( this. currentX == 54 ) this. currentX = 59;
else if ( this. currentX == 55 ) this. currentX = 60;
else if ( this. currentX == 56 ) this. currentX = 26;
else if ( this. currentX == 57 ) this. currentX = 26;
else if ( this. currentX == 58 ) this. currentX = 26;
else if ( this. currentX == 59 ) this. currentX = 26;
else if ( this. currentX == 60 ) this. currentX = 26;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Negative 'xbox left': 47 goes to 46. Row starts 41, 46, 51 and 56 go to 29, 31, 33 and 34, and
// 28, 30, 32, 34 and 35 go to row ends 45, 50, 55 and 60.
if ( UnityEngine.Input. GetAxis("xbox left") < - 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 26 ) this. currentX = 35;
else if ( this. currentX == 27 ) this. currentX = 35;
else if ( this. currentX == 28 ) this. currentX = 45;
else if ( this. currentX == 29 ) this. currentX = 28;
else if ( this. currentX == 30 ) this. currentX = 50;
else if ( this. currentX == 31 ) this. currentX = 30;
else if ( this. currentX == 32 ) this. currentX = 55;
else if ( this. currentX == 33 ) this. currentX = 32;
else if ( this. currentX == 34 ) this. currentX = 60;
else if ( this. currentX == 35 ) this. currentX = 60;
else if ( this. currentX == 36 ) this. currentX = 37;
else if ( this. currentX == 37 ) this. currentX = 36;
else if ( this. currentX == 41 ) this. currentX = 29;
else if ( this. currentX == 42 ) this. currentX = 41;
else if ( this. currentX == 43 ) this. currentX = 42;
else if ( this. currentX == 44 ) this. currentX = 43;
else if ( this. currentX == 45 ) this. currentX = 44;
else if ( this. currentX == 46 ) this. currentX = 31;
else if ( this. currentX == 47 ) this. currentX = 46;
else if ( this. currentX == 48 ) this. currentX = 47;
else if ( this. currentX == 49 ) this. currentX = 48;
else if ( this. currentX == 50 ) this. currentX = 49;
else if ( this. currentX == 51 ) this. currentX = 33;
else if ( this. currentX == 52 ) this. currentX = 51;
else if ( this. currentX == 53 ) this. currentX = 52;
else if ( this. currentX == 54 ) this. currentX = 53;
else if ( this. currentX == 55 ) this. currentX = 54;
else if ( this. currentX == 56 ) this. currentX = 34;
else if ( this. currentX == 57 ) this. currentX = 56;
else if ( this. currentX == 58 ) this. currentX = 57;
else if ( this. currentX == 59 ) this. currentX = 58;
else if ( this. currentX == 60 ) this. currentX = 59;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
// Positive 'xbox left': 46 goes to 47. Row ends 45, 50, 55 and 60 go to 28, 30, 32 and 34, and 29,
// 31, 33, 34 and 35 go to row starts 41, 46, 51 and 56.
if ( UnityEngine.Input. GetAxis("xbox left") > 0.2f )
{
if ( ! ( UnityEngine.Time. time <= this. lastXTime + 0.2f ) ) {
this. xboxMode = true;
if ( this. currentX == 26 ) this. currentX = 35;
else if ( this. currentX == 27 ) this. currentX = 35;
else if ( this. currentX == 28 ) this. currentX = 29;
else if ( this. currentX == 29 ) this. currentX = 41;
else if ( this. currentX == 30 ) this. currentX = 31;
else if ( this. currentX == 31 ) this. currentX = 46;
else if ( this. currentX == 32 ) this. currentX = 33;
else if ( this. currentX == 33 ) this. currentX = 51;
else if ( this. currentX == 34 ) this. currentX = 56;
else if ( this. currentX == 35 ) this. currentX = 56;
else if ( this. currentX == 36 ) this. currentX = 37;
else if ( this. currentX == 37 ) this. currentX = 36;
else if ( this. currentX == 41 ) this. currentX = 42;
else if ( this. currentX == 42 ) this. currentX = 43;
else if ( this. currentX == 43 ) this. currentX = 44;
else if ( this. currentX == 44 ) this. currentX = 45;
else if ( this. currentX == 45 ) this. currentX = 28;
else if ( this. currentX == 46 ) this. currentX = 47;
else if ( this. currentX == 47 ) this. currentX = 48;
else if ( this. currentX == 48 ) this. currentX = 49;
else if ( this. currentX == 49 ) this. currentX = 50;
else if ( this. currentX == 50 ) this. currentX = 30;
else if ( this. currentX == 51 ) this. currentX = 52;
else if ( this. currentX == 52 ) this. currentX = 53;
else if ( this. currentX == 53 ) this. currentX = 54;
else if ( this. currentX == 54 ) this. currentX = 55;
else if ( this. currentX == 55 ) this. currentX = 32;
else if ( this. currentX == 56 ) this. currentX = 57;
else if ( this. currentX == 57 ) this. currentX = 58;
else if ( this. currentX == 58 ) this. currentX = 59;
else if ( this. currentX == 59 ) this. currentX = 60;
else if ( this. currentX == 60 ) this. currentX = 34;
this. ActivateMenuObject ( this. xObject[ this. currentX ] );
this. lastXTime = UnityEngine.Time. time;
}
}
}

/// <summary>
/// Waits 0.2 s, then lowers the blackness alpha from 1 by 0.033 every 0.033 s or more, in about 31
/// steps. It then pins alpha to 0 and deactivates the object, because the loop exits at a small
/// negative value.
/// </summary>
virtual public IEnumerator BlackOff ()
{
yield return new UnityEngine.WaitForSeconds ( 0.2f );
float i = 1;
// Trace: alphas 1, 0.967, …, about 0.010 are drawn, then i reaches about -0.023 and the loop ends.
while ( i > 0 ) {
this. blacknessObject.GetComponent<UnityEngine.Renderer> ().material.color = new UnityEngine.Color ( 0 , 0 , 0 , i );
yield return new UnityEngine.WaitForSeconds ( 0.033f );
i -= 0.033f;
}
this. blacknessObject.GetComponent<UnityEngine.Renderer> ().material.color = new UnityEngine.Color ( 0 , 0 , 0 , 0 );
this. blacknessObject.SetActive( false );
}

/// <summary>
/// The opposite fade. The object is set to alpha 0 before it is activated, so it appears
/// transparent, and alpha then rises by 0.033 per step. It is left active and opaque, covering the
/// view while GotoLevel loads the next scene.
/// </summary>
virtual public IEnumerator BlackOn ()
{
this. blacknessObject.GetComponent<UnityEngine.Renderer> ().material.color = new UnityEngine.Color ( 0 , 0 , 0 , 0 );
this. blacknessObject.SetActive( true );
float i = 0;
// Trace: alphas 0, 0.033, …, about 0.990 are drawn, then i reaches about 1.023, the loop stops and
// the last line pins alpha to 1.
while ( i < 1 ) {
this. blacknessObject.GetComponent<UnityEngine.Renderer> ().material.color = new UnityEngine.Color ( 0 , 0 , 0 , i );
yield return new UnityEngine.WaitForSeconds ( 0.033f );
i += 0.033f;
}
this. blacknessObject.GetComponent<UnityEngine.Renderer> ().material.color = new UnityEngine.Color ( 0 , 0 , 0 , 1 );
}

virtual public void Main () 
{
}
public MenuButton () {
}
}
