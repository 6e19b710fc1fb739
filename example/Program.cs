/*
 * Starts the game, then runs input lines as commands until end or quit.
 */
using System;
using UnityEngine;

Game.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) Game.Command(line);
