/*
 * Console entry point of the host. It reads the arguments, configures the Engine with the data and
 * save folders, and registers SceneTable's builders for scenes and prefabs. It then builds the
 * Launcher scene and runs the engine until it is idle. After that it runs one input line at a
 * time, letting the engine settle after each. Show prints the open scenes and the visible buttons,
 * texts, fields and toggles by hierarchy path. Tap and Type accept those same paths and "#n"
 * suffixes, so show's output can be fed back as commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: sets the data and save folders, holds the scene table, creates the launcher scene, runs
    /// the player loop and feeds input lines (from a script file given as argument, or standard input):
    /// show | tap PATH (a button or toggle) | type PATH TEXT | touch X Y | drag X Y | release X Y | back | pause | resume | wait SECONDS | quit
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // By default saves go to a "save" folder under the current working directory.
            string save = Path.Combine(Directory.GetCurrentDirectory(), "save");
            TextReader input = Console.In;
            for (int i = 0; i < args.Length; i++)
            {
                // A flag needs a following value. A trailing "--save" with nothing after it falls
                // to the else branch and is read as a script path.
                if (args[i] == "--save" && i + 1 < args.Length)
                {
                    save = args[++i];
                }
                else if (args[i] == "--language" && i + 1 < args.Length)
                {
                    // Enum.Parse throws for a name that is not a SystemLanguage member.
                    Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i]);
                }
                else
                {
                    // Any other argument is a script file read whole; if several are given, the
                    // last one wins.
                    input = new StringReader(File.ReadAllText(args[i]));
                }
            }
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(save);
            Engine.Configure(AppContext.BaseDirectory, save);
            Engine.SceneBuilder = SceneTable.Build;
            Engine.PrefabBuilder = SceneTable.BuildPrefab;
            SceneTable.Build("Launcher");
            Engine.RunUntilIdle();

            string line;
            // The loop ends when the game asks to quit, when input runs out, or when Run returns
            // false for a "quit" line.
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                if (!Run(line.Trim()))
                {
                    break;
                }
                Engine.RunUntilIdle();
            }
            // Quit is called only if the game has not already requested it, so it runs exactly
            // once.
            if (!Engine.QuitRequested)
            {
                Engine.Quit();
            }
            return 0;
        }

        private static bool Run(string line)
        {
            // Blank lines and "#" comments are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            Console.WriteLine("> " + line);
            // Splitting at the first space only gives the command word and the whole remainder as
            // one argument.
            var parts = line.Split(new[] { ' ' }, 2);
            string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "show":
                    Show();
                    break;
                case "tap":
                    Tap(argument);
                    break;
                case "type":
                    Type(argument);
                    break;
                case "touch":
                    Input.SimulatePointer(true, Point(argument));
                    break;
                case "drag":
                    // Drag presses the pointer at the new point, just as touch does; release lifts
                    // it.
                    Input.SimulatePointer(true, Point(argument));
                    break;
                case "release":
                    Input.SimulatePointer(false, Point(argument));
                    break;
                case "back":
                    Input.SimulateKey(KeyCode.Escape);
                    break;
                case "pause":
                    Engine.Pause(true);
                    break;
                case "resume":
                    Engine.Pause(false);
                    break;
                case "wait":
                    // The invariant culture means "0.5" parses as a half second whatever the
                    // machine's locale.
                    Engine.RunFor(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("? unknown command: " + parts[0]);
                    break;
            }
            return true;
        }

        private static Vector2 Point(string argument)
        {
            // Runs of spaces are ignored. Fewer than two numbers leaves xy too short and indexing
            // it throws.
            var xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        }

        public static string PathOf(Transform t)
        {
            // The path is built from the root down, for example "Canvas/Panel/Ok".
            return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
        }

        private static void Show()
        {
            Console.WriteLine("scenes: " + string.Join(", ", SceneManager.OpenSceneNames));
            foreach (var button in Numbered(ActiveButtons()))
            {
                Console.WriteLine("button: " + button);
            }
            foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
            {
                Console.WriteLine("text: " + PathOf(text.transform) + " = " + text.text);
            }
            foreach (var text in UnityEngine.Object.FindObjectsOfType<TMPro.TMP_Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
            {
                Console.WriteLine("text: " + PathOf(text.transform) + " = " + text.text);
            }
            foreach (var field in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.InputField>().Where(f => f.isActiveAndEnabled))
            {
                Console.WriteLine("field: " + PathOf(field.transform) + " = " + field.text);
            }
            var toggles = ActiveToggles();
            // Zip pairs each toggle with its numbered path; Numbered returns the paths in input
            // order.
            foreach (var (toggle, path) in toggles.Zip(Numbered(toggles)))
            {
                Console.WriteLine("toggle: " + path + " = " + (toggle.isOn ? "on" : "off"));
            }
        }

        /// <summary>The paths of the selectables, "PATH#n" for the n-th of several at one path.</summary>
        private static List<string> Numbered(UnityEngine.UI.Selectable[] selectables)
        {
            // For three selectables at "A/B" the paths come out as "A/B", "A/B#1" and "A/B#2".
            var seen = new Dictionary<string, int>();
            var paths = new List<string>();
            foreach (var selectable in selectables)
            {
                string path = PathOf(selectable.transform);
                // The first sighting of a path stores 0, so it gets no suffix.
                seen[path] = seen.TryGetValue(path, out int count) ? count + 1 : 0;
                paths.Add(path + (seen[path] > 0 ? "#" + seen[path] : string.Empty));
            }
            return paths;
        }

        private static UnityEngine.UI.Button[] ActiveButtons()
        {
            return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Where(b => b.isActiveAndEnabled && b.interactable).ToArray();
        }

        private static UnityEngine.UI.Toggle[] ActiveToggles()
        {
            return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Toggle>().Where(t => t.isActiveAndEnabled && t.interactable).ToArray();
        }

        /// <summary>
        /// "PATH#n" taps the n-th of several active buttons (or toggles, which flip) at the same path, as `show`
        /// numbers them.
        /// </summary>
        private static void Tap(string path)
        {
            int index = 0;
            int hash = path.LastIndexOf('#');
            // Requiring hash > 0 means a leading "#" is never split off. If the suffix is not a
            // number, TryParse leaves index at 0 and the path is kept whole.
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out index))
            {
                path = path.Substring(0, hash);
            }
            // Skip(index) picks the n-th match, numbered in the same order show uses.
            var button = ActiveButtons().Where(b => PathOf(b.transform) == path).Skip(index).FirstOrDefault();
            var toggle = ActiveToggles().Where(t => PathOf(t.transform) == path).Skip(index).FirstOrDefault();
            // When both a button and a toggle match, the button is tapped.
            if (button != null)
            {
                Handle(() => button.onClick.Invoke());
            }
            else if (toggle != null)
            {
                Handle(() => toggle.isOn = !toggle.isOn);
            }
            else
            {
                Console.WriteLine("? no active button at " + path);
            }
        }

        /// <summary>As Unity's event system does, an exception in the game's handler is logged and play goes on.</summary>
        private static void Handle(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>"type PATH TEXT": the player writes TEXT into the active input field at PATH and ends the editing.</summary>
        private static void Type(string argument)
        {
            // Only the first space separates the path from the text, so the text may contain
            // spaces but the path may not.
            var parts = argument.Split(new[] { ' ' }, 2);
            var field = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.InputField>()
                .FirstOrDefault(f => f.isActiveAndEnabled && PathOf(f.transform) == parts[0]);
            if (field == null)
            {
                Console.WriteLine("? no active input field at " + parts[0]);
                return;
            }
            Handle(() =>
            {
                // Without any text the field is cleared before editing ends.
                field.text = parts.Length > 1 ? parts[1] : string.Empty;
                field.onEndEdit.Invoke(field.text);
            });
        }
    }
}
