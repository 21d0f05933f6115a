// The engine's part (the host that Unity would be): starts the game as its player would, then
// reads one command a line from standard input until `quit`, the end of input, or the game quits.
using System;

static class Program
{
	const string Usage = "usage: dotnet run --project example [-- [--prefs FILE] [--ad-server URL]]\n"
		+ "  --prefs FILE      PlayerPrefs file (default " + Player.DefaultPrefsFile + ")\n"
		+ "  --ad-server URL   the ad configuration server (default " + Player.DefaultAdServer + ")\n"
		+ "commands: " + Player.Commands;

	static int Main(string[] args)
	{
		string prefs = Player.DefaultPrefsFile, adServer = Player.DefaultAdServer;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
			else if (args[i] == "--ad-server" && i + 1 < args.Length)
				adServer = args[++i];
			else
			{
				Console.Error.WriteLine(Usage);
				return args[i] == "--help" || args[i] == "-h" ? 0 : 2;
			}
		}
		var player = new Player(prefs, adServer);
		player.Boot();
		bool piped = Console.IsInputRedirected;
		if (!piped)
			Console.WriteLine("commands: " + Player.Commands);
		string line;
		while (!player.Finished && (line = Console.ReadLine()) != null)
		{
			if (piped && line.Trim().Length > 0)
				Console.WriteLine("> " + line.Trim());
			player.Execute(line);
		}
		return 0;
	}
}
