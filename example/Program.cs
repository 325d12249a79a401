using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part for the game. It fills the scenes, loads scene 0, plays its
/// first frame, then takes one command a line from standard input and prints the screen after each.
/// </summary>
public static class Program
{
    public const float Step = 0.02f;

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine(Screen());
        }
    }

    public static void Start()
    {
        Host.Start(Scenes.Build);
        Host.Frame(Step);
    }

    /// <summary>
    /// Runs a command; a scene that it loads is shown after its first frame.
    /// </summary>
    public static void Command(string line)
    {
        var scene = Host.objects;
        Run(line);
        if (Host.objects != scene)
        {
            Host.Frame(Step);
        }
    }

    /// <summary>
    /// wait S, key Escape, toggle NAME, gizmos, or a button: METHOD [ARG].
    /// </summary>
    static void Run(string line)
    {
        var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var arg = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait":
                for (var frames = Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step); frames > 0; frames--)
                {
                    Host.Frame(Step);
                }
                return;
            case "key":
                Host.Press(Enum.Parse<KeyCode>(arg));
                Host.Frame(Step);
                return;
            case "toggle":
                var toggle = GameObject.Find(arg).GetComponent<Toggle>();
                toggle.isOn = !toggle.isOn;
                return;
            case "gizmos":
                Host.DrawGizmos();
                return;
            default:
                Host.Click(words[0], arg);
                Host.Frame(Step);
                return;
        }
    }

    public static string Screen()
    {
        var active = Host.objects.Where(o => o.activeInHierarchy).ToList();
        return $"== {Host.sceneName} | timeScale {Time.timeScale} | audio paused {AudioListener.pause}\nactive: "
            + string.Join(", ", active.Select(o => o.name))
            + string.Concat(active.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"\n{t.gameObject.name}: {t.text}"));
    }
}
