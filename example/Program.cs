/*
 * Reads an optional --controls argument, builds one GameScene and turns each typed line into a
 * call on it until input ends or quit is typed. A malformed line prints the command list, and the
 * loop goes on.
 */
using System;
using System.Globalization;

/// <summary>
/// The start: builds the scene and plays it from commands typed one a line, running a frame of
/// 1/30 s after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Only the exact form --controls NAME counts; anything else gives the default controller.
        string controls = args.Length == 2 && args[0] == "--controls" ? args[1] : null;
        GameScene scene = new GameScene(controls);
        // The first frame runs each active behaviour's Start before any command is read.
        scene.frame();
        scene.frame();

        string line;
        while((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch(w.Length > 0 ? w[0] : "")
                {
                    case "": break;
                    case "click":
                        if(!scene.click(w[1]))
                            Console.WriteLine("No button " + w[1] + " on screen");
                        break;
                    case "press": scene.press(number(w[1]), number(w[2])); break;
                    case "move": scene.move(number(w[1]), number(w[2])); break;
                    case "release": scene.release(); break;
                    case "wait": scene.wait(number(w[1])); break;
                    case "show":
                        foreach(string s in scene.show())
                            Console.WriteLine(s);
                        break;
                    case "quit": return;
                    // Unknown commands, missing arguments (IndexOutOfRangeException) and bad
                    // numbers (FormatException from float.Parse) all reach the usage message.
                    default: throw new FormatException();
                }
            }
            catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Commands: click NAME, press X Y, move X Y, release, wait SECONDS, show, quit");
            }
        }
    }

    static float number(string s)
    {
        // Invariant culture, so "0.5" parses whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
