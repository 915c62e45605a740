using UnityEngine;

//provide camera smooth controls

[System.Serializable]

public class Smooth
{
	/// <summary>
	/// Defaults are the same values the platformer and shooter rigs set.
	/// </summary>
	public Smooth ()
	{
		Location = 15;
		Rotation = 5;
	}
	
	//translation smooth
	public float Location;
	
	//rotation smooth
	public float Rotation;
}
