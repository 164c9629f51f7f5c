/*
 * Reads commands from standard input, one per line, runs them on a level built from the program's
 * arguments, and prints the screen's texts, the active enemies and the player's state after each
 * command. An unknown or malformed line prints the usage and skips the print.
 */
using System;
using System.Globalization;
using System.Linq;
using AdvancedShooterKit;
using UnityEngine;
using UnityEngine.UI;

// Floats such as "wait 1.5" parse and print with a dot whatever the machine's culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var level = new Level(args);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        case ["wait", var s] when float.TryParse(s, out var seconds):
            level.Wait(seconds);
            break;
        case ["tap", var n] when int.TryParse(n, out var state) && level.buttons.ContainsKey(state):
            // A tap is a hold of zero seconds, which still lasts one frame.
            level.Hold(state, 0);
            break;
        case ["hold", var n, var s] when int.TryParse(n, out var state) && level.buttons.ContainsKey(state) && float.TryParse(s, out var seconds):
            level.Hold(state, seconds);
            break;
        // Only these two names reach Enum.Parse, so it cannot fail.
        case ["key", ("Space" or "Escape") and var k]:
            level.Key(Enum.Parse<KeyCode>(k), 0);
            break;
        case ["key", ("Space" or "Escape") and var k, var s] when float.TryParse(s, out var seconds):
            level.Key(Enum.Parse<KeyCode>(k), seconds);
            break;
        default:
            Console.WriteLine("commands: wait S | tap N | hold N S | key Space|Escape [S]");
            continue;
    }
    Print();
}

void Print()
{
    // Texts on active objects, in the order the objects were created.
    var shown = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>()).Where(t => t != null);
    Console.WriteLine("screen: " + string.Join(" | ", shown.Select(t => t.text)));
    var enemies = level.Enemies();
    Console.WriteLine($"enemies: {enemies.Count}" + string.Concat(enemies.Select(e => $", {e.name} at {e.transform.position}")));
    var weapons = level.player.GetComponentInChildren<WeaponsManager>();
    // current indexes both the weapon names and the shot counts.
    Console.WriteLine($"player: at {level.player.transform.position}, rotation {level.player.transform.eulerAngles}, " +
        $"{weapons.weapons[weapons.current]} {weapons.shots[weapons.current]} shots, health {level.player.GetComponentInChildren<Health>().health}" + (Global.zoom ? ", zoom" : ""));
}
