// The host: does what Unity does for the game's scripts. It loads the scene given as the first
// argument (name or index, default 0), then runs one command a line from standard input.
using System;

public static class Program {

	public static void Main (string[] args) {
		Host.Start (args.Length > 0 ? args [0] : "0");
		string line;
		while ((line = Console.ReadLine ()) != null && Host.Run (line)) {
		}
	}
}
