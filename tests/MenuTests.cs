/*
 * Plays the menu scene through Play: a held side turns the rig, and a long hold settles it, zooms
 * the camera in and loads scene 1. Only a quick second Escape sets Engine.Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LongHoldSettlesOnTheTableZoomsInAndLoadsIt()
    {
        Play.Start(0);
        Play.Run("press left", "wait 1");
        Assert.True(Play.Object("Rig").transform.localEulerAngles.y > 10);
        Play.Run("wait 3", "release left", "wait 2.5");
        Assert.Equal(180, Play.Object("Rig").transform.localEulerAngles.y);
        Play.Run("wait 1");
        Assert.True(Play.Object("MenuCamera").transform.localPosition.z > -7);
        Play.Run("wait 3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ShortHoldStopsShortAndLoadsNothing()
    {
        Play.Start(0);
        Play.Run("press right", "wait 2", "release right", "wait 20");
        var y = Play.Object("Rig").transform.localEulerAngles.y;
        Assert.InRange(y, -170, -20);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeQuitsOnlyOnASecondPressWithinFourTenthsOfASecond()
    {
        Play.Start(0);
        // Presses 0.5 s apart do not quit; the third, 0.2 s after the second, does.
        Play.Run("down Escape", "wait 0.1", "up Escape", "wait 0.4", "down Escape", "wait 0.1", "up Escape");
        Assert.False(Engine.Quit);
        Play.Run("wait 0.1", "down Escape", "wait 0.1");
        Assert.True(Engine.Quit);
    }
}
