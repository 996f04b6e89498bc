/*
 * Covers start-up. The splash hands over to the menu. The game manager keeps its counters across
 * scene loads and saves progress to a file, which a fresh host reads back. The menu's intro hides
 * the cursor and fades the music out over about a second.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : Play
{
    [Fact]
    public void SplashLoadsTheMenuAfterItsTime()
    {
        Host.Load(0);
        // The scene is still 0 after 1.6 seconds and is 1 after another 0.1, so the splash waits
        // between 1.6 and 1.7 seconds.
        Host.Run(1.6f);
        Assert.Equal(0, Scene);
        Host.Run(0.1f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void GameManagerOutlivesLoadsAndReadsTheSavedProgress()
    {
        Host.Load(0);
        Assert.Equal(0, Game.maxLvl);
        Game.lastCheckpoint = 1;
        Game.startLvl = 2;
        Game.enemiesKilled = 3;
        Host.Load(1);
        Assert.Equal((1, 2, 3), (Game.lastCheckpoint, Game.startLvl, Game.enemiesKilled));

        // The file is read as plain text, so after this load it must hold the highest level as
        // "2". A later fresh host reads it back as maxLvl.
        Host.Load(3);
        Assert.Equal("2", File.ReadAllText(Progress));
        Host.Reset();
        Scenes.Register();
        Host.Load(0);
        Assert.Equal(2, Game.maxLvl);
    }

    [Fact]
    public void HideMouseStopMusicFadesTheMusicOut()
    {
        Enter(1);
        var music = Game.GetComponent<AudioSource>();
        Find<MainMenuManagement>("MainMenu").PlayIntro();
        Host.Step();
        Assert.False(Cursor.visible);
        // Half a second into the fade the music still plays at a volume near half. By 1.1 seconds
        // it has stopped and its volume is back at 1.
        Host.Run(0.5f);
        Assert.True(music.isPlaying);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.False(music.isPlaying);
        Assert.Equal(1, music.volume);
    }
}
