// The start's engine side: does Unity's part and no more. It starts the server stand-in on the
// host that the settings name, loads the scene (the GameObject with LoveLegendRoot, whose Awake
// starts everything), runs frames at a fixed step and taps, types and reads the open windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FairyGUI;
using GameServer;
using PrivoVel.NetKit;
using UnityEngine;

namespace Player
{
    public sealed class GameDriver : IDisposable
    {
        public const float FrameStep = 1f / 30f;

        public GameServerHost Server { get; private set; }

        public static GameDriver Start(GameServerOptions options)
        {
            var driver = new GameDriver();
            options.ConfigRoot ??= Path.Combine(AppContext.BaseDirectory, "Config");
            // GAME_HOST (e.g. 127.0.0.1:0) moves the server and the settings that name it, so that
            // several runs can share a machine.
            var settings = ConfigManager.NetworkConfig;
            var host = Environment.GetEnvironmentVariable("GAME_HOST");
            driver.Server = GameServerHost.Start(string.IsNullOrEmpty(host) ? settings.debugHost : host, options);
            if (!string.IsNullOrEmpty(host))
            {
                settings.checkUrls = settings.checkUrls.Select(url => url.Replace(settings.debugHost, driver.Server.Host)).ToList();
                settings.debugHost = settings.releaseHost = driver.Server.Host;
            }
            // The scene's other objects that the tile puzzle finds by name: the slot bar's
            // background (its height places the bar) and the level picture behind the board.
            new GameObject("match_bg_down").transform.position = new Vector3(0f, -30f, 0f);
            new GameObject("game_bg").AddComponent<SpriteRenderer>();
            // The store's purchase manager, which the game finds in the scene.
            new GameObject("IAPPayManager").AddComponent<GartaZa.IAPPayManager>();
            new GameObject("LoveLegendRoot").AddComponent<LoveLegendRoot>();
            return driver;
        }

        public void Wait(float seconds)
        {
            for (var frames = (int)Math.Round(seconds / FrameStep); frames > 0; frames--)
            {
                EngineHost.Step(FrameStep);
            }
        }

        /// <summary>The open windows: the components on the UI layers under GRoot.</summary>
        public IEnumerable<GComponent> Windows()
        {
            foreach (var layer in GRoot.inst.GetChildren().OfType<GComponent>())
            {
                foreach (var window in layer.GetChildren().OfType<GComponent>())
                {
                    if (window.visible && window.name != "uiMask")
                    {
                        yield return window;
                    }
                }
            }
        }

