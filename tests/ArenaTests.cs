/*
 * Checks how dashers, balls and field pieces behave on their own once the constructor has started
 * play: reflection and sound on contact, trails, respawn, duplication, boosters, oscillation and
 * frame colouring. Each test builds its objects from the manager's prefabs or as bare objects
 * carrying one script. It drives contacts and triggers by hand and advances time with RunFrames or
 * Run. It then asserts on positions, velocities and colours, or on whether a destroyed object now
 * compares equal to null.
 */
using UnityEngine;
using Xunit;

/// <summary>What the dashers, the ball and the field pieces do by themselves, with time running.</summary>
public class ArenaTests : MotionSceneTest {
    public ArenaTests() => manager.PlayPause(true);

    [Fact]
    public void DasherReflectsOffBordersAndDashersWithSoundAndASlayerRemovesIt() {
        // Set on the prefab before Spawn because Instantiate copies public fields into the copy.
        manager.squareSloid.GetComponent<PlayerSolid>().launchDirection = LaunchDirectione.right;
        GameObject dasher = Spawn(manager.squareSloid);
        float x = 1;
        // The normal always opposes the current motion: x goes 1, -1, 1, -1, 1, so velocity.x is
        // expected at -2, 2, -2, 2, a reversal at the same speed after each tag. The loop ends
        // with x back at 1, which the Untagged check reuses.
        foreach (string tag in new[] { "Border", "Dasher", "RedDasher", "BlueDasher" }) {
            Hit(dasher, tag, new Vector2(-x, 0));
            x = -x;
            EngineHost.RunFrames();
            Assert.Equal(2 * x, dasher.GetComponent<Rigidbody2D>().velocity.x, 3);
        }
        Assert.True(dasher.GetComponent<AudioSource>().isPlaying);
        Hit(dasher, "Untagged", new Vector2(-x, 0));
        EngineHost.RunFrames();
        Assert.Equal(2 * x, dasher.GetComponent<Rigidbody2D>().velocity.x, 3);
        Hit(dasher, "Slayer", new Vector2(-x, 0));
        EngineHost.RunFrames();
        Assert.True(dasher == null);
    }

    [Fact]
    public void FloatDasherMovesReflectsLeavesATrailAndRespawnsAfterFourSeconds() {
        // Built by hand without a Rigidbody2D, so its movement comes from PlayerFloat itself: 1
        // unit in 0.5 s, then back to 0 in the next 0.5 s after the hit.
        var body = new GameObject("Float") { tag = "Dasher" };
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<AudioSource>();
        var script = body.AddComponent<PlayerFloat>();
        script.launchDirection = LaunchDirection.right;
        script.ColorMap = new[] { new Color(1, 0, 0) };
        script.collisionSound = new AudioClip();
        script.selfDestroy = true;
        script.leavePath = true;
        script.path = EngineHost.MakePrefab(new GameObject("Path"));
        script.path.AddComponent<SpriteRenderer>();
        Run(0.5f);
        Assert.Equal(1, body.transform.position.x, 1);
        Hit(body, "Border", new Vector2(-1, 0));
        Run(0.5f);
        Assert.Equal(0, body.transform.position.x, 1);
        Assert.True(body.GetComponent<AudioSource>().isPlaying);
        Assert.True(body.GetComponent<SpriteRenderer>().color.b < 0.5f);
        Assert.NotNull(GameObject.Find("Path"));
        // 0.5 + 0.5 + 3.1 = 4.1 s in all; the respawned object carries the same name, so Find
        // reaches it while the destroyed body compares equal to null.
        Run(3.1f);
        Assert.True(body == null);
        GameObject respawned = GameObject.Find("Float");
        Assert.Equal(2, respawned.transform.position.y);
        Assert.InRange(respawned.transform.position.x, -2.2f, 2.4f);
    }

    [Fact]
    public void RandomColourModesPaintAnOpaqueColourAtStart() {
        var body = new GameObject("Float");
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<PlayerFloat>().colorVarient = colorSwitch.random;
        manager.ballBounce.GetComponent<BallBouncer>().colorType = BallBouncer.colorSwitche.random;
        GameObject ball = Spawn(manager.ballBounce);
        foreach (GameObject painted in new[] { body, ball }) {
            Color color = painted.GetComponent<SpriteRenderer>().color;
            Assert.NotEqual(Color.white, color);
            Assert.Equal(1, color.a);
        }
    }

    [Fact]
    public void BallSoundsDuplicatesAndSelfDestructsByTheManagersSettings() {
        manager.DuplicationState("OnBorder");
        manager.selfDestroySeconds.text = "1";
        manager.selfDestroyInputChange();
        manager.leavePlankToggle.isOn = true;
        manager.ballBounce.GetComponent<BallBouncer>().leavePath = true;
        GameObject ball = Spawn(manager.ballBounce);
        Hit(ball, "Border", new Vector2(0, 1));
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Dasher").Length);
        Run(0.5f);
        Assert.True(ball.GetComponent<SpriteRenderer>().color.b < 1);
        Assert.NotNull(GameObject.Find("Path"));
        // With one second of self-destroy the ball is still there at 0.5 s and gone by 1.1 s,
        // while its plank stays.
        Run(0.6f);
        Assert.True(ball == null);
        Assert.NotNull(GameObject.Find("Plank"));
    }

