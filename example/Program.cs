// The console start: boots the game as Unity would, then reads commands from standard input until quit or end of input.
using System;

public static class Program
{
	public static void Main(string[] args) {
		Scenes.boot();
		Commands commands = new Commands();
		// Piped input is echoed, so the output shows which command printed what.
		bool echo = Console.IsInputRedirected;
		string line;
		while (!commands.quit && (line = Console.ReadLine()) != null) {
			if (echo) {
				Console.WriteLine("> " + line);
			}
			try {
				commands.run(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
	}
}
