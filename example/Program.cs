// The start: it plays the engine's part. It makes each scene's objects in code, runs frames from
// typed commands and prints the screen as text after each one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Boot builds scene 0, the menu, and Print shows it before the first command is read.
        Boot();
        Print();
        string line;
        // The loop ends when a script sets Engine.quit, as Application.Quit does, or when input
        // runs out; a rejected command prints a message and runs no frame.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (Run(line))
                Print();
            else
                Console.WriteLine("unknown or malformed command: " + line);
        }
    }

    public static void Boot()
    {
        // Scene indices follow this list: ManuScene is 0, LevelsScene is 1, and Level1 to Level6
        // are 2 to 7, all six built by the same Level method.
        var order = new List<(string, Action)> { ("ManuScene", ManuScene), ("LevelsScene", LevelsScene) };
        for (int i = 1; i <= 6; i++)
            order.Add(("Level" + i, Level));
        Engine.Start(order);
    }

    // Runs one typed command; false, with no frame run, when it is unknown or malformed.
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        // at holds only for exactly three words whose last two parse as numbers; "down 0 2" gives
        // x 0 and y 2, while "down 0" leaves it false, so the case falls to default.
        bool at = w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y);
        switch (w.FirstOrDefault())
        {
            case "down" when at:
            case "up" when at:
                Input.mousePosition = new Vector3(x, y, 0);
                // A press sets down and a release sets up, never both; Engine.Frame clears them
                // after the frame, so Update sees each for one frame only.
                Input.down = w[0] == "down";
                Input.up = !Input.down;
                break;
            // Enum.TryParse also accepts numeric text, so IsDefined turns away a number such as 5
            // that names no key.
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode k) && Enum.IsDefined(k):
                Input.key = k;
                break;
            case "wait" when w.Length == 2 && float.TryParse(w[1], out x) && x >= 0:
                // Runs round(x*10) frames of 0.1 s: "wait 0.3" runs 3 and "wait 19" runs 190,
                // while "wait 0.04" runs none yet still counts as accepted; it stops early once a
                // script quits.
                for (int i = 0; i < Math.Round(x * 10) && !Engine.quit; i++)
                    Engine.Frame(0.1f);
                // Returns here, so wait doesn't add the one extra frame that the other commands
                // get.
                return true;
            case "send" when w.Length == 3 && GameObject.Find(w[1]) is GameObject g:
                // Find sees only active objects; every script on the object with a public
                // parameterless method of that name is called, and with none the command is
                // rejected before any frame runs.
                var scripts = g.components.OfType<MonoBehaviour>().Where(m => m.GetType().GetMethod(w[2], Type.EmptyTypes) != null).ToList();
                if (scripts.Count == 0)
                    return false;
                scripts.ForEach(m => m.GetType().GetMethod(w[2], Type.EmptyTypes).Invoke(m, null));
                break;
            default:
                return false;
        }
        // Every other command ends in one 0.1 s frame, so scripts see the press, release, key or
        // sent call in Update, and any scene load it asked for happens at this frame's end.
        Engine.Frame(0.1f);
        return true;
    }

    public static void Print()
    {
        Console.WriteLine($"== {Application.loadedLevelName}  timeScale {Time.timeScale}  volume {AudioListener.volume}");
        // Objects print in creation order, so one kept from an earlier scene comes first; inactive
        // ones, such as hidden panels and their buttons, are left out.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            SpriteRenderer s = o.GetComponent<SpriteRenderer>();
            TextMesh t = o.GetComponent<TextMesh>();
            // s and t use Object's bool conversion, which is false when absent or destroyed;
            // "locked" marks a box collider turned off, and objects without one print nothing
            // there.
            Console.WriteLine($"  {o.name} {o.transform.position}" + (s ? " " + s.color : "") + (t ? $" \"{t.text}\" {t.color}" : "")
                + (o.GetComponent<BoxCollider>()?.enabled == false ? " locked" : ""));
        }
    }

    static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name, parent, tag);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Button(string name, float x, float y, GameObject parent = null)
    {
        GameObject b = Make(name, x, y, 0, parent);
        b.AddComponent<SpriteRenderer>();
        b.AddComponent<BoxCollider>();
        return b;
    }

    static void ManuScene()
    {
        // Tagged MainCamera so Camera.main finds it; the menu script is also handed it directly.
        Camera cam = Make("Main Camera", 0, 0, -10, null, "MainCamera").AddComponent<Camera>();
        Make("music", 0, 0).AddComponent<Forever>();
        Make("menu", 0, 0).AddComponent<ManuSceneScript>().cam = cam;
        // Each button's box is one unit wide, so a point within half a unit of its centre lies
        // inside it, as "up 0 2" does for play.
        Button("play", 0, 2);
        Button("more", 0, 0);
        Button("rate", 0, -2);
    }

    static void LevelsScene()
    {
        Make("Main Camera", 0, 0, -10, null, "MainCamera").AddComponent<Camera>();
        // Level buttons "1" to "6" lie at x = i*2-7, that is -5, -3, -1, 1, 3 and 5 on y 0; the
        // gaps between their unit boxes mean x 0 hits none.
        GameObject[] levels = Enumerable.Range(1, 6).Select(i => Button(i.ToString(), i * 2 - 7, 0)).ToArray();
        foreach (GameObject l in levels)
        {
            // Each starts grey with its collider off, so Print marks it locked and raycasts skip
            // it until a script turns it on.
            l.GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f);
            l.GetComponent<BoxCollider>().enabled = false;
        }
        Make("levels", 0, 0).AddComponent<LevelsScript>().levels = levels;
        Button("back", 0, -3);
    }

    // Each level: a timer above the three panels, one row each, so no two shown buttons overlap;
    // the arena lies under the level camera, far from the buttons.
    static void Level()
    {
        // Neither camera made here is tagged MainCamera; this one stands over the arena, and the
        // UI camera sits at the menu's spot.
        Make("Level Camera", 100, 30, 100, null, "testCamera").AddComponent<Camera>();
        GameObject game = Make("game", 0, 0);
        GAMEStates states = game.AddComponent<GAMEStates>();
        game.AddComponent<ButtonsRaycasting>().uicam = Make("UI Camera", 0, 0, -10).AddComponent<Camera>();
        time timer = game.AddComponent<time>();
        // The pause button hangs under butttons, so turning that parent off hides it together with
        // any other child.
        states.butttons = Make("butttons", 0, 0);
        Button("pause", 6, 4, states.butttons);
        // Panels sit at y 2, 0 and -2, one row each, and start hidden; Panel sets the button
        // columns.
        states.pause = Panel("pause panel", 2, "resume", "menu");
        states.failed = Panel("failed panel", 0, "reply", "menu");
        states.complete = Panel("complete panel", -2, "next", "reply", "menu", "rate-us");
        timer.timever = 30;
        timer.timetext = Make("timer", 0, 5).AddComponent<TextMesh>();
        timer.timetext.color = Color.red;
        // Four walls, each 4 tall, close a 40 by 40 square around (100, 100) in x and z; the
        // characters start inside it at z 100, and the roamer at z 95.
        Wall("north wall", 100, 120, 40, 1);
        Wall("south wall", 100, 80, 40, 1);
        Wall("east wall", 120, 100, 1, 40);
        Wall("west wall", 80, 100, 1, 40);
        var run = new RuntimeAnimatorController();
        // The runner's Animator holds the very controller its script gets as run, while the
        // walker's holds another one, so that match is the only difference between them.
        Character("runner", 95, run, run);
        Character("walker", 105, run, new RuntimeAnimatorController());
        GameObject roamer = Make("roamer", 100, 0, 95);
        roamer.AddComponent<CharacterController>();
        roamer.AddComponent<charterscript1>();
    }

    static GameObject Panel(string name, float y, params string[] buttons)
    {
        GameObject p = Make(name, 0, y);
        for (int i = 0; i < buttons.Length; i++)
            Button(buttons[i], i * 2 - 3, y, p);
        // Hidden after its buttons are made; they stay active themselves, but their
        // activeInHierarchy follows the panel, so Find, Raycast and Print skip them until it is
        // shown.
        p.SetActive(false);
        return p;
    }

    static void Wall(string name, float x, float z, float width, float depth)
    {
        // The box measures width by 4 by depth, centred on the wall's position; walls get no
        // sprite, so Print shows no colour for them.
        Make(name, x, 0, z).AddComponent<BoxCollider>().size = new Vector3(width, 4, depth);
    }

    static void Character(string name, float x, RuntimeAnimatorController run, RuntimeAnimatorController held)
    {
        GameObject c = Make(name, x, 0, 100);
        c.AddComponent<CharacterController>();
        c.AddComponent<Animator>().runtimeAnimatorController = held;
        c.AddComponent<charterscript>().run = run;
    }
}
