// Plays Unity's part: registers the six scenes that Scenes builds, loads scene 0, then drives
// frames from typed commands, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each command word maps to an input change or a run of frames, and only "wait" and "key" advance
/// time. A command given without its needed argument throws from Run, and Main does not catch that.
/// </summary>
public static class Program
{
    public static void Main() {
        // The "0.00" formats in Show and any other number formatting then use a dot whatever the
        // machine's locale, as Number already does for parsing.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Start(0);
        string line;
        // quit is tested before reading, so Application.Quit ends the loop without taking another
        // line of input.
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    public static void Run(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0]) {
            case "wait":
                // Seconds become 60 Hz frames, rounded: "wait 0.5" runs 30 frames and "wait 0.01"
                // runs 1. A zero or negative time runs none, and a quit stops the loop early.
                for (int i = (int)Math.Round(Number(w[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(1 / 60f);
                break;
            case "click":
                Click(w[1], w.Length > 2 ? w[2] : null);
                break;
            case "key":
                // A tap lasts one frame, because Engine.Frame clears Input.down at its end.
                Input.down.Add(w[1]);
                Engine.Frame(1 / 60f);
                break;
            case "hold":
                // No frame runs here, so the press counts as down on the next frame that runs, and
                // as held until "release".
                Input.held.Add(w[1]);
                Input.down.Add(w[1]);
                break;
            case "release":
                Input.held.Remove(w[1]);
                break;
            case "axis":
                Input.axes[w[1]] = Number(w[2]);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A UI button, slider or toggle: the public method of the first active object that has it.
    static void Click(string name, string arg) {
        foreach (GameObject go in Engine.Objects) {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
                MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                try {
                    m.Invoke(b, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                }
                catch (TargetInvocationException e) {
                    Console.WriteLine(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine("nothing to click: " + name);
    }

    static void Show() {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (GameObject go in Engine.Objects) {
            Graphic g = go.GetComponent<Graphic>();
            if (g is Text text) Console.WriteLine(go.name + ": " + text.text);
            if (g is TextMeshProUGUI tmp) Console.WriteLine(go.name + ": " + tmp.text);
            if (g is Image image) Console.WriteLine($"{go.name}: fill {image.fillAmount:0.00} alpha {image.color.a:0.00}");
            // The cast drops z, and objects left "Untagged" are not listed.
            if (go.tag != "Untagged") Console.WriteLine($"{go.tag} {go.name} at {(Vector2)go.transform.position}");
        }
    }
}
