using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in is one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, in its own save folder, and drives it with the host's commands.
public abstract class Play : IDisposable
{
	/// <summary>
	/// A new folder per instance, so one test's save files never meet another's.
	/// </summary>
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Directory.CreateDirectory(dir);
		// The game starts as the host starts it, with dir as the device's save folder.
		Commands.Start(dir);
	}

	public void Dispose()
	{
		// Recursive, so the save files the game wrote go with the folder.
		Directory.Delete(dir, true);
	}

	// runs the commands, one a line, and returns what they print
	protected string Run(params string[] lines)
	{
		// Each command's output gets its own line, in the order the commands ran.
		return string.Concat(lines.Select(l => Commands.Run(l) + "\n"));
	}

	// a restart of the game on the same device
	protected void Restart()
	{
		// Same folder, so whatever the last run saved is what this start reads.
		Commands.Start(dir);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	// from the splash to the menu
	protected MenuControl Menu()
	{
		// Counted from a fresh start. The splash test finds no menu after 151 frames and a menu
		// after 321.
		Run("wait 320");
		MenuControl menu = Find<MenuControl>();
		Assert.NotNull(menu);
		return menu;
	}

	// from the menu into the first mission of campaign c, flying
	protected GameControl Mission(int c = 0)
	{
		Menu();
		Run("ButtonCampaigns", "ButtonCampaign " + c, "ButtonMission", "ButtonStart", "wait 400");
		GameControl game = Find<GameControl>();
		Assert.NotNull(game);
		return game;
	}

	// on the screen: its object and all above it active
	protected static bool On(Component c)
	{
		return c.gameObject.activeInHierarchy;
	}

	// a line of the open scene's changing texts: the menu's (MenuText) or the game's (GameText)
	protected static string D(int i)
	{
		MenuText menu = Find<MenuText>();
		// If no MenuText exists, this assumes a GameText does, and throws if neither is open.
		return menu != null ? menu.tarrDynamic[i] : Find<GameText>().tarrDynamic[i];
	}

	protected static void NoErrors()
	{
		// On failure, the message lists the logged lines that mention an exception.
		Assert.True(StandIn.Errors == 0, string.Join("\n", StandIn.Log.Where(l => l.Contains("Exception"))));
	}
}
