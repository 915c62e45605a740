/*
 * Covers start-up: theOracle reading saved settings or writing defaults, the one-time recount of
 * stars and widgets from saved records, and the loader's move to scene 1 once that scene can be
 * loaded.
 */
using UnityEngine;
using Xunit;

public class GameFlowTests : StandInTest
{
	[Fact]
	public void FirstStartWritesDefaultsAndRecounts()
	{
		// Records from earlier play for the recount to find, with no countPrefs flag set yet.
		PlayerPrefs.SetFloat("level-2Normal-BestTime", 35);
		PlayerPrefs.SetFloat("RRlevel-30Hard-BestTime", 100);
		PlayerPrefs.SetInt("collect2-level7", 1);
		Scenes.RegisterAll();
		Host.Load(0);
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("oculusMode"));
		Assert.True(theOracle.prefsAutoPilot);
		Assert.False(theOracle.prefsMusicPaused);
		Assert.Equal(2, PlayerPrefs.GetInt("totalStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalStarsHard"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalWidgets"));
		// countPrefs set to 1 marks the recount as done.
		Assert.Equal(1, PlayerPrefs.GetInt("countPrefs"));
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("theOracle"));
		// The menu shows the recounted totals at once.
		Assert.Equal(new[] { "Normal: 2 of 135", "Hard: 1 of 45", "1 of 135" }, new[] { Text("hudStarsNormal"), Text("hudStarsHard"), Text("hudWidgets") });
	}

	[Fact]
	public void SavedValuesAreReadBackAndNotRecounted()
	{
		PlayerPrefs.SetInt("oculusMode", 1);
		PlayerPrefs.SetInt("autoPilot", 0);
		PlayerPrefs.SetInt("musicPaused", 1);
		PlayerPrefs.SetInt("totalStars", 9);
		// With countPrefs already 1, the saved total of 9 is kept rather than replaced by a
		// recount of the best time saved with it.
		PlayerPrefs.SetInt("countPrefs", 1);
		PlayerPrefs.SetFloat("level-2Normal-BestTime", 35);
		Make<theOracle>("theOracle");
		Host.Frame();
		Assert.True(theOracle.prefsOculusMode);
		Assert.False(theOracle.prefsAutoPilot);
		Assert.True(theOracle.prefsMusicPaused);
		Assert.Equal(9, theOracle.totalStars);
		Assert.Equal(9, PlayerPrefs.GetInt("totalStars"));
	}

	[Fact]
	public void LoaderLoadsSceneOneOnceItCanBeLoaded()
	{
		Host.Register(0, () => new GameObject("loader").AddComponent<loader>());
		Host.Load(0);
		Host.Frame();
		// While scene 1 cannot be loaded, the loader stays on scene 0 and draws its progress as
		// 0%; once scene 1 is registered, the next frame loads it.
		Assert.Contains("0%", Host.Drawn);
		Assert.Equal(0, Application.loadedLevel);
		Host.Register(1, () => new GameObject("menu"));
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("menu"));
	}
}
