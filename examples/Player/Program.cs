// The start: `dotnet run --project examples/Player [--gift] [--enwp N]`, then commands on standard
// input, one a line: wait <seconds>, click <path>, type <path> <text>, link <path> <id>,
// slide <path> <value>, swipe <path> <page>, gm [<label> [<text>]], show, quit.
using System;
using System.IO;
using GameServer;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The server's accounts and cloud saves: GAME_SERVER_DATA_PATH, else ServerData beside the program.
            var folder = Environment.GetEnvironmentVariable("GAME_SERVER_DATA_PATH");
            var options = new GameServerOptions
            {
                DataFolder = string.IsNullOrEmpty(folder) ? Path.Combine(AppContext.BaseDirectory, "ServerData") : folder
            };
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--gift":
                        options.IsMagic = true;
                        break;
                    case "--enwp":
                        // Takes the following argument as N and moves i past it, so the loop never
                        // reads N as an option.
                        options.Enwp = int.Parse(args[++i]);
                        break;
                    default:
                        Console.Error.WriteLine($"unknown option {args[i]}; options: --gift, --enwp N");
                        return 2;
                }
            }
            // Disposed when Main returns, on either quit path.
            using var game = GameDriver.Start(options);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // At most three pieces: the third keeps the rest of the line with its spaces, so
                // "type a/b hello world" types "hello world".
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                string problem = null;
                switch (words[0])
                {
                    case "wait":
                        // With no number given, waits one second.
                        game.Wait(words.Length > 1 ? float.Parse(words[1]) : 1f);
                        break;
                    // A command with too few words fails its when clause and falls to default as
                    // an unknown command.
                    case "click" when words.Length > 1:
                        problem = game.Click(words[1]);
                        break;
                    case "type" when words.Length > 1:
                        problem = game.Type(words[1], words.Length > 2 ? words[2] : "");
                        break;
                    case "link" when words.Length > 2:
                        problem = game.ClickLink(words[1], words[2]);
                        break;
                    case "slide" when words.Length > 2:
                        problem = game.Slide(words[1], double.Parse(words[2]));
                        break;
                    case "swipe" when words.Length > 2:
                        problem = game.Swipe(words[1], int.Parse(words[2]));
                        break;
                    case "gm":
                        // Everything after "gm" goes through unsplit, so a text may hold spaces; a
                        // bare "gm" passes an empty string.
                        problem = game.Gm(line.Trim().Substring(2).Trim());
                        break;
                    case "show":
                        Console.Write(game.Show());
                        break;
                    case "quit":
                        game.Quit();
                        return 0;
                    default:
                        problem = $"unknown command: {line}";
                        break;
                }
                // Null means the command went through; only problems are printed.
                if (problem != null)
                {
                    Console.WriteLine(problem);
                }
            }
            // End of input quits the game just as the quit command does.
            game.Quit();
            return 0;
        }
    }
}
