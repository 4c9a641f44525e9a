// The start: loads the main menu and plays the typed commands until the game quits or input ends.
using System;

var runner = new Runner();
string line;
while ((line = Console.ReadLine()) != null && runner.Execute(line)) { }
Console.WriteLine("quit");
