using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests() => Host.Clear();

    static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++) Host.Frame(deltaTime);
    }

    static GameObject At(string name, float x, float y, float z)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static Collider Player() => new GameObject("player") { tag = "Player" }.AddComponent<BoxCollider>();

    static List<GameObject> Digit() => Enumerable.Range(0, 7).Select(i => Cube("segment")).ToList();

    static GameObject Cube(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static Color ColorOf(GameObject g) => g.GetComponent<MeshRenderer>().material.color;

    // The segments of a digit, 1 for lit (alpha 1) and 0 for unlit (alpha 0.3).
    static string Segments(List<GameObject> digit) => string.Concat(digit.Select(s => ColorOf(s).a == 1f ? '1' : ColorOf(s).a == 0.3f ? '0' : '?'));

    // The cable cubes in the order they were laid, 1 for lit (red).
    static string Lights() => string.Concat(Host.Objects.Where(g => g.name == "cube(Clone)").Select(c => ColorOf(c).r == 1f ? '1' : '0'));

    static T Lay<T>(float x, float z, params (string, object)[] fields) where T : Cable, new() =>
        At(typeof(T).Name, x, 0, z).AddComponent<T>(fields.Concat(new (string, object)[] {
            ("SpaceBetweenPin", 1f), ("PinSize", 1f), ("cube", Cube("cube")), ("timeBeforeIllumination", 0.1f) }).ToArray());

    // A switch whose output is a cable that outputs to a last cable, four cubes from each.
    static (Switch, GameObject button, GameObject token, GameObject distribute) SwitchedChain()
    {
        var last = Lay<Cable>(2, 2);
        var middle = Lay<Cable>(2, 0, ("Output", new List<GameObject> { last.gameObject }));
        var button = At("button", 0, 3, 0);
        var token = new GameObject("token");
        token.AddComponent<Destroy>();
        var distribute = new GameObject("distribute");
        var sw = Lay<Switch>(0, 0, ("button", button), ("Token", token), ("distribute", distribute), ("Output", new List<GameObject> { middle.gameObject }));
        return (sw, button, token, distribute);
    }

    [Fact]
    public void Battery_counts_down_on_two_digits_then_signals_death()
    {
        var (first, second) = (Digit(), Digit());
        var battery = new GameObject("MechaSpider").AddComponent<Battery>(
            ("FirstNumber", first), ("SecondNumber", second), ("OnePercentTime", 1f), ("NumberColor", new Color(0, 1, 0)));
        var died = false;
        battery.onDeath += (sender, args) => died = true;

        Host.Frame(1f);
        Assert.Equal(("1111001", "1110111"), (Segments(first), Segments(second))); // 29
        Assert.Equal(new Color(0, 1, 0, 1), ColorOf(first[0]));
        Host.Frame(1f);
        Assert.Equal(("1111001", "1111111"), (Segments(first), Segments(second))); // 28
        Frames(8, 1f);
        Assert.Equal(("1111001", "1011111"), (Segments(first), Segments(second))); // 20
        Frames(21, 1f);
        Assert.False(died);
        Host.Frame(1f);
        Assert.True(died);
    }

    [Fact]
    public void Robot_falls_apart_when_its_battery_dies()
    {
        var spider = new GameObject("MechaSpider");
        spider.AddComponent<Battery>(("FirstNumber", Digit()), ("SecondNumber", Digit()), ("OnePercentTime", 0.1f));
        var parts = Enumerable.Range(0, 3).Select(i => new GameObject("part")).ToList();
        parts.ForEach(p => { p.transform.SetParent(spider.transform); p.AddComponent<Rigidbody>(); });
        parts[0].AddComponent<BoxCollider>();
        parts[0].AddComponent<Death>(("MechaSpider", spider), ("Gravity", false));
        var legs = parts.Skip(1).Select(p => p.AddComponent<MeshCollider>()).ToList();
        var bodies = parts.Select(p => p.GetComponent<Rigidbody>()).ToList();

        Host.Frame(0.1f);
        Assert.All(legs, c => Assert.False(c.enabled));
        Assert.All(bodies.Skip(1), b => Assert.True(b.isKinematic && !b.useGravity));
        Assert.True(!bodies[0].isKinematic && bodies[0].useGravity);

        Frames(32, 0.1f);
        Assert.All(legs, c => Assert.True(c.enabled));
        Assert.All(bodies, b => Assert.False(b.isKinematic));
        Assert.False(parts[0].GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void Cables_snap_to_the_grid_lay_cubes_and_pass_the_light_on()
    {
        var end = Lay<Cable>(6, 6);
        var next = Lay<Cable>(6, 2, ("Output", new List<GameObject> { end.gameObject }));
        var emitter = Lay<Cable>(5.9f, 0.4f, ("Output", new List<GameObject> { next.gameObject }), ("Emiter", true));
        emitter.transform.position += new Vector3(0, 3, 0);

        Host.Frame(0.1f);
        Assert.Equal((4f, 1f, 0f), (emitter.transform.position.x, emitter.transform.position.y, emitter.transform.position.z));
        Assert.Equal("000000100000", Lights()); // next's six cubes are laid first, then the emitter's
        Frames(5, 0.1f);
        Assert.Equal("000000111111", Lights());
        Host.Frame(0.1f);
        Assert.Equal("100000111111", Lights());
        var firstOfNext = Host.Objects.First(g => g.name == "cube(Clone)").transform.position;
        Assert.Equal((6f, 2f), (firstOfNext.x, firstOfNext.z));
    }

    [Fact]
    public void Pressure_switch_sinks_lights_the_cables_and_darkens_them_cable_after_cable()
    {
        var (sw, button, token, distribute) = SwitchedChain();
        var player = Player();
        Host.Frame(0.1f);
        Assert.False(distribute.activeSelf);
        Host.Trigger(token, "OnTriggerEnter", player);

        Host.Trigger(sw.gameObject, "OnTriggerEnter", player);
        Assert.True(distribute.activeSelf);
        Frames(10, 0.1f);
        Assert.InRange(button.transform.position.y, 0.79f, 1f);
        Assert.Equal("11111111", Lights());

        Host.Trigger(sw.gameObject, "OnTriggerExit", player);
        Frames(3, 0.1f);
        Assert.Equal("11110000", Lights()); // the switch's own path is dark, the next cable's still lit
        Frames(4, 0.1f);
        Assert.Equal("00000000", Lights());
        Frames(4, 0.1f);
        Assert.InRange(button.transform.position.y, 3f, 3.21f);
    }

    [Fact]
    public void Token_is_picked_up_by_the_player()
    {
        var token = new GameObject("token");
        token.AddComponent<Destroy>();
        Host.Trigger(token, "OnTriggerEnter", Player());
        Assert.True(token == null);
    }

    [Fact]
    public void Teleporter_moves_the_player_then_cools_down()
    {
        var player = Player();
        var end = At("tpEnd", 10, 0, 0);
        var endCollider = end.AddComponent<BoxCollider>();
        var sound = new AudioClip { name = "teleport" };
        var source = new GameObject("speaker").AddComponent<AudioSource>();
        var tp = new GameObject("teleporter");
        tp.AddComponent<teleporter>(("tpEnd", end), ("TpEndCollider", endCollider), ("timer", 1f), ("source", source), ("teleportationSound", sound));
        Host.Frame(0.25f);

        Host.Trigger(tp, "OnTriggerEnter", player);
        Assert.Equal(10f, player.transform.position.x);
        Assert.Equal(new[] { sound }, source.played);
        Frames(2, 0.25f);
        Assert.False(endCollider.enabled);
        player.transform.position = new Vector3(0, 0, 0);
        Host.Trigger(tp, "OnTriggerEnter", player);
        Assert.Equal(0f, player.transform.position.x);

        Frames(3, 0.25f);
        Assert.True(endCollider.enabled);
        Host.Trigger(tp, "OnTriggerEnter", player);
        Assert.Equal(10f, player.transform.position.x);
    }

    [Fact]
    public void Player_walks_with_W_A_S_D()
    {
        var player = new GameObject("player");
        var animator = player.AddComponent<Animator>();
        var source = player.AddComponent<AudioSource>();
        var steps = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "step" + i }).ToList();
        player.AddComponent<movement>(("a", animator), ("source", source), ("audio", steps));

        Host.Held.Add(KeyCode.W);
        Frames(3, 0.05f);
        Assert.Equal(3f, player.transform.position.z);
        Assert.True(animator.GetBool("Move"));
        Assert.Equal(3, source.played.Count(steps.Contains));
        foreach (var (key, x, z) in new[] { (KeyCode.D, 1f, 3f), (KeyCode.S, 1f, 2f), (KeyCode.A, 0f, 2f) })
        {
            Host.Held.Clear();
            Host.Held.Add(key);
            Host.Frame(0.05f);
            Assert.Equal((x, z), (player.transform.position.x, player.transform.position.z));
        }
        Host.Held.Clear();
        Frames(2, 0.05f);
        Assert.False(animator.GetBool("Move"));
        Assert.Equal(2f, player.transform.position.z);
    }

    [Fact]
    public void Play_button_turns_truc_and_asks_for_the_level()
    {
        var truc = new GameObject("truc");
        var play = new GameObject("Play");
        var button = play.AddComponent<Button>();
        play.AddComponent<Play>(("truc", truc), ("zingzing3000", 1));
        Host.Frame(0.01f);

        button.onClick.Invoke();
        Assert.False(button.interactable);
        Assert.Equal(1, Host.RequestedScene);
        Assert.Equal(358f, truc.transform.eulerAngles.z);
        Frames(70, 0.01f);
        Assert.Equal(295f, truc.transform.eulerAngles.z);
    }

    [Fact]
    public void Escape_quits_from_the_menu()
    {
        new GameObject("quit").AddComponent<Quit>();
        Host.Frame(0.1f);
        Assert.False(Host.Quitting);
        Host.Pressed.Add(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void Escape_returns_to_the_menu()
    {
        new GameObject("escape").AddComponent<Escape>();
        Host.Frame(0.1f);
        Assert.Null(Host.RequestedScene);
        Host.Pressed.Add(KeyCode.Escape);
        Host.Frame(0.1f);
        Assert.Equal(0, Host.RequestedScene);
    }

    [Fact]
    public void Passage_leads_to_the_credits()
    {
        var passage = new GameObject("passage");
        passage.AddComponent<passageCredit>();
        Host.Trigger(passage, "OnTriggerEnter", Player());
        Assert.Equal(2, Host.RequestedScene);
    }

    [Fact]
    public void Credits_scroll_up_to_500()
    {
        var board = At("board", 0, 497, 0);
        new GameObject("credits").AddComponent<CreditScroll>(("scrollBoard", board), ("scrollDelay", 0.5f));
        var heights = Enumerable.Range(0, 4).Select(i => { Host.Frame(0.5f); return board.transform.position.y; });
        Assert.Equal(new[] { 498f, 499f, 500f, 500f }, heights.ToArray());
    }

    [Fact]
    public void Camera_glides_to_its_end_point()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var end = At("end", 0, 0, 10);
        new GameObject("mover").AddComponent<MoveCamera>(("endPoint", end), ("speedster", 4f), ("cam", camera));
        var depths = Enumerable.Range(0, 4).Select(i => { Host.Frame(0.1f); return camera.transform.position.z; });
        Assert.Equal(new[] { 4f, 8f, 10f, 10f }, depths.ToArray());
    }

    [Fact]
    public void Sounds_are_looked_up_by_name()
    {
        var clips = new List<AudioClip> { new AudioClip { name = "jump" }, new AudioClip { name = "teleport" } };
        var sounds = new GameObject("sounds").AddComponent<SoundManager>(("Clip", clips));
        var source = new GameObject("speaker").AddComponent<AudioSource>();

        sounds.GimmeSound("teleport", source);
        Assert.Same(clips[1], source.clip);
        Assert.Same(clips[0], sounds.GimmeClip("jump"));
        sounds.GimmeSound("nothing", source);
        Assert.Same(clips[1], source.clip);
        Assert.Null(sounds.GimmeClip("nothing"));
    }

    // The rules and error paths that the jobs rest on.

    [Fact]
    public void Switch_does_nothing_while_the_token_is_there()
    {
        var (sw, button, token, distribute) = SwitchedChain();
        var player = Player();
        Host.Frame(0.1f);
        foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
            Host.Trigger(sw.gameObject, message, player);
        Frames(10, 0.1f);
        Assert.Equal(3f, button.transform.position.y);
        Assert.Equal("00000000", Lights());
        Assert.False(distribute.activeSelf);
    }

    [Fact]
    public void Two_cables_that_point_at_each_other_share_one_path()
    {
        var toB = new List<GameObject>();
        var a = Lay<Cable>(0, 0, ("Output", toB));
        toB.Add(Lay<Cable>(2, 0, ("Output", new List<GameObject> { a.gameObject })).gameObject);
        Host.Frame(0.1f);
        Assert.Equal("0000", Lights());
    }

    [Fact]
    public void Contacts_from_objects_not_tagged_Player_are_ignored()
    {
        var box = new GameObject("box").AddComponent<BoxCollider>();
        var token = new GameObject("token");
        token.AddComponent<Destroy>();
        var passage = new GameObject("passage");
        passage.AddComponent<passageCredit>();
        var tp = new GameObject("teleporter");
        tp.AddComponent<teleporter>(("tpEnd", At("tpEnd", 10, 0, 0)), ("TpEndCollider", box), ("timer", 1f));
        Host.Frame(0.1f);

        foreach (var target in new[] { token, passage, tp }) Host.Trigger(target, "OnTriggerEnter", box);
        Assert.False(token == null);
        Assert.Null(Host.RequestedScene);
        Assert.Equal(0f, box.transform.position.x);
    }
}
