// The start: does Unity's part for the game on the engine stand-in (stubs/UnityEngine). It builds in code
// the three scenes that the scripts name by index, loads the one a script asks for, and plays one fixed run,
// printing what the scripts did. Every cube and clip is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Action[] scenes = { Menu, Level, Credits };
    static Button play;
    static GameObject truc, player, token, sw, button, distribute, tp, spider, cube, board, mainCamera;
    static List<GameObject> tens, units;

    static void Main()
    {
        Load(0);
        Tick(0.1f);
        play.onClick.Invoke();
        Console.WriteLine($"Play clicked: button interactable {play.interactable}, truc turning (z {truc.transform.eulerAngles.z})");
        Tick(0.1f);

        Host.Held.Add(KeyCode.W);
        Tick(0.2f);
        Console.WriteLine($"holding W: player at {player.transform.position}, Move {player.GetComponent<Animator>().GetBool("Move")}");
        Host.Held.Clear();
        Tick(0.1f);
        Console.WriteLine($"no key: player at {player.transform.position}, Move {player.GetComponent<Animator>().GetBool("Move")}");

        Touch(token, "OnTriggerEnter");
        Console.WriteLine($"player touched the token: token gone {token == null}");
        Touch(sw, "OnTriggerEnter");
        Tick(1f);
        Console.WriteLine($"on the switch: button at y {button.transform.position.y:0.#}, {Lit()} cable cubes lit, distribute shown {distribute.activeSelf}");
        Touch(sw, "OnTriggerExit");
        Tick(1f);
        Console.WriteLine($"off the switch: button at y {button.transform.position.y:0.#}, {Lit()} cable cubes lit");

        Touch(tp, "OnTriggerEnter");
        Tick(0.05f);
        var tpEnd = tp.GetComponent<teleporter>().tpEnd;
        Console.WriteLine($"teleporter: player at {player.transform.position} (tpEnd {tpEnd.transform.position}), tpEnd's collider on {tpEnd.GetComponent<BoxCollider>().enabled}");

        var parts = spider.GetComponentsInChildren<Rigidbody>();
        while (parts.Any(p => p.isKinematic))
        {
            Tick(1f);
            Console.WriteLine($"battery: tens {Segments(tens)}, units {Segments(units)}");
        }
        Console.WriteLine($"MechaSpider died: {parts.Length} parts no longer kinematic, {spider.GetComponentsInChildren<MeshCollider>().Count(c => c.enabled)} mesh colliders on");

        Touch(GameObject.Find("passage"), "OnTriggerEnter");
        for (int second = 0; second < 2; second++)
        {
            Tick(1f);
            Console.WriteLine($"credits: board at y {board.transform.position.y}, camera at {mainCamera.transform.position}");
        }

        Host.Pressed.Add(KeyCode.Escape);
        Tick(0.05f);
        Host.Pressed.Add(KeyCode.Escape);
        Tick(0.05f);
        Console.WriteLine($"Escape in the menu: quit {Host.Quitting}");
    }

    // Runs frames of 0.05 s for the given time, and loads the scene that a script asked for.
    static void Tick(float seconds)
    {
        for (float t = 0.05f; t < seconds + 0.01f && !Host.Quitting; t += 0.05f)
        {
            Host.Frame(0.05f);
            if (Host.RequestedScene is int index) Load(index);
        }
    }

    static void Load(int index)
    {
        Host.Clear();
        scenes[index]();
        Console.WriteLine($"scene {index} loaded");
    }

    static void Touch(GameObject target, string message) => Host.Trigger(target, message, player.GetComponent<BoxCollider>());

    static int Lit() => Host.Objects.Count(g => g.name == "cube(Clone)" && g.GetComponent<MeshRenderer>().material.color.r == 1f);

    static string Segments(List<GameObject> digit) => string.Concat(digit.Select(s => s.GetComponent<MeshRenderer>().material.color.a == 1f ? '1' : '0'));

    static GameObject At(string name, float x, float y, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Cube(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static GameObject Part(string name)
    {
        var g = new GameObject(name);
        g.transform.SetParent(spider.transform);
        g.AddComponent<Rigidbody>();
        return g;
    }

    static GameObject Lay<T>(string name, float x, float z, params (string, object)[] fields) where T : Cable, new()
    {
        var g = At(name, x, 0, z);
        g.AddComponent<T>(fields.Concat(new (string, object)[] { ("SpaceBetweenPin", 1f), ("PinSize", 1f), ("cube", cube), ("timeBeforeIllumination", 0.05f) }).ToArray());
        return g;
    }

    static void Menu()
    {
        truc = new GameObject("truc");
        var playButton = new GameObject("Play");
        play = playButton.AddComponent<Button>();
        playButton.AddComponent<Play>(("truc", truc), ("zingzing3000", 1));
        new GameObject("Quit").AddComponent<Quit>();
    }

    static void Level()
    {
        player = new GameObject("player") { tag = "Player" };
        player.AddComponent<BoxCollider>();
        player.AddComponent<movement>(("a", player.AddComponent<Animator>()), ("source", player.AddComponent<AudioSource>()),
            ("audio", Enumerable.Range(1, 6).Select(i => new AudioClip { name = "footstep" + i }).ToList()));

        spider = At("MechaSpider", 10, 0, 10);
        tens = Enumerable.Range(0, 7).Select(i => Cube("segment")).ToList();
        units = Enumerable.Range(0, 7).Select(i => Cube("segment")).ToList();
        spider.AddComponent<Battery>(("FirstNumber", tens), ("SecondNumber", units), ("OnePercentTime", 0.25f), ("NumberColor", new Color(0, 1, 0)));
        var body = Part("body");
        body.AddComponent<BoxCollider>();
        body.AddComponent<Death>(("MechaSpider", spider), ("Gravity", true));
        Part("leg").AddComponent<MeshCollider>();
        Part("leg").AddComponent<MeshCollider>();

        token = new GameObject("token");
        token.AddComponent<Destroy>();
        button = At("button", 0, 3, 4);
        distribute = new GameObject("distribute");
        cube = Cube("cube");
        var last = Lay<Cable>("cable", 4, 8);
        var cable = Lay<Cable>("cable", 4, 4, ("Output", new List<GameObject> { last }));
        sw = Lay<Switch>("switch", 0, 4, ("Output", new List<GameObject> { cable }), ("button", button), ("Token", token), ("distribute", distribute));

        var tpEnd = At("tpEnd", 20, 0, 0);
        tp = new GameObject("teleporter");
        tp.AddComponent<teleporter>(("tpEnd", tpEnd), ("TpEndCollider", tpEnd.AddComponent<BoxCollider>()), ("timer", 2f),
            ("source", tp.AddComponent<AudioSource>()), ("teleportationSound", new AudioClip { name = "teleport" }));
        new GameObject("passage").AddComponent<passageCredit>();
        new GameObject("Escape").AddComponent<Escape>();
    }

    static void Credits()
    {
        board = At("board", 0, 485, 0);
        new GameObject("credits").AddComponent<CreditScroll>(("scrollBoard", board), ("scrollDelay", 0.1f));
        mainCamera = At("Main Camera", 0, 0, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<MoveCamera>(("endPoint", At("endPoint", 0, 5, 0)), ("speedster", 0.25f), ("cam", mainCamera.AddComponent<Camera>()));
        new GameObject("Escape").AddComponent<Escape>();
    }
}
