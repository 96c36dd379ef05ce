using System;

namespace Example
{
	/// <summary>
	/// The start: `dotnet run --project example [-- --url PAGE]` starts at "Login" and reads commands
	/// from standard input, one a line, until it ends. With --url it runs as a web player page at PAGE.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			int at = Array.IndexOf(args, "--url");
			var game = new Game(at >= 0 && at + 1 < args.Length ? args[at + 1] : null);
			string line;
			while ((line = Console.ReadLine()) != null) game.Run(line);
		}
	}
}
