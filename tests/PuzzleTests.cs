/*
 * Takes scene 1 through its puzzle chain: animals entering the crate, the birds' flight, the
 * notes, and the later phase with extra balls that a drain ends. Steps are timed with wait
 * commands, and most checks count printed "plays" lines or read audio, material and activity state
 * at fixed moments.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    static Color NoteColor(int i) => Play.Get<Renderer>("Note" + i).sharedMaterial.color;

    // Sheep, duck and rooster, then the birds' flight, until the note puzzle listens.
    static void SolveCrate() => Play.Run("wait 6", "enter HotAir", "wait 1.1", "enter HotAir", "wait 1.1", "enter HotAir", "wait 34");

    /// <summary>
    /// The listener and all four triggers are entered in one step with no wait between them, so
    /// every note falls well inside the puzzle's time window.
    /// </summary>
    static void PlayNotes() => Play.Run("enter HumListener", "enter HumTrigger1", "enter HumTrigger2", "enter HumTrigger3", "enter HumTrigger4", "wait 0.1");

    // Runs until the later phase raises the temporary bumpers (the rooster raised them once before).
    static void WaitForLaterPhase()
    {
        // The trailing newline keeps "TempBumpersRaise backwards" lines out of the count; the loop
        // runs at most 200 steps of 0.05 s, 10 s in all, and ends without failing if the count
        // never reaches two.
        for (int i = 0; i < 200 && Play.Count("plays TempBumpersRaise\n") < 2; i++)
            Play.Run("wait 0.05");
    }

    [Fact]
    public void SoundTriggersPickTheirClipsOncePerVisit()
    {
        Play.Start(1);
        Play.Run("move Pinball 0 0 0 0 0 0", "enter BottomTrigger");
        Assert.Equal(0, Play.Count("BottomTrigger plays"));
        // With zeros nothing played; -1 in the last number picks SlideDown, and +1 in the same
        // visit adds nothing until the ball exits and enters again.
        Play.Run("move Pinball 0 0 0 0 0 -1", "enter BottomTrigger", "move Pinball 0 0 0 0 0 1", "enter BottomTrigger");
        Assert.Equal(1, Play.Count("BottomTrigger plays SlideDown"));
        Assert.Equal(0, Play.Count("BottomTrigger plays SlideUp"));
        Play.Run("exit BottomTrigger", "enter BottomTrigger");
        Assert.Equal(1, Play.Count("BottomTrigger plays SlideUp"));

        Play.Run("enter WaterPlane", "enter WaterPlane");
        Assert.Equal(1, Play.Count("WaterPlane plays Splash"));
        Assert.InRange(Play.Get<AudioSource>("WaterPlane").pitch, 0.85f, 1.1f);

        Play.Run("enter HumTrigger2", "wait 0.1");
        Assert.Equal(1, Play.Count("HumTrigger2 plays Hum2"));
        Assert.Equal(Color.gray, NoteColor(2));
    }

    [Fact]
    public void CrateTakesThreeAnimalsThenTheBirdsFlyAndThePuzzleListens()
    {
        Play.Start(1);
        Play.Run("enter HotAir");
        Assert.Equal(1, Play.Count("Crate plays CrateShake"));
        // An entry right after the sheep's brings no duck; the 1.1 s gaps below let each next
        // animal in.
        Play.Run("wait 6", "enter HotAir", "enter HotAir");
        Assert.Equal(1, Play.Count("SheepEnter"));
        Assert.Equal(0, Play.Count("DuckEnter"));
        Assert.Equal(Color.white, Play.Get<TextMesh>("SheepLabel").color);
        Assert.False(Play.Object("Sheep").activeSelf);
        Assert.True(Play.Get<AudioSource>("Drone1").isPlaying);
        Assert.False(Play.Get<AudioSource>("BackMusic").isPlaying);
        Play.Run("wait 1.1", "enter HotAir", "wait 1.1", "enter HotAir");
        Assert.Equal(1, Play.Count("RoosterEnter"));
        Assert.Equal(1, Play.Count("TempBumpers plays TempBumpersRaise"));
        Play.Run("wait 10.1");
        Assert.Equal(1, Play.Count("HotAirTakeOff"));
        Play.Run("wait 15");
        Assert.True(Play.Object("Vinyl").activeSelf);
        Play.Run("wait 2.5");
        Assert.Equal(0, Play.Get<AudioSource>("Drone3").volume);
        Assert.Equal(1, Play.Count("Labels plays ProgAirEnter backwards"));
        Assert.Equal(1, Play.Count("TempBumpersRaise backwards"));
        Assert.True(Play.Get<AudioSource>("BackMusic").isPlaying);
        Assert.False(Play.Object("NotesPrompt").activeSelf);
        // Counting from the rooster, 10.1 + 15 + 2.5 + 6.2 = 33.8 s pass before the prompt shows,
        // which the 34 s wait in SolveCrate covers.
        Play.Run("wait 6.2");
        Assert.True(Play.Object("NotesPrompt").activeSelf);
        Assert.Equal(0.35f, Play.Get<AudioSource>("HighNote").volume);
        Assert.True(Play.Get<AudioSource>("OriginalMusic").isPlaying);
        Assert.Equal(0, Play.Get<AudioSource>("OriginalMusic").volume);

        // HotAir is entered six times in this test, and five CrateHit and four Balloon lines are
        // expected in all.
        Play.Run("wait 1", "enter HotAir");
        Assert.Equal(5, Play.Count("HotAir plays CrateHit"));
        Assert.Equal(4, Play.Count("Balloon plays"));
    }

    [Fact]
    public void NotesWithinTheWindowCompleteThePuzzleAndStartTheLaterPhase()
    {
        Play.Start(1);
        SolveCrate();
        Play.Run("enter HumListener", "enter HumTrigger1", "wait 0.1");
        Assert.Equal(Color.white, NoteColor(0));
        Assert.Equal(Color.white, NoteColor(1));
        Play.Run("wait 3");
        Assert.Equal(Color.gray, NoteColor(1));

        PlayNotes();
        Assert.Equal(Color.white, NoteColor(4));
        Assert.Equal(1, Play.Count("NotesPrompt plays ProgAirExit"));
        var turning = Play.Get<MonoBehaviour>("Davinci");
        Play.Run("wait 4");
        Assert.Equal(1, Play.Count("Davinci plays DavinciEnter"));
        Assert.True(turning.enabled);
        Assert.True(Play.Get<AudioSource>("DavinciMusic").isPlaying);
        Assert.False(Play.Get<AudioSource>("HighNote").loop);

        WaitForLaterPhase();
        Assert.False(Play.Get<AudioSource>("HighNote").isPlaying);
        Assert.True(Play.Get<AudioSource>("OriginalMusic").volume >= 0.4f);
        // Counting from the second raise, Pinball2 is on by 3.95 s, Pinball4 by 11.75 s, Davinci's
        // entry plays backwards by 19.55 s, and its first behaviour is off by 22.95 s.
        Play.Run("wait 3.95");
        Assert.True(Play.Object("Pinball2").activeSelf);
        Assert.False(Play.Object("Pinball3").activeSelf);
        Play.Run("wait 7.8");
        Assert.True(Play.Object("Pinball4").activeSelf);
        Play.Run("wait 7.8");
        Assert.Equal(1, Play.Count("Davinci plays DavinciEnter backwards"));
        Assert.Equal(1, Play.Count("DavinciMusic plays DavinciTheme (pitch -1"));
        Assert.True(Play.Get<AudioSource>("DavinciMusic").isPlaying);
        Assert.True(turning.enabled);
        Play.Run("wait 3.4");
        Assert.False(turning.enabled);
    }

    [Fact]
    public void LaterPhaseDropsExtraBallsAndEndsWithTheNextDrain()
    {
        Play.Start(1);
        SolveCrate();
        PlayNotes();
        WaitForLaterPhase();
        // The word after the trigger names the body crossing it; here an extra ball leaving the
        // slow-motion zone is switched off.
        Play.Run("wait 4", "exit SlowmoZone Pinball2");
        Assert.False(Play.Object("Pinball2").activeSelf);

        Play.Run("enter Drain");
        Assert.True(Play.Get<Rigidbody>("Pinball").isKinematic);
        Assert.Equal(new Vector3(0, 0, 10), Play.Object("Pinball").transform.position);
        Play.Run("wait 0.1");
        Assert.Equal(2, Play.Count("TempBumpersRaise backwards"));
        // The newline keeps VignetteOut2 lines out of this count.
        Assert.Equal(1, Play.Count("Vignette plays VignetteOut\n"));
        // Counting from the drain, BumperListener is on at 1.4 s, the hand at 2.0 s, the ball is
        // free at 3.7 s, and the hand is gone at 4.9 s.
        Play.Run("wait 1.3");
        Assert.True(Play.Object("BumperListener").activeSelf);
        Play.Run("wait 0.6");
        Assert.True(Play.Object("Hand").activeSelf);
        Play.Run("wait 1.7");
        Assert.False(Play.Get<Rigidbody>("Pinball").isKinematic);
        Play.Run("wait 1.2");
        Assert.False(Play.Object("Hand").activeSelf);

        // Once the phase is over, an extra ball leaving the zone stays on and a drain no longer
        // lowers the bumpers, while the vignette and the parking of the ball still follow.
        Play.Run("exit SlowmoZone Pinball3", "enter Drain", "wait 0.2");
        Assert.True(Play.Object("Pinball3").activeSelf);
        Assert.Equal(2, Play.Count("TempBumpersRaise backwards"));
        Assert.Equal(2, Play.Count("Vignette plays VignetteOut\n"));
        Assert.True(Play.Get<Rigidbody>("Pinball").isKinematic);
    }
}
