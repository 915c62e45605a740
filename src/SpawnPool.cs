using UnityEngine;
using System.Collections.Generic;

//pool of spawned objects: an object taken out of play is kept for reuse instead of destroyed

public class SpawnPool
{
	private List<GameObject> pooled = new List<GameObject>();
	
	//take the object out of play and keep it
	public void UnSpawn (GameObject go)
	{
		go.SetActive(false);
		pooled.Add(go);
	}
}
