// Starts the game as the host does, on a fresh data folder (or a given one), and drives it with host commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Headless;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each Play is a new launch of the player with its own Session. Static game state and the
/// SaveLoadManager singleton are shared by all tests, so tests must not run in parallel.
/// </summary>
public sealed class Play
{
	public const string Menu = "wait 300\nclick UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo\nwait 40";
	public const string Start = "click UIMenu/UICamera/Panel/Main/Anchor_BottomRight/Button_Play\nwait 20\nclick UIMenu/UICamera/Panel/SelectSuper/Anchor_BottomRight/Button_Continue\nwait 150";
	public const string Run = Menu + "\n" + Start;
	// One whack of the paddle, and the time to swing it.
	public const string Whack = "press Attack\nwait 1\nrelease Attack\nwait 14";
	// Two strokes ahead and a whack: what a player does to keep clear of the shark and hit what comes.
	public const string Fight = "press Right\nwait 3\nrelease Right\nwait 3\npress Right\nwait 3\nrelease Right\nwait 3\npress Attack\nwait 1\nrelease Attack\nwait 9";

	readonly StringWriter output = new StringWriter();
	readonly Session session;
	public readonly string Data;

	public Play(string data = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int cores = 2)
	{
		// A new temp folder each time, so a save carries over only when a folder is passed in.
		Data = data ?? Path.Combine(Path.GetTempPath(), "sws-" + Guid.NewGuid().ToString("N"));
		// A new process of the player: the scripts' static state as it is at launch.
		Set(typeof(TipsLoadScreen), "IS_TUTORIAL_LOADED", false);
		Set(typeof(FETutorial), "ISLOADED", false);
		Set(typeof(Vibration), "_isVibrateOn", false);
		Set(typeof(LargeButtons), "_isLargeButtons", false);
		// Reset to 1, the value a fresh launch has, since a run or the shop may have changed it.
		Set(typeof(SuperBase), "maxAmmo", 1);
		session = new Session(new Session.Options { DataPath = Data, Platform = platform, Cores = cores }, output);
	}

	static void Set(Type type, string field, object value)
	{
		// GetField returns null for a missing field, so a renamed field fails here with a
		// NullReferenceException.
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	// Runs the commands and returns what the game printed meanwhile; no script may have thrown.
	public string Do(string commands)
	{
		// Cleared first, so the returned text holds only what these commands printed.
		output.GetStringBuilder().Clear();
		// One host command per line. Each one runs in order, and its waits advance the game.
		foreach (string line in commands.Split('\n'))
		{
			session.Execute(line);
		}
		Assert.Equal(0, Player.Exceptions);
		return output.ToString();
	}

	// From the title into a run, for a player with the given hearts (and the laser with three shots).
	public Play StartRun(int hearts, bool laser = false)
	{
		Do(Menu);
		// Set after the menu has loaded the save and before Start, so the run reads these values.
		Saved.maxHearts = hearts;
		if (laser)
		{
			Saved.superLaser = true;
			Saved.ammoLaser = 3;
		}
		// With the laser, the super-select screen's laser button starts the run in place of
		// Continue.
		Do(laser ? Start.Replace("Anchor_BottomRight/Button_Continue", "Anchor_Center/Button_Laser") : Start);
		return this;
	}

	// A player who has seen every tutorial, as the next launch on that folder finds the save.
	public static Play Veteran(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		var first = new Play();
		// These 300 frames let the first launch load or create its save before the flags are set
		// on it.
		first.Do("wait 300");
		GameDataVO data = Saved;
		data.hasSaidFirstHello = data.hasEnteredShop = data.hasUpgradedHearts = data.hasSoldTreasure = true;
		data.hasSeenSupers = data.hasSeenUpgrades = data.hasEncounteredChest = data.tutorialsComplete = true;
		// Quitting writes the flags to the folder, and the Play returned is the next launch
		// reading them.
		first.Do("quit");
		return new Play(first.Data, platform);
	}

	// Runs the commands again and again until the condition holds, at most `times` times; whether it came.
	public bool Repeat(string commands, int times, Func<bool> condition)
	{
		// The condition is checked before each run, so nothing runs if it already holds. With
		// times at 0, only the condition is read.
		for (int i = 0; i < times && !condition(); i++)
		{
			Do(commands);
		}
		return condition();
	}

	public static T Find<T>(string name) where T : Component
	{
		// GameObject.Find returns null for a missing or inactive object, so a wrong path fails
		// here with a NullReferenceException.
		return GameObject.Find(name).GetComponent<T>();
	}

	// Every coin afloat, burst ones too once they have landed, is at the surface where Johnny can row into it.
	public static void CoinsAtTheSurface()
	{
		var water = Find<Water>("Water");
		foreach (PopCan coin in Find<PopCanManager>("PopCanManager").GetComponentsInChildren<PopCan>().Where(c => c.IsActive()))
		{
			Vector3 at = coin.transform.position;
			// A coin may dip, but never more than 60 units below the wave height at its x.
			Assert.True(at.y > water.GetWaveY(at.x) + water.GetPosition().y - 60.0f, "a coin sank out of reach");
		}
	}

	public static GameDataVO Saved { get { return SaveLoadManager.instance.gameData; } }

	// The game's data, as the next launch on this folder reads it.
	public GameDataVO Reload()
	{
		Do("quit");
		// The quit saves, and the new launch on the same folder replaces the game data that Saved
		// reads.
		new Play(Data).Do("wait 1");
		return Saved;
	}
}
