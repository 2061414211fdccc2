// The start: builds the game's scene, then plays the action lines typed or piped in, one a line,
// printing the screen after each, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Scene.Build();
		Console.WriteLine("actions: wait S | click NAME | drag NAME PIXELS | key K... | keyup K... | button NAME | buttonup NAME | axis NAME VALUE | gui X Y | screen W H | # comment");
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null) {
			string screen = Scene.Act(line);
			if (screen != null) Console.Write("[" + line.Trim() + "]\n" + screen);
		}
	}
}
