/*
 * Runs one Amoeba critter through the host's simulated frames. With energy just under 100, it ages
 * and splits off a Spore child that flies toward a Player. That seed deactivates a Mother-tagged
 * object it touches and adds to the critter's eaten count. With a high count and full energy the
 * critter sleeps with its rest material, and it wakes with the active one once energy has gone
 * negative.
 */
using UnityEngine;
using Xunit;

public class AmoebaTests : StandInTest
{
	[Fact]
	public void CritterSplitsSeedsThatEatMothersAndRestsAfterEating()
	{
		// the seed prefab waits under an inactive holder, as an asset does
		var holder = new GameObject("Prefabs");
		// The inactive holder keeps the prefab and its Spore inactive until the critter copies it.
		holder.SetActive(false);
		var seedPrefab = new GameObject("Leapord Seed");
		seedPrefab.transform.parent = holder.transform;
		seedPrefab.AddComponent<Spore>().power = 50;
		seedPrefab.AddComponent<Rigidbody>().useGravity = false;
		seedPrefab.AddComponent<SphereCollider>().radius = 0.1f;

		// Near is 10 units away and Far 30, so a seed heading along +z shows the closer Player is
		// chosen.
		GameObject near = new GameObject("Near") { tag = "Player" }, far = new GameObject("Far") { tag = "Player" };
		near.transform.position = new Vector3(0, 0, 10);
		far.transform.position = new Vector3(30, 0, 0);
		Amoeba critter = Make<Amoeba>("Critter - Leapord Amoeba Mother");
		critter.gameObject.AddComponent<MeshRenderer>();
		new GameObject("critter - leapoard sensor").transform.parent = critter.transform;
		critter.seedPrefab = seedPrefab;
		critter.matActive = new Material();
		critter.matRest = new Material();
		critter.energy = 99.5f;

		Host.Run(2.1f);
		Assert.Equal(1, critter.age);
		Assert.Equal(60.4f, critter.energy, 3);
		Spore seed = critter.GetComponentsInChildren<Spore>()[0];
		Assert.True(Vector3.Dot(seed.rigidbody.velocity.normalized, Vector3.forward) > 0.9999f);

		var mother = new GameObject("Mother") { tag = "Mother" };
		// Placing the mother on the seed lets their colliders meet on the next frame.
		mother.transform.position = seed.transform.position;
		mother.AddComponent<BoxCollider>();
		Host.Frame();
		Assert.True(mother != null && !mother.activeSelf);
		Assert.Equal(1, critter.numEaten);

		critter.numEaten = 7;
		critter.energy = 100;
		Host.Run(1);
		Assert.Equal(1, critter.sleeping);
		Assert.Equal(0, critter.numEaten);
		Assert.Equal(-439.1f, critter.energy, 3);
		Assert.Same(critter.matRest, critter.renderer.material);
		critter.energy = -0.5f;
		Host.Run(1);
		Assert.Equal(0, critter.sleeping);
		Assert.Same(critter.matActive, critter.renderer.material);
	}
}
