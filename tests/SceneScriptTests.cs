/*
 * Runs the smaller scene scripts one by one on scenes built by hand: the VR buttons on theOracle,
 * the OnGUI menu, the collectMe pickups, camera and fly-through controls, the RTS controller,
 * rotators and faders, the web billboard, the tutorial video and detachable parts. Each test makes
 * GameObjects with Make or new GameObject, sets fields the Inspector would normally hold, then
 * advances time with Host.Frame or Host.Run and checks transforms, PlayerPrefs, materials or drawn
 * GUI text. Near compares within a tolerance because motion depends on frame time. Static state
 * such as theOracle fields and CameraFollower settings is set at the start of each test that reads
 * it.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Edelweiss.CloudSystem;
using UnityEngine;
using Xunit;

public class SceneScriptTests : StandInTest
{
	/// <summary>
	/// Passes when |expected - actual| is within tolerance, 0.01 by default, and reports both
	/// values otherwise.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 0.01f) =>
		Assert.True(Mathf.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");
	/// <summary>
	/// Vectors are compared by the length of their difference.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
		Assert.True((expected - actual).magnitude <= tolerance, $"expected {expected}, got {actual}");

	[Fact]
	public void VrButtonsRecentreAndToggleTimeWarp()
	{
		// The mode is saved before theOracle is made, so it starts in VR mode.
		PlayerPrefs.SetInt("oculusMode", 1);
		Make<theOracle>("theOracle");
		Host.Frame();
		Host.Hold("xbox select");
		// Holding select over several frames counts as a single recentre.
		Host.Run(0.1f);
		Assert.Equal(1, OVRManager.display.recentred);
		// Clearing input makes the next press a fresh one; the middle mouse button also recentres,
		// bringing the count to 2.
		Host.ClearInput();
		Host.Mouse(2);
		Host.Frame();
		Assert.Equal(2, OVRManager.display.recentred);
		Host.Hold("timewarp");
		Host.Frame();
		Assert.True(OVRManager.instance.timeWarp);
		// A frame with nothing held between the two timewarp presses makes the second a new press,
		// so it toggles back off.
		Host.ClearInput();
		Host.Frame();
		Host.Hold("timewarp");
		Host.Frame();
		Assert.False(OVRManager.instance.timeWarp);

		// Out of VR mode the buttons do nothing.
		theOracle.prefsOculusMode = false;
		Host.ClearInput();
		Host.Frame();
		Host.Hold("xbox select");
		Host.Hold("timewarp");
		Host.Frame();
		Assert.Equal(2, OVRManager.display.recentred);
		Assert.False(OVRManager.instance.timeWarp);
	}

	[Fact]
	public void MenuPagesAndPlayButtons()
	{
		// Scenes 2 and 3 are registered so the play buttons have something to load.
		Host.Register(2, () => new GameObject("level2"));
		Host.Register(3, () => new GameObject("level3"));
		var m = Make<menu>("menu");
		m.gameObject.AddComponent<AudioSource>();
		// Textures are named so the drawn output shows them as "[help1]" and the like.
		m.menuHelp1 = new Texture2D(1, 1) { name = "help1" };
		m.menuHelp2 = new Texture2D(1, 1) { name = "help2" };
		m.menuHelp3 = new Texture2D(1, 1) { name = "help3" };
		m.menuHelp4 = new Texture2D(1, 1) { name = "help4" };
		m.credits1 = new Texture2D(1, 1) { name = "credits1" };
		m.credits4 = new Texture2D(1, 1) { name = "credits4" };
		Host.Frame();
		Assert.Contains("Play:      Baby Steps", Host.Drawn);
		Assert.Contains("Loading Level 2...0%", Host.Drawn);
		Assert.Contains("Play: La Mancha Ridge", Host.Drawn);

		// Two frames follow each click so the page change is handled and then drawn.
		void Press(float x, float y) { Host.Click(new Vector2(x, y)); Host.Frame(); Host.Frame(); }
		Press(100, 380);
		Assert.Contains("[help1]", Host.Drawn);
		// The button at (300, 480) steps the pages in this order: help1, help3, help4, help2, then
		// the "How To Fly" page, then credits1 to credits4, then back to "Credits".
		Press(300, 480);
		Assert.Contains("[help3]", Host.Drawn);
		Press(300, 480);
		Assert.Contains("[help4]", Host.Drawn);
		Press(300, 480);
		Assert.Contains("[help2]", Host.Drawn);
		Press(300, 480);
		Assert.Contains("How To Fly", Host.Drawn);

		Press(300, 480);
		Assert.Contains("[credits1]", Host.Drawn);
		for (int i = 0; i < 3; i++) Press(300, 480);
		Assert.Contains("[credits4]", Host.Drawn);
		Assert.Contains("Menu >>", Host.Drawn);
		Press(300, 480);
		Assert.Contains("Credits", Host.Drawn);

		// (100, 280) is the La Mancha Ridge play button; it loads scene 3, sets the level id and
		// name, and destroys the menu, which Unity's == then reports as null.
		Host.Click(new Vector2(100, 280));
		Host.Frame();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, theOracle.currentLevelID);
		Assert.Equal("La Mancha Ridge", theOracle.currentLevelName);
		Assert.True(m == null);
	}

	// Level 7 with the three pickups over one Player box, their stars and effect prefabs.
	static void CollectScene()
	{
		// Level 7 makes the save keys "collect1-level7" to "collect3-level7".
		theOracle.currentLevelID = 7;
		var found = new GameObject("found");
		var again = new GameObject("again");
		for (int n = 1; n <= 3; n++)
		{
			new GameObject("CollectStar" + n).AddComponent<MeshRenderer>();
			var pickup = new GameObject("pickup" + n);
			// Pickups sit at x 2, 4 and 6; the player box at x 4, 6 wide, spans x 1 to 7 and so
			// overlaps all three trigger spheres.
			pickup.transform.position = new Vector3(n * 2, 0, 0);
			pickup.AddComponent<SphereCollider>().isTrigger = true;
			pickup.AddComponent<ParticleSystem>();
			// collectMe1 to collectMe3 are separate types, so they are added by name and their
			// fields set through dynamic.
			dynamic c = pickup.AddComponent("collectMe" + n);
			c.foundParticleObject = found;
			c.alreadyFoundParticleObject = again;
			c.collectOnMaterial = OnMaterial;
			c.sndGotIt = new AudioClip();
		}
		var player = new GameObject("player") { tag = "Player" };
		player.transform.position = new Vector3(4, 0, 0);
		// With gravity off the player box stays where it is placed.
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<BoxCollider>().size = new Vector3(6, 1, 1);
	}
	static readonly Material OnMaterial = new Material { name = "on" };

	[Fact]
	public void FirstFindSavesAndCountsWidget()
	{
		// Starting from 4, three first finds bring the total to 7, both in theOracle and in
		// PlayerPrefs.
		theOracle.totalWidgets = 4;
		Host.Register(7, CollectScene);
		Host.Load(7);
		Host.Frame();
		for (int n = 1; n <= 3; n++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("collect" + n + "-level7"));
			Assert.Same(OnMaterial, GameObject.Find("CollectStar" + n).renderer.material);
			Assert.Null(GameObject.Find("pickup" + n));
		}
		Assert.Equal(7, theOracle.totalWidgets);
		Assert.Equal(7, PlayerPrefs.GetInt("totalWidgets"));
		Assert.NotNull(GameObject.Find("found(Clone)"));
		// The found effect's clone is gone within 3.1 s.
		Host.Run(3.1f);
		Assert.Null(GameObject.Find("found(Clone)"));
	}

	[Fact]
	public void LaterRunOnlyReplaysTheEffect()
	{
		theOracle.totalWidgets = 3;
		PlayerPrefs.SetInt("totalWidgets", 3);
		for (int n = 1; n <= 3; n++) PlayerPrefs.SetInt("collect" + n + "-level7", 1);
		// The player starts at x 50, clear of every pickup, so loading triggers nothing.
		Host.Register(7, () => { CollectScene(); GameObject.Find("player").transform.position = new Vector3(50, 0, 0); });
		Host.Load(7);
		Host.Frame();
		// A saved find lights its star on load, and its pickup's particles do not play.
		Assert.Same(OnMaterial, GameObject.Find("CollectStar2").renderer.material);
		Assert.False(GameObject.Find("pickup2").particleSystem.isPlaying);
		// Touching a found pickup still removes it and plays the "again" effect, but neither
		// totals nor the found effect change.
		GameObject.Find("player").transform.position = new Vector3(4, 0, 0);
		Host.Frame();
		Assert.Null(GameObject.Find("pickup2"));
		Assert.NotNull(GameObject.Find("again(Clone)"));
		Assert.Null(GameObject.Find("found(Clone)"));
		Assert.Equal(3, theOracle.totalWidgets);
		Assert.Equal(3, PlayerPrefs.GetInt("totalWidgets"));
	}

	[Fact]
	public void CameraFollowsEasesYawAndLooks()
	{
		theOracle.prefsOculusMode = false;
		CameraFollower.cameraDistance = 3.5f;
		CameraFollower.cameraTargetOffset = CameraFollower.cameraOffset = new Vector3(0, 2, 0);
		var target = new GameObject("lander").transform;
		// Yaw 90 points the target along +x, so the camera's resting place behind it is x -3.5,
		// raised 2 by the offset.
		target.eulerAngles = new Vector3(0, 90, 0);
		var cam = Make<CameraFollower>("camera");
		cam.target = target;
		Host.Frame();
		// After one frame the yaw is only part way toward 90, so the camera eases rather than
		// snaps.
		Assert.InRange(cam.transform.eulerAngles.y, 0.1f, 60);
		Host.Run(3);
		Near(new Vector3(-3.5f, 2, 0), cam.transform.position, 0.05f);
		Near(90, cam.transform.eulerAngles.y, 0.5f);

		// The pad's look y pitches the view by 40 degrees a second; its look x holds the yaw.
		Host.SetAxis("xbox look y", 1);
		// A look x that is not zero keeps the camera's yaw at 90 although the target turns to 180.
		Host.SetAxis("xbox look x", 0.001f);
		target.eulerAngles = new Vector3(0, 180, 0);
		Host.Run(1);
		// 1 s at 40 degrees a second gives a pitch of 40.
		Near(40, cam.transform.eulerAngles.x, 0.5f);
		Near(90, cam.transform.eulerAngles.y, 1);

		// The mouse with Fire2 pitches back up.
		Host.ClearInput();
		Host.Hold("Fire2");
		// A second of Mouse Y at 400 with Fire2 held brings the pitch from 40 back to 20.
		Host.SetAxis("Mouse Y", 400);
		Host.Run(1);
		Near(20, cam.transform.eulerAngles.x, 0.5f);
	}

	[Fact]
	public void FlyThroughLooksAndMoves()
	{
		var fly = Make<FlyThrough>("fly");
		Host.SetAxis("Mouse X", 6);
		Host.SetAxis("Mouse Y", 100);
		// Six units of Mouse X in one frame turn rotationY to 90.
		Host.Frame();
		Assert.Equal(90, fly.rotationY);
		// moveSpeed is in units per second, whatever the frame rate.
		Host.ClearInput();
		Host.SetAxis("Horizontal", 1);
		// Facing yaw 90, Horizontal 1 for 1 s moves 15 units along -z.
		Host.Run(1);
		Near(new Vector3(0, 0, -15), fly.transform.position);
		Host.ClearInput();
		Host.SetAxis("Vertical", 1);
		// At a 0.01 s frame step, one second still moves 15 units, here up.
		Host.Run(1, 0.01f);
		Near(new Vector3(0, 15, -15), fly.transform.position);
	}

	[Fact]
	public void RtsControllerMovesAtEdgesFollowsTerrainStopsAtBoundary()
	{
		// A MainCamera must exist for the controller to work.
		new GameObject("cam", typeof(Camera)) { tag = "MainCamera" };
		var ground = new GameObject("ground") { layer = 8 };
		ground.transform.position = new Vector3(0, -0.5f, 0);
		// Ground on layer 8 has its top at y 0 and spans z -15 to 15; the valley's top is at y
		// -20; the wall on layer 9 covers x -17.5 to -16.5.
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 30);
		var valley = new GameObject("valley") { layer = 8 };
		valley.transform.position = new Vector3(0, -20.5f, 0);
		valley.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		var wall = new GameObject("wall") { layer = 9 };
		wall.transform.position = new Vector3(-17, 1, 0);
		wall.AddComponent<BoxCollider>().size = new Vector3(1, 10, 10);
		var rts = Make<RTSController>("rts", new Vector3(0, 5, 0));
		rts.terrainLayer = 1 << 8;
		rts.movementBoundaryLayer = 1 << 9;

		// The mouse at x 20 near the left edge moves 5 units left in 1 s and settles 1 unit above
		// the ground, from a start at y 5.
		Host.mousePosition = new Vector3(20, 360, 0);
		Host.Run(1);
		Near(new Vector3(-5, 1, 0), rts.transform.position, 0.05f);
		Assert.Contains("fast move left", Host.Drawn);

		// Nearer the edge, at x 5, the speed is 20 units a second: -5 to -9 in 0.2 s.
		Host.mousePosition = new Vector3(5, 360, 0);
		Host.Run(0.2f);
		Near(-9, rts.transform.position.x, 0.05f);
		Host.Run(2);
		// The wall stops the motion before x -16.5.
		Assert.InRange(rts.transform.position.x, -16.5f, -15.4f);

		// Past the ground's edge at z -15 it follows the valley 20 units down.
		Host.mousePosition = new Vector3(640, 5, 0);
		Host.Run(1);
		Near(-20, rts.transform.position.z, 0.05f);
		// The height follows the valley: its top at -20, plus 1, gives -19.
		Near(-19, rts.transform.position.y);
	}

	[Fact]
	public void CloudCirclesObjectSpinsTutFacesTarget()
	{
		// A fixed seed makes the cloud's randomized offset repeat from run to run.
		Host.Seed(3);
		var cloud = Make<CloudRotator>("cloud");
		cloud.offsetX = 10;
		var spin = Make<ObjectSpin>("spin");
		spin.transform.rotation = Quaternion.Euler(30, 0, 0);
		spin.DegreesY = 90;
		var look = Make<TuTLookAt>("tut");
		look.target = new GameObject("target").transform;
		look.target.position = new Vector3(5, 0, 5);
		Host.Run(1);
		// After one second the 30 degree pitch is gone and the object faces +x, 90 degrees of yaw.
		Near(Vector3.right, spin.transform.forward);
		Near(Vector3.up, spin.transform.up);
		Near(new Vector3(1, 0, 1).normalized, look.transform.forward);
		look.target.position = new Vector3(0, 0, -3);
		Host.Run(9);
		Near(Vector3.back, look.transform.forward);
		// The pivot is the randomized offset from the start, not the Inspector's.
		Vector3 pivot = new Vector3(cloud.offsetX, 0, cloud.offsetZ);
		Near(pivot.magnitude, (cloud.transform.position - pivot).magnitude);
		// -pivot is the direction from the pivot to the origin, so this is the angle circled from
		// the start; after 10 s it falls between 9.5 and 30.5 degrees.
		float turned = (float)System.Math.Acos(Vector3.Dot(-pivot, cloud.transform.position - pivot) / pivot.sqrMagnitude) * Mathf.Rad2Deg;
		Assert.InRange(turned, 9.5f, 30.5f);
	}

	[Fact]
	public void FadeCloudFadesOutWaitsAndFadesIn()
	{
		var cloud = new GameObject("cloud").AddComponent<CS_Cloud>();
		cloud.gameObject.AddComponent<FadeCloud>();
		// The fade falls by 0.25 in the first 2.5 s, is 0 by 12 s, is rising again at 18.5 s and
		// is full at 24.5 s.
		Host.Run(2.5f);
		Near(0.75f, cloud.Fading);
		Host.Run(9.5f);
		Assert.Equal(0, cloud.Fading);
		Host.Run(6.5f);
		Near(0.548f, cloud.Fading);
		Host.Run(6);
		Assert.Equal(1, cloud.Fading);

		// Switching the cloud off stops its fade; on again, one fade starts over.
		var other = new GameObject("other cloud").AddComponent<CS_Cloud>();
		other.gameObject.AddComponent<FadeCloud>().duration = 4;
		Host.Run(1);
		other.gameObject.SetActive(false);
		Host.Run(0.5f);
		other.gameObject.SetActive(true);
		Host.Run(1);
		// 0.755 is close to the 0.75 that one second of a fresh 4-second fade gives, so the second
		// before the switch-off does not count.
		Near(0.755f, other.Fading);
	}

	[Fact]
	public void BillboardDownloadsItsImageAfterFiveSeconds()
	{
		// Port 0 lets the system pick a free port, and the URL is built from it.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		string url = $"http://127.0.0.1:{((IPEndPoint)server.LocalEndpoint).Port}/news.jpg";
		string request = null;
		// One connection is accepted, its request text kept, and a 200 reply with a four-byte body
		// sent before the socket closes.
		Task.Run(() =>
		{
			using TcpClient client = server.AcceptTcpClient();
			NetworkStream s = client.GetStream();
			var buf = new byte[4096];
			request = Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length));
			byte[] body = { 0xFF, 0xD8, 0xFF, 0xD9 };
			byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
			s.Write(head, 0, head.Length);
			s.Write(body, 0, body.Length);
		});
		try
		{
			var board = Make<UpdateBillboard>("billboard");
			board.gameObject.AddComponent<MeshRenderer>();
			board.url = url;
			// No request has arrived after 4.9 s, so the download only starts after 5 s.
			Host.Run(4.9f);
			Assert.Null(request);
			Assert.Null(board.renderer.material.mainTexture);
			// The download lands asynchronously, so up to 500 frames with 10 ms sleeps wait for
			// it.
			for (int i = 0; i < 500 && board.renderer.material.mainTexture == null; i++) { Host.Frame(); Thread.Sleep(10); }
			Assert.StartsWith("GET /news.jpg", request);
			var tex = Assert.IsType<Texture2D>(board.renderer.material.mainTexture);
			// The texture is named after the URL it came from.
			Assert.Equal(url, tex.name);

			// A url that is not absolute ends as a download with no texture.
			var broken = Make<UpdateBillboard>("broken");
			broken.gameObject.AddComponent<MeshRenderer>();
			broken.url = "invalid_url";
			Host.Run(5.1f);
			Assert.Null(broken.renderer.material.mainTexture);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void TutorialVideoStartsAfterDelay()
	{
		var vid = Make<StartTutVid>("screen");
		vid.gameObject.AddComponent<MeshRenderer>();
		vid.gameObject.AddComponent<AudioSource>();
		vid.movTexture = new MovieTexture();
		// By 3.4 s nothing plays; by 3.6 s the movie is on the renderer and it and the audio play.
		Host.Run(3.4f);
		Assert.False(vid.movTexture.isPlaying);
		Assert.False(vid.audio.isPlaying);
		Host.Run(0.2f);
		Assert.Same(vid.movTexture, vid.renderer.material.mainTexture);
		Assert.True(vid.movTexture.isPlaying);
		Assert.True(vid.audio.isPlaying);
	}

	[Fact]
	public void DetachedPartCollidesAndLeavesItsParent()
	{
		var ground = new GameObject("ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
		var lander = new GameObject("lander");
		lander.transform.position = new Vector3(0, 3, 0);
		// The kinematic lander holds the leg at y 3 through a fixed joint that breaks above 500.
		lander.AddComponent<Rigidbody>().isKinematic = true;
		var part = Make<colliderOnDetach>("leg", new Vector3(0, 3, 0));
		part.transform.parent = lander.transform;
		part.gameObject.AddComponent<BoxCollider>().enabled = false;
		part.gameObject.AddComponent<Rigidbody>();
		var joint = part.gameObject.AddComponent<FixedJoint>();
		joint.connectedBody = lander.rigidbody;
		joint.breakForce = 500;
		Host.Run(0.5f);
		Near(3, part.transform.position.y);
		Assert.Same(lander.transform, part.transform.parent);

		// A pull past the break force breaks the joint.
		part.rigidbody.AddForce(Vector3.down * 1000);
		Host.Frame();
		Assert.Null(part.GetComponent<FixedJoint>());
		// Within 2 s the leg is unparented, its collider is on, and it rests at y 0.5, half its
		// unit box above the ground's top at 0.
		Host.Run(2);
		Assert.Null(part.transform.parent);
		Assert.True(part.collider.enabled);
		Near(0.5f, part.transform.position.y, 0.05f);
	}
}
