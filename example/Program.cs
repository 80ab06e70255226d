// The start: it does the Unity player's part. It builds the scene that the scripts expect (blank placeholders for the art),
// runs the frames of the engine stand-in, feeds the pointer from typed commands and prints the screen after each:
//   click X Y | drag X1 Y1 X2 Y2 | wait S
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program {
	static void Main () {
		f_Build();
		f_Print();
		// Stops at the end of input or once Application.Quit has set m_Quit, checked before each
		// read.
		for (string line; !Application.m_Quit && (line = Console.ReadLine()) != null;) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var command = words.FirstOrDefault();
			try {
				// Invariant culture makes 0.5 parse the same under any locale; a bad number, a
				// wrong count or an unknown command all end in FormatException, so "click 1"
				// prints the usage and runs no frame.
				var v = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				if (command == "click" && v.Length == 2) {
					f_Click(v[0], v[1]);
				} else if (command == "drag" && v.Length == 4) {
					f_Drag(v[0], v[1], v[2], v[3]);
				} else if (command == "wait" && v.Length == 1) {
					f_Wait(v[0]);
				} else {
					throw new FormatException();
				}
				f_Print();
			} catch (FormatException) {
				Console.WriteLine("can't read: " + line + " (click X Y, drag X1 Y1 X2 Y2, wait S)");
			}
		}
	}

	// The scene, in a new world, and its first frame.
	public static void f_Build () {
		// Emptying the world and the quit flag lets tests call f_Build again; Time and Input keep
		// their values.
		GameObject.ml_World.Clear();
		Application.m_Quit = false;
		var camera = f_Object("Main Camera", null, 0, 0, -10);
		camera.AddComponent<Camera>();
		// A child of the camera at world z -10, made fully transparent; with no size it gets no
		// Collider, so it never blocks a click.
		f_Seen("Blackout", camera, 0, 0).GetComponent<Renderer>().material.SetColor("_Color", new Color(0, 0, 0, 0));
		var game = f_Object("Game", null, 0, 0).AddComponent<C_Game>();
		var sound = game.mc_Sound = f_Object("Sound", null, 0, 0).AddComponent<C_Sound>();
		sound.mh_AudioLocation = f_Object("Music", sound.gameObject, 0, 0).AddComponent<AudioSource>();
		sound.mh_AudioAction = f_Object("Actions", sound.gameObject, 0, 0).AddComponent<AudioSource>();
		sound.ml_FonMusic = "menu game".Split(' ').Select(name => new AudioClip { name = name }).ToList();
		sound.ml_Sound = "play click win right wrong back pop1 pop2 pop3".Split(' ').Select(name => new AudioClip { name = name }).ToList();
		game.mh_Menu = f_Object("Menu", null, 0, 0);
		game.mh_Game = f_Object("GameScreen", null, 0, 0);
		// x,y pairs, one per me_ButtonType in enum order: eight pairs, Play at 0,0, and SoundOn
		// and SoundOff sharing 1.5,0.8.
		float[] xy = { 0, 0, -1.6f, 0.8f, 1.5f, 0.8f, 1.5f, 0.8f, -1.5f, -0.8f, -1.5f, 0.8f, 0, -0.8f, 1.5f, -0.8f };
		for (var i = 0; i < xy.Length / 2; i++) {
			var type = (C_ButtonTypes.me_ButtonType)i;
			// Back is parented to the game screen and the others to the menu, so each is hit only
			// while its parent is active.
			var button = f_Seen(type.ToString(), type == C_ButtonTypes.me_ButtonType.Back ? game.mh_Game : game.mh_Menu, xy[2 * i], xy[2 * i + 1], 0.4f, "Button");
			button.AddComponent<C_Buttons>().m_ButtonType = type;
		}
		sound.mh_MusicOn = GameObject.ml_World.Find(h => h.name == "SoundOn");
		sound.mh_MusicOFF = GameObject.ml_World.Find(h => h.name == "SoundOff");
		var konfeti = f_Object("Konfeti", null, 0, 0).AddComponent<C_Konfeti>();
		game.mh_stars = f_Seen("Stars", null, 0, 0);
		game.mh_stars.AddComponent<Animator>();
		game.mh_stars.SetActive(false);
		// z 2: the models lie behind the bubbles (z 1)
		game.mc_locations = f_Object("Locations", game.mh_Game, 0, 0, 2).AddComponent<C_Locations>();
		var parts = new[] { "Wheels", "Cabin", "Body", "Lights" };
		foreach (var name in new[] { "Fire truck", "Police car", "Tractor", "Bus" }) {
			var location = f_Object(name, game.mc_locations.gameObject, 0, 0).AddComponent<C_Location>();
			location.mc_Sound = sound;
			location.mc_Konfeti = konfeti;
			location.mc_items = f_Object("Items", location.gameObject, 0, 0).AddComponent<C_Items>();
			location.mc_points = f_Object("Points", location.gameObject, 0, 0).AddComponent<C_Points>();
			var model = f_Object("Model", location.gameObject, 0, 0);
			for (var i = 0; i < parts.Length; i++) {
				// Four parts on a two by two grid: i 0 to 3 give -1,0.3, -0.4,0.3, -1,-0.3 and
				// -0.4,-0.3.
				float x = i % 2 == 0 ? -1f : -0.4f, y = i < 2 ? 0.3f : -0.3f;
				// Each part gets a draggable item, a point and a model piece at the same spot;
				// item and point share index i, which the tests use to pair them.
				location.mc_items.ml_items.Add(f_Seen(parts[i], location.mc_items.gameObject, x, y, 0.4f, "Item").AddComponent<C_Item>());
				location.mc_points.ml_Points.Add(f_Object(parts[i], location.mc_points.gameObject, x, y).AddComponent<C_Point>());
				f_Seen(parts[i], model, x, y);
			}
			for (var i = 0; i < 3; i++) {
				// Three slots down the right side, at y 0.5, 0 and -0.5.
				location.ml_target.Add(f_Object("Slot " + (i + 1), location.gameObject, 1.3f, 0.5f - 0.5f * i).AddComponent<C_Target>());
			}
			game.mc_locations.ml_locations.Add(location);
		}
		var prefabs = f_Object("Prefabs", null, 0, 0);
		foreach (var name in new[] { "Bubble blue", "Bubble pink" }) {
			var bubble = f_Seen(name, prefabs, 0, 0, 0.3f, "bubble");
			bubble.AddComponent<C_Bubble>();
			game.ml_bubbles.Add(bubble);
		}
		// Deactivating the prefab root keeps the templates off screen, out of raycasts and out of
		// frames; Instantiate gives clones no parent, so they show.
		prefabs.SetActive(false);
		// Runs Awake and Start for every active behaviour before any input arrives.
		Application.f_Frame();
	}

	static GameObject f_Object (string name, GameObject parent, float x, float y, float z = 0) {
		var h = new GameObject(name);
		h.transform.parent = parent?.transform;
		h.transform.localPosition = new Vector3(x, y, z);
		return h;
	}

	static GameObject f_Seen (string name, GameObject parent, float x, float y, float size = 0, string tag = null) {
		var h = f_Object(name, parent, x, y);
		h.tag = tag;
		h.AddComponent<Renderer>();
		if (size > 0) {
			h.AddComponent<Collider>().m_Size = size;
		}
		return h;
	}

	/// <summary>
	/// Input turns the change in m_Held into that frame's down or up flag.
	/// </summary>
	public static void f_Pointer (float x, float y, bool held) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.m_Held = held;
		Application.f_Frame();
	}

	/// <summary>
	/// Two frames at the same point: down on the first, up on the second.
	/// </summary>
	public static void f_Click (float x, float y) {
		f_Pointer(x, y, true);
		f_Pointer(x, y, false);
	}

	/// <summary>
	/// Three frames with no steps between: press at the start, hold at the end, release there.
	/// </summary>
	public static void f_Drag (float x1, float y1, float x2, float y2) {
		f_Pointer(x1, y1, true);
		f_Pointer(x2, y2, true);
		f_Pointer(x2, y2, false);
	}

	public static void f_Wait (float seconds) {
		// Runs seconds / deltaTime frames, rounded: wait 1 is 50 frames; Math.Round rounds halves
		// to even, so wait 0.01 runs none.
		for (var i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.m_Quit; i++) {
			Application.f_Frame();
		}
	}

	// What the player sees: each object with a Renderer that is active in the hierarchy.
	public static List<string> f_Screen () {
		// Lines follow creation order in ml_World, with world x and y to two decimals.
		return GameObject.ml_World.Where(h => h.activeInHierarchy && h.GetComponent<Renderer>() != null)
			.Select(h => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00} {2:0.00}", f_Path(h.transform), h.transform.position.x, h.transform.position.y)).ToList();
	}

	static string f_Path (Transform t) {
		// Joins names from the root down, e.g. GameScreen/Locations/Bus/Model/Wheels.
		return t.parent == null ? t.gameObject.name : f_Path(t.parent) + "/" + t.gameObject.name;
	}

	static void f_Print () {
		Console.WriteLine(string.Join("\n", f_Screen()) + "\n");
	}
}
