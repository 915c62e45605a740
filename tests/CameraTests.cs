/*
 * Checks the MasterCamera rig and its MC add-on components by running them for simulated seconds
 * in the host and reading back transforms. The rig object follows the Player's position, and in
 * the Follow modes its heading too. Its rotationObject carries the orbit yaw and pitch, the
 * scroller sits at minus preferredDistance on local z, and cam is the camera at the end. Each
 * add-on goes on the rig's object and steers those same fields, so the asserts read the rig rather
 * than the add-on.
 */
using System;
using UnityEngine;
using Xunit;

// The master camera rig and the MC scripts that drive it, each on a rig that follows a Player.
public class CameraTests : StandInTest
{
	/// <summary>
	/// The Player tag makes it the object the rig follows; its MeshRenderer is what the mesh-hiding
	/// asserts read.
	/// </summary>
	static GameObject Player()
	{
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<MeshRenderer>();
		return player;
	}

	static MasterCamera Rig(CameraRotation mode = CameraRotation.Follow)
	{
		MasterCamera mc = Make<MasterCamera>("MasterCameraRig");
		mc.cameraRotationMode = mode;
		return mc;
	}

	/// <summary>
	/// localEulerAngles come back in 0 to 360, so DeltaAngle from 0 gives a signed angle: 350 reads
	/// as -10.
	/// </summary>
	static float Yaw(GameObject o) => Mathf.DeltaAngle(0, o.transform.localEulerAngles.y);
	static float Pitch(GameObject o) => Mathf.DeltaAngle(0, o.transform.localEulerAngles.x);

	/// <summary>
	/// The key is held for one frame and released for the next, giving exactly one press and one
	/// release.
	/// </summary>
	static void Press(string key)
	{
		Host.Hold(key);
		Host.Frame();
		Host.Hold(key, false);
		Host.Frame();
	}

	[Fact]
	public void TrackerCentresOnTargetsAndSetsDistanceAndAngle()
	{
		MasterCamera mc = Rig(CameraRotation.None);
		GameObject a = new GameObject("A"), b = new GameObject("B");
		b.transform.position = new Vector3(4, 0, 0);
		MultiplayerTracker tracker = Make<MultiplayerTracker>("Tracker");
		tracker.tag = "Player";
		tracker.targets = new[] { a, b };
		// The targets sit at x 0 and 4, so the tracker takes their midpoint of 2, and the rig
		// follows it because the tracker carries the Player tag.
		Host.Run(1);
		Assert.Equal(2, tracker.transform.position.x, 2);
		Assert.Equal(2, mc.transform.position.x, 2);
		Assert.Equal(7, mc.preferredDistance, 3);
		Assert.Equal(-7, mc.scroller.transform.localPosition.z, 3);
		// A rig yaw of 270 and an orbit yaw of 90 together make a full turn about y.
		Assert.Equal(270, mc.transform.eulerAngles.y, 1);
		Assert.Equal(90, Yaw(mc.rotationObject), 1);
	}

	[Fact]
	public void RigFollowsPlayerAndOrbitsWithTheMouseWithinLimits()
	{
		GameObject player = Player();
		MasterCamera mc = Rig(CameraRotation.MouseHorizontalAndVertical);
		mc.horizontal.maximumAngle = 20;
		Host.Frame();
		player.transform.position = new Vector3(10, 0, 0);
		// One frame at axis 1 turns yaw by 15 and pitch by 15; Mouse Y counts the other way, so a
		// negative value raises pitch.
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse Y", -1);
		Host.Frame();
		// The rig covers 3 of the 10 units in one frame and reaches the player within a second.
		Assert.Equal(3, mc.transform.position.x, 2);
		Assert.Equal(15, Yaw(mc.rotationObject), 1);
		Assert.Equal(15, Pitch(mc.rotationObject), 1);
		Host.Run(1);
		Assert.Equal(10, mc.transform.position.x, 2);
		// Yaw stops at the maximumAngle of 20 set above.
		Assert.Equal(20, Yaw(mc.rotationObject), 1);
		Assert.Equal(60, Pitch(mc.rotationObject), 1);
		Assert.Equal(-5, mc.scroller.transform.localPosition.z, 3);
		Vector3 toPivot = mc.rotationObject.transform.position - mc.cam.transform.position;
		// The camera sits 5 units from the pivot, matching the scroller's -5, and faces it.
		Assert.Equal(5, toPivot.magnitude, 3);
		Assert.True(Vector3.Dot(mc.cam.transform.forward, toPivot.normalized) > 0.9999f);
		Assert.Same(mc.cam.GetComponent<Camera>(), Camera.main);

		// Limits past 180: the orbit turns on to 200 and stays there.
		mc.horizontal.minimumAngle = -45;
		mc.horizontal.maximumAngle = 200;
		mc.SetHorizontalRotation(0);
		// At 15 degrees per unit per frame, 40/15 turns 40 degrees a frame, so yaw passes 180 on
		// its way to 200. A raw angle of 200, with no clamp to -45 and no jump back, shows that a
		// range past 180 is kept.
		Host.SetAxis("Mouse X", 40 / 15f);
		Host.Run(0.2f);
		Assert.Equal(200, mc.rotationObject.transform.localEulerAngles.y, 1);
		// and what another script sets is taken up as it is given
		mc.SetHorizontalRotation(-40);
		Host.SetAxis("Mouse X", 0);
		Host.Frame();
		Assert.Equal(-40, Yaw(mc.rotationObject), 1);
	}

