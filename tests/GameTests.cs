// What the game does, through the levels as the example builds them and the stand-in's frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    // The level is built at the end of this frame; its scripts start in the next.
    static void Load(string level) {
        Levels.Register();
        Application.LoadLevel(level);
        Application.Frame();
    }

    static void Frames(int count) {
        for (int i = 0; i < count; i++)
            Application.Frame();
    }

    static void Press(string button) {
        Input.ButtonsDown.Add(button);
        Application.Frame();
    }

    // Runs frames until done, failing after max of them; returns how many ran.
    static int RunUntil(Func<bool> done, int max = 3600) {
        int frames = 0;
        for (; frames < max && !done(); frames++)
            Application.Frame();
        Assert.True(done());
        return frames;
    }

    static T[] All<T>() where T : Component => Object.FindObjectsOfType<T>();
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();
    static T Gui<T>(string name) where T : Component => All<T>().Single(t => t.name == name);
    static bool Live(Component component) => All<Component>().Contains(component);
    static bool InState(Player player, string state) => player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    static T PlaceOnPlayer<T>(GameObject[] prefabs) where T : Component {
        var prefab = prefabs.First(p => p.GetComponent<T>() != null);
        return ((GameObject)Object.Instantiate(prefab, Find<Player>().transform.position, Quaternion.identity)).GetComponent<T>();
    }

    // A floor obstacle, as it lies once landed, on the player.
    static void TripPlayer() {
        PlaceOnPlayer<FloorObstacle>(Find<ObstacleSystem>().FloorObstacles).collider2D.isTrigger = true;
        Frames(1);
    }

    [Fact]
    public void TitleShowsTheCursorExitQuitsAndJumpStartsNormalMode() {
        Load("Title");
        Frames(1);
        Assert.True(Screen.showCursor);
        Press("Exit");
        Assert.True(Application.HasQuit);
        Press("Jump");
        Assert.Equal("NormalMode", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerRunsEverFasterAndTheHudShowsIt() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        player.IsInvincible = true;
        Assert.Equal(player.StartSpeed, player.Speed);
        Frames(60);
        Assert.True(player.Speed > player.StartSpeed && player.DistanceRunned > player.StartSpeed);
        // AccelAccel is per second.
        Assert.Equal(61 * player.AccelAccel * Time.deltaTime, player.Acceleration, 3);
        Assert.Equal(string.Format("{0:0}m >", player.DistanceRunned), Gui<GUIText>("Distance").text);
        Assert.Equal(string.Format("{0:0}m/s", player.Speed), Gui<GUIText>("Speed").text);
        Frames(360);
        Assert.Equal(player.MaxAcceleration, player.Acceleration);
    }

    [Fact]
    public void PlayerJumpsAndLands() {
        Load("NormalMode");
        Frames(2);
        var player = Find<Player>();
        Press("Jump");
        Assert.True(player.rigidbody2D.velocity.y > 0 && InState(player, "Player_Jumping"));
        Assert.Same(player.JumpSound, player.audio.clip);
        Frames(1);
        Assert.False(player.IsGrounded);
        RunUntil(() => player.IsGrounded, 120);
        Assert.True(InState(player, "Player_Running"));
        Assert.Same(player.LandingSound, player.audio.clip);
    }

    [Fact]
    public void ObstaclesSpawnSlideRiseAndGoThroughTheFire() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        player.IsInvincible = true;
        Assert.Single(All<Obstacle>());
        Obstacle ceiling = null;
        RunUntil(() => (ceiling = All<CeilingObstacle>().FirstOrDefault()) != null);
        Assert.True(ceiling.transform.position.x >= 35);
        Frames(2);
        Assert.Equal(-player.Speed, ceiling.rigidbody2D.velocity.x);
        RunUntil(() => All<Obstacle>().Last() != ceiling);
        Assert.True(ceiling.transform.position.x < 19);
        RunUntil(() => ceiling.collider2D.isTrigger, 60);
        Assert.Equal(3.5f, ceiling.transform.position.y, 2);
        RunUntil(() => !Live(ceiling));
        Assert.True(ceiling.transform.position.x < Find<Fire>().transform.position.x - 1);
    }

    [Fact]
    public void ObstacleTripsThePlayerAndIsKnockedAway() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        RunUntil(() => player.IsTripping);
        float speed = player.Speed;
        var obstacle = All<FloorObstacle>().Single(o => o.rigidbody2D.velocity.x == o.DestroyVelocity);
        Assert.True(player.rigidbody2D.velocity.y <= 0);
        Frames(9);
        Assert.True(player.Speed < speed);
        Assert.InRange(obstacle.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        Frames(10);
        Assert.False(Live(obstacle));
    }

    [Fact]
    public void FireCatchesThePlayerStopsAtTheFireWallAndOnlyThenJumpRestarts() {
        Load("NormalMode");
        var fire = Find<Fire>();
        fire.StartDistance = 30;
        Frames(2);
        var player = Find<Player>();
        float distance = fire.DistanceToPlayer;
        Frames(1);
        Assert.Equal(distance + (player.Speed - fire.Speed) * Time.deltaTime, fire.DistanceToPlayer, 3);
        Assert.Equal(string.Format("< {0:0}m", fire.DistanceToPlayer), Gui<GUIText>("DistanceFire").text);
        Assert.Equal(1 - fire.DistanceToPlayer / Find<HUD>().MaxWarningDistance, Gui<GUITexture>("Warning").color.a, 3);

        RunUntil(() => player.IsDead);
        Frames(1);
        Assert.Equal(0, player.Speed);
        Assert.Equal("< 0m", Gui<GUIText>("DistanceFire").text);
        Assert.Equal(0, Gui<GUITexture>("Warning").color.a);
        Assert.False(Gui<GUITexture>("GameOver").enabled);
        Press("Jump");
        Assert.Same(player, Find<Player>());
        RunUntil(() => !fire.Running, 600);
        Frames(1);
        Assert.True(Gui<GUITexture>("GameOver").enabled);
        Press("Jump");
        Frames(1);
        Assert.NotSame(player, Find<Player>());
    }

    [Fact]
    public void PowerupsComeAfterTheInitialTimeDriftAndGoThroughTheFire() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        player.IsInvincible = true;
        float seconds = RunUntil(() => Find<Powerup>() != null, 31 * 60) * Time.deltaTime;
        Assert.InRange(seconds, 19.9f, 30.1f);
        var first = Find<Powerup>();
        float x = first.transform.position.x;
        Frames(1);
        Assert.Equal(x - player.Speed * 0.5f * Time.deltaTime, first.transform.position.x, 3);
        RunUntil(() => All<Powerup>().Length == 2);
        Assert.True(first.transform.position.x < 19);
        RunUntil(() => !Live(first));
        Assert.True(first.transform.position.x < Find<Fire>().transform.position.x - 1);
    }

    [Fact]
    public void SpeedPowerupGivesMaxSpeed() {
        Load("NormalMode");
        Frames(1);
        var powerup = PlaceOnPlayer<SpeedPowerup>(Find<PowerupSystem>().Powerups);
        Frames(2);
        Assert.Equal(Find<Player>().MaxSpeed, Find<Player>().Speed);
        Assert.False(Live(powerup));
    }

    [Fact]
    public void InvinciblePowerupLastsItsTimeWhileFading() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        var powerup = PlaceOnPlayer<InvinciblePowerup>(Find<PowerupSystem>().Powerups);
        Frames((int)(powerup.InvincibleTime / 2 / Time.deltaTime));
        Assert.True(player.IsInvincible);
        Assert.InRange(powerup.GetComponent<SpriteRenderer>().color.a, 0.45f, 0.55f);
        RunUntil(() => !player.IsInvincible, 310);
        Frames(1);
        Assert.False(Live(powerup));
    }

    [Fact]
    public void ExitInNormalModeGoesBackToTitle() {
        Load("NormalMode");
        Frames(1);
        Press("Exit");
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void OneBackgroundMusicOutlivesLevelLoads() {
        Load("Title");
        var music = Assert.Single(All<BackgroundMusic>());
        Load("NormalMode");
        Load("Title");
        Assert.Same(music, Assert.Single(All<BackgroundMusic>()));
    }

    [Fact]
    public void GuiScalesWithTheScreenHeight() {
        Load("NormalMode");
        Screen.height = 1200;
        Frames(1);
        Screen.height = 600;
        var text = Find<ScalableGUIText>();
        Assert.Equal(text.FontSize * 2, text.GetComponent<GUIText>().fontSize);
        Assert.Equal(text.PixelOffset.y * 2, text.GetComponent<GUIText>().pixelOffset.y);
        var texture = Find<ScalableGUITexture>();
        Assert.Equal(texture.PixelInset.height * 2, texture.GetComponent<GUITexture>().pixelInset.height);
    }

    [Fact]
    public void NoJumpWhileTrippingOrInTheAir() {
        Load("NormalMode");
        Frames(2);
        var player = Find<Player>();
        TripPlayer();
        Press("Jump");
        Assert.True(player.rigidbody2D.velocity.y <= 0);
        RunUntil(() => !player.IsTripping, 60);
        Press("Jump");
        Frames(10);
        float velocity = player.rigidbody2D.velocity.y;
        Press("Jump");
        Assert.True(velocity > 0 && player.rigidbody2D.velocity.y < velocity);
    }

    [Fact]
    public void NoTripWhileInvincibleTrippingOrDead() {
        Load("NormalMode");
        Frames(1);
        var player = Find<Player>();
        player.IsInvincible = true;
        TripPlayer();
        Assert.False(player.IsTripping);
        player.IsInvincible = false;
        TripPlayer();
        float acceleration = player.Acceleration;
        TripPlayer();
        Assert.Equal(acceleration + player.AccelAccel * Time.deltaTime, player.Acceleration);

        Load("NormalMode");
        Find<Fire>().StartDistance = 0;
        Frames(2);
        TripPlayer();
        Assert.False(Find<Player>().IsTripping);
    }

    [Fact]
    public void TouchThatBeganCountsAsJump() {
        Load("Title");
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
        Frames(1);
        Assert.Equal("Title", Application.loadedLevelName);
        Input.touches[0].phase = TouchPhase.Began;
        Frames(1);
        Input.touches = new Touch[0];
        Assert.Equal("NormalMode", Application.loadedLevelName);
    }
}
