/*
 * Plays whole levels in the host. Level loads scene n through the registered builders with
 * theOracle already running, and the helpers place the lander by hand instead of flying it. Tests
 * read the HUD texts, materials and particle flags the lander scripts set, and the PlayerPrefs
 * records left after a finish, a crash or a menu choice. Runs of 4.8 and 5.2 s end just past the
 * 4.6 s countdown; 6.2 and 6.5 s runs do the same for the 6 s one.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pad, ring and tutorial levels through the start program's scene builders, with theOracle
// kept from before, as after the menu. The level goes on ("GO!") 4.6 s after the load (6 s on the
// ring and tutorial levels).
public class LevelTests : StandInTest
{
	static T Level<T>(int n) where T : Component
	{
		Scenes.RegisterAll();
		Make<theOracle>("theOracle");
		// The frame lets theOracle start before the level ID is set and the scene loaded, as
		// happens when coming from the menu.
		Host.Frame();
		theOracle.currentLevelID = n;
		Host.Load(n);
		Host.Frame();
		return GameObject.Find("Lander v3").GetComponent<T>();
	}

	static Material Lit(string name) => GameObject.Find(name).GetComponent<Renderer>().sharedMaterial;
	static GameObject Menu() => GameObject.Find("Main Camera").transform.Find("Pasue Menu - wrap").gameObject;
	static Transform Lander() => GameObject.Find("Lander v3").transform;

	static void Press(string name)
	{
		Host.Hold(name);
		Host.Frame();
		Host.Hold(name, false);
		Host.Run(0.24f);
	}

	// Puts the lander, level and still, just above the object, and lets it settle.
	static void SetDown(string on, float above = 0.6f)
	{
		Lander().position = GameObject.Find(on).transform.position + Vector3.up * above;
		Lander().rotation = Quaternion.identity;
		// Zeroing both velocities keeps any fall or spin from the previous placement from carrying
		// over.
		Lander().GetComponent<Rigidbody>().velocity = Lander().GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Host.Run(0.3f);
	}

	// Pads 1, 2, 3 and the final one, then the 7 s to the finish menu.
	static void LandAll()
	{
		foreach (string pad in new[] { "1", "2", "3", "Final" }) SetDown("Pad - Pad " + pad);
		Host.Run(7.2f);
	}

	[Fact]
	public void StartShowsBestTimeAndStarsAndCountsDownWithThrustCut()
	{
		PlayerPrefs.SetFloat("level-2Normal-BestTime", 42);
		PlayerPrefs.SetInt("level-2Normal-NumStars", 1);
		var main = Level<LanderMain3>(2);
		// The saved best time of 42 shows with one decimal, and the saved 1 star shows the next
		// star's target.
		Assert.Equal("Best Time: 42.0", Text("TextBestTime"));
		Assert.Equal("Score 50 to earn 2nd star", Text("TextNextStar"));
		Assert.Same(main.stars1, GameObject.Find("ImageStars").GetComponent<Image>().sprite);
		Assert.False(main.hardModeObject.activeSelf);
		Rigidbody body = main.GetComponent<Rigidbody>();
		Host.Run(2.2f);
		Assert.Equal("Get Ready", Text("TextGetReady"));
		Host.Hold("Thrust");
		Host.Run(0.5f);
		// Thrust held during the countdown gives under 2 of climb speed.
		Assert.True(body.velocity.y < 2);
		Host.Hold("Thrust", false);
		Host.Run(2.1f);
		// 2.2 + 0.5 + 2.1 makes 4.8 s, past 4.6, so the level is on and thrust now gives over 8 of
		// climb speed.
		Assert.Equal("GO!", Text("TextGetReady"));
		Host.Hold("Thrust");
		Host.Run(0.5f);
		Assert.True(body.velocity.y > 8);
		Assert.Null(GameObject.Find("StartSign"));
	}

	[Fact]
	public void ThrustLiftsForwardPushesTurnsAndNormalModeLevels()
	{
		var main = Level<LanderMain3>(2);
		Rigidbody body = main.GetComponent<Rigidbody>();
		Host.Run(4.8f);
		Host.Hold("Thrust");
		Host.Run(0.5f);
		Assert.True(body.velocity.y > 1);
		Assert.True(main.particlesFL.enableEmission && main.particlesBR.enableEmission);
		Host.Hold("Thrust", false);
		Host.Hold("Forward");
		Host.SetAxis("xbox left", -1);
		// The lander is pitched 20 degrees with spin cleared. In normal mode it turns back
		// (negative x spin), while Forward and the left stick give +z speed and negative yaw,
		// firing only the right rotate thruster.
		Lander().rotation = Quaternion.Euler(20, 0, 0);
		body.angularVelocity = Vector3.zero;
		Host.Run(0.1f);
		Assert.False(main.particlesFL.enableEmission);
		Assert.True(body.velocity.z > 0);
		Assert.True(body.angularVelocity.y < 0);
		Assert.True(body.angularVelocity.x < 0);
		Assert.True(GameObject.Find("ThrustParticles RotateR").GetComponent<ParticleEmitter>().emit);
		Assert.False(GameObject.Find("ThrustParticles RotateL").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void HardModeTipsOnTheBackTanksAndDoesNotLevel()
	{
		// autoPilot 0 selects hard mode, shown by hardModeObject.
		PlayerPrefs.SetInt("autoPilot", 0);
		var main = Level<LanderMain3>(2);
		Rigidbody body = main.GetComponent<Rigidbody>();
		Assert.True(main.hardModeObject.activeSelf);
		Host.Run(4.8f);
		Host.Hold("Forward");
		Host.Run(0.1f);
		// Forward fires the back tanks but not the front ones and gives positive x spin.
		Assert.True(main.particlesBL.enableEmission && !main.particlesFL.enableEmission);
		Assert.True(body.angularVelocity.x > 0);
		Host.Hold("Forward", false);
		Host.Frame();
		Lander().rotation = Quaternion.Euler(20, 0, 0);
		body.angularVelocity = Vector3.zero;
		Host.Run(0.1f);
		// Tilted 20 degrees with no input, hard mode adds no turn back, so angular velocity stays
		// zero.
		Assert.Equal(Vector3.zero, body.angularVelocity);
	}

	[Fact]
	public void PadsInOrderLightAndTheFinalPadFinishes()
	{
		var main = Level<LanderMain3>(2);
		Host.Run(5.2f);
		// Pads 2 and Final, landed out of order, stay unlit. Pad 1 lights green, sets the first
		// indicator and plays one sound at a point.
		SetDown("Pad - Pad 2");
		Assert.NotSame(main.greenLight, Lit("pad-lights 2"));
		SetDown("Pad - Pad Final");
		Assert.NotSame(main.greenLight, Lit("pad-lights final"));
		SetDown("Pad - Pad 1");
		Assert.Same(main.greenLight, Lit("pad-lights 1"));
		Assert.Same(main.materialIndicatorGreen, Lit("indicatorLight1"));
		Assert.Single(AudioSource.playedAtPoint);
		LandAll();
		Assert.Same(main.greenLight, Lit("pad-lights 3"));
		Assert.False(LanderMain3.landerBroken);
		// After the final pad the finish menu shows and time slows to 0.05.
		Assert.True(Menu().activeSelf);
		Assert.Equal(0.05f, Time.timeScale);
		float best = PlayerPrefs.GetFloat("level-2Normal-BestTime");
		// With no saved record, this run's time becomes the best time and shows skin-BestTime.
		Assert.True(best > 0 && best < 10);
		Assert.True(GameObject.Find("skin-BestTime").activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("level-2Normal-NumStars"));
		// Three new stars on an empty total give totalStars 3.
		Assert.Equal(3, PlayerPrefs.GetInt("totalStars"));
		Assert.Contains("3 New Stars!", Text("hudBest"));
	}

	[Fact]
	public void StarsFollowTheThresholdsOnlyGainsAreSavedAndHardModeEarnsOne()
	{
		PlayerPrefs.SetFloat("level-2Normal-BestTime", 0.2f);
		PlayerPrefs.SetInt("level-2Normal-NumStars", 1);
		PlayerPrefs.SetInt("totalStars", 5);
		PlayerPrefs.SetInt("countPrefs", 1);
		Level<LanderMain3>(2);
		// With these thresholds the run earns 2 stars. The saved 1 is raised to 2, and totalStars
		// gains only the difference, going from 5 to 6.
		theOracle.starValues[2, 2] = 1000;
		theOracle.starValues[2, 3] = 0;
		Host.Run(5.2f);
		LandAll();
		// The slower time leaves the saved 0.2 and hides skin-BestTime.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("level-2Normal-BestTime"));
		Assert.False(Menu().transform.Find("skin-BestTime").gameObject.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("level-2Normal-NumStars"));
		Assert.Equal(6, PlayerPrefs.GetInt("totalStars"));
		theOracle.prefsAutoPilot = false;
		theOracle.starValues[2, 3] = 1000;
		Press("Right");
		Press("Right");
		Press("Thrust");
		Host.Run(6.5f);
		// The finish menu's third item restarts the level, here in hard mode, with time scale back
		// at 1.
		Assert.Equal(1f, Time.timeScale);
		LandAll();
		// A hard run saves its star under the Hard key and in totalStarsHard, leaving totalStars
		// at 6.
		Assert.Equal(1, PlayerPrefs.GetInt("level-2Hard-NumStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalStarsHard"));
		Assert.Equal(6, PlayerPrefs.GetInt("totalStars"));
	}

	[Fact]
	public void HardHitBreaksTheLanderOnceAndShowsGameOver()
	{
		Level<LanderMain3>(2);
		Host.Run(5);
		Lander().position = new Vector3(-20, 4, 0);
		// A fall at -15 onto the ground at x -20 breaks the lander, shows the game-over menu and
		// slows time to 0.05.
		Lander().GetComponent<Rigidbody>().velocity = new Vector3(0, -15, 0);
		Host.Run(0.3f);
		Assert.True(LanderMain3.landerBroken);
		Assert.True(Menu().activeSelf);
		Assert.Equal(0.05f, Time.timeScale);
		Host.Run(2);
		// Two more seconds on the ground still leave one fire and one explosion child.
		Assert.Single(Lander().Cast<Transform>(), t => t.name == "landerFire(Clone)");
		Assert.Single(Lander().Cast<Transform>(), t => t.name == "landerBoom(Clone)");
	}

	[Fact]
	public void PauseMenuSlowsTimePausesMusicAndRestarts()
	{
		Level<LanderMain3>(2);
		// Playing a track gives the music pause something to stop.
		SoundManager.PlayConnection("level-mainmenu");
		Transform first = Lander();
		Host.Run(5);
		Press("Pause");
		Assert.True(Menu().activeSelf);
		Assert.Equal(0.05f, Time.timeScale);
		Press("Right");
		Press("Right");
		Press("Right");
		Press("Thrust");
		// The pause menu's fourth item pauses the music, saves musicPaused as 1 and stops
		// SoundManager.
		Assert.True(theOracle.prefsMusicPaused);
		Assert.Equal(1, PlayerPrefs.GetInt("musicPaused"));
		Assert.Null(SoundManager.playing);
		// A second Pause closes the menu and restores full time.
		Press("Pause");
		Assert.False(Menu().activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Press("Pause");
		Press("Left");
		// Left and Thrust restart the level: the old lander is destroyed and scene 2 loads again
		// at time scale 1.
		Press("Thrust");
		Host.Run(1.5f);
		Assert.True(first == null);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NextLevelLoadsTheFollowingScene()
	{
		Level<LanderMain3>(2);
		Host.Run(5);
		Press("Pause");
		Press("Right");
		// xbox thrust confirms a menu choice as Thrust does. The item one Right along loads scene
		// 3 and sets currentLevelID to match.
		Press("xbox thrust");
		Host.Run(3);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, theOracle.currentLevelID);
	}

	[Fact]
	public void Level24ShufflesPadsOverMarkersAndLevel11BuildsTerrain()
	{
		Level<LanderMain3>(24);
		// Six places 30 units from the origin at 60-degree steps. Each pad must sit on one of
		// them, the four pads on four different places, and no PadPlace marker may be left.
		Vector3[] places = Enumerable.Range(0, 6).Select(k => Quaternion.Euler(0, k * 60, 0) * Vector3.forward * 30).ToArray();
		Vector3[] pads = new[] { "1", "2", "3", "Final" }.Select(p => GameObject.Find("Pad - Pad " + p).transform.position).ToArray();
		Assert.All(pads, p => Assert.Contains(places, q => (q - p).magnitude < 0.01f));
		Assert.Equal(4, pads.Distinct().Count());
		Assert.Empty(GameObject.FindGameObjectsWithTag("PadPlace"));
		theOracle.currentLevelID = 11;
		Host.Load(11);
		Host.Frame();
		TerrainData data = GameObject.Find("Terrain").GetComponent<Terrain>().terrainData;
		// Scene 11 is loaded directly with theOracle kept. Its terrain gets uneven heights, the
		// final pad lies within 800 of (1000, 1000) on x and z, and at least one acacia tree is
		// placed.
		float[,] heights = data.GetHeights(0, 0, data.heightmapWidth, data.heightmapHeight);
		Assert.True(heights.Cast<float>().Max() > heights.Cast<float>().Min());
		Vector3 final = GameObject.Find("Pad - Pad Final").transform.position;
		Assert.True(new Vector2(final.x - 1000, final.z - 1000).magnitude <= 800);
		Assert.Contains(new[] { "group 3", "group 5", "single bent", "single tall" }, t => GameObject.Find("Lace Acacia Tree - " + t + "(Clone)") != null);
	}

	[Fact]
	public void RingsInOrderFinishTheRaceAndOutOfOrderDoesNothing()
	{
		PlayerPrefs.SetInt("RRlevel-26Normal-NumStars", 1);
		var race = Level<LanderMainRR>(26);
		// With no saved time the best time reads 999.0, and the 1 saved star asks for a score of
		// 56 to earn the second.
		Assert.Equal("Best Time: 999.0", Text("TextBestTime"));
		Assert.Equal("Score 56 to earn 2nd star", Text("TextNextStar"));
		Renderer[] inner = race.rings.Select(r => r.transform.Find("RingInner").GetComponent<Renderer>()).ToArray();
		// The first ring starts red with its particles playing.
		Assert.Same(race.materialIndicatorRed, inner[0].sharedMaterial);
		Assert.True(race.rings[0].GetComponent<ParticleSystem>().isPlaying);
		Host.Run(6.5f);
		Assert.Equal("GO!", Text("TextGetReady"));
		Host.Hold("Thrust");
		Host.Run(0.5f);
		Assert.True(Lander().position.y > 1);
		Host.Hold("Thrust", false);
		SetDown("Ring 3", 0);
		// Ring 3, reached out of order, does not turn green, and the first ring stays red.
		Assert.NotSame(race.materialIndicatorGreen, inner[2].sharedMaterial);
		Assert.Same(race.materialIndicatorRed, inner[0].sharedMaterial);
		// Passing each ring's centre in order turns the first four green, and the finish menu
		// follows.
		foreach (GameObject ring in race.rings) SetDown(ring.name, 0);
		Assert.All(inner.Take(4), r => Assert.Same(race.materialIndicatorGreen, r.sharedMaterial));
		Host.Run(7.2f);
		Assert.True(Menu().activeSelf);
		float best = PlayerPrefs.GetFloat("RRlevel-26Normal-BestTime");
		Assert.True(best > 0 && best < 10);
		Assert.Equal(3, PlayerPrefs.GetInt("RRlevel-26Normal-NumStars"));
		Assert.Equal(2, theOracle.totalStars);
	}

	[Fact]
	public void TutorialCountsDownSpendsFuelAndFinishesOnThePads()
	{
		var tutorial = Level<LanderTutorial>(46);
		Host.Run(6.2f);
		Assert.Equal("GO!", Text("TextGetReady"));
		// After 6.2 s, past the 6 s countdown, the fuel reads 100; holding thrust lifts the lander
		// and lowers both the readout and the bar's z scale.
		Assert.Equal("100", Text("hudFuel"));
		Host.Hold("Thrust");
		Host.Run(2);
		Assert.True(Lander().position.y > 1);
		Assert.True(int.Parse(Text("hudFuel")) < 100);
		Assert.True(GameObject.Find("fuelBarObject").transform.localScale.z < 1);
		// Setting the private fuelUsed to 100 empties the tank, so held thrust no longer lifts:
		// the lander settles below 0.35 and the front-left particles stop.
		typeof(LanderTutorial).GetField("fuelUsed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tutorial, 100f);
		SetDown("Ground", 0.81f);
		Host.Run(1);
		Assert.True(Lander().position.y < 0.35f);
		Assert.False(tutorial.particlesFL.enableEmission);
		Host.Hold("Thrust", false);
		LandAll();
		Assert.True(Menu().activeSelf);
		// Landing on the pads in order still finishes the tutorial, lighting the final pad green.
		Assert.Same(tutorial.greenLight, Lit("pad-lights final"));
	}
}