	[Fact]
	public void FollowModesEaseToTheHeadingAndNoneLeavesTheOrbit()
	{
		GameObject player = Player();
		player.transform.eulerAngles = new Vector3(30, 90, 0);
		MasterCamera mc = Rig();
		// Equal vertical limits pin the orbit pitch at 45 whatever the mode does.
		mc.vertical.minimumAngle = mc.vertical.maximumAngle = 45;
		Host.Frame();
		// After one frame the rig heading is only part way to the player's 90, which shows the
		// easing.
		Assert.InRange(mc.transform.eulerAngles.y, 5, 15);
		Assert.Equal(45, Pitch(mc.rotationObject), 1);
		Host.Run(3);
		Assert.Equal(90, mc.transform.eulerAngles.y, 1);
		// Follow takes the player's yaw but keeps the rig pitch at 0; FollowBehind also takes the
		// player's pitch of 30.
		Assert.Equal(0, mc.transform.eulerAngles.x, 1);
		mc.cameraRotationMode = CameraRotation.FollowBehind;
		Host.Run(3);
		Assert.Equal(30, mc.transform.eulerAngles.x, 1);
		mc.cameraRotationMode = CameraRotation.None;
		mc.SetVerticalRotation(-80);
		// In None mode the angles stay as given: 200 reads as -160 through Yaw.
		mc.SetHorizontalRotation(200);
		Host.Frame();
		Assert.Equal(-80, Pitch(mc.rotationObject), 1);
		Assert.Equal(-160, Yaw(mc.rotationObject), 1);
		// 370 wraps by 360 to 10, -400 wraps to -40, and 100 lies outside -60 to 60 so it clamps
		// to 60.
		Assert.Equal(10, mc.AngleClamp(370, -360, 360));
		Assert.Equal(-40, mc.AngleClamp(-400, -360, 360));
		Assert.Equal(60, mc.AngleClamp(100, -60, 60));
	}

	[Fact]
	public void ScrollWheelWallsFirstPersonToggleAndMeshHiding()
	{
		GameObject player = Player();
		MasterCamera mc = Rig();
		MCScroll scroll = mc.gameObject.AddComponent<MCScroll>();
		scroll.enableCameraCollision = true;
		scroll.meshHiding.enableMeshHiding = true;
		scroll.meshHiding.meshObject = player;
		// A second of scrolling out drives preferredDistance up to 15 and holds it there.
		Host.SetAxis("Mouse ScrollWheel", -1);
		Host.Run(1);
		Assert.Equal(15, mc.preferredDistance);
		Host.SetAxis("Mouse ScrollWheel", 0);
		mc.preferredDistance = 5;
		Host.Frame();
		Assert.Equal(-5, mc.scroller.transform.localPosition.z, 3);
		// A wall centred at z -3 and 1 unit thick has its near face at -2.5, between the pivot and
		// the camera at -5, so collision pulls the scroller in to -2.5.
		BoxCollider wall = Make<BoxCollider>("Wall", new Vector3(0, 0, -3));
		wall.size = new Vector3(10, 10, 1);
		Host.Frame();
		Assert.Equal(-2.5f, mc.scroller.transform.localPosition.z, 1);
		// At 2.5 units the player mesh is still shown.
		Assert.True(player.renderer.enabled);
		UnityEngine.Object.DestroyImmediate(wall.gameObject);
		Host.Frame();
		Assert.Equal(-5, mc.scroller.transform.localPosition.z, 3);
		// g switches to first person, with distance 0 and the player mesh disabled.
		Press("g");
		Assert.Equal(0, mc.scroller.transform.localPosition.z, 3);
		Assert.False(player.renderer.enabled);
	}

