using System;

// The start: plays level 1 from the commands on standard input (see README), and prints a line of
// what the screen shows after each run of frames.
Level.Start(1);
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
	string shown = Level.Do(line);
	if (shown != null)
	{
		Console.WriteLine(shown);
	}
}
