using UnityEngine;

[System.Serializable]
public class Amoeba : MonoBehaviour {
	
	// The critter gains this energy every tick
	public float absorption = 0.9f; 

	// If energy is greater than this value, the critter will split into a seed
	public float energyThreshhold = 100; 
	
	// When a seed is created, the critter will lose this energy
	public float energySpawnDeplete = 40; 

	public float power = 20; 

	public float accuracy = 0.8f; 

	// The critter will only live for this many 'ticks'
	public float tooOld = 75; 

	public float manaPenalty = 10.0f; 

	public float manaBonus = 30.0f; 

	public float seedPower = 60.0f; 

	public float seedTooOld = 4; 


	public int numEaten = 0;
	public float energy = 0; // The amount of electricity the critter contains
	public float age = 0; // A variable to keep track of life so that the critter can die

	public UnityEngine.GameObject seedPrefab; // The Leapord Seed prefab so the critter can spawn new children

	public UnityEngine.Material matActive;
	public UnityEngine.Material matRest;

	public int sleeping = 0;

	/// <summary>
	/// The first tick comes after 2 seconds, then one each second, so age counts seconds.
	/// </summary>
	public virtual void Start () {

		// call method that runs every second to determine the critter's age 			
		InvokeRepeating("AgeUpdate",2,1);
		
	}
	
	public virtual void AgeUpdate()
	{	
		// Update age var. If 'tooOld' is 5 the critter should die after 5 ticks, etc
		age++;
		
		// Find energy-sensor on critter by name and move the sensor to where the critter is on every tick
		transform.Find ("critter - leapoard sensor").transform.position = renderer.bounds.center;
		
		// if the critter has lived it's entire life, the critter dies
		if(age > tooOld) {
			// The object is removed at the end of the frame, so the rest of this tick still runs.
			DestroyObject(gameObject); // destroy myself
		}
		
		// main function of critter, every tick it should gain energy
		energy = energy + this.absorption;
		
		// A resting critter wakes once absorption has lifted its energy back above zero.
		if(sleeping == 1 && energy > 0)
		{
			renderer.material = matActive;
			sleeping = 0;
		}
		
		// If the critter has enough energy, the critter should spawn a seed 
		// and the seed will take some energy from the critter in the process
		if(energy > this.energyThreshhold)
		{
		
			// With threshold 100 and depletion 40, 100.8 drops to 60.8, so the next seed needs 45
			// more ticks at 0.9.
			energy = energy - this.energySpawnDeplete;

			GameObject newCritter = (GameObject)Instantiate(this.seedPrefab, renderer.bounds.center, transform.rotation);
			// Parenting lets each seed reach this critter through transform.parent.
			newCritter.gameObject.transform.parent = gameObject.transform;
			
			// Checked only when a seed spawns, so resting starts on the first spawn after the
			// seventh seed is eaten.
			if(numEaten > 6)
			{
			numEaten = 0;
			sleeping = 1;
			// For example, 60.8 becomes -439.2, so at 0.9 per tick waking takes about 490 ticks.
			energy = energy - 500;
			renderer.material = matRest;
			}
		}
	}

	public virtual void OnMouseDown() {
	}
	
	// Find enemy with the shortest distance to myself, used to rush people
	public virtual GameObject FindClosestEnemy() {
	// Find all game objects with tag Player
	GameObject[] gos3 = null;
	gos3 = GameObject.FindGameObjectsWithTag("Player");
	
	GameObject closest = null; 
	// Starting at infinity makes the first player the closest; with no player this returns null.
	float distance = Mathf.Infinity; 
	Vector3 position = transform.position; 
	// Iterate through them and find the closest one
	foreach (GameObject go in gos3)
	 { 
	   Vector3 diff = (go.transform.position - position);
	   // Squared distance keeps the same order without a square root.
	   float curDistance = diff.sqrMagnitude; 

	   if (curDistance < distance) 
	   { closest = go; 
		 distance = curDistance; } }
		
	return closest; 
	}
}
