/*
 * Drives the whole game through Program's frame and pointer helpers and checks it through
 * C_Game.instance, the audio sources' clip names and the lines printed to the console. Every click
 * and drag aims at coordinates laid out in Program.f_Build, so moving a button there means
 * changing the numbers here. Helpers wrap the common moves: opening the game, placing a part on
 * its point and finishing a location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene and drives the game as the example does.
public class GameTests {
	/// <summary>
	/// Expression-bodied, so each use reads the current instance and location, even after the
	/// location changes.
	/// </summary>
	static C_Game mc_Game => C_Game.instance;
	static C_Location mc_Location => C_Game.instance.mc_locations.mc_location;

	/// <summary>
	/// Captures everything printed during action and returns it line by line, blank lines dropped.
	/// </summary>
	static string[] f_Out (Action action) {
		var writer = new StringWriter();
		var console = Console.Out;
		Console.SetOut(writer);
		action();
		Console.SetOut(console);
		return writer.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Null when the music source is stopped, so Assert.Null means music off.
	/// </summary>
	static string f_Music () {
		var music = mc_Game.mc_Sound.mh_AudioLocation;
		return music.isPlaying ? music.clip.name : null;
	}

	static string f_Action () {
		return mc_Game.mc_Sound.mh_AudioAction.clip.name;
	}

	static int f_Bubbles () {
		// Only Instantiate clones match, as they sit at the root named Bubble ...(Clone); the
		// templates' paths start with Prefabs.
		return Program.f_Screen().Count(line => line.StartsWith("Bubble"));
	}

	static void f_Play () {
		// Clicks the Play button at the origin, then lets 50 frames pass.
		Program.f_Click(0, 0);
		Program.f_Wait(1);
	}

	static Vector3 f_Point (C_Item item) {
		// Pairs an item with the point of the same index, as f_Build created them.
		return mc_Location.mc_points.ml_Points[mc_Location.mc_items.ml_items.IndexOf(item)].transform.position;
	}

	static void f_Place (C_Item item) {
		Program.f_Drag(item.transform.position.x, item.transform.position.y, f_Point(item).x, f_Point(item).y);
	}

	static void f_Finish () {
		// Each pass places the part in the first slot whose part is not yet set, until the
		// location says it is finished.
		while (!mc_Location.f_isEndLoc()) {
			f_Place(mc_Location.ml_target.First(target => !target.mc_item.m_SetOnMaket).mc_item);
		}
	}

	[Fact]
	public void Launch () {
		var lines = f_Out(Program.f_Build);
		Assert.True(mc_Game.mh_Menu.activeSelf);
		Assert.False(mc_Game.mh_Game.activeSelf);
		Assert.Equal("menu", f_Music());
		Assert.Contains(lines, line => line.StartsWith("push service"));
		Assert.Contains(lines, line => line.StartsWith("analytics screen"));
	}

	[Fact]
	public void Play () {
		Program.f_Build();
		f_Play();
		Assert.Equal("play", f_Action());
		Assert.False(mc_Game.mh_Menu.activeSelf);
		Assert.True(mc_Game.mh_Game.activeSelf);
		Assert.Equal(new[] { mc_Location }, mc_Game.mc_locations.ml_locations.Where(location => location.gameObject.activeSelf));
		Assert.Equal(3, mc_Location.ml_target.Select(target => target.mc_item).Distinct().Count());
		foreach (var target in mc_Location.ml_target) {
			Assert.True(target.mc_item.gameObject.activeSelf);
			Assert.Equal(target.transform.position, target.mc_item.transform.position);
		}
		Assert.Equal("game", f_Music());
	}

	[Fact]
	public void DragAPart () {
		Program.f_Build();
		f_Play();
		var item = mc_Location.ml_target[0].mc_item;
		f_Place(item);
		Assert.True(item.m_SetOnMaket);
		Assert.Equal(f_Point(item), item.transform.position);
		Assert.Equal("right", f_Action());
		Assert.True(mc_Game.mh_stars.activeSelf);
		var other = mc_Location.ml_target[1].mc_item;
		var slot = other.transform.position;
		Program.f_Drag(slot.x, slot.y, 0.5f, 0.5f);
		Assert.Equal("wrong", f_Action());
		Program.f_Wait(1);
		Assert.False(other.m_SetOnMaket);
		Assert.Equal(slot, other.transform.position);
		Assert.False(mc_Game.mh_stars.activeSelf);
	}

	[Fact]
	public void FinishALocation () {
		Program.f_Build();
		f_Play();
		var finished = mc_Location;
		f_Finish();
		Assert.Equal("win", f_Action());
		// Eight Bubble clones are on screen right after the win.
		Assert.Equal(8, f_Bubbles());
		// Seven seconds, 350 frames, bring the ad and leave no bubble.
		Assert.Contains("interstitial ad shown", f_Out(() => Program.f_Wait(7)));
		Assert.Equal(0, f_Bubbles());
		Assert.NotEqual(finished, mc_Location);
		Assert.True(mc_Location.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PopABubble () {
		Program.f_Build();
		f_Play();
		f_Finish();
		var bubble = mc_Game.ml_bubblesScene[0].transform.position;
		Program.f_Click(bubble.x, bubble.y);
		Assert.Equal(7, f_Bubbles());
		Assert.Contains(f_Action(), new[] { "pop1", "pop2", "pop3" });
	}

	[Fact]
	public void Back () {
		Program.f_Build();
		f_Play();
		f_Finish();
		// -1.6,0.8 is the Back button.
		Program.f_Click(-1.6f, 0.8f);
		Assert.True(mc_Game.mh_Menu.activeSelf);
		Assert.False(mc_Game.mh_Game.activeSelf);
		Assert.Equal(0, f_Bubbles());
		Assert.Equal("back", f_Action());
		Assert.Equal("menu", f_Music());
		f_Play();
		var played = mc_Location;
		var item = mc_Location.ml_target[0].mc_item;
		f_Place(item);
		Program.f_Wait(7);
		Assert.Equal(played, mc_Location);
		Assert.True(item.m_SetOnMaket);
	}

	[Fact]
	public void SoundOffAndOn () {
		Program.f_Build();
		// SoundOn and SoundOff share 1.5,0.8, so the second click here turns the music back on.
		Program.f_Click(1.5f, 0.8f);
		Assert.Null(f_Music());
		Assert.False(mc_Game.mc_Sound.mh_MusicOn.activeSelf);
		Assert.True(mc_Game.mc_Sound.mh_MusicOFF.activeSelf);
		// 0,-0.8 is the Like button; with sound off its click prints no Actions line.
		Assert.DoesNotContain(f_Out(() => Program.f_Click(0, -0.8f)), line => line.StartsWith("Actions"));
		Program.f_Click(1.5f, 0.8f);
		Assert.Equal("menu", f_Music());
	}

	[Fact]
	public void StorePages () {
		Program.f_Build();
		// Buy, Like and Studio sit at x -1.5, 0 and 1.5 on y -0.8.
		Assert.Equal(new[] { "Actions: click", "open market://details?id=com.DranoVik.TrainPuzzlesPRO" }, f_Out(() => Program.f_Click(-1.5f, -0.8f)));
		Assert.Equal(new[] { "Actions: click", "open market://details?id=com.DranoVik.TrainPuzzles" }, f_Out(() => Program.f_Click(0, -0.8f)));
		Assert.Equal(new[] { "Actions: click", "open market://search?q=pub:%22Baby Puzzles%22" }, f_Out(() => Program.f_Click(1.5f, -0.8f)));
	}

	[Fact]
	public void Exit () {
		Program.f_Build();
		// -1.5,0.8 is the Exit button.
		Program.f_Click(-1.5f, 0.8f);
		Assert.True(Application.m_Quit);
	}

	// The rules the game rests on.

	[Fact]
	public void NoneOfTheLastThreeFinishedLocationsComesAgain () {
		Program.f_Build();
		f_Play();
		var finished = new List<C_Location>();
		// With four locations and none of the last three allowed, four finishes give four
		// different ones and the fifth is the first again.
		for (var i = 0; i < 4; i++) {
			finished.Add(mc_Location);
			f_Finish();
			Program.f_Wait(7);
		}
		Assert.Equal(4, finished.Distinct().Count());
		Assert.Equal(finished[0], mc_Location);
	}

	[Fact]
	public void FreedSlotGetsAPartThatWasOnNoSlot () {
		Program.f_Build();
		f_Play();
		// The three parts in the slots before any is placed.
		var tray = mc_Location.ml_target.Select(target => target.mc_item).ToList();
		f_Place(tray[0]);
		var next = mc_Location.ml_target[0].mc_item;
		Assert.DoesNotContain(next, tray);
		Assert.True(next.gameObject.activeSelf);
		Assert.Equal(mc_Location.ml_target[0].transform.position, next.transform.position);
	}

	[Fact]
	public void PressedButtonShrinksUntilReleased () {
		Program.f_Build();
		var play = GameObject.ml_World.Find(h => h.name == "Play").transform;
		// Held but not released: the button shows at 0.7 scale until the release frame restores
		// it.
		Program.f_Pointer(0, 0, true);
		Assert.Equal(0.7f, play.localScale.x);
		Program.f_Pointer(0, 0, false);
		Assert.Equal(Vector3.one, play.localScale);
	}
}
