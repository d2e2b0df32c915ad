using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene through the example's scene builders, feeds the example's commands and runs
/// frames; what the stand-in prints is kept in Out.
/// </summary>
static class Play
{
    static readonly string prefs = Path.GetTempFileName();
    static StringWriter output;

    public static string Out => output.ToString();
    public static int Scene => SceneManager.GetActiveScene().buildIndex;

    public static void Load(int scene) {
        Scenes.Register();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetOut(output = new StringWriter());
        PlayerStat.hp = 5;
        PlayerStat.score = 0;
        Engine.Start(scene);
    }

    public static void Run(params string[] commands) {
        foreach (string c in commands) Program.Run(c);
    }

    public static int Count(string line) => Out.Split('\n').Count(l => l.Trim() == line);

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static GameObject First(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>Runs frames until done, at most the given seconds; each runs before every frame.</summary>
    public static bool Until(Func<bool> done, float seconds = 30, Action each = null) {
        for (int i = 0; i < seconds * 60; i++) {
            if (done()) return true;
            each?.Invoke();
            Engine.Frame(1 / 60f);
        }
        return done();
    }

    /// <summary>Holds Fire1 with the mouse ahead of the target until done.</summary>
    public static bool Shoot(Func<GameObject> target, Func<bool> done, float seconds = 30) {
        Input.held.Add("Fire1");
        bool ok = Until(done, seconds, () => {
            GameObject t = target();
            if (!t || !First("Player")) return;
            float lead = Vector2.Distance(t.transform.position, First("Player").transform.position) / 20;
            Input.mousePosition = t.transform.position + (Vector3)(t.GetComponent<Rigidbody2D>()?.velocity ?? Vector2.zero) * lead;
        });
        Input.held.Remove("Fire1");
        return ok;
    }

    /// <summary>Flies the player with the axes toward the point until done.</summary>
    public static bool FlyTo(Vector2 point, Func<bool> done) => Until(done, 10, () => {
        Vector2 d = point - (Vector2)First("Player").transform.position;
        Input.axes["Horizontal"] = Math.Abs(d.x) < 0.1f ? 0 : Math.Sign(d.x);
        Input.axes["Vertical"] = Math.Abs(d.y) < 0.1f ? 0 : Math.Sign(d.y);
    });
}
