// Starts the game: builds the scene, then plays the typed commands, one a line.
using System;

public static class Program
{
	public static void Main()
	{
		Scene scene = Scene.Build();
		UnityEngine.Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && scene.Run(line)) { }
	}
}
