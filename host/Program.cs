// The game's start: the splash screen, then typed commands one a line (console or pipe) until `quit`,
// the end of the input, or the game quits itself. The save and PlayerPrefs go to $GAME_DATA_PATH or ./save.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		if (string.IsNullOrEmpty(data))
			data = Path.Combine(Directory.GetCurrentDirectory(), "save");
		Directory.CreateDirectory(data);

		Commands.Start(data);
		StandIn.Frames(1);	// the splash shows
		if (!Console.IsInputRedirected)
			Console.WriteLine(Commands.Help);

		string line;
		while (!Commands.Quit && !StandIn.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Commands.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		return 0;
	}
}
