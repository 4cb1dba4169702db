/*
 * A console round of the pairs game: the difficulty is the first argument, and commands are read
 * from standard input, one a line.
 */
using System;
using System.Globalization;

public static class Program
{
    const string usage = "commands: show | click X Y | wait S | hint | pause on|off | quit";

    public static void Main(string[] args)
    {
        int difficulty = 0;
        // With no argument the difficulty stays 0; a first argument that is not an integer prints
        // the usage and ends the run before any scene is built.
        if (args.Length > 0 && !int.TryParse(args[0], out difficulty))
        {
            Console.WriteLine("usage: dotnet run --project example -- [difficulty]");
            return;
        }
        // Build already runs one frame, so the cards are dealt before the first command is read.
        var scene = Host.Build(difficulty);
        // heard counts the sounds already printed, so each show lists only the sounds played since
        // the previous show.
        int heard = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The key joins the first word and the word count, so "click 10 20" becomes "click/3"
            // and a command with the wrong number of words falls through to the usage line.
            var command = words.Length > 0 ? words[0] + "/" + words.Length : "";
            float x = 0f, y = 0f;
            // Words that are not there count as parsed; "click 10 abc" makes numbers false, so the
            // click is refused.
            bool numbers = (words.Length < 2 || float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                && (words.Length < 3 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y));
            if (command == "quit/1")
            {
                return;
            }
            else if (command == "show/1")
            {
                foreach (var card in Host.Cards())
                {
                    var p = Host.ScreenPosition(card);
                    Console.WriteLine("card " + card.id + " at " + Math.Round(p.x) + " " + Math.Round(p.y)
                        + (card.back.activeSelf ? " back" : " face") + (card.removed ? " removed" : ""));
                }
                var sounds = Host.Sounds();
                Console.WriteLine(scene.cardsLeft.text);
                Console.WriteLine("score " + HOInterface.gui.score);
                Console.WriteLine("win " + (Win.wnd.gameObject.activeSelf ? "shown" : "hidden"));
                Console.WriteLine("sounds: " + string.Join(" ", sounds.GetRange(heard, sounds.Count - heard)));
                heard = sounds.Count;
            }
            else if (command == "click/3" && numbers)
            {
                Host.Click(x, y);
            }
            else if (command == "wait/2" && numbers)
            {
                // Run turns seconds into whole frames, so "wait 0.5" runs 30 frames.
                Host.Run(x);
            }
            else if (command == "hint/1")
            {
                Console.WriteLine("hint " + scene.Hint());
            }
            else if (command == "pause/2" && (words[1] == "on" || words[1] == "off"))
            {
                Player.player.pause = words[1] == "on";
            }
            else
            {
                Console.WriteLine(usage);
            }
        }
    }
}
