using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds each scene's objects from code, as the scripts look them up. Objects that a script holds
// in a public field are named after that field, and Fill wires them in; the art is blank.
public static class Scenes
{
	static readonly Type Shape = typeof(MeshRenderer), Solid = typeof(BoxCollider), Particles = typeof(ParticleSystem), Sound = typeof(AudioSource), Label = typeof(Text), Picture = typeof(Image);
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	// Menu slots 28 to 37 hold these objects (help opens on 37, next, which the same press then runs);
	// the rest of 1 to 60 are level slots and the mode toggles.
	static readonly string[] options = { "menuOculusOnObject", "menuOculusOffObject", "menuFlightNormalObject", "menuFlightHardObject",
		"menuMusicOnObject", "menuMusicOffObject", "menuHelp", "menuQuit", "menuBack", "menuNext" };
	static readonly Vector3 menuEye = new Vector3(203.252f, 29.502f, 149.012f), menuLook = new Vector3(14.674f, 342.428f, 0.162f);

	public static void RegisterAll()
	{
		Host.Register(0, () => { Obj("theOracle", null, Vector3.zero, typeof(theOracle)); Fill(Obj("loader", null, Vector3.zero, typeof(loader)).GetComponent<loader>()); });
		Host.Register(1, Menu);
		for (int n = 2; n <= 46; n++) { int level = n; Host.Register(n, () => Level(level)); }
	}

	// Where menu slot s shows on the screen (pixels from the bottom left) in the flat view: levels
	// in rows of five (ring slots 41-60 over time slots 1-20), the mode toggles below, the options
	// in two columns on the right, next and back on the help screen.
	public static Vector3 SlotPoint(int s)
	{
		int k = s > 40 ? s - 41 : s - 1;
		return s < 26 || s > 40 ? new Vector3(440 + k % 5 * 100, 650 - k / 5 * 90)
			: s < 28 ? new Vector3(440, 190 - (s - 26) * 90)
			: s < 36 ? new Vector3(1000 + (s - 28) % 2 * 120, 650 - (s - 28) / 2 * 90)
			: new Vector3(540 + (s - 36) * 200, 470);
	}

	// An object with components at a position local to its parent, kept by name for Fill.
	static GameObject Obj(string name, GameObject parent, Vector3 pos, params Type[] comps)
	{
		var go = new GameObject(name, comps);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = pos;
		return made[name] = go;
	}

	static GameObject Box(string name, GameObject parent, Vector3 pos, Vector3 size, params Type[] more)
	{
		GameObject go = Obj(name, parent, pos, new[] { Shape, Solid }.Concat(more).ToArray());
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}

