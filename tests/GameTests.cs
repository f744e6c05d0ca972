/*
 * Runs Program.Main on scripted input and checks what it printed and the scene it leaves. Play
 * swaps Console's input and output per run; Engine's state is static and Load resets it, so Find
 * and Place, called after Play, act on the last run's scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Runs the example as a player does, a typed line at a time, and reads what it printed.
public class GameTests
{
	static string[] Play(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Program.Main();
		// Play() with no lines loads the scene and runs no frame.
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	static T Find<T>()
	{
		return Engine.scene.SelectMany(o => o.components).OfType<T>().First();
	}

	// Places objects as the game's other scripts would, then runs a frame.
	static void Place(params string[] tags)
	{
		foreach (string tag in tags)
		{
			// Instantiate copies only name and tag, so placed objects are seen through their tags
			// alone.
			Network.Instantiate(new GameObject(tag, tag), new Vector3(), new Quaternion(), 0);
		}
		Engine.Frame();
	}

	static bool Within(string placed, int xMin, int xMax, int yMin, int yMax)
	{
		// For "placed Goblin at (120, -30, 0)" the split gives "placed Goblin at ", "120", " -30",
		// " 0)", so x 120 and y -30 are kept; a fractional coordinate would throw.
		int[] at = placed.Split('(', ',').Skip(1).Take(2).Select(int.Parse).ToArray();
		return at[0] >= xMin && at[0] <= xMax && at[1] >= yMin && at[1] <= yMax;
	}

	[Fact]
	public void MenuScreensFollowTheButtons()
	{
		string hostJoin = "[Host Server] [Join Server] [Back]", main = "[Tank] [Damage] [Support] [Singleplayer] [Multiplayer] [How to Play] [Exit]";
		string[] screens = Play("wait 0.1", "Back", "How to Play", "Back", "Multiplayer", "Join Server", "Back");
		// Only the drawn controls before the first " |" are compared.
		Assert.Equal(new[] { hostJoin, main, "[WASD = Walk] [Left Click = Attack/Interact] [Right Click = Pickup] [Back]", main, hostJoin, "<127.0.0.1> [Connect] [Back]", hostJoin }, screens.Select(s => s.Split(" |")[0]));
	}

	[Fact]
	public void ClassChoicePlaysSelectAndSavesClas()
	{
		string[] lines = Play("Back", "Tank", "Damage", "Support");
		Assert.Equal(3, lines.Count(l => l.StartsWith("played select at (225.")));
		Assert.Equal(new[] { "saved clas = 1", "saved clas = 2", "saved clas = 3" }, lines.Where(l => l.StartsWith("saved")));
	}

	[Fact]
	public void SingleplayerHostsOnItsOwnPortAndHidesTheMenu()
	{
		string[] lines = Play("Back", "Singleplayer", "wait 0.1");
		Assert.Contains("server started on port 30001 for 32 connections", lines);
		Assert.StartsWith("[Disconnect] Players: 0/4 |", lines.Last());
		MainMenu menu = Find<MainMenu>();
		Assert.False(menu.Title.enabled || menu.camera.enabled);
		Assert.Equal(0, menu.audio.volume);
	}

	[Fact]
	public void JoinConnectsToTheTypedAddressCutAt40()
	{
		// 45 characters are typed and 40 shown; the second line replaces the text whole.
		string[] lines = Play("Join Server", "type " + string.Concat(Enumerable.Repeat("localhost", 5)), "type localhost", "Connect");
		Assert.StartsWith("<localhostlocalhostlocalhostlocalhostloca> [Connect]", lines[1]);
		Assert.Contains("connected to localhost:30000", lines);
		Assert.StartsWith("[Disconnect] |", lines.Last());
	}

	[Fact]
	public void ExitReadsNoMoreLines()
	{
		// Exit stops the loop before Tank is read.
		Assert.Equal(2, Play("Back", "Exit", "Tank").Length);
	}

	[Fact]
	public void DisconnectBringsBackTheMenuAndItsBackdropPanningPast320()
	{
		string[] lines = Play("wait 10", "Host Server", "wait 0.1", "Disconnect", "wait 47", "wait 1");
		// Indices include lines printed during frames: the server start, then three placements, so
		// lines[9] and lines[10] follow wait 47 and wait 1.
		Assert.Contains("| x 245.0 |", lines[0]);
		Assert.Equal("server started on port 30000 for 32 connections", lines[1]);
		Assert.Contains("| x 225.0 |", lines[6]);
		Assert.Contains("| x 319.0 |", lines[9]);
		// The goblin waves stopped with the server.
		Assert.Matches(@"^\[Host Server\].*\| x 22[56]\.\d \| goblins 3$", lines[10]);
		MainMenu menu = Find<MainMenu>();
		Assert.True(menu.Title.enabled && menu.camera.enabled);
		Assert.Equal(0.2f, menu.audio.volume);
	}

	[Fact]
	public void GoblinsSpawnInWavesUpToTheCapInTheirRegions()
	{
		string[] lines = Play("Host Server", "wait 6.8", "wait 700");
		// Three goblins at the start, then none before the first wave at 7 s.
		Assert.EndsWith("| goblins 3", lines[5]);
		string[] placed = lines.Where(l => l.StartsWith("placed")).ToArray();
		// The first three placements must lie in the first region, later ones in either.
		Assert.All(placed, (p, i) => Assert.True(Within(p, 101, 193, -47, -9) || i > 2 && Within(p, 157, 195, -141, -55), p));
		// wait 700 runs 7000 frames.
		Assert.InRange(placed.Length, 15, 16);
		Assert.EndsWith("| goblins " + placed.Length, lines.Last());
		// Exactly one coroutine is left unfinished.
		Assert.Single(Engine.routines, r => !r.done);
	}

	[Fact]
	public void MobCountsFollowTheTaggedObjects()
	{
		Play();
		Place("Darkknight", "Boss_1", "Boss_1");
		MobSpawn mobs = Find<MobSpawn>();
		// Each count follows the tags placed: one Darkknight, two Boss_1, no Goblin.
		Assert.Equal((0, 1, 2), (mobs.GoblinCount, mobs.DarkKnightCount, mobs.BossCount));
	}

	[Fact]
	public void PlayersTextCountsPlayers()
	{
		Play("Host Server");
		Place("Player", "Player");
		// Two Player-tagged objects placed after hosting give 2 of 4.
		Assert.Equal("Players: 2/4", Find<MainMenu>().pText.text);
	}
}
