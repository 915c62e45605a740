using UnityEngine;
using Xunit;

// The stand-in's state is static: the tests run one at a time, each from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class StandInTest
{
	protected StandInTest() { Host.Reset(); }

	// An object with a component, woken as Unity wakes a new object.
	protected static T Make<T>(string name, Vector3 position = default) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	// The text a UI Text object shows.
	protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