	[Fact]
	public void ZoomKeysZoomWhileHeldAndReturnOnRelease()
	{
		Player();
		MasterCamera mc = Rig();
		mc.gameObject.AddComponent<MCFOVZoom>();
		MCKeyToZoom keyZoom = mc.gameObject.AddComponent<MCKeyToZoom>();
		keyZoom.zoomDistance = 2;
		MCScroll scroll = mc.GetComponent<MCScroll>();
		Host.Frame();
		Host.Hold("f");
		Host.Run(2);
		// Holding f for 2 s narrows the field of view to 40, pulls preferredDistance to 0 and
		// turns wheel scrolling off; one frame after release restores 60, 5 and scrolling.
		Assert.Equal(40, Camera.main.fieldOfView, 1);
		Assert.Equal(0, mc.preferredDistance, 2);
		Assert.False(scroll.enableWheelScrolling);
		Host.Hold("f", false);
		Host.Frame();
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.Equal(5, mc.preferredDistance);
		Assert.True(scroll.enableWheelScrolling);
		// z jumps straight to the zoomDistance of 2 set above and returns to 5 on release.
		Host.Hold("z");
		Host.Frame();
		Assert.Equal(2, mc.preferredDistance);
		Host.Hold("z", false);
		Host.Frame();
		Assert.Equal(5, mc.preferredDistance);
	}

	[Fact]
	public void ButtonLookTurnsWhileHeldAndEasesBack()
	{
		Player();
		MasterCamera mc = Rig(CameraRotation.None);
		mc.gameObject.AddComponent<MCButtonLook>();
		Host.Frame();
		Host.Hold("Fire1");
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse Y", -1);
		Host.Run(0.1f);
		// While Fire1 is held the mouse turns the orbit, reaching yaw 75 and pitch 60 in 0.1 s.
		Assert.Equal(75, Yaw(mc.rotationObject), 1);
		Assert.Equal(60, Pitch(mc.rotationObject), 1);
		Host.Hold("Fire1", false);
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Y", 0);
		// With the button released and no input, both angles ease back to 0 within 0.6 s.
		Host.Run(0.6f);
		Assert.Equal(0, Yaw(mc.rotationObject), 0);
		Assert.Equal(0, Pitch(mc.rotationObject), 0);

		// From a negative start a small move turns on from there.
		MCButtonLook look = mc.GetComponent<MCButtonLook>();
		(look.buttonHorizontal.minimumAngle, look.buttonHorizontal.maximumAngle) = (-40, 40);
		(look.buttonVertical.minimumAngle, look.buttonVertical.maximumAngle) = (-50, 50);
		// From yaw -10, an axis of 2/15 turns 2 degrees in the frame to reach -8. From pitch -5,
		// -1/15 raises pitch by 1 to -4, with no jump to a limit or wrap to 350.
		mc.SetHorizontalRotation(-10);
		mc.SetVerticalRotation(-5);
		Host.SetAxis("Mouse X", 2 / 15f);
		Host.SetAxis("Mouse Y", -1 / 15f);
		Host.Hold("Fire1");
		Host.Frame();
		Assert.Equal(-8, Yaw(mc.rotationObject), 1);
		Assert.Equal(-4, Pitch(mc.rotationObject), 1);
	}

	[Fact]
	public void CursorLockKeyStopsAndRestoresRotation()
	{
		Player();
		MasterCamera mc = Rig(CameraRotation.MouseHorizontal);
		mc.gameObject.AddComponent<MCCursorLock>();
		// Each g press toggles Screen.lockCursor. Unlocking sets the mode to None, and locking
		// again brings back MouseHorizontal.
		Press("g");
		Assert.True(Screen.lockCursor);
		Assert.Equal(CameraRotation.MouseHorizontal, mc.cameraRotationMode);
		Press("g");
		Assert.False(Screen.lockCursor);
		Assert.Equal(CameraRotation.None, mc.cameraRotationMode);
		Press("g");
		Assert.True(Screen.lockCursor);
		Assert.Equal(CameraRotation.MouseHorizontal, mc.cameraRotationMode);
	}

