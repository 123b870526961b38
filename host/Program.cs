/*
 * Loads a scene, runs one second of frames, then reads commands from standard input one line at a
 * time. Each command is echoed, handed to StandIn, and followed by frames. Reading stops at "quit"
 * or at the end of input, and then StandIn.Quit is called.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: loads a scene, runs frames and passes the commands read from standard input
    /// to the engine stand-in (see README.md for the commands).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One frame step is one sixtieth of a second.
        /// </summary>
        private const float FrameTime = 1f / 60f;
        /// <summary>
        /// Seconds of frames run after each command. At FrameTime this is 15 frames.
        /// </summary>
        private const float FramesAfterCommand = 0.25f;

        public static int Main(string[] args)
        {
            // The first argument names the scene. Without arguments, "Main" is loaded.
            SceneManager.LoadScene(args.Length > 0 ? args[0] : "Main");
            // Runs 60 frames before any command is read.
            StandIn.RunSeconds(1f, FrameTime);

            string line;
            // End of input ends the loop just as "quit" does.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with "#" are skipped with no echo and no frames.
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                // The line is split at its first space, so "tap Big Button" gives command "tap"
                // and argument "Big Button".
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                Console.WriteLine("> " + line);

                if (command == "quit")
                {
                    // Leaves without running further frames.
                    break;
                }

                float seconds = FramesAfterCommand;
                switch (command)
                {
                    case "tap":
                        if (!StandIn.Tap(argument))
                        {
                            Console.WriteLine("no active object named " + argument);
                        }
                        break;
                    case "key":
                        // Key names are matched ignoring case. A name that is not a KeyCode
                        // throws.
                        StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                        break;
                    case "swipe":
                        Swipe(argument);
                        break;
                    case "gui":
                        StandIn.ClickGui(argument);
                        break;
                    case "wait":
                        // Replaces the quarter second. With the invariant culture, "0.5" parses
                        // with a dot whatever the system locale.
                        seconds = float.Parse(argument, CultureInfo.InvariantCulture);
                        break;
                    case "screen":
                        foreach (string entry in StandIn.Screen())
                        {
                            Console.WriteLine("  " + entry);
                        }
                        break;
                    default:
                        Console.WriteLine("unknown command: " + command);
                        break;
                }

                // Runs after every command but "quit", including unknown ones and failed taps.
                StandIn.RunSeconds(seconds, FrameTime);
            }

            StandIn.Quit();
            return 0;
        }

        /// <summary>
        /// A finger moved 300 pixels in the given direction over a few frames.
        /// </summary>
        private static void Swipe(string direction)
        {
            // The finger starts at screen point (500, 500). A left swipe ends at (200, 500).
            Vector2 start = new Vector2(500f, 500f);
            Vector2 delta;
            switch (direction.ToLowerInvariant())
            {
                case "left": delta = new Vector2(-300f, 0f); break;
                case "right": delta = new Vector2(300f, 0f); break;
                case "up": delta = new Vector2(0f, 300f); break;
                case "down": delta = new Vector2(0f, -300f); break;
                // Sends no swipe, but the caller still runs frames.
                default: Console.WriteLine("unknown direction: " + direction); return;
            }

            StandIn.Swipe(start, delta);
        }
    }
}
