using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using FairyGUI;
using GameServer;
using Player;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The steps that the tests of several screens share: the way in from the start, the served
    /// configuration, and reading the open windows.
    /// </summary>
    public static class Steps
    {
        /// <summary>
        /// Starts the program and taps the entry page's start button; before, if given, sets the
        /// player's data on the entry page (a player who has played before).
        /// </summary>
        public static GameDriver Enter(GameServerOptions options, Action before = null)
        {
            var game = GameDriver.Start(options);
            game.Wait(5);
            before?.Invoke();
            Assert.Null(game.Click("btn_login"));
            game.Wait(3);
            return game;
        }

        /// <summary>
        /// Starts the program with gift mode on, enters the arrow puzzle and closes the popups of
        /// the first start (petty-cash award, statement).
        /// </summary>
        public static GameDriver EnterArrowPuzzle(string config = null)
        {
            var game = Enter(new GameServerOptions { IsMagic = true, ConfigRoot = config });
            Assert.Null(game.Click("PettyAwardUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("StatementViewUI/btn_back"));
            // A button takes a tap 0.3 s after the last one.
            game.Wait(0.4f);
            return game;
        }

        /// <summary>
        /// A copy of the configuration tables with some tables changed, in the test's own folder,
        /// for the server to serve.
        /// </summary>
        public static string ServedConfig(params (string Table, Action<JsonNode> Edit)[] edits)
        {
            var folder = Path.Combine(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH"), "served-config");
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Config"), "*.json"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            foreach (var (table, edit) in edits)
            {
                var path = Path.Combine(folder, table + ".json");
                var node = JsonNode.Parse(File.ReadAllText(path));
                edit(node);
                File.WriteAllText(path, node.ToJsonString());
            }
            return folder;
        }

        /// <summary>The names of the open windows, but for a passing toast.</summary>
        public static string[] Windows(GameDriver game)
        {
            return game.Windows().Select(window => window.name).Where(name => name != "JoastUI").ToArray();
        }

        /// <summary>The selected page of a controller of the object at that path.</summary>
        public static int State(GameDriver game, string path, string controller = "state")
        {
            return ((GComponent)game.Find(path)).GetController(controller).selectedIndex;
        }

        /// <summary>Runs the game until the condition holds, for at most the given seconds.</summary>
        public static void Until(GameDriver game, Func<bool> condition, float seconds)
        {
            for (var t = 0f; t < seconds && !condition(); t += 0.1f)
            {
                game.Wait(0.1f);
            }
        }

        /// <summary>The engine's log from now on.</summary>
        public static List<string> Log()
        {
            var log = new List<string>();
            UnityEngine.Application.logMessageReceived += (condition, stackTrace, type) => log.Add(condition);
            return log;
        }
    }
}
