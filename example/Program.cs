// The example host: starts in the launch scene and runs a player's input from standard input, one
// command a line (wait SECONDS, tap NAME, stroke NAME, click METHOD); at the end it quits.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Launch ("SceneLaunch");
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Trim ().Split (' ', 2);
	if (words [0] == "wait")
		Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
	else if (words [0] == "tap")
		Scenes.Tap (words [1]);
	else if (words [0] == "stroke")
		Scenes.Stroke (words [1]);
	else if (words [0] == "click")
		Scenes.Click (words [1]);
	else if (words [0] != "")
		Console.WriteLine ("unknown command: " + line);
}
Engine.Quit ();
