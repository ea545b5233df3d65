// The start: opens the level select, or the scene named, then reads the player's input a line
// at a time (tap NAME, key NAME, touch NAME [WITH], wait SECONDS) and prints the screen.
using System;
using UnityEngine;

Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "LevelSelect");
Host.Frame(0.02f);
Console.WriteLine(Scenes.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Scenes.Do(line);
    Console.WriteLine(Scenes.Screen());
}
