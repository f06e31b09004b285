/*
 * Starts the host, then reads lines from standard input until input ends or quit is given. Each
 * non-blank line is echoed with "> ", and Run turns its words into a single Host call. Lines that
 * Run rejects are reported as unknown.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene and reads commands from standard input, one a line (see README).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine("ready; commands: click NAME, drag NAME TARGET, stroke NAME N, type NAME TEXT, key Escape|Menu, pause, resume, wait SECONDS, screen, quit");
        string line;
        // quitRequested is checked before each read, so quit ends the loop without waiting for
        // another line.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // The split gives at most three parts: the command, the first argument and the whole
            // remainder, so "type NAME hello world" keeps "hello world" with its space.
            string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (!Run(words))
            {
                Console.WriteLine("unknown command: " + line.Trim());
            }
        }
    }

    /// <summary>
    /// False for a command that is not known or lacks its arguments; an object a command does not
    /// find is told by the host.
    /// </summary>
    private static bool Run(string[] words)
    {
        // Missing words become null, and the TryParse calls below return false on null, so a bare
        // "stroke", "key" or "wait" counts as unknown.
        string argument = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        int moves;
        float seconds;
        KeyCode key;
        switch (words[0])
        {
            case "click":
                if (argument == null)
                {
                    return false;
                }
                Host.Click(argument);
                return true;
            case "drag":
                // rest is only set when argument is set too, so both drag names are present here.
                if (rest == null)
                {
                    return false;
                }
                Host.Drag(argument, rest);
                return true;
            case "stroke":
                if (!int.TryParse(rest, out moves))
                {
                    return false;
                }
                Host.Stroke(argument, moves);
                return true;
            case "type":
                if (rest == null)
                {
                    return false;
                }
                Host.Type(argument, rest);
                return true;
            case "key":
                if (!Enum.TryParse(argument, out key))
                {
                    return false;
                }
                Host.Key(key);
                return true;
            case "pause":
            case "resume":
                Host.Pause(words[0] == "pause");
                return true;
            case "wait":
                // Invariant culture means "0.5" parses the same whatever the system's decimal mark
                // is.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return false;
                }
                Host.Wait(seconds);
                return true;
            case "screen":
                Console.WriteLine(Host.Screen());
                return true;
            case "quit":
                Engine.quitRequested = true;
                return true;
        }
        return false;
    }
}
