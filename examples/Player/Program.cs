using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		Host.Load(0);
	}
}