	[Fact]
	public void LineOfSightFadesBlockersAndRestoresThem()
	{
		GameObject player = Player();
		MasterCamera mc = Rig();
		// A layer mask of -1 has every bit set, so blockers on any layer count.
		mc.gameObject.AddComponent<MCLOSFade>().fadeLayer = -1;
		// A crate whose two planks carry materials of their own.
		BoxCollider box = Make<BoxCollider>("Crate", new Vector3(0, 0, -2.5f));
		Material Plank(string name, float alpha)
		{
			var plank = new GameObject(name);
			plank.transform.parent = box.transform;
			Material m = plank.AddComponent<MeshRenderer>().material;
			// Naming each shader after its plank lets Restored check that the plank's own shader
			// came back.
			m.shader = Shader.Find(name);
			m.color = new Color(1, 1, 1, alpha);
			return m;
		}
		Material wood = Plank("Wood", 0.9f), metal = Plank("Metal", 0.6f);
		bool Faded(float alpha) => wood.color.a == alpha && metal.color.a == alpha && wood.shader.name == "Transparent/Diffuse" && metal.shader.name == "Transparent/Diffuse";
		bool Restored() => wood.color.a == 0.9f && wood.shader.name == "Wood" && metal.color.a == 0.6f && metal.shader.name == "Metal";
		Host.Run(0.1f);
		// A blocking crate's renderers get Transparent/Diffuse and alpha 0.2, and once out of the
		// line they get back their own shader and alpha.
		Assert.True(Faded(0.2f));
		box.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.True(Restored());
		UnityEngine.Object.DestroyImmediate(mc.GetComponent<MCLOSFade>());
		// MCLOSFadeOthers on the player does the same, fading to its own fadeOutAlpha of 0.5.
		MCLOSFadeOthers others = player.AddComponent<MCLOSFadeOthers>();
		others.fadeLayer = -1;
		others.fadeOutAlpha = 0.5f;
		box.transform.position = new Vector3(0, 0, -2.5f);
		Host.Frame();
		Assert.True(Faded(0.5f));
		box.transform.position = new Vector3(10, 0, 0);
		Host.Frame();
		Assert.True(Restored());
	}

	[Fact]
	public void DampenedMouseOrbitsSmoothlyWithinLimits()
	{
		Player();
		MasterCamera mc = Rig();
		mc.horizontal.maximumAngle = 30;
		mc.gameObject.AddComponent<MCMouseDampened>();
		// Adding MCMouseDampened switches the rig's own rotation to None.
		Assert.Equal(CameraRotation.None, mc.cameraRotationMode);
		Host.SetAxis("Mouse X", 1);
		Host.Frame();
		// The first frame moves by under a degree, and two seconds bring yaw to the 30 limit.
		Assert.InRange(Yaw(mc.rotationObject), 0.001f, 1);
		Host.Run(2);
		Assert.Equal(30, Yaw(mc.rotationObject), 1);
	}

	[Fact]
	public void SetViewKeySetsDistanceAndAngles()
	{
		Player();
		MasterCamera mc = Rig();
		mc.preferredDistance = 10;
		mc.gameObject.AddComponent<MCSetView>();
		Press("r");
		// r sets distance 5, pitch 60 and yaw 30 in one press.
		Assert.Equal(5, mc.preferredDistance);
		Assert.Equal(-5, mc.scroller.transform.localPosition.z, 3);
		Assert.Equal(60, Pitch(mc.rotationObject), 1);
		Assert.Equal(30, Yaw(mc.rotationObject), 1);
	}

	[Fact]
	public void StrafeKeyMovesTheStraferPointAndAWallSendsItBack()
	{
		Player();
		MasterCamera mc = Rig();
		mc.gameObject.AddComponent<MCStrafe>();
		Host.Hold("e");
		Host.Run(2);
		// Holding e for 2 s moves the strafer point to x 1. A wall spanning x 0.75 to 1.25 then
		// sends it back to 0.
		Assert.Equal(1, mc.straferObject.transform.localPosition.x, 2);
		Host.Hold("e", false);
		BoxCollider wall = Make<BoxCollider>("Wall", new Vector3(1, 0, 0));
		wall.size = new Vector3(0.5f, 2, 2);
		Host.Run(2);
		Assert.Equal(0, mc.straferObject.transform.localPosition.x, 2);

		// One key for both sides: it rests at the right, and a wall there sends it straight to the
		// left, with no turning back while it is still in the wall.
		UnityEngine.Object.Destroy(mc.GetComponent<MCStrafe>());
		// Adding MCStrafe while the object is inactive defers its Awake, so LeftKeyInput is set
		// before that runs.
		mc.gameObject.SetActive(false);
		mc.gameObject.AddComponent<MCStrafe>().LeftKeyInput = "e";
		mc.gameObject.SetActive(true);
		wall.transform.position = new Vector3(5, 0, 0);
		Host.Run(2);
		// With nothing held it rests at x 1, and the wall at 5 is clear of it.
		Assert.Equal(1, mc.straferObject.transform.localPosition.x, 2);
		wall.transform.position = new Vector3(1, 0, 0);
		float last = 1;
		// A rise from one frame to the next would mean the point turned back toward the wall.
		for (int f = 0; f < 100; f++)
		{
			Host.Frame();
			Assert.True(mc.straferObject.transform.localPosition.x <= last, $"turned back at {last}");
			last = mc.straferObject.transform.localPosition.x;
		}
		// It ends at -1, the left side.
		Assert.Equal(-1, last, 2);
	}