	// Sets the script's empty public fields: objects named after the field (or their component of
	// the field's type), else a blank placeholder of the field's type.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(c) != null) continue;
			if (made.TryGetValue(f.Name, out GameObject o)) f.SetValue(c, t == typeof(GameObject) ? o : o.GetComponent(t));
			else if (t == typeof(AudioClip[])) f.SetValue(c, new[] { new AudioClip { name = f.Name } });
			else if (t == typeof(Texture2D)) f.SetValue(c, new Texture2D(256, 256) { name = f.Name });
			else if (t == typeof(Material) || t == typeof(Sprite) || t == typeof(AudioClip)) f.SetValue(c, Activator.CreateInstance(t));
			if (f.GetValue(c) is UnityEngine.Object art && art.name == "") art.name = f.Name;
		}
	}

	// The main camera and, on its own, the headset rig in the same pose.
	static GameObject Camera(Vector3 pos, Vector3 euler)
	{
		GameObject cam = Obj("Main Camera", null, pos, typeof(Camera), Sound, typeof(CameraFollower)), rig = Obj("vrController", null, pos);
		Obj("camOculusObject", rig, Vector3.zero, typeof(Camera));
		Obj("blackness", cam, Vector3.forward * 0.5f, Shape);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = rig.transform.eulerAngles = euler;
		made["camMainObject"] = cam;
		return cam;
	}

	static void Menu()
	{
		made.Clear();
		GameObject cam = Camera(menuEye, menuLook), tv = Obj("menuTVObject", null, Vector3.zero);
		var eye = cam.GetComponent<Camera>();
		Func<float, float, float, Vector3> at = (x, y, d) => eye.ScreenPointToRay(new Vector3(x, y)).GetPoint(d);
		var follow = cam.GetComponent<CameraFollower>();
		follow.target = Obj("menuLevelsObject", null, at(640, 420, 26), Shape).transform;
		follow.enabled = false;
		Obj("menuScreenObject", tv, at(640, 420, 26), Shape);
		GameObject[] parents = { Obj("menuLevelsTimeObject", null, Vector3.zero), Obj("menuOptionsObject", null, Vector3.zero), tv, Obj("menuLevelsRingObject", null, Vector3.zero) };
		var slots = new GameObject[61];
		foreach (int s in Enumerable.Range(1, 60).Where(s => s < 38 || s > 40))
		{
			slots[s] = Box(s > 27 && s < 41 ? options[s - 28] : "slot " + s, parents[s < 26 ? 0 : s < 36 ? 1 : s < 41 ? 2 : 3], at(SlotPoint(s).x, SlotPoint(s).y, 20), new Vector3(2, 2, 0.4f), Particles);
			slots[s].tag = "MenuItem";
		}
		Obj("oculusCursor", null, Vector3.zero, Shape);
		foreach (string ui in new[] { "hudStarsNormal", "hudStarsHard", "hudWidgets", "levelStars", "levelName" }) Obj(ui, null, Vector3.zero, Label);
		Obj("levelImage", null, Vector3.zero, Picture);
		tv.SetActive(false);
		var menu = cam.AddComponent<MenuButton>();
		menu.xObject = slots;
		menu.levelSprites = Enumerable.Range(0, 61).Select(i => new Sprite { name = "level " + i }).ToArray();
		Fill(menu);
	}

	// One builder for the levels: 2-25 pads (LanderMain3), 26-45 rings (LanderMainRR), 46 the
	// tutorial (LanderTutorial, pads and fuel); 24 adds PadPlace markers and 11 a terrain.
	static void Level(int n)
	{
		made.Clear();
		Type script = n == 46 ? typeof(LanderTutorial) : n > 25 ? typeof(LanderMainRR) : typeof(LanderMain3);
		Box("Ground", null, Vector3.down * 0.5f, new Vector3(400, 1, 400));
		GameObject lander = Obj("Lander v3", null, Vector3.up * 0.3f, typeof(Rigidbody), Sound);
		lander.tag = "Player";
		string[] corners = { "BL", "BR", "FL", "FR" };
		for (int k = 0; k < 4; k++)
			Obj("particles" + corners[k], Box("Lander v3 - Tank " + corners[k], lander, new Vector3(k % 2 * 2 - 1, 0, k / 2 * 2 - 1), Vector3.one * 0.6f), Vector3.down * 0.3f, Particles);
		Obj("Lander v3 - Thruster forward", lander, Vector3.back, Shape);
		Obj("Lander v3 - Thruster backward", lander, Vector3.forward, Shape);
		Obj("ThrustParticles RotateR", lander, Vector3.right, typeof(ParticleEmitter));
		Obj("ThrustParticles RotateL", lander, Vector3.left, typeof(ParticleEmitter));
		string[] pads = { "1", "2", "3", "Final" };
		var rings = new List<GameObject>();
		for (int k = 0; k < 4 && script != typeof(LanderMainRR); k++)
			Obj("pad-lights " + pads[k].ToLower(), Box("Pad - Pad " + pads[k], null, new Vector3(k % 2 * 15, 0, 15 + k / 2 * 15), new Vector3(6, 0.5f, 6)), Vector3.up * 0.6f, Shape);
		for (int k = 0; n == 24 && k < 6; k++) Obj("PadPlace", null, Quaternion.Euler(0, k * 60, 0) * Vector3.forward * 30, Shape).tag = "PadPlace";
		if (n == 11) Obj("Terrain", null, Vector3.zero, typeof(Terrain)).GetComponent<Terrain>().terrainData.size = new Vector3(2000, 600, 2000);
		for (int k = 0; script == typeof(LanderMainRR) && k < 3 + n % 3; k++)
		{
			rings.Add(Obj("Ring " + (k + 1), null, new Vector3(k % 2 * 8, 6, 20 * (k + 1)), Particles, Sound));
			var inner = Obj("RingInner", rings[k], Vector3.zero, Shape, typeof(SphereCollider)).GetComponent<SphereCollider>();
			inner.isTrigger = true;
			inner.radius = 2;
		}
		GameObject cam = Camera(new Vector3(0, 3.8f, -5.05f), Vector3.zero);
		cam.GetComponent<CameraFollower>().target = lander.transform;
		GameObject wrap = Obj("Pasue Menu - wrap", cam, Vector3.forward * 2);
		foreach (string skin in new[] { "Skin-MainMenu", "Skin-Restart Level", "skin-pause", "skin-music", "skin-play", "skin-skip", "skin-next level", "skin-BestTime", "skin-NewStar" })
			Obj(skin, wrap, Vector3.zero, Shape);
		foreach (string thing in new[] { "OculusCursor", "targetTransporting", "indicatorLight1", "indicatorLight2", "indicatorLight3", "indicatorLightFinal", "hardModeObject", "fuelBarObject" })
			Obj(thing, null, Vector3.zero, Shape);
		Obj("compassRingObject", Obj("compassObject", null, Vector3.zero, Shape), Vector3.zero, Shape);
		Obj("StartSign", null, Vector3.up * 5, Particles);
		foreach (string text in new[] { "hudTime", "hudBest", "hudFuel", "TextGetReady", "TextBestTime", "TextNextStar" }) Obj(text, null, Vector3.zero, Label);
		foreach (string image in new[] { "ImageStars", "ImageCollect1", "ImageCollect2", "ImageCollect3" }) Obj(image, null, Vector3.zero, Picture);
		foreach (string prefab in new[] { "landerFire", "landerBoom", "fireworksPrefab" }) made[prefab] = Host.Prefab(new GameObject(prefab, Particles));
		Component main = lander.AddComponent(script);
		script.GetField("rings")?.SetValue(main, rings.ToArray());
		Fill(main);
	}
}
