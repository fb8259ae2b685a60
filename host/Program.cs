// The host: Unity's part (see README). `dotnet run --project host -- Menu` opens the scene named
// by the first argument (Menu by default), then runs the commands read from standard input, one a
// line, until its end.
using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

public static class Program {
	public static void Main(string[] args) {
		Console.Write(Host.Start(args.Length > 0 ? args[0] : "Menu"));
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Host.Run(line));
	}
}
