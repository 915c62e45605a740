using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ActorTests : StandInTest
{
	/// <summary>
	/// With useGravity false, Integrate adds no gravity, so any velocity a test sees comes from
	/// forces the scripts add or from collision push-out.
	/// </summary>
	static Rigidbody Body(string name, Vector3 at, float mass = 1)
	{
		Rigidbody rb = Make<Rigidbody>(name, at);
		rb.useGravity = false;
		rb.mass = mass;
		return rb;
	}

	/// <summary>
	/// The MeshRenderer is added before the script, so a renderer is already there when the script
	/// is added; the tint check later reads its material. AddComponent(Type) returns a Component,
	/// hence the cast.
	/// </summary>
	static MonoBehaviour Chaser(Type type, Rigidbody rb)
	{
		rb.gameObject.AddComponent<MeshRenderer>();
		return (MonoBehaviour)rb.gameObject.AddComponent(type);
	}

	[Fact]
	public void ChasersPushTowardTheirTargetInRange()
	{
		// Each entry is the script, the name of the object it is set against, and whether it is
		// expected to tint and rescale itself.
		foreach (var (type, target, tinted) in new[] {
			(typeof(LanderChaser), "Lander - Body v2", false), (typeof(FastLanderChaser), "Lander v3", false),
			(typeof(TintedLanderChaser), "Lander v3", true), (typeof(ROllerRRChase), "Lander RR", false),
			(typeof(ChaserDrone), "Lander v3", true), (typeof(PlayerChaser), "Lander v3", true) })
		{
			Host.Reset();
			new GameObject(target).transform.position = new Vector3(30, 0, 0);
			Rigidbody rb = Body("chaser", Vector3.zero, 100);
			Chaser(type, rb);
			// ROllerRRChase gets 1.5 s more than the others before the check. The target sits at
			// (30, 0, 0) and the chaser has no gravity, so the only acceptable velocity is along
			// +x, with y and z exactly zero.
			Host.Run(4.9f);
			if (type == typeof(ROllerRRChase)) Host.Run(1.5f);
			Assert.True(rb.velocity.x > 0 && rb.velocity.y == 0 && rb.velocity.z == 0, type.Name + " " + rb.velocity);
			Color c = rb.GetComponent<Renderer>().material.color;
			float scale = rb.transform.localScale.x;
			// A tinted chaser must end with red in 0.8..0.95, blue at most 0.95 and a scale other
			// than 1, and an untinted one must fail at least one of these. The first read of
			// material makes the renderer's own copy, and the Material copy constructor carries
			// the colour over.
			Assert.Equal(tinted, c.r >= 0.8f && c.r <= 0.95f && c.b <= 0.95f && scale != 1);
			if (tinted) Assert.InRange(scale, 0.8f, 1.2f);
		}
	}

	// Out of range from the first frame on, whichever of the two timers runs first: no push, lunge or grab.
	[Fact]
	public void ChasersAndGrabberOutOfRangeDoNotPush()
	{
		// The scripts are the same as above, but each distance sits beyond that script's reach,
		// and every script runs under seeds 0 to 9. Both bodies carry sphere colliders of radius
		// 0.5, so at 41 units or more they never overlap and push-out cannot move the chaser.
		foreach (var (type, target, distance) in new[] {
			(typeof(LanderChaser), "Lander - Body v2", 61f), (typeof(FastLanderChaser), "Lander v3", 61f),
			(typeof(TintedLanderChaser), "Lander v3", 58f), (typeof(ROllerRRChase), "Lander RR", 72f), (typeof(LanderGrabber), "Lander v3", 41f) })
			for (int seed = 0; seed < 10; seed++)
			{
				Host.Reset();
				Host.Seed(seed);
				Body(target, new Vector3(distance, 0, 0)).gameObject.AddComponent<SphereCollider>();
				Rigidbody rb = Body("chaser", Vector3.zero);
				rb.gameObject.AddComponent<SphereCollider>();
				Chaser(type, rb);
				Host.Run(6);
				// The velocity must stay exactly zero, and no FixedJoint may appear, which is what
				// LanderGrabber's grab adds in the grabber test.
				Assert.True(rb.velocity == Vector3.zero && rb.GetComponent<FixedJoint>() == null, type.Name + " seed " + seed);
			}
	}

	[Fact]
	public void DronesJitterAndAParticleHitPushesThePlayerDown()
	{
		foreach (Type type in new[] { typeof(ChaserDrone), typeof(PlayerChaser) })
		{
			Host.Reset();
			Rigidbody player = Body("Lander v3", new Vector3(30, 0, 0));
			Rigidbody drone = Body("drone", Vector3.zero);
			// Integrate returns at once for a kinematic body, so any change in the drone's
			// position below can only come from the script.
			drone.isKinematic = true;
			Chaser(type, drone);
			Host.Run(4.9f);
			// The drone must still be at the origin at 4.9 s, and within the next 0.2 s it must
			// have moved, but by no more than 0.5 on any axis.
			Assert.True(drone.position == Vector3.zero);
			Host.Run(0.2f);
			Vector3 p = drone.position;
			Assert.True(p != Vector3.zero && Mathf.Abs(p.x) <= 0.5f && Mathf.Abs(p.y) <= 0.5f && Mathf.Abs(p.z) <= 0.5f, type.Name);
			// A particle hit from an object other than the player must leave the player alone. A
			// hit carrying the player's own object must, after one frame, set its y velocity to
			// -20, checked to three decimals.
			drone.gameObject.SendMessage("OnParticleCollision", new GameObject("rock"));
			Host.Frame();
			Assert.Equal(0, player.velocity.y);
			drone.gameObject.SendMessage("OnParticleCollision", player.gameObject);
			Host.Frame();
			Assert.Equal(-20, player.velocity.y, 3);
		}
	}

	[Fact]
	public void GrabberLungesAndHoldsTheLanderWithAFixedJoint()
	{
		Rigidbody lander = Body("Lander v3", new Vector3(30, 0, 0));
		lander.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		Rigidbody grabber = Body("grabber", Vector3.zero);
		grabber.gameObject.AddComponent<SphereCollider>();
		grabber.gameObject.AddComponent<LanderGrabber>();
		Host.Run(4);
		FixedJoint joint = grabber.GetComponent<FixedJoint>();
		Assert.NotNull(joint);
		Assert.Same(lander, joint.connectedBody);
		// This is the gap after the grab. Step places a jointed body at its connected body's
		// position plus a stored offset on every step and copies that body's velocity, so after
		// the lander is sent up at 5 units/s the gap must stay exactly the same.
		Vector3 gap = grabber.position - lander.position;
		Assert.True(gap.magnitude < 2);
		lander.velocity = new Vector3(0, 5, 0);
		Host.Run(3);
		Assert.True(gap == grabber.position - lander.position);
		// Holding on for three more seconds must not add a second joint.
		Assert.Single(grabber.GetComponents(typeof(FixedJoint)));
	}

	[Fact]
	public void WindZonesPushThePlayerWhileInside()
	{
		// Each entry is the wind script, a test on the player after 1 s inside the zone, and
		// whether the zone's AudioSource must then be playing.
		foreach (var (type, pushed, sounds) in new (Type, Func<Rigidbody, bool>, bool)[] {
			(typeof(AirVentZone), r => r.velocity.y < -10, true),
			(typeof(PlayerWindPush), r => r.velocity.x < -0.5f && r.velocity.z < -0.6f, false),
			(typeof(dustWIndForce), r => r.velocity.x < -0.6f && r.velocity.z < -0.7f, false),
			(typeof(dustdevilForce), r => r.angularVelocity.y > 1, true),
			(typeof(HollowWind), r => r.velocity.y > 0.9f, false) })
		{
			Host.Reset();
			Rigidbody player = Body("Lander v3", Vector3.zero);
			player.gameObject.AddComponent<SphereCollider>();
			// Drag is already 0, so with angularDrag 0 Integrate leaves both velocities unchanged
			// when no force acts. The equality check after leaving therefore fails on any push at
			// all, however small.
			player.angularDrag = 0;
			var zone = new GameObject("zone");
			BoxCollider box = zone.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = Vector3.one * 40;
			AudioSource sound = zone.AddComponent<AudioSource>();
			Component wind = zone.AddComponent(type);
			// Only scripts with a public playerObject field get the player; GetField returns null
			// for the others and ?. skips the call.
			type.GetField("playerObject")?.SetValue(wind, player.gameObject);
			Host.Run(1);
			Assert.True(pushed(player), type.Name);
			Assert.Equal(sounds, sound.isPlaying);
			// At y 100 the player is 80 units from the 40-unit box, so the next step finds no
			// overlap and sends OnTriggerExit to both objects.
			player.position = new Vector3(0, 100, 0);
			Host.Frame();
			Assert.False(sound.isPlaying);
			Vector3 v = player.velocity, w = player.angularVelocity;
			Host.Run(0.5f);
			Assert.True(v == player.velocity && w == player.angularVelocity, type.Name);
		}
	}

	[Fact]
	public void BoostersAndPushesMoveTheirBodies()
	{
		// Every booster body gets a ConstantForce, whose relativeTorque Step turns into torque
		// each step, before the script is added.
		Rigidbody Put<T>(Vector3 at, float mass = 1) where T : Component
		{
			Rigidbody rb = Body(typeof(T).Name, at, mass);
			rb.gameObject.AddComponent<ConstantForce>();
			rb.gameObject.AddComponent<T>();
			return rb;
		}
		Rigidbody gravpad = Put<gravpadBooster>(new Vector3(0, 0, 0)), still = Put<gravpadBooster>(new Vector3(10, 0, 0));
		gravpad.velocity = Vector3.right;
		Rigidbody thrust = Put<ThrustBooster>(new Vector3(20, 0, 0));
		Rigidbody planet = Body("planet", new Vector3(30, 0, 0));
		planet.gameObject.AddComponent<PlanetPushStart>().force = 500;
		Rigidbody upSpin = Put<UpSpinner>(new Vector3(40, 0, 0)), forwardSpin = Put<ForwardSpinner>(new Vector3(50, 0, 0));
		Rigidbody ring = Put<AddTorqueParticleRing>(new Vector3(60, 0, 0));
		Rigidbody a = Body("a", new Vector3(70, 0, 0), 4), b = Body("b", new Vector3(72, 0, 0), 4);
		Make<AsteroidRingController>("asteroids").allTinks = new[] { a.gameObject, b.gameObject };
		Host.Hold("Thrust");
		Host.Run(1);
		// Only the gravpad that already moves along +x must speed up; the one at rest must stay
		// exactly still.
		Assert.True(gravpad.velocity.x > 1.5f && still.velocity == Vector3.zero);
		Assert.True(thrust.velocity.y > 0.1f);
		// The expected 10 matches 500 × 0.02 on a body of mass 1, the same 0.02 factor the blast
		// check below uses. The script must also remove itself.
		Assert.Equal(10, planet.velocity.z, 3);
		Assert.Null(planet.GetComponent<PlanetPushStart>());
		// Unity caps the spin at maxAngularVelocity, 7 rad/s by default.
		Assert.InRange(upSpin.angularVelocity.y, 6.99f, 7);
		Assert.InRange(forwardSpin.angularVelocity.z, 6.99f, 7);
		// The ring's spin must come out small and negative, well below the 7 rad/s cap.
		Assert.InRange(ring.angularVelocity.y, -0.04f, -0.019f);
		// The two asteroids, 2 units apart, must be pushed apart: a toward +x and b toward -x.
		Assert.True(a.velocity.x > 0.4f && b.velocity.x < -0.4f);

		// Range and falloff go from the blast itself (radius 15); the upwards modifier only tilts the push.
		Rigidbody near = Body("near", new Vector3(200, 0, 5)), edge = Body("edge", new Vector3(200, 0, -14.8f)), far = Body("far", new Vector3(200, 0, 20));
		// The bodies get colliders so the blast can find them. At z 5, 14.8 and 20 they sit
		// inside, just inside and outside a radius of 15.
		foreach (Rigidbody r in new[] { near, edge, far }) r.gameObject.AddComponent<SphereCollider>();
		AudioSource boom = Make<AudioSource>("tank", new Vector3(200, 0, 0));
		boom.gameObject.AddComponent<BoomTank>();
		Host.Frame();
		Assert.True(boom.isPlaying && near.velocity.z > 0 && near.velocity.y > 0 && far.velocity == Vector3.zero);
		// Near is 5 from the blast, so AddExplosionForce scales the force by 1 - 5/15 = 2/3. The
		// direction is normalized, so tilting it up does not change the size: 100 × 2/3 × 0.02 on
		// mass 1 gives about 1.3333.
		Assert.Equal(100 * (1 - 5 / 15f) * 0.02f, near.velocity.magnitude, 4);
		Assert.True(edge.velocity.z < 0 && edge.velocity.y > 0);
	}

	// The thrusters are held to the craft at its corners by FixedJoints (the scene's part).
	[Fact]
	public void FlyingRightsItselfAndFliesOnItsButtons()
	{
		Rigidbody craft = Body("craft", Vector3.zero);
		flying fly = craft.gameObject.AddComponent<flying>();
		fly.thrustStable = 1000;
		fly.thrustPower = 300;
		fly.thrustForward = fly.thrustTurn = 10;
		foreach (var f in typeof(flying).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			var go = new GameObject(f.Name);
			if (f.Name.StartsWith("thruster"))
			{
				// For a name such as thrusterBL, the last letter picks the side (L gives x -0.5,
				// else 0.5) and the letter before it picks back or front (B gives z -0.5, else
				// 0.5). This puts the four thrusters at the corners of a unit square around the
				// craft.
				go.transform.position = new Vector3(f.Name.EndsWith("L") ? -0.5f : 0.5f, 0, f.Name[f.Name.Length - 2] == 'B' ? -0.5f : 0.5f);
				go.AddComponent<Rigidbody>().useGravity = false;
				go.AddComponent<FixedJoint>().connectedBody = craft;
			}
			else go.AddComponent<ParticleSystem>().playOnAwake = false;
			f.SetValue(fly, go);
		}
		bool Playing(params GameObject[] gos) => gos.All(g => g.GetComponent<ParticleSystem>().isPlaying);

		// The craft is pitched 20° about x; within two frames the front stabilizer must fire, the
		// back one must not, and the craft must start turning back (negative x spin).
		craft.transform.rotation = Quaternion.Euler(20, 0, 0);
		Host.Frame();
		Host.Frame();
		Assert.True(Playing(fly.particleStableFront) && !Playing(fly.particleStableBack));
		Assert.InRange(fly.particleStableFront.GetComponent<ParticleSystem>().startLifetime, 0.27f, 0.3f);
		Assert.True(craft.angularVelocity.x < 0);

		// The rotation is set again after the frame because the spin left over from the righting
		// check turns the craft during that frame; only then are the velocities zeroed.
		craft.transform.rotation = Quaternion.identity;
		Host.Frame();
		craft.transform.rotation = Quaternion.identity;
		craft.velocity = craft.angularVelocity = Vector3.zero;
		craft.useGravity = true;
		foreach (string button in new[] { "Thrust", "Forward", "Right" }) Host.Hold(button);
		Host.Run(0.5f);
		Assert.True(craft.velocity.y > 0 && craft.position.y > 0, "the craft rises " + craft.velocity);
		// Step sets a jointed body's velocity to its connected body's velocity, so the thruster
		// must match the craft exactly.
		Assert.True(fly.thrusterBL.rigidbody.velocity == craft.velocity);
		Assert.True(Playing(fly.particleMainBL, fly.particleMainBR, fly.particleMainFL, fly.particleMainFR, fly.particleMoveForward, fly.particleRight1, fly.particleRight2));
		Assert.False(Playing(fly.particleStableFront) || Playing(fly.particleMoveBackward) || Playing(fly.particleLeft1));
		float yaw = craft.angularVelocity.y, pitch = craft.angularVelocity.x;
		Assert.True(yaw > 0 && craft.velocity.x > 0);

		// Backward fires the front pair, tipping the craft the other way.
		Host.ClearInput();
		Host.Hold("Backward");
		Host.Hold("Left");
		Host.Run(0.5f);
		// Both spins are compared with the values read before the input changed: pitch and yaw
		// must each drop.
		Assert.True(craft.angularVelocity.x < pitch && craft.angularVelocity.y < yaw);
		Assert.True(Playing(fly.particleMoveBackward, fly.particleLeft1, fly.particleLeft2));
		Assert.False(Playing(fly.particleMainBL) || Playing(fly.particleMoveForward) || Playing(fly.particleRight1));
	}

	[Fact]
	public void PredatorInTheCupParksTheObjectsAndLeavingPutsThemBack()
	{
		var cup = new GameObject("cup");
		cup.AddComponent<BoxCollider>().isTrigger = true;
		var one = cup.AddComponent<SwitchCupSensor>();
		var mid = cup.AddComponent<SwitchCupSensorMid>();
		// The parts stand at x 10, 20, 30, 40, all at y 5.
		GameObject[] parts = Enumerable.Range(1, 4).Select(i => new GameObject("part" + i) { transform = { position = new Vector3(10 * i, 5, 0) } }).ToArray();
		one.forceObject = parts[0];
		(mid.forceObject, mid.forceObject2, mid.forceObject3) = (parts[1], parts[2], parts[3]);
		Rigidbody visitor = Body("visitor", new Vector3(0, 50, 0));
		visitor.gameObject.AddComponent<SphereCollider>();
		float[] Heights() => parts.Select(p => p.transform.position.y).ToArray();

		// Every move of the visitor is followed by one frame, so the step sees the overlap start
		// or end. The cup is a unit trigger box at the origin, and the visitor at y 50 is far
		// outside it.
		Host.Frame();
		visitor.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(new float[] { 5, 5, 5, 5 }, Heights());
		// The untagged visitor leaves first, so its next entry after being tagged is a new
		// OnTriggerEnter rather than a stay.
		visitor.position = new Vector3(0, 50, 0);
		Host.Frame();
		visitor.tag = "Predator";
		visitor.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(new float[] { -10000, -10000, -11000, -12000 }, Heights());
		visitor.position = new Vector3(0, 50, 0);
		Host.Frame();
		Assert.Equal(new float[] { 5, 5, 5, 5 }, Heights());
		// Only y is put back: part 4 started at x = 10 × 4 = 40 and must still be there.
		Assert.Equal(40, parts[3].transform.position.x);
	}

	[Fact]
	public void BallSpawnerDropsFortyBallsEvery15To25SecondsEachGoneAfter35()
	{
		var prefab = new GameObject("ball") { tag = "Ball" };
		prefab.AddComponent<Rigidbody>().useGravity = false;
		prefab.AddComponent<MeshRenderer>();
		AudioSource sound = Make<AudioSource>("spawner", new Vector3(0, 100, 0));
		sound.gameObject.AddComponent<BallSpawner>().ballPrefab = prefab;
		// The prefab carries the Ball tag itself, so it is left out of every count.
		GameObject[] Balls() => GameObject.FindGameObjectsWithTag("Ball").Where(b => b != prefab).ToArray();

		while (Balls().Length == 0 && Time.time < 10) Host.Frame();
		// The first wave must come between 3 and 9.05 s; the loop gives up at 10.
		Assert.InRange(Time.time, 3, 9.05f);
		GameObject[] wave = Balls();
		Assert.Equal(40, wave.Length);
		Assert.True(sound.isPlaying);
		foreach (GameObject ball in wave)
		{
			Vector3 p = ball.transform.position, s = ball.transform.localScale;
			// The spawner is at (0, 100, 0), so balls may spread 55 units either way in x and z
			// and 33 in y. Their scale must be 2.5 to 8, with y equal to x.
			Assert.True(Mathf.Abs(p.x) <= 55 && Mathf.Abs(p.y - 100) <= 33 && Mathf.Abs(p.z) <= 55);
			Assert.True(s.x >= 2.5f && s.x <= 8 && s.y == s.x);
			Assert.InRange(ball.renderer.material.color.g, 0.5f, 1);
		}
		// The timeline counts from the first wave. At 14.8 s there is still one wave, and at 25.2
		// s there are two. At 34.8 s the first wave is still there, and at 35.2 s it is gone.
		Host.Run(14.8f);
		Assert.Equal(40, Balls().Length);
		Host.Run(10.4f);
		Assert.Equal(80, Balls().Length);
		Host.Run(9.6f);
		Assert.All(wave, b => Assert.True(b != null));
		Host.Run(0.4f);
		// wave still holds its references, so this can only pass through UnityEngine.Object's ==
		// override, under which a destroyed object equals null.
		Assert.All(wave, b => Assert.True(b == null));
	}

	[Fact]
	public void TerraformControlSpawnsSeedShootersThenRemovesItself()
	{
		var shooter = new GameObject("seedShooter") { tag = "Shooter" };
		TerraformControl control = Make<TerraformControl>("terraform");
		control.seedShooter1 = shooter;
		// It waits, frame by frame, until the terrain is done.
		theOracle.terrainDone = false;
		// While terrainDone is false, only the template shooter may exist.
		Host.Run(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Shooter"));
		theOracle.terrainDone = true;
		Host.Frame();
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("Shooter").Where(s => s != shooter).ToArray();
		// One frame after the flag turns true must bring the whole batch, 13 to 20 shooters, each
		// at height 260 and within 800 horizontally of (1000, 1000).
		Assert.InRange(spawned.Length, 13, 20);
		foreach (GameObject s in spawned)
		{
			Vector3 p = s.transform.position;
			Assert.True(p.y == 260 && new Vector2(p.x - 1000, p.z - 1000).magnitude <= 800);
		}
		// control is never set to null, so this holds only through UnityEngine.Object's ==
		// override, once the component has been destroyed.
		Assert.True(control == null);
	}
}