        /// <summary>
        /// Finds an object of the open windows by a path of names, e.g. "GameLoginUI/btn_start"; the
        /// first name may also be any object's, searched from the top window down; a number picks a
        /// list's item.
        /// </summary>
        public GObject Find(string path)
        {
            var names = path.Split('/');
            foreach (var window in Windows().Reverse())
            {
                var found = window.name == names[0] ? Walk(window, names, 1) : Walk(Search(window, names[0]), names, 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GObject Walk(GObject from, string[] names, int index)
        {
            for (var i = index; from != null && i < names.Length; i++)
            {
                var component = from as GComponent;
                if (component == null)
                {
                    return null;
                }
                from = int.TryParse(names[i], out var n) && component is GList list
                    ? (n < list.numChildren ? list.GetChildAt(n) : null)
                    : component.GetChild(names[i]) ?? Search(component, names[i]);
            }
            return from;
        }

        private static GObject Search(GComponent parent, string name)
        {
            foreach (var child in parent.GetChildren())
            {
                if (child.name == name && HostInput.IsShown(child))
                {
                    return child;
                }
            }
            foreach (var child in parent.GetChildren().OfType<GComponent>())
            {
                var found = Search(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public string Click(string path)
        {
            var target = Find(path);
            if (target == null)
            {
                // Else a scene object of that name, as the engine's mouse input taps it.
                var scene = GameObject.Find(path);
                if (scene != null)
                {
                    return EngineHost.Click(scene) ? null : $"{path}: not tappable";
                }
                return $"no {path} on the open windows";
            }
            return HostInput.Tap(target) ? null : $"{path}: {HostInput.WhyNotTappable(target)}";
        }

        public string Type(string path, string text)
        {
            if (Find(path) is not GTextInput input)
            {
                return $"no input {path} on the open windows";
            }
            HostInput.Type(input, text);
            return null;
        }

        /// <summary>A click on the link of that id in a rich text of the open windows.</summary>
        public string ClickLink(string path, string linkId)
        {
            var target = Find(path);
            if (target == null)
            {
                return $"no {path} on the open windows";
            }
            return HostInput.ClickLink(target, linkId) ? null : $"{path}: {HostInput.WhyNotTappable(target)}";
        }

        /// <summary>A slider of the open windows moved to the value, as a drag of its grip.</summary>
        public string Slide(string path, double value)
        {
            if (Find(path) is not GSlider slider)
            {
                return $"no slider {path} on the open windows";
            }
            return HostInput.Slide(slider, value) ? null : $"{path}: {HostInput.WhyNotTappable(slider)}";
        }

        /// <summary>A list of the open windows swiped to a page: its scroll pane moves there and ends.</summary>
        public string Swipe(string path, int page)
        {
            if (Find(path) is not GList list)
            {
                return $"no list {path} on the open windows";
            }
            list.scrollPane.SetPosX(page * list.width, true);
            return null;
        }

        /// <summary>
        /// A tap on the debug panel's item of that label; "label text" types the text into an input
        /// item first. No label lists the panel's items.
        /// </summary>
        public string Gm(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return string.Join(Environment.NewLine, GMTool.Instance.Items.Select(item => $"{item.Type}: {item.Label}"));
            }
            if (GMTool.Instance.Invoke(line))
            {
                return null;
            }
            var cut = line.LastIndexOf(' ');
            return cut > 0 && GMTool.Instance.Invoke(line.Substring(0, cut), line.Substring(cut + 1)) ? null : $"no debug item {line}";
        }

        public string Show()
        {
            var text = new StringBuilder();
            foreach (var window in Windows())
            {
                text.AppendLine($"[{window.name}]");
                Describe(window, "  ", text);
            }
            // The tappable scene objects (e.g. cards), nearest first: name, picture, place, shade.
            var tappable = EngineHost.LiveGameObjects()
                .Where(go => go.activeInHierarchy && go.GetComponent<Collider2D>() != null)
                .OrderBy(go => go.transform.position.z).ThenByDescending(go => go.transform.position.y)
                .ThenBy(go => go.transform.position.x).ToList();
            if (tappable.Count > 0)
            {
                text.AppendLine("[scene]");
            }
            foreach (var go in tappable)
            {
                var renderer = go.GetComponent<SpriteRenderer>();
                var p = go.transform.position;
                text.AppendLine($"  {go.name}: {renderer?.sprite?.texture?.name} at ({p.x:0.#}, {p.y:0.#}, {p.z:0.#})" +
                    (renderer != null && renderer.color != Color.white ? " dark" : ""));
            }
            return text.ToString();
        }

        private static void Describe(GComponent component, string indent, StringBuilder text)
        {
            for (var i = 0; i < component.Controllers.Count; i++)
            {
                var controller = component.Controllers[i];
                text.AppendLine($"{indent}{controller.name} = {controller.selectedIndex} {controller.selectedPage}");
            }
            string lastTappable = null;
            foreach (var child in component.GetChildren())
            {
                if (!HostInput.IsShown(child))
                {
                    continue;
                }
                var line = child is GTextField field ? HostInput.ShownText(field) : child.text;
                var kind = child is GList ? $"list of {((GList)child).numChildren}" : child is GButton ? "button" : null;
                // Other objects that take a tap (e.g. the arrow puzzle's arrows), once per run of
                // pieces of the same name outside lists.
                if (kind == null && HostInput.ListensToTaps(child))
                {
                    if (!(component is GList) && !string.IsNullOrEmpty(child.name) && child.name == lastTappable)
                    {
                        continue;
                    }
                    kind = "tappable";
                }
                lastTappable = kind == "tappable" ? child.name : null;
                if (!string.IsNullOrEmpty(line) || kind != null)
                {
                    text.AppendLine($"{indent}{child.name}{(kind == null ? "" : $" ({kind})")}{(string.IsNullOrEmpty(line) ? "" : ": " + line)}");
                }
                if (child is GComponent inner)
                {
                    Describe(inner, indent + "  ", text);
                }
            }
        }

        public void Quit()
        {
            EngineHost.Quit();
        }

        public void Dispose()
        {
            Server?.Dispose();
            Server = null;
        }
    }
}
