using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts a game (Game01 or Game03) and turns the typed commands into frames and clicks: click NAME, wait SECONDS, look, quit.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Scenes.Start(args.Length > 0 ? args[0] : "Game01");
		Engine.Run(0.1f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			if (words[0] == "click") {
				if (!Engine.Click(argument)) Console.WriteLine("nothing to click: " + argument);
				Engine.Frame();
			} else if (words[0] == "wait") {
				Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
			} else if (words[0] == "look") {
				Console.Write(Scenes.Look());
			} else if (words[0] == "quit") {
				return;
			} else if (words[0] != string.Empty) {
				Console.WriteLine("commands: click NAME, wait SECONDS, look, quit");
			}
		}
	}
}
