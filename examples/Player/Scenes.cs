using UnityEngine;

// Builds each scene's objects from code, as the scripts look them up.
public static class Scenes
{
	public static void RegisterAll()
	{
	}
}
