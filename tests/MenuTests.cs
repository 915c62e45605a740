/*
 * Drives the 3D level menu through scripted input and checks what it lights, shows and launches.
 * Every test goes through Boot, which picks the time or ring grid through theOracle.padHopperMode,
 * loads scene 0 and lets it hand over to the menu scene, then returns the MenuButton on "Main
 * Camera". Saves are seeded in PlayerPrefs before Boot so they are in place when the menu first
 * draws its totals. Click gives a full press and release over a slot, and Look lets tests tell a
 * lit slot from an unlit one by material identity.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The 3D menu (MenuButton) in scene 1, built by the start program's Scenes and booted from scene 0.
public class MenuTests : StandInTest
{
	static MenuButton Boot(bool timeMode = true)
	{
		// timeMode true shows the time grid and false the ring grid, as the ring-toggle step in
		// the options test confirms by clearing this flag.
		theOracle.padHopperMode = timeMode;
		Scenes.RegisterAll();
		Host.Load(0);
		// 0.04 s is enough for scene 0 to hand over to scene 1, where the menu camera lives.
		Host.Run(0.04f);
		return GameObject.Find("Main Camera").GetComponent<MenuButton>();
	}

	static void Click(int slot)
	{
		Host.mousePosition = Scenes.SlotPoint(slot);
		// Press and release fall on separate frames so the menu sees both edges of the click.
		Host.Mouse(0);
		Host.Frame();
		Host.Mouse(0, false);
		Host.Frame();
	}

	/// <summary>
	/// Renderer.material is compared with Assert.Same against the menu's own materials, so only the
	/// exact lit material counts as lit.
	/// </summary>
	static Material Look(GameObject go) => go.GetComponent<Renderer>().material;

	[Fact]
	public void MouseLightsSlotAndPanelShowsSaves()
	{
		PlayerPrefs.SetInt("totalStars", 7);
		PlayerPrefs.SetInt("countPrefs", 1);
		// Slot 3 reads these keys: the star count gives "Stars: 2" and the two collect keys for
		// level3 give "Widgets: 2".
		PlayerPrefs.SetInt("level-3Normal-NumStars", 2);
		PlayerPrefs.SetInt("collect1-level3", 1);
		PlayerPrefs.SetInt("collect3-level3", 1);
		MenuButton menu = Boot();
		// hudWidgets stays at 0 although two collect keys exist, so it reads its own total, not
		// the per-level keys.
		Assert.Equal(new[] { "Normal: 7 of 135", "Hard: 0 of 45", "0 of 135" }, new[] { Text("hudStarsNormal"), Text("hudStarsHard"), Text("hudWidgets") });
		Assert.Equal("Baby Steps", Text("levelName"));
		// Hovering alone, with no click, is enough to light slot 3 and switch the panel after one
		// frame.
		Host.mousePosition = Scenes.SlotPoint(3);
		Host.Frame();
		Assert.Same(menu.materialMenuOn, Look(menu.xObject[3]));
		Assert.NotSame(menu.materialMenuOn, Look(menu.xObject[2]));
		Assert.Equal("InstaWorld", Text("levelName"));
		Assert.Equal("Stars: 2    Widgets: 2", Text("levelStars"));
		Assert.Same(menu.levelSprites[3], GameObject.Find("levelImage").GetComponent<Image>().sprite);
		Host.mousePosition = Scenes.SlotPoint(1);
		Host.Frame();
		Assert.Equal("Tutorial", Text("levelName"));
		// Slot 1 has no save line, so levelStars is empty.
		Assert.Equal("", Text("levelStars"));
	}

	// In VR the head's gaze (the screen's centre: slot 18, or 58 in ring mode) lights the slot, and
	// ring slots read the saves of level slot - 15 under the RR prefix, in the flight mode's name.
	[Fact]
	public void GazeLightsRingSlotWithRingSaves()
	{
		// autoPilot 0 makes the ring saves come from the Hard key, so "Stars: 1" wins over the
		// Normal key's 3.
		PlayerPrefs.SetInt("oculusMode", 1);
		PlayerPrefs.SetInt("autoPilot", 0);
		PlayerPrefs.SetInt("RRlevel-43Hard-NumStars", 1);
		PlayerPrefs.SetInt("RRlevel-43Normal-NumStars", 3);
		// Collect keys carry no RR prefix; slot 58 - 15 = 43 gives level43 and "Widgets: 1".
		PlayerPrefs.SetInt("collect2-level43", 1);
		MenuButton menu = Boot(false);
		// An extra frame lets the gaze at the screen centre light its slot.
		Host.Frame();
		Assert.Same(menu.materialMenuOn, Look(menu.xObject[58]));
		Assert.Equal("Floaters", Text("levelName"));
		Assert.Equal("Stars: 1    Widgets: 1", Text("levelStars"));
	}

	[Fact]
	public void StickMovesThroughGridsEveryFifthOfASecond()
	{
		Boot();
		Host.SetAxis("xbox up", 1);
		// After 0.1 s the stick has not moved yet; each further 0.2 s steps one slot, 2 > 7 > 12.
		Host.Run(0.1f);
		Assert.Equal("Baby Steps", Text("levelName"));
		Host.Run(0.2f);
		Assert.Equal("Oribtz", Text("levelName"));
		Host.Run(0.2f);
		Assert.Equal("Hollow", Text("levelName"));
		Host.SetAxis("xbox up", -1);
		Host.Run(0.65f);
		Assert.Equal("Baby Steps", Text("levelName")); // 12 > 7 > 2 > the ring toggle, 27, no level
		Host.SetAxis("xbox up", 0);
		// Thrust on the ring toggle, slot 27, swaps to the ring grid, whose default shows Baby
		// Rings.
		Host.Hold("Thrust");
		Host.Frame();
		Assert.Equal("Baby Rings", Text("levelName"));
		Host.SetAxis("xbox left", 1);
		Host.Run(0.3f);
		Assert.Equal("InstaRings", Text("levelName"));
		Host.SetAxis("xbox left", 0);
		Host.SetAxis("xbox up", 1);
		Host.Run(0.3f);
		Assert.Equal("Hollow Rings", Text("levelName"));
		// Up from the top option slot, 28, wraps to the last ring, not to a hidden time slot.
		Host.SetAxis("xbox up", 0);
		Host.SetAxis("xbox left", 1);
		Host.Run(0.8f);
		Assert.Equal("Geo", Text("levelName")); // 47 > 48 > 49 > 50 > the option slot 30
		Host.SetAxis("xbox left", 0);
		Host.SetAxis("xbox up", -1);
		// 0.45 s gives two 0.2 s steps.
		Host.Run(0.45f);
		Assert.Equal("Ring Swing", Text("levelName")); // 30 > 28 > 60
	}

	[Fact]
	public void LaunchRemovesOtherButtonsFadesAndLoads()
	{
		MenuButton menu = Boot();
		// Thrust on the default slot 2 launches level 2.
		Host.Hold("xbox thrust");
		Host.Frame();
		Assert.Equal(2, theOracle.currentLevelID);
		Assert.True(menu.xObject[2] && !menu.xObject[1] && !menu.xObject[25] && menu.xObject[41]);
		// Slot 35 is quit; it is ignored while a launch runs.
		Click(35); // quit, ignored while launching
		Assert.False(Application.quit);
		// The launch runs in stages: the camera follows after 1 s, the blackness fade is up by 3 s
		// while scene 1 is still loaded, and scene 2 is loaded by 4 s.
		Host.Run(1);
		Assert.True(menu.GetComponent<CameraFollower>().enabled);
		Host.Run(2);
		Assert.True(GameObject.Find("blackness"));
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(1);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Lander v3"));
	}

	[Theory]
	[InlineData(1, 46)]
	[InlineData(25, 25)]
	[InlineData(41, 26)]
	[InlineData(60, 45)]
	public void SlotLaunchesItsScene(int slot, int scene)
	{
		// Slots below 26 belong to the time grid, so each slot is clicked with its own grid shown;
		// Run(4) covers the launch fade timed in the launch test.
		Boot(slot < 26);
		Click(slot);
		Assert.Equal(scene, theOracle.currentLevelID);
		Host.Run(4);
		Assert.Equal(scene, Application.loadedLevel);
	}

	[Fact]
	public void OptionsHelpModeFlightMusicVrQuit()
	{
		MenuButton menu = Boot();
		Click(34); // help opens on page 4: the press also runs next, slot 37, which help highlights
		Assert.True(menu.menuTVObject.activeSelf && !menu.menuLevelsObject.activeSelf && !menu.menuOptionsObject.activeSelf);
		Assert.Same(menu.help4Material, Look(menu.menuScreenObject));
		for (int i = 0; i < 5; i++) Click(37);
		Assert.Same(menu.help1Material, Look(menu.menuScreenObject)); // 8 wraps to 1
		// Slot 36 closes help and goes back to the time grid.
		Click(36);
		Assert.True(!menu.menuTVObject.activeSelf && menu.menuLevelsObject.activeSelf && menu.menuLevelsTimeObject.activeSelf);
		Click(27);
		Assert.True(menu.menuLevelsRingObject.activeSelf && !menu.menuLevelsTimeObject.activeSelf && !theOracle.padHopperMode);
		// Slot 31 turns autopilot off, both in the save and in theOracle.
		Click(31);
		Assert.Equal((0, false), (PlayerPrefs.GetInt("autoPilot"), theOracle.prefsAutoPilot));
		// Slot 33 pauses the music and saves that; slot 32 resumes it with the main-menu track.
		Click(33);
		Assert.Equal((1, null), (PlayerPrefs.GetInt("musicPaused"), SoundManager.playing));
		Click(32);
		Assert.Equal((0, "level-mainmenu"), (PlayerPrefs.GetInt("musicPaused"), SoundManager.playing));
		// Quit only sets Application.quit here, so the test carries on.
		Click(35);
		Assert.True(Application.quit);
		// Slot 28 enters VR: the mode is saved, the cursor locked, the menu object destroyed and a
		// vrController made.
		Click(28);
		Assert.Equal(1, PlayerPrefs.GetInt("oculusMode"));
		Assert.True(Screen.lockCursor && !menu && GameObject.Find("vrController"));
		// Pause, pressed and released, leaves VR; the Oculus button after it enters VR again.
		Host.Hold("Pause");
		Host.Frame();
		Host.Hold("Pause", false);
		Host.Run(0.04f);
		Assert.False(Screen.lockCursor || theOracle.prefsOculusMode || GameObject.Find("vrController"));
		Host.Hold("Oculus");
		Host.Frame();
		Host.Hold("Oculus", false);
		Host.Run(0.04f);
		Assert.True(theOracle.prefsOculusMode && Screen.lockCursor);
	}
}
