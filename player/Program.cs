using System;
using System.Globalization;
using System.IO;

/// <summary>
/// dotnet run --project player -- [--data DIR] [--seed N] [--offline]
/// Starts the game at its first splash scene and reads one command a line from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Environment.CurrentDirectory, "player-data");
		int seed = Environment.TickCount;
		bool offline = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--offline") offline = true;
			else
			{
				Console.Error.WriteLine("usage: player [--data DIR] [--seed N] [--offline]");
				return 2;
			}
		}
		Player player = new Player(data, seed, offline);
		string line;
		while (!player.quit && (line = Console.ReadLine()) != null)
		{
			string output = player.Run(line);
			if (output != "") Console.WriteLine(output);
		}
		return 0;
	}
}
