/*
 * Runs input lines as commands, starting from the scene named in the first argument or from
 * MainMenu, until input ends or the game quits.
 */
using System;
using UnityEngine;

Player.Start(args.Length > 0 ? args[0] : "MainMenu");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    Player.Run(line);
