// The start: plays the game from the commands typed on standard input, one a line.
using System;

static class Program
{
	static void Main() => new Runner(Console.Out).Run(Console.In);
}
