/*
 * Drives the main menu through its public methods and the event system, then checks what the scene
 * shows. Each test enters scene 1 through the base class, which also deletes saved progress, so
 * any progress a test needs is written to the file before entering.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    MainMenuManagement Menu => Find<MainMenuManagement>("MainMenu");

    [Fact]
    public void ShowLevelsUnlocksTheLevelsReached()
    {
        // Progress "2" should unlock levels 1 and 2 and leave level 3 locked.
        File.WriteAllText(Progress, "2");
        Input.SetJoystickNames("Pad");
        Enter(1);
        Menu.showLevels();
        var levels = GameObject.Find("LevelCanvas");
        Assert.True(levels.activeSelf);
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(n => Find<Button>("Level " + n).interactable));
        Assert.False(Find<Button>("Play").interactable);
        Assert.Equal("New Game", Find<EventSystem>("EventSystem").currentSelectedGameObject.name);
        // A second call hides the canvas again, so showLevels toggles the list rather than only
        // opening it.
        Menu.showLevels();
        Assert.False(levels.activeSelf);
    }

    [Fact]
    public void MenuStartsALevelPlaysTheIntroAndQuits()
    {
        Enter(1);
        Menu.PlayIntro();
        Assert.Equal(1, Game.startLvl);
        Assert.True(GameObject.Find("Intro").activeSelf);
        Menu.Quit();
        Assert.True(Host.QuitRequested);

        Game.enemiesKilled = 4;
        // Index 2 gives active scene 3 and startLvl 2 after one step, and the kill count is reset
        // from 4 to 0.
        Menu.LoadSceneByIndex(2);
        Host.Step();
        Assert.Equal((2, 0, 3), (Game.startLvl, Game.enemiesKilled, Scene));
    }

    [Fact]
    public void SelectOnInputSelectsOnceUntilDisabled()
    {
        Enter(1);
        var events = Find<EventSystem>("EventSystem");
        Input.SetAxis("Vertical", 1);
        Host.Step();
        Assert.Equal("Play", events.currentSelectedGameObject.name);
        // Clearing the selection is not undone by later frames; only disabling and re-enabling the
        // event system lets the held axis select "Play" again.
        events.SetSelectedGameObject(null);
        Host.Step();
        Assert.Null(events.currentSelectedGameObject);
        events.gameObject.SetActive(false);
        events.gameObject.SetActive(true);
        Host.Step();
        Assert.Equal("Play", events.currentSelectedGameObject.name);
    }

    [Fact]
    public void PlayVideoPlaysTheMovieThenLoadsLevelOneOrTheMenu()
    {
        Enter(1);
        Find<MainMenuManagement>("MainMenu").PlayIntro();
        // The intro started from the menu must still be in scene 1 after 3 seconds and in scene 2
        // by 3.1 seconds.
        Host.Run(3);
        Assert.Equal(1, Scene);
        Host.Run(0.1f);
        Assert.Equal(2, Scene);

        Host.Load(0);
        var video = Scenes.Make("Video");
        var image = video.AddComponent<RawImage>();
        var sound = video.AddComponent<AudioSource>();
        // A one-second movie in scene 0 must not switch scenes at 0.85 seconds, must be in scene 1
        // by 1.05 seconds, and must show the cursor again.
        var movie = new MovieTexture { duration = 1 };
        Scenes.Add<PlayVideo>(video, "movie", movie);
        Cursor.visible = false;
        Host.Step();
        Assert.Same(movie, image.texture);
        Assert.True(movie.isPlaying && sound.isPlaying);
        Assert.Same(movie.audioClip, sound.clip);
        Host.Run(0.85f);
        Assert.Equal(0, Scene);
        Host.Run(0.2f);
        Assert.Equal(1, Scene);
        Assert.True(Cursor.visible);
    }
}
