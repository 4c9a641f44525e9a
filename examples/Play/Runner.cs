// The host's part of play: loads scene 0, then turns each typed command into input, frames and
// touches, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds no state of its own: every command works on the static Engine, Input, Time and
/// Application, so two Runners share one game, and constructing a new one restarts it.
/// </summary>
public class Runner
{
    // Each button, by the public method it is wired to, and the panel it stands on.
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
    {
        ["MenuManager.StartGame"] = "MainMenu",
        ["MenuManager.ControlPanel"] = "MainMenu",
        ["MenuManager.ExitGame"] = "MainMenu",
        ["MenuManager.LeaveControlPanel"] = "ControlPanel",
        ["PauseMenu.ContinueGame"] = "PauseScreen",
        ["PauseMenu.BackToMain"] = "PauseScreen",
        ["PauseMenu.ExitGame"] = "PauseScreen",
        ["EndScreen.MainMenu"] = "EndScreen",
        ["EndScreen.ExitGame"] = "EndScreen",
    };

    public Runner()
    {
        // Unity resets statics when play starts.
        GameManager.Instance = null;
        Engine.Reset();
        Engine.builders = Scenes.All;
        Engine.Load(0);
        // One frame gives the menu's behaviours their Start before the first command is read;
        // Awake already ran during Load.
        Run(1);
    }

    // Returns false once the game has quit.
    public bool Execute(string line)
    {
        // Runs of spaces are dropped, so a blank line yields no words, FirstOrDefault gives null
        // and nothing happens.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.tapped.Add(key);
                // Two frames: the key is down in the first and up in the second, since each Step
                // moves tapped keys to down and the old down to up.
                Run(2);
                break;
            case "axis" when words.Length > 2 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value):
                // The axis name is every word between the command and the value, so "axis Mouse X
                // 0.9" sets "Mouse X" to 0.9; no frame runs, and the value holds for later frames.
                Input.axes[string.Join(" ", words[1..^1])] = value;
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // Seconds become fixed steps of 0.02: "wait 0.5" runs 25 frames and "wait 4.9"
                // runs 245.
                Run((int)MathF.Round(seconds / Engine.step));
                break;
            case "enter" or "leave" or "hit" when words.Length == 3:
                Touch(words[0], words[1], words[2]);
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine($"error: unknown command '{line}'");
                break;
        }
        return !Application.quit;
    }

    // Runs frames; after a scene load, one more, so that the new scene has started.
    void Run(int frames)
    {
        for (int i = 0; i < frames && !Application.quit; i++)
            if (Engine.Step())
                frames = Math.Max(frames, i + 2);
    }

    void Touch(string verb, string a, string b)
    {
        GameObject first = Find(a), second = Find(b);
        if (first == null || second == null)
            return;
        // Each object gets the message about the other, so both sides react; a trigger message
        // carries the other's first Collider, or null if it has none.
        foreach (var (self, other) in new[] { (first, second), (second, first) })
            if (verb == "hit")
                self.SendMessage("OnCollisionEnter", new Collision(other));
            else
                self.SendMessage(verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
        Run(1);
    }

    void Click(string target)
    {
        // GameObject.Find sees only active objects, so a button counts only while its panel is
        // shown: PauseMenu.ContinueGame works only while PauseScreen is active.
        if (!buttons.TryGetValue(target, out var panel) || GameObject.Find(panel) == null)
        {
            Console.WriteLine($"error: no button for {target} here");
            return;
        }
        var parts = target.Split('.');
        // The script is found by its type name, the part before the dot, among the components of
        // active objects; the part after the dot names the method that Engine.Call invokes.
        var script = Engine.scene.Where(g => g.active).SelectMany(g => g.components)
            .First(c => c.GetType().Name == parts[0]);
        Engine.Call(script, parts[1]);
        Run(1);
    }

    static GameObject Find(string name)
    {
        var gameObject = GameObject.Find(name);
        if (gameObject == null)
            Console.WriteLine($"error: no object '{name}'");
        return gameObject;
    }

    static void Show()
    {
        var manager = GameManager.Instance;
        Console.WriteLine($"scene {Engine.sceneIndex} | timeScale {Time.timeScale.ToString(CultureInfo.InvariantCulture)} | " +
            $"collectibles {manager.collectibleCount} | keys {manager.keyCollectibleCount} | " +
            $"gameOver {manager.gameOver} | paused {manager.gamePaused}");
        foreach (var gameObject in Engine.scene.Where(g => g.active))
        {
            var transform = gameObject.transform;
            var body = gameObject.GetComponent<Rigidbody>();
            Console.WriteLine($"{gameObject.name} pos {Format(transform.position)} fwd {Format(transform.forward)} " +
                $"scale {Format(transform.localScale)}" + (body == null ? "" : $" vel {Format(body.linearVelocity)}"));
        }
    }

    /// <summary>
    /// Invariant formatting keeps a point as the decimal separator whatever the machine's culture.
    /// </summary>
    static string Format(Vector3 v) => FormattableString.Invariant($"({v.x:F2}, {v.y:F2}, {v.z:F2})");
}
