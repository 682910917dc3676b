// Test helper: starts the game through the player with the given prefs and plays commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Play
{
	// Tutorial done and the house visited, as after the first minutes of play.
	public static readonly string[] Done = { "Tutorial=1", "QuestFlag=1" };

	// Every building built and freed of mercenaries.
	public static string[] Rich(double coins)
	{
		string[] built = { "Lumberyard", "BlackSmiths", "Bakery", "Alchemy", "Tavern", "Quests", "Windmill", "Surgery", "Monastery", "MagicShack" };
		return Done.Concat(built.SelectMany(b => new[] { b + "Unlocked=1", b + "Protected=1" })).Append("coins=" + coins).ToArray();
	}

	// The prefs file of every start; the test classes delete it when a test ends.
	public static readonly string PrefsFile = Path.GetTempFileName();

	public static void DeletePrefs() { File.Delete(PrefsFile); }

	// Prefs as key=value; whole numbers are ints but for the doubles the game keeps as strings.
	public static string Start(params string[] prefs)
	{
		return StartOn(false, prefs);
	}

	public static string StartOn(bool amazon, params string[] prefs)
	{
		File.WriteAllLines(PrefsFile, prefs.Select(p =>
		{
			string[] kv = p.Split('=');
			string type = kv[1].Contains('.') ? "float" : "int";
			if (kv[0] == "coins" || kv[0] == "sysString" || kv[0] == "IdleGoldPool") type = "string";
			return type + "\t" + kv[0] + "\t" + kv[1];
		}));
		return Player.Start(PrefsFile, amazon);
	}

	public static string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Player.Execute));
	}

	public static string Swipes(int count, string side = "left")
	{
		return Run(Enumerable.Repeat(new[] { "swipe " + side, "wait 1.6" }, count).SelectMany(c => c).ToArray());
	}

	// Starts quest number n from the Quest Board and plays it to its battle (all quests open the same way).
	public static Quest QuestToBattle(int n)
	{
		Start(Rich(1e9).Append("Quest=" + n).ToArray());
		Run("press OpenFastTravel", "press FastTravel Tavern", "wait 2", "swipe left", "wait 1.6", "press ToggleQuestInterface", "wait 0.5", "press StartQuest");
		Run("press IncreaseQuestStep", "wait 6", "press IncreaseQuestStep", "wait 1", "press JoinParty", "wait 6", "press IncreaseQuestStep", "wait 6");
		return Game.GetCurrentQuest();
	}

	// Fast travel to the Magic Shack, then a swipe on to the Statues.
	public static void GoToStatues()
	{
		Run("press OpenFastTravel", "wait 0.5", "press FastTravel MagicShack", "wait 2", "press ReturnFromFastTravel", "swipe left", "wait 1.6");
	}

	public static GameManager Game { get { return GameManager.gameManager; } }
	public static LevelManager Level { get { return Game.levelManager; } }
	public static UIManager UI { get { return Game.uiManager; } }
	public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	public static bool Active(string name) { return Player.Find(name).activeInHierarchy; }
}
