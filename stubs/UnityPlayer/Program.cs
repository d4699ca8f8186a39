// Stand-in for the Unity player: makes the start scene (one GameObject with Model.Init), runs the frame loop in
// real time and runs the commands typed on standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Persistent data lives in a .unity folder under the working directory here, whereas a
            // built Unity player uses a per-user location chosen by the platform.
            PlayerLoopHost.PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), ".unity");
            PlayerLoopHost.IsEditor = true;
            new GameObject("Init").AddComponent<Model.Init>();

            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    commands.Add(line);
                }
                commands.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!PlayerLoopHost.QuitRequested)
            {
                PlayerLoopHost.RunFrameInRealTime();
                if (commands.TryTake(out string command))
                {
                    if (!Execute(command, Console.Out))
                    {
                        break;
                    }
                }
                else if (commands.IsCompleted)
                {
                    break;
                }
            }
            PlayerLoopHost.Quit();
            return 0;
        }

        // Runs one typed command; false for quit.
        public static bool Execute(string line, TextWriter output)
        {
            string trimmed = line.Trim();
            int space = trimmed.IndexOf(' ');
            string verb = space < 0 ? trimmed : trimmed.Substring(0, space);
            string rest = space < 0 ? "" : trimmed.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "":
                        break;
                    case "quit":
                        return false;
                    case "show":
                        output.Write(Show());
                        break;
                    case "wait":
                        PlayerLoopHost.RunFor(float.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        Click(rest, 0, output);
                        break;
                    case "press":
                        {
                            int cut = rest.LastIndexOf(' ');
                            Click(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture),
                                output);
                            break;
                        }
                    case "type":
                        {
                            int cut = rest.IndexOf(' ');
                            string name = cut < 0 ? rest : rest.Substring(0, cut);
                            GameObject go = PlayerLoopHost.FindByPath(name);
                            if (go == null || !PlayerLoopHost.Type(go, cut < 0 ? "" : rest.Substring(cut + 1)))
                            {
                                output.WriteLine("type: no " + name);
                            }
                            break;
                        }
                    default:
                        Debug.LogError("unknown command: " + trimmed);
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static void Click(string name, float holdSeconds, TextWriter output)
        {
            GameObject go = PlayerLoopHost.FindByPath(name);
            // "NAME#N": the N-th (from 0, in hierarchy order) active object whose path ends with NAME, e.g. a list's row.
            int hash = name.LastIndexOf('#');
            if (go == null && hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
            {
                string suffix = name.Substring(0, hash);
                go = PlayerLoopHost.AllObjects().Where(o => o.activeInHierarchy && ("/" + PlayerLoopHost.PathOf(o)).EndsWith("/" + suffix))
                    .ElementAtOrDefault(n);
            }
            if (go == null)
            {
                output.WriteLine("click: no " + name);
                return;
            }
            PlayerLoopHost.Click(go, holdSeconds);
        }

        // "--- show", then one line per active object holding a Text, Button, Toggle, InputField or Slider.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("--- show\n");
            foreach (GameObject go in PlayerLoopHost.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                StringBuilder line = new StringBuilder();
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is Text text)
                    {
                        line.Append(" Text=\"" + OneLine(text.text) + "\"");
                    }
                    else if (c is Button button)
                    {
                        line.Append(" Button(interactable=" + button.interactable + ")");
                    }
                    else if (c is Toggle toggle)
                    {
                        line.Append(" Toggle(isOn=" + toggle.isOn + ")");
                    }
                    else if (c is InputField field)
                    {
                        line.Append(" InputField=\"" + OneLine(field.text) + "\"");
                    }
                    else if (c is Slider slider)
                    {
                        line.Append(" Slider=" + slider.value.ToString(CultureInfo.InvariantCulture));
                    }
                }
                if (line.Length > 0)
                {
                    sb.Append(PlayerLoopHost.PathOf(go)).Append(line).Append('\n');
                }
            }
            return sb.ToString();
        }

        private static string OneLine(string s)
        {
            return s.Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