    [Fact]
    public void SlayerBallsAreSilentAndASlayerRemovesABall() {
        manager.ballBounce.GetComponent<BallBouncer>().isSlayer = true;
        GameObject ball = Spawn(manager.ballBounce);
        Hit(ball, "Dasher", new Vector2(0, 1));
        Assert.False(ball.GetComponent<AudioSource>().isPlaying);
        Hit(ball, "Slayer", new Vector2(0, 1));
        EngineHost.RunFrames();
        Assert.True(ball == null);
    }

    [Fact]
    public void SpeedBoosterMultipliesADashersSpeedForFourSeconds() {
        var dasher = Spawn(manager.squareSloid).GetComponent<PlayerSolid>();
        // SendMessage reaches the booster's trigger method even if it is private; speed 2 becomes
        // 2.8, a factor of 1.4, which lasts through 3.9 s and is gone by 4.1 s.
        SpawnBooster().SendMessage("OnTriggerEnter2D", dasher.GetComponent<Collider2D>());
        Assert.Equal(2.8f, dasher.speed, 3);
        Run(3.9f);
        Assert.Equal(2.8f, dasher.speed, 3);
        Run(0.2f);
        Assert.Equal(2, dasher.speed, 3);
    }

    [Fact]
    public void BouncerMirrorsTheVerticalVelocity() {
        var body = new GameObject("Body").AddComponent<Rigidbody2D>();
        body.velocity = new Vector2(1, 2);
        new GameObject("Bouncer").AddComponent<Bouncer>().gameObject.SendMessage("OnTriggerEnter2D", body.gameObject.AddComponent<Collider2D>());
        Assert.Equal(new Vector2(1, -2), body.velocity);
    }

    [Fact]
    public void DuplicatorAndBorderTriggersCopyEachDasherKindToItsPlace() {
        GameObject duplicator = new GameObject("Duplicator").AddComponent<Duplicator>().gameObject;
        GameObject border = GameObject.FindGameObjectWithTag("BorderParent");
        // FindGameObjectsWithTag keeps scene order, which is creation order, so [^1] is the newest
        // copy. The duplicator places red at x 1, blue at -1 and plain at 0, all at y 1, and the
        // border trigger adds a third object at (0, 1).
        foreach (var (tag, x) in new[] { ("RedDasher", 1f), ("BlueDasher", -1f), ("Dasher", 0f) }) {
            duplicator.SendMessage("OnTriggerEnter2D", Tagged(tag));
            GameObject[] copies = GameObject.FindGameObjectsWithTag(tag);
            Assert.Equal(new Vector3(x, 1, 0), copies[^1].transform.position);
            border.SendMessage("OnTriggerEnter2D", copies[0].GetComponent<Collider2D>());
            Assert.Equal(new Vector3(0, 1, 0), GameObject.FindGameObjectsWithTag(tag)[^1].transform.position);
            Assert.Equal(3, GameObject.FindGameObjectsWithTag(tag).Length);
        }
    }

    [Fact]
    public void OnlyAPlainDasherStopsTheGameAndPauseGameFreezesTime() {
        GameObject stopper = new GameObject("Stopper").AddComponent<GameStoper>().gameObject;
        foreach (string tag in new[] { "RedDasher", "BlueDasher" }) {
            stopper.SendMessage("OnTriggerEnter2D", Tagged(tag));
            Assert.Equal(1, Time.timeScale);
        }
        // Only the plain Dasher tag sets timeScale to 0; the reset to 1 lets PauseGame's own
        // effect show.
        stopper.SendMessage("OnTriggerEnter2D", Tagged("Dasher"));
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        new GameObject("Counter").AddComponent<CounterBlocks>().PauseGame();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OscillatorTurnsAtItsLimitsOnEitherAxis() {
        var horizontal = new GameObject("Horizontal").AddComponent<OscillateX>();
        horizontal.axeMovement = OscillateX.MovAxe.horizontally;
        var vertical = new GameObject("Vertical").AddComponent<OscillateX>();
        // The vertical one has no axis set, so the default axis moves it along y. At 1.5 s both
        // are near 0.5, and at 3.5 s the horizontal one is near -0.5 with y untouched.
        Run(1.5f);
        Assert.Equal(0.5f, horizontal.transform.position.x, 0.1f);
        Assert.Equal(0.5f, vertical.transform.position.y, 0.1f);
        Run(2);
        Assert.Equal(-0.5f, horizontal.transform.position.x, 0.1f);
        Assert.Equal(0, horizontal.transform.position.y);
    }

    [Fact]
    public void TrailPieceRemovesItselfAfterItsCooldown() {
        GameObject piece = new GameObject("Path");
        piece.AddComponent<SelfDestroyer>().pathCouldown = 1.5f;
        // A cooldown of 1.5 s: alive at 1.4 s, gone at 1.6 s.
        Run(1.4f);
        Assert.True(piece != null);
        Run(0.2f);
        Assert.True(piece == null);
    }

    [Fact]
    public void PlainFramePaintsItsFourSidesAtStart() {
        var frame = new GameObject("Frame").AddComponent<RectBorder>();
        frame.BordersColor = new Color(0, 1, 0);
        GameObject[] sides = { frame.top = new GameObject(), frame.bottom = new GameObject(), frame.left = new GameObject(), frame.right = new GameObject() };
        foreach (GameObject side in sides) {
            side.AddComponent<SpriteRenderer>();
        }
        // The colour is applied in Start, which the host calls on this first frame, so the sides
        // need their SpriteRenderer before it.
        EngineHost.RunFrames();
        Assert.All(sides, side => Assert.Equal(frame.BordersColor, side.GetComponent<SpriteRenderer>().color));
    }
}
