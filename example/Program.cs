// The start: plays the engine's part. It loads the splash scene, then reads one command a line
// (see Commands) until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("Loading");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}
