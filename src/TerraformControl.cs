using System.Collections;
using UnityEngine;

[System.Serializable]
public class TerraformControl : MonoBehaviour
{
    public GameObject seedShooter1;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        // Waits a frame at a time, so the terrain can finish building meanwhile.
        while (!theOracle.terrainDone) {
            yield return null;
        }
        // The integer overload excludes its upper bound, so this spawns 13 to 20 shooters.
        int howMany = Random.Range(13, 21);
        for (int i = 0; i < howMany; i++) {
            // Shooters land within 800 units of (1000, 1000) on the horizontal plane, all at
            // height 260.
            Vector2 randCircle = Random.insideUnitCircle * 800;
            Instantiate(seedShooter1, new Vector3(1000, 260, 1000) + new Vector3(randCircle.x, 0, randCircle.y), Quaternion.identity);
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}