	[Fact]
	public void ScrollingTiltsTheCameraBetweenFarAndNear()
	{
		Player();
		MasterCamera mc = Rig();
		mc.gameObject.AddComponent<MCZoomPan>();
		Host.SetAxis("Mouse ScrollWheel", 1);
		Host.Run(0.4f);
		Host.SetAxis("Mouse ScrollWheel", 0);
		Host.Run(0.5f);
		// Scrolling in to distance 0 tilts cam to pitch -50; scrolling out to 15 brings it back to
		// 0.
		Assert.Equal(0, mc.preferredDistance);
		Assert.Equal(-50, Pitch(mc.cam), 1);
		Host.SetAxis("Mouse ScrollWheel", -1);
		Host.Run(1);
		Host.SetAxis("Mouse ScrollWheel", 0);
		Host.Run(0.5f);
		Assert.Equal(15, mc.preferredDistance);
		Assert.Equal(0, Pitch(mc.cam), 1);
	}

	[Theory]
	[InlineData(typeof(MC3PPlatformer), CameraRotation.Follow, 5, "MCScroll")]
	[InlineData(typeof(MC3PShooter), CameraRotation.MouseHorizontalAndVertical, 5, "MCScroll MCStrafe")]
	[InlineData(typeof(MCIsoCamera), CameraRotation.Follow, 10, "MCLOSFade")]
	[InlineData(typeof(MCRTS), CameraRotation.None, 15, "MCLOSFade")]
	public void PresetsSetUpTheRigAndRemoveThemselves(Type preset, CameraRotation mode, float distance, string extras)
	{
		GameObject player = Player();
		GameObject rig = new GameObject("MasterCameraRig");
		// Once AddComponent returns, the rig has a MasterCamera for the test to read.
		rig.AddComponent(preset);
		MasterCamera mc = rig.GetComponent<MasterCamera>();
		// the player code gives MCScroll its mesh on startup
		if (rig.GetComponent<MCScroll>() is MCScroll scroll)
			scroll.meshHiding.meshObject = player;
		Host.Frame();
		// After one frame the preset has removed itself, leaving the mode, the distance and the
		// named extra components in place.
		Assert.Null(rig.GetComponent(preset));
		Assert.Equal(mode, mc.cameraRotationMode);
		Assert.Equal(distance, mc.preferredDistance);
		foreach (string extra in extras.Split(' '))
			Assert.NotNull(rig.GetComponent(extra));
		if (preset == typeof(MCIsoCamera))
			Assert.Equal(new Vector3(60, 60, 0), mc.rotationObject.transform.localEulerAngles, (a, b) => (a - b).magnitude < 0.01f);
		if (preset != typeof(MC3PShooter))
			return;
		Assert.True(rig.GetComponent<MCScroll>().enableCameraCollision);
		Host.SetAxis("Mouse X", 1);
		Host.Hold("e");
		Host.Run(0.1f);
		// The shooter's mouse mode and strafe key work at once: yaw 75 in 0.1 s, as with the
		// button look above.
		Assert.Equal(75, Yaw(mc.rotationObject), 1);
		Assert.True(mc.straferObject.transform.localPosition.x > 0.3f);
	}

	// A preset on a rig whose MasterCamera has already built its parts takes those parts up.
	[Fact]
	public void PresetOnAWokenRigKeepsOneSetOfParts()
	{
		Player();
		MasterCamera old = Rig();
		old.gameObject.AddComponent<MCIsoCamera>();
		Host.Frame();
		MasterCamera mc = old.GetComponent<MasterCamera>();
		// The preset puts a fresh MasterCamera in place of the old one. There is still only one
		// MainCamera-tagged object, it is the main camera, and it has a single Camera component.
		Assert.NotSame(old, mc);
		Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));
		Assert.Same(mc.cam, GameObject.Find("MC.Camera"));
		Assert.Same(mc.cam.GetComponent<Camera>(), Camera.main);
		Assert.Single(mc.cam.GetComponents(typeof(Camera)));
		Assert.Equal(new Vector3(60, 60, 0), mc.rotationObject.transform.localEulerAngles, (a, b) => (a - b).magnitude < 0.01f);
	}
}
