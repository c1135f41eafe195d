/*
 * Wraps the Game host for tests: each start routes Console output into a new buffer before the
 * game starts, so counts of printed text cover only the current test, and then runs 0.1 s of play.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

// Drives the example's scenes with its own commands and keeps what they print.
static class Play
{
    static StringWriter output;

    public static void Start(int scene)
    {
        Console.SetOut(output = new StringWriter());
        Game.Start();
        if (scene == 1)
            Game.Run("scene 1");
        Game.Run("wait 0.1");
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Game.Run(line);
    }

    public static int Count(string printed) => Regex.Matches(output.ToString(), Regex.Escape(printed)).Count;

    public static GameObject Object(string name) => Game.Objects[name];

    public static T Get<T>(string name) => Game.Objects[name].GetComponent<T>();
}
