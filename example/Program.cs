using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: plays the engine's part for the game's scripts, reading commands from standard input.
string folder = args.FirstOrDefault(a => a != "--touch") ?? "save";
Scenes.Setup(Path.GetFullPath(folder), args.Contains("--touch"));
Engine.LoadScene("Main Menu");

string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    string rest = line.Trim().Substring(words[0].Length).Trim();
    int frames = 0;
    bool counted = words.Length > 1 && int.TryParse(words[^1], out frames) && frames >= 0;
    switch (words[0])
    {
        case "look":
            Console.Write(Host.Look());
            break;
        case "frames" when counted:
            Engine.Step(frames);
            break;
        case "hold" when counted && words.Length == 3 && Enum.TryParse(words[1], true, out KeyCode key):
            Host.Hold(key, frames);
            break;
        case "touch" when counted && words.Length == 3 && float.TryParse(words[1], out float x):
            Host.Touch(x, frames);
            break;
        case "click" when rest != "":
            if (!Host.Click(rest))
                Console.WriteLine("no active button named " + rest);
            break;
        default:
            Console.WriteLine("unknown command: " + line.Trim() + " (look, frames N, hold KEY N, touch X N, click NAME)");
            break;
    }
}
