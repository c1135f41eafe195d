/*
 * Feeds each input line to Game.Run until input ends or the game quits.
 */
using System;
using UnityEngine;

Game.Start();
string line;
while (!Engine.Quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Game.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine($"cannot do '{line}': {e.Message}");
    }
}
