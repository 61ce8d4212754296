/*
 * Drives the engine from typed commands. The constructor clears earlier state and loads build
 * index 0, and Run turns each line into mouse, key or screen input. Every action then steps
 * EngineLoop through Frames, which stops as soon as HasEnded is true. Look only reads the scene
 * and prints it, ending with the LevelLook and LevelPickups summaries, and it runs no frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part of the game: registers the scenes, loads the first one and turns a player's
/// typed commands into input and frames. Output goes to the console.
/// </summary>
public class Game
{
    /// <summary>
    /// Frames run after each action so that it takes effect before the next command.
    /// </summary>
    public const int SettleFrames = 30;
    /// <summary>
    /// Frames a press (tap, point, swipe) is held before its release frame.
    /// </summary>
    public const int HoldFrames = 5;
    private bool quit;

    public bool HasEnded { get { return quit || Application.HasQuit; } }

    /// <summary>
    /// Starts afresh: forgets every object and scene of an earlier game in this process, then loads
    /// build index 0, the splash.
    /// </summary>
    public Game()
    {
        // Resetting before registering and loading drops the objects of an earlier Game in this
        // process before the splash is built; one frame is then stepped before the first command
        // is taken.
        EngineLoop.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(1);
    }

    public void Run(string command)
    {
        // Runs of spaces collapse and the argument is rejoined with single spaces, so "click
        // Level  1" looks for "Level 1"; a blank line runs nothing.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;

        string arg = string.Join(" ", words.Skip(1));
        // The verb is matched in any case. Look, quit and unknown verbs return at once; every
        // other verb, even one that only prints usage, falls through to the settling frames.
        switch (words[0].ToLowerInvariant())
        {
            case "click": Click(arg); break;
            case "tap": Press(Center, HoldFrames, Vector3.zero); break;
            case "swipe": Swipe(arg); break;
            case "key": Key(arg); break;
            case "point":
                if (Numbers(words, out var p)) Press(new Vector3(p[0], p[1], 0), HoldFrames, Vector3.zero);
                else Console.WriteLine("Say point X Y");
                break;
            case "screen":
                // While the screen is portrait, a size wider than it is tall is refused: "screen
                // 1920 1080" prints a notice, while "screen 1080 1920" is applied, truncated to
                // whole pixels.
                if (!Numbers(words, out var s)) Console.WriteLine("Say screen W H");
                else if (s[0] > s[1] && Screen.orientation == ScreenOrientation.Portrait) Console.WriteLine("The screen stays upright (portrait)");
                else Screen.SetResolution((int)s[0], (int)s[1], true);
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded: "wait 0.5" runs 30 frames
                // before the settling frames.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Frames((int)Math.Round(seconds * 60));
                else Console.WriteLine("Say wait SECONDS");
                break;
            case "look": Look(); return;
            case "quit": quit = true; return;
            default: Console.WriteLine($"Unknown command \"{words[0]}\" (click, tap, swipe, key, point, screen, wait, look, quit)"); return;
        }

        Frames(SettleFrames);
    }

    private static Vector3 Center { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }

    private void Frames(int count)
    {
        for (int i = 0; i < count && !HasEnded; i++)
            EngineLoop.Step();
    }

    private static bool Numbers(string[] words, out float[] values)
    {
        // Unreadable words become NaN, so only exactly two readable numbers pass: "point 100 200"
        // gives [100, 200], while "point 100" or "point 100 x" fails.
        values = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
        return values.Length == 2 && !values.Any(float.IsNaN);
    }

    /// <summary>
    /// Presses the mouse at a point, holds it for some frames while moving it by drag, and releases it.
    /// </summary>
    private void Press(Vector3 point, int frames, Vector3 drag)
    {
        Input.SetMousePosition(point);
        Input.SetMouseButton(0, true);
        // Each frame is followed by an equal share of the drag. With 5 frames and a drag of 400,
        // frames two to five see the mouse 80, 160, 240 and 320 along, and the full 400 arrives
        // together with the release in the last frame.
        for (int i = 1; i <= frames; i++)
        {
            Frames(1);
            Input.SetMousePosition(point + drag * i / frames);
        }
        Input.SetMouseButton(0, false);
        Frames(1);
    }

    private void Swipe(string direction)
    {
        // The drag is 40% of the screen's width or height, starting from the centre: on a screen
        // 1000 wide, "swipe left" moves the mouse 400 to the left.
        var drag = direction.ToLowerInvariant() switch
        {
            "left" => Vector3.left * Screen.width,
            "right" => Vector3.right * Screen.width,
            "up" => Vector3.up * Screen.height,
            "down" => Vector3.down * Screen.height,
            _ => Vector3.zero
        };
        if (drag == Vector3.zero)
            Console.WriteLine("Say swipe left, right, up or down");
        else
            Press(Center, HoldFrames, drag * 0.4f);
    }

    private void Key(string name)
    {
        // Digit strings are refused because Enum.TryParse also accepts raw numbers, so "key 5"
        // reports no key instead of pressing a KeyCode by value; names match in any case.
        if (!Enum.TryParse(name, true, out KeyCode key) || int.TryParse(name, out _))
        {
            Console.WriteLine($"No key \"{name}\"");
            return;
        }
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
        Frames(1);
    }

    private void Click(string name)
    {
        // A button matches by its object name or by any enabled text beneath it. The first open
        // match is invoked through onClick, not through the mouse. When every match is locked, a
        // locked notice is printed rather than a missing one.
        var buttons = Buttons().Where(b => Same(b.name, name) || b.GetComponentsInChildren<Text>().Any(t => t.enabled && Same(t.text, name))).ToList();
        var button = buttons.FirstOrDefault(IsOpen);

        if (button != null)
            button.onClick.Invoke();
        else if (buttons.Count > 0)
            Console.WriteLine($"Button \"{name}\" is locked");
        else
            Console.WriteLine($"No button \"{name}\" is shown");
    }

    private static bool Same(string a, string b)
    {
        // Both sides are trimmed and compared ordinally without case, so " Next " equals "next"; a
        // null a never matches, but b must not be null.
        return string.Equals(a?.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsOpen(Button button)
    {
        return button.interactable && button.enabled;
    }

    private static Button[] Buttons()
    {
        return SceneManager.AllRootObjects().SelectMany(r => r.GetComponentsInChildren<Button>()).ToArray();
    }

    /// <summary>
    /// The button's shown texts, joined; null when it has none.
    /// </summary>
    private static string Label(Button button)
    {
        var texts = button.GetComponentsInChildren<Text>().Where(t => t.enabled && !string.IsNullOrWhiteSpace(t.text)).Select(t => t.text.Replace("\n", " "));
        return texts.Any() ? string.Join(" ", texts) : null;
    }

    /// <summary>
    /// Prints what the screen shows: the scene, the texts outside buttons, the buttons (with their
    /// labels where these differ from their names), and in a level the player and the next wall.
    /// </summary>
    private void Look()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

        var texts = SceneManager.AllRootObjects().SelectMany(r => r.GetComponentsInChildren<Text>())
            .Where(t => t.enabled && !string.IsNullOrWhiteSpace(t.text) && !t.GetComponentInParent<Button>())
            .Select(t => t.text.Replace("\n", " "));
        Console.WriteLine("Texts: " + (texts.Any() ? string.Join(" | ", texts) : "none"));

        var buttons = Buttons().Select(b =>
        {
            string label = Label(b);
            // A label is shown only when it differs from the name: a button named Next whose text
            // reads Next prints as Next, while Level3 with the text "3" prints as Level3 "3".
            string shown = label == null || Same(label, b.name) ? b.name : $"{b.name} \"{label}\"";
            return IsOpen(b) ? shown : shown + " (locked)";
        });
        Console.WriteLine("Buttons: " + (buttons.Any() ? string.Join(", ", buttons) : "none"));
        foreach (var grid in Object.FindObjectsOfType<GridLayoutGroup>())
            Console.WriteLine($"{grid.name} layout: {(grid.constraint == GridLayoutGroup.Constraint.Flexible ? "flexible" : grid.constraintCount + (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount ? " columns" : " rows"))}");

        var camera = Camera.main;
        if (camera)
            Console.WriteLine($"Screen: {Screen.width}x{Screen.height}, field of view {camera.fieldOfView:F0}");

        var ground = Object.FindObjectOfType<LocationGridController>();
        if (ground)
            Console.WriteLine($"Sky: {RenderSettings.skybox.name}, ground: {ground.GetComponentInChildren<Renderer>().sharedMaterial.name}");

        var music = Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.loop).Select(a => $"{a.clip.name} (volume {a.volume:F1})");
        if (music.Any())
            Console.WriteLine("Music: " + string.Join(", ", music));

        foreach (var deformer in Object.FindObjectsOfType<MeshDeformer>())
        {
            // The dent is the largest distance between a current vertex and the same vertex of a
            // fresh SceneKit cube, so the deformed mesh must be built from CubeMesh; a different
            // vertex count gives 0, which prints as smooth.
            var vertices = deformer.GetComponent<MeshFilter>().sharedMesh.vertices;
            var original = SceneKit.CubeMesh().vertices;
            float dent = vertices.Length == original.Length ? vertices.Zip(original, (a, b) => (a - b).magnitude).Max() : 0;
            Console.WriteLine(deformer.name + ": " + (dent < 0.005f ? "smooth" : $"dented {dent:F2}"));
        }

        foreach (var dressed in Object.FindObjectsOfType<MaterialController>())
        {
            var materials = dressed.GetComponentsInChildren<Renderer>(true).Select(r => r.sharedMaterial).Where(m => m).ToList();
            // A material is named by its texture, else by the first MyColors value whose pooled
            // colour equals its colour exactly, else as plain. Repeated names print once, and any
            // positive _EffectAmount adds greyed.
            var names = materials.Select(m => m.mainTexture ? m.mainTexture.name
                : Enum.GetValues(typeof(MyColors)).Cast<MyColors>().Where(c => MaterialPool.GetColor(c) == m.color).Select(c => c.ToString()).FirstOrDefault() ?? "plain");
            Console.WriteLine($"{dressed.name} wears: {(materials.Any() ? string.Join(", ", names.Distinct()) : "nothing")}"
                + (materials.Any(m => m.GetFloat("_EffectAmount") > 0) ? " (greyed)" : ""));
        }

        LevelLook.Print();
        LevelPickups.Print();
    }
}
