using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the game through the host as a player starts it, in a fresh data folder.</summary>
public sealed class Game : IDisposable
{
	public readonly StringWriter Output = new StringWriter();
	public readonly string DataDir;

	public Game(string dataDir = null, string root = null)
	{
		DataDir = dataDir ?? Directory.CreateTempSubdirectory("game").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		GameHost.Out = Output;
		GameHost.Start(root);
	}

	/// <summary>A game at its main menu, the guide read on an earlier start.</summary>
	public static Game AtMenu(string dataDir = null)
	{
		dataDir ??= Directory.CreateTempSubdirectory("game").FullName;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		PlayerPrefs.Reload();
		PlayerPrefs.SetInt("引导完毕", 1);
		var game = new Game(dataDir);
		game.Run("wait 6");
		return game;
	}

	/// <summary>Runs the player's commands and returns what the host printed for them.</summary>
	public string Run(params string[] commands)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (var c in commands) GameHost.Command(c);
		return Output.ToString().Substring(from);
	}

	public void Dispose() { Engine.Reset(); }
}
