/*
 * Checks the last scene's two triggers. LevelEnd shows the thanks screen, locks the keys and stops
 * time about three seconds later. End picks the crushed or captured ending by comparing the kill
 * count with the start level, and fires only once.
 */
using UnityEngine;
using Xunit;

public class EndingTests : Play
{
    [Fact]
    public void LevelEndShowsTheThanksAndStopsTime()
    {
        Enter(4);
        Scenes.Enter(GameObject.Find("LevelEnd"), Subject);
        Assert.True(Find<Animator>("BlackImage").GetBool("black"));
        foreach (var (shown, trigger) in new[] { ("Thanks", "thx"), ("Title", "no205"), ("QuitText", "quitText"),
            ("QuitButton", "quitButton"), ("RestartButton", "restartButton") })
            Assert.True(Find<Animator>(shown).GetBool(trigger));
        Assert.False(Subject.GetComponent<SubjectControls>().keysEnabled);
        // Time is still running at 2.9 seconds and has stopped by 3.1.
        Host.Run(2.9f);
        Assert.Equal(1, Time.timeScale);
        Host.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndingCrushesWithEnoughKillsOnce()
    {
        Enter(4);
        Game.startLvl = 2;
        // 15 kills with startLvl 2 is the crushing count. The theory below shows that 14 gives the
        // capture instead.
        Game.enemiesKilled = 15;
        var end = GameObject.Find("End");
        var music = LevelMan.GetComponents<AudioSource>()[1];
        Scenes.Enter(end, Subject);
        Assert.NotNull(GameObject.Find("Rocks"));
        // Within 1.1 seconds the level music stops. Within 3.1 the subject is gone. The
        // EndingCrushed screen appears between 3.1 and 5.1 seconds.
        Host.Run(1.1f);
        Assert.False(music.isPlaying);
        Host.Run(2);
        Assert.Null(GameObject.Find("Subject"));
        Assert.Null(GameObject.Find("EndingCrushed"));
        Host.Run(2);
        Assert.NotNull(GameObject.Find("EndingCrushed"));

        // A second entry, even with the kills cleared, must not start the capture, so End acts
        // only on its first entry.
        Game.enemiesKilled = 0;
        Scenes.Enter(end, GameObject.Find("Rocks"));
        Assert.Null(GameObject.Find("Bars"));
    }

    /// <summary>
    /// Each row gives the kill count that would crush for that start level. One kill fewer must
    /// give bars and no rocks, and the subject survives into EndingCaptured.
    /// </summary>
    [Theory]
    [InlineData(1, 25)]
    [InlineData(2, 15)]
    [InlineData(3, 7)]
    public void EndingCapturesBelowTheStartLevelsKills(int startLvl, int kills)
    {
        Enter(4);
        Game.startLvl = startLvl;
        Game.enemiesKilled = kills - 1;
        Scenes.Enter(GameObject.Find("End"), Subject);
        Assert.Null(GameObject.Find("Rocks"));
        Assert.NotNull(GameObject.Find("Bars"));
        Host.Run(5.1f);
        Assert.NotNull(GameObject.Find("EndingCaptured"));
        Assert.NotNull(GameObject.Find("Subject"));
    }
}
