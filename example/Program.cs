// Does the engine's part: builds the scene, runs frames of 0.1 s of game time and hands in
// what the player clicks and types, a line each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The menu script's camera and audio are found on this same object, and its x position is
		// the one each status line reports.
		GameObject menuCamera = new GameObject("Menu Camera");
		menuCamera.transform.position = new Vector3(225, 0, 0);
		menuCamera.AddComponent<Camera>();
		menuCamera.AddComponent<AudioSource>();
		MainMenu menu = menuCamera.AddComponent<MainMenu>();
		menu.select = new AudioClip { name = "select" };
		menu.Title = new GUITexture();
		menu.blub = new GUITexture();
		menu.vText = new GUIText();
		GameObject players = new GameObject("Players Text");
		menu.pText = players.AddComponent<GUIText>();
		players.AddComponent<PCount>();
		GameObject spawner = new GameObject("Spawner");
		MobSpawn mobs = spawner.AddComponent<MobSpawn>();
		mobs.GoblinPrefab = new GameObject("Goblin", "Goblin");
		// Load resets Engine's static state, so each call of Main starts fresh.
		Engine.Load(menuCamera, players, spawner);
		string line;
		while (Engine.running && (line = Console.ReadLine()) != null)
		{
			int frames = 1;
			if (line.StartsWith("wait "))
			{
				// Seconds become frames at 0.1 s each: wait 6.8 runs 68 frames; other lines run
				// one frame.
				frames = (int)Math.Round(float.Parse(line.Substring(5), CultureInfo.InvariantCulture) / Time.deltaTime);
			}
			else if (line.StartsWith("type "))
			{
				Engine.typed = line.Substring(5);
			}
			else
			{
				// Any other line is a button caption, matched exactly against each button's text.
				Engine.click = line;
			}
			for (; frames > 0; frames--)
			{
				Engine.Frame();
			}
			// The players text shows only while enabled; controls come from the repaint pass.
			string shown = menu.pText.enabled ? " " + menu.pText.text : "";
			Console.WriteLine(string.Join(" ", Engine.drawn) + shown + " | x " + menuCamera.transform.position.x.ToString("F1", CultureInfo.InvariantCulture) + " | goblins " + mobs.GoblinCount);
		}
	}
}
