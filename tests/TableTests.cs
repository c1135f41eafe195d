/*
 * Runs scene 1's table through Play commands, from a fresh start in each test: touches and keys,
 * moving or spinning bodies, entering and leaving triggers, and waits that advance time. Checks
 * read joints, rigidbodies, transforms, audio and materials at fixed moments, and count printed
 * lines to see that each sound or set piece happens the expected number of times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TableTests
{
    static Vector3 Position(string name) => Play.Object(name).transform.position;

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");

    [Fact]
    public void FlippersFollowTouchesWithOneSoundEach()
    {
        Play.Start(1);
        Assert.True(Play.Object("InputOverlay").activeSelf);
        Play.Run("press left", "wait 0.5");
        Assert.Equal(45, Play.Get<HingeJoint>("LeftFlipper").spring.targetPosition);
        Assert.Equal(1, Play.Count("LeftFlipper plays LeftPress"));
        Play.Run("release left", "press right", "wait 0.1");
        Assert.Equal(-30, Play.Get<HingeJoint>("LeftFlipper").spring.targetPosition);
        Assert.Equal("LeftRelease", Play.Get<AudioSource>("LeftFlipper").clip.name);
        Assert.Equal("RightPress", Play.Get<AudioSource>("RightFlipper").clip.name);
    }

    [Fact]
    public void PlungerHoldsTheBallThroughTheCutSceneOnlyWhenDrawnBack()
    {
        Play.Start(1);
        var spring = Play.Get<SpringJoint>("PlungerBody");
        // With the plunger body at rest, an entry leaves the spring at 70; only after the body is
        // moved back to (2.5, 0, 4) does an entry drop it to 1.
        Play.Run("enter PlungerTrigger");
        Assert.Equal(70, spring.spring);
        Play.Run("move PlungerBody 2.5 0 4", "enter PlungerTrigger");
        Assert.Equal(1, spring.spring);
        Play.Run("wait 0.6");
        foreach (var shown in new[] { "Rushed", "Whisper", "MainCamTransition2", "FlyManFly", "Monk1", "Monk2", "BumperRLower" })
            Assert.Equal(1, Play.Count("plays " + shown));
        // The spring stays at 1 through 5.6 s after the entry and is 70 again by 5.8 s, when
        // Plunge has played once.
        Play.Run("wait 5");
        Assert.Equal(1, spring.spring);
        Play.Run("wait 0.2");
        Assert.Equal(70, spring.spring);
        Assert.Equal(1, Play.Count("PlungerTrigger plays Plunge"));
    }

    [Fact]
    public void ShortPlungerLaunchesOnceThenLetsTheBallPass()
    {
        Play.Start(1);
        var spring = Play.Get<SpringJoint>("ShortPlungerBody");
        // The short plunger holds 1 at 0.3 s and is back to 70 by 0.6 s; its trigger collider is
        // then off, so the entry 2 s later leaves the spring alone.
        Play.Run("move ShortPlungerBody -2.5 0 -1.7", "enter ShortPlungerTrigger", "wait 0.3");
        Assert.Equal(1, spring.spring);
        Play.Run("wait 0.3");
        Assert.Equal(70, spring.spring);
        Assert.Equal(1, Play.Count("BumperL plays BumperLLower"));
        Assert.False(Play.Get<Collider>("ShortPlungerTrigger").enabled);
        Play.Run("wait 2", "enter ShortPlungerTrigger");
        Assert.Equal(70, spring.spring);
    }

    [Fact]
    public void BumpersKickTheBallAndCountOnlyAfterStartUp()
    {
        Play.Start(1);
        var ball = Play.Get<Rigidbody>("Pinball");
        Play.Run("move Pinball 0 0 0 3 0 -2", "enter Bumper1");
        Near(new Vector3(2.5f, 0, -1.8f), ball.velocity);
        Assert.Equal(1.15f, Play.Object("Bumper1Scale").transform.localScale.x);
        Assert.InRange(Play.Get<AudioSource>("Bumper1").pitch, 0.8f, 1.2f);
        Play.Run("enter Bumper1", "exit Bumper1");
        Assert.Equal(1, Play.Count("Bumper1 plays Bump"));
        Assert.Equal(1f, Play.Object("Bumper1Scale").transform.localScale.x);
        // Play.Start ran only 0.1 s, so this bump falls in start-up and the listener stays quiet;
        // the bump after another 1.2 s, at about 1.3 s, is counted.
        Assert.Equal(0, Play.Count("BumperListener plays"));

        Play.Run("wait 1.2", "move Pinball 0 0 0 0 0 0", "enter Bumper2");
        Near(new Vector3(0, 0, 0.7f), ball.velocity);
        Play.Run("enter Bumper1");
        Assert.Equal(2, Play.Count("Bumper1 plays Bump"));
        Assert.Equal(1, Play.Count("BumperListener plays"));
    }

    [Fact]
    public void BumpMeterRisesDrainsAndLaunchesThePlane()
    {
        Play.Start(1);
        var meter = Play.Get<Renderer>("BumperListener").sharedMaterial;
        var engine = Play.Get<AudioSource>("Engine");
        Play.Run("wait 1.1", "enter Bumper1", "wait 0.6");
        Assert.Equal("Phase0", meter.mainTexture.name);
        Assert.InRange(engine.volume, 0.05f, 0.1f);
        var propeller = Play.Object("Propeller1").transform;
        var turn = propeller.localEulerAngles.z;
        Play.Run("enter Bumper1", "wait 0.2");
        Assert.Equal("Meter1", Play.Get<AudioSource>("BumperListener").clip.name);
        Assert.Equal(0.9f, Play.Get<AudioSource>("BumperListener").pitch);
        Assert.Equal("Phase1", meter.mainTexture.name);
        Assert.True(engine.volume > 0.2f);
        Assert.True(propeller.localEulerAngles.z < turn);

        for (int i = 0; i < 10; i++)
            Play.Run("enter Bumper1", "exit Bumper1");
        Play.Run("wait 0.1");
        Assert.Equal(1, Play.Count("Plane plays PlaneTakeoff"));
        Assert.False(Play.Get<AudioSource>("Music2").loop);
        // Counted from the takeoff check, the blimp is up by 4 s and gone by 23 s, the end music
        // and arrows are on by 30 s, and the Vinyl source is silent at 91 s but playing again at
        // 93 s.
        Play.Run("wait 4");
        Assert.True(Play.Object("Blimp").activeSelf);
        Assert.False(Play.Object("Plane").activeSelf);
        Play.Run("wait 19");
        Assert.False(Play.Object("Blimp").activeSelf);
        Play.Run("wait 7");
        Assert.True(Play.Get<AudioSource>("EndMusic").isPlaying);
        Assert.True(Play.Object("Arrow1").activeSelf && Play.Object("Arrow2").activeSelf);
        Play.Run("wait 61");
        Assert.False(Play.Get<AudioSource>("Vinyl").isPlaying);
        Play.Run("wait 2");
        Assert.True(Play.Get<AudioSource>("Vinyl").isPlaying);
    }

    [Fact]
    public void DollyCentresTheBallAndEasesHomeWhileOut()
    {
        Play.Start(1);
        Play.Run("move Pinball 0.3 0.2 0.5", "wait 1");
        var view = Play.Get<Camera>("MainCamera").WorldToViewportPoint(Position("Pinball"));
        Assert.InRange(view.x, 0.49f, 0.51f);
        Assert.InRange(view.y, 0.49f, 0.51f);
        var scale = Play.Object("Dolly").transform.localScale;
        Assert.True(scale.x == 1 && scale.y == 1, $"{scale}");
        Assert.InRange(scale.z, 0.35f, 0.37f);
        Play.Run("enter Drain", "wait 4");
        Assert.True(Position("Dolly").magnitude < 0.05f);
        Assert.InRange(Play.Object("Dolly").transform.localScale.z, 0.97f, 1f);
    }

    [Fact]
    public void BallOverlayFollowsNearTheCentreAndHidesAboveIt()
    {
        Play.Start(1);
        var ripple = Play.Object("Ripple");
        var overlay = Play.Get<Renderer>("BallOverlay");
        // Near the centre, the overlay sits under the ball at y -0.154 with the ripple on; at x
        // 1.6 the ripple is off, and at x 3 the overlay stays at 1.6 rather than following.
        Play.Run("move Pinball 0.5 0.2 0.3", "wait 0.1");
        Near(new Vector3(0.5f, -0.154f, 0.3f), Position("BallOverlay"));
        Assert.True(ripple.activeSelf && overlay.enabled);
        Play.Run("move Pinball 1.6 0.2 0", "wait 0.1");
        Near(new Vector3(1.6f, -0.154f, 0), Position("BallOverlay"));
        Assert.False(ripple.activeSelf);
        Play.Run("move Pinball 3 0.2 0", "wait 0.1");
        Near(new Vector3(1.6f, -0.154f, 0), Position("BallOverlay"));
        Play.Run("move Pinball 0.5 0.5 0", "wait 0.1");
        Assert.False(overlay.enabled);
    }

    [Fact]
    public void SlowMotionZoneSlowsTimeOnlyForTheMainBall()
    {
        Play.Start(1);
        // The optional last word names the body in the trigger; Player leaves time alone, while
        // the default, the main ball, eases timeScale down to about 0.35 within 0.5 s and back to
        // 1 after exit.
        Play.Run("enter SlowmoZone Player", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Play.Run("enter SlowmoZone", "wait 0.1");
        Assert.InRange(Time.timeScale, 0.36f, 0.99f);
        Play.Run("wait 0.4");
        Assert.InRange(Time.timeScale, 0.349f, 0.351f);
        Play.Run("exit SlowmoZone", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DrainParksTheBallAndPutsItBackOnce()
    {
        Play.Start(1);
        var ball = Play.Get<Rigidbody>("Pinball");
        Play.Run("enter Drain");
        Assert.Equal(1, Play.Count("Vignette plays VignetteOut"));
        Assert.Equal(1, Play.Count("vibrate"));
        Play.Run("wait 0.2", "enter Drain");
        Assert.True(ball.isKinematic);
        Near(new Vector3(0, 0, 10), Position("Pinball"));
        // Counting from the first entry, the vignette sound is playing at 0.6 s, the hand is on
        // and animating at 2.0 s, the ball is freed at its start point at 3.7 s, and the hand is
        // gone at 4.9 s; after that, a new drain vibrates again.
        Play.Run("wait 0.4");
        Assert.True(Play.Get<AudioSource>("Vignette").isPlaying);
        Play.Run("wait 1.4");
        Assert.True(Play.Object("Hand").activeSelf);
        Assert.True(Play.Get<Animation>("Hand").isPlaying);
        Play.Run("wait 1.7");
        Assert.False(ball.isKinematic);
        Near(new Vector3(-1.129f, 0.955f, -1.722f), Position("Pinball"));
        Play.Run("wait 1.2");
        Assert.False(Play.Object("Hand").activeSelf);
        Assert.Equal(1, Play.Count("vibrate"));
        Play.Run("enter Drain");
        Assert.Equal(2, Play.Count("vibrate"));
    }

    [Fact]
    public void RReloadsTheTableAndOnlyAQuickDoubleEscapeQuits()
    {
        Play.Start(1);
        // Start already loaded scene 1 once, so a count of two means R loaded it again, putting
        // the ball back at the start point where the drain also returns it.
        Play.Run("move Pinball 1 1 1", "down R", "wait 0.1", "up R");
        Near(new Vector3(-1.129f, 0.955f, -1.722f), Position("Pinball"));
        Assert.Equal(2, Play.Count("scene 1 loaded"));
        // Downs 0.5 s apart do not quit even with the release and the next press in one step; the
        // next down, 0.1 s after, does.
        Play.Run("wait 1", "down Escape", "wait 0.5", "up Escape", "down Escape", "wait 0.1", "up Escape");
        Assert.False(Engine.Quit);
        Play.Run("down Escape", "wait 0.1");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void EndTriggerSwapsCamerasLiftsTheBallsAndQuits()
    {
        Play.Start(1);
        Play.Run("enter EndTrigger", "wait 0.2", "enter EndTrigger");
        Assert.True(Play.Object("EndCamera").activeSelf);
        Assert.False(Play.Object("MainCamera").activeSelf);
        Assert.Equal(1, Play.Count("EndBlimp plays HindenburgExplode"));
        Assert.Equal(1, Play.Count("Vignette plays VignetteOut2"));
        Play.Run("wait 0.4");
        Assert.True(Play.Get<Rigidbody>("Pinball").isKinematic);
        var y = Position("Pinball").y;
        // Rising about 1 unit a second, the ball is near y 12 at 12.6 s after the entry; Quit is
        // still unset then and is set by 15.6 s.
        Play.Run("wait 2");
        Assert.InRange(Position("Pinball").y - y, 1.9f, 2.1f);
        Play.Run("wait 10");
        Assert.InRange(Position("Pinball").y, 12, 12.1f);
        Assert.False(Engine.Quit);
        Play.Run("wait 3");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void HorseFallsAndBlastsTheRagdollAfterSixteenSeconds()
    {
        Play.Start(1);
        // Play.Start already ran 0.1 s, so these checks fall at 15.9 and 16.1 s, either side of
        // sixteen.
        Play.Run("wait 15.8");
        Assert.True(Play.Object("AnimHorse").activeSelf);
        Play.Run("wait 0.2");
        Assert.False(Play.Object("AnimHorse").activeSelf);
        Assert.True(Play.Object("Ragdoll").activeSelf);
        Assert.True(Play.Get<Rigidbody>("HorseHead").velocity.magnitude > 0);
        Assert.Equal(0, Play.Get<Rigidbody>("Pinball").velocity.magnitude);
    }

    [Fact]
    public void SpinnerSoundsOnceWhileItsSoundPlays()
    {
        Play.Start(1);
        // A spin of 6 on y stays silent and 8 sounds, so the threshold lies between them; a second
        // sound comes only after another 0.6 s, not every frame.
        Play.Run("spin Spinner 0 6 0", "wait 0.2");
        Assert.Equal(0, Play.Count("Spinner plays"));
        Play.Run("spin Spinner 0 8 0", "wait 0.5");
        Assert.Equal(1, Play.Count("Spinner plays"));
        Play.Run("wait 0.6");
        Assert.Equal(2, Play.Count("Spinner plays"));
    }

    [Fact]
    public void LaneTriggerChangesOnlyThePlayersLayer()
    {
        Play.Start(1);
        Play.Run("enter LaneTrigger Player");
        Assert.Equal(8, Play.Object("Player").layer);
        Play.Run("exit LaneTrigger Player", "enter LaneTrigger");
        Assert.Equal(3, Play.Object("Player").layer);
        Assert.Equal(0, Play.Object("Pinball").layer);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndShowsItsMotion()
    {
        Play.Start(1);
        var material = Play.Get<Renderer>("Wheel").material;
        Play.Run("down UpArrow", "wait 0.1");
        var spin = Play.Get<Rigidbody>("Wheel").angularVelocity.x;
        Assert.True(spin < 0);
        // The motion amount is minus the x spin over 100, to three places (a spin of -12 gives
        // 0.12); by 1 s it tops out at 0.25, and the down arrow drives it to -0.25.
        Assert.Equal(-spin / 100, material.GetFloat("_MotionAmount"), 3);
        Play.Run("wait 1");
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
        Play.Run("up UpArrow", "down DownArrow", "wait 2");
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }
}
