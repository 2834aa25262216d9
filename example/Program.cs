// Does the engine's part: builds the two levels as their scenes would hold them, runs the frames, reads the keys.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Levels {
    public static void Register() {
        Application.Levels["Title"] = BuildTitle;
        Application.Levels["NormalMode"] = BuildNormalMode;
    }

    static void BuildTitle() {
        new GameObject("Title").AddComponent<Title>();
        var music = new GameObject("BackgroundMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusic>();
    }

    static void BuildNormalMode() {
        var player = Box("Player", "Player", 0, -3, 1, 2, false, 10);
        player.AddComponent<Animator>().Next["Player_Tripping"] = "Player_Running";
        player.AddComponent<AudioSource>();
        var script = player.AddComponent<Player>();
        script.StartSpeed = 10;
        script.JumpSound = new AudioClip();
        script.LandingSound = new AudioClip();

        Box("Fire", "Fire", -200, 0, 2, 12, true, 0).AddComponent<Fire>().Speed = 27;
        Box("FireWall", "FireWall", 20, 0, 2, 12, true);
        Box("Floor", "Ground", 0, -5, 100, 2, false);
        Box("Ceiling", "Ground", 0, 5, 100, 2, false);

        var obstacles = new GameObject("ObstacleSystem").AddComponent<ObstacleSystem>();
        obstacles.FloorObstacles = new[] { Prefab<FloorObstacle>(false) };
        obstacles.CeilingObstacles = new[] { Prefab<CeilingObstacle>(false) };
        var powerups = new GameObject("PowerupSystem").AddComponent<PowerupSystem>();
        powerups.Powerups = new[] { Prefab<SpeedPowerup>(true), Prefab<InvinciblePowerup>(true) };

        string[] texts = { "Distance", "DistanceFire", "Speed" };
        for (int i = 0; i < texts.Length; i++) {
            var text = Gui<GUIText, ScalableGUIText>(texts[i]);
            text.FontSize = 30;
            text.PixelOffset = new Vector2(20 + 270 * i, 560);
        }
        Gui<GUITexture, ScalableGUITexture>("GameOver").PixelInset = new Rect(200, 200, 400, 200);
        Gui<GUITexture, ScalableGUITexture>("Warning").PixelInset = new Rect(20, 420, 100, 100);
        new GameObject("HUD").AddComponent<HUD>();
    }

    // A box collider centred at (x, y), with a Rigidbody2D of that gravity scale unless it is null.
    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger, float? gravity = null, bool prefab = false) {
        var box = new GameObject(name, prefab) { tag = tag };
        box.transform.position = new Vector3(x, y);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        if (gravity != null)
            box.AddComponent<Rigidbody2D>().gravityScale = gravity.Value;
        return box;
    }

    static GameObject Prefab<T>(bool powerup) where T : Component, new() {
        var prefab = Box(typeof(T).Name, "Untagged", 0, 0, 1, 1, powerup, powerup ? 0 : null, true);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<T>();
        return prefab;
    }

    static S Gui<T, S>(string name) where T : Component, new() where S : Component, new() {
        var gui = new GameObject(name);
        gui.AddComponent<T>();
        return gui.AddComponent<S>();
    }
}

public static class Program {
    public static void Main() {
        var keys = new ConcurrentQueue<char>();
        bool ended = false;
        new Thread(() => {
            int key;
            while ((key = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar) >= 0)
                keys.Enqueue((char)key);
            ended = true;
        }) { IsBackground = true }.Start();

        Levels.Register();
        Application.LoadLevel("Title");
        var clock = Stopwatch.StartNew();
        for (int frame = 0; !Application.HasQuit && !(ended && keys.IsEmpty); frame++) {
            if (keys.TryDequeue(out char key))
                Input.ButtonsDown.Add(key == ' ' ? "Jump" : key == '\x1b' ? "Exit" : "");
            Application.Frame();
            // The loaded level, the text of each GUIText and the name of each GUITexture that shows.
            if (frame % 30 == 0)
                Console.WriteLine(string.Join(" | ", new[] { Application.loadedLevelName }
                    .Concat(Object.FindObjectsOfType<GUIText>().Select(t => t.text))
                    .Concat(Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled && t.color.a > 0).Select(t => t.name))));
            var wait = TimeSpan.FromSeconds((frame + 1) * Time.deltaTime) - clock.Elapsed;
            if (wait > TimeSpan.Zero)
                Thread.Sleep(wait);
        }
    }
}
