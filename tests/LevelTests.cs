/*
 * Covers the level manager in scene 2: start-up state, pausing with Cancel and checkpoints. It
 * also checks the three ways out (RestartToPoint, Restart and ToMainMenu), the death canvases, the
 * music swap under attack and its fade, quitting, the entry door and the exit. Values set on Game
 * before a call, such as lastCheckpoint, choose which canvas or spawn point that call uses.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelStartsAndPausesOnCancel()
    {
        Enter(2);
        var sounds = LevelMan.GetComponents<AudioSource>();
        Assert.Equal(1, LevelMan.currentGP);
        Assert.True(Find<Animator>("GP 1").GetBool("One"));
        Assert.True(sounds[1].isPlaying);
        Assert.False(Cursor.visible);

        // The first Cancel shows PauseCanvas, sets timeScale to 0, disables the keys and shows the
        // cursor. The second Cancel undoes all of these.
        Press("Cancel");
        Assert.NotNull(GameObject.Find("PauseCanvas"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Subject.GetComponent<SubjectControls>().keysEnabled);
        Assert.True(Cursor.visible);
        Press("Cancel");
        Assert.Null(GameObject.Find("PauseCanvas"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Subject.GetComponent<SubjectControls>().keysEnabled);

        // Checkpoint 1 ignores the barrel and records only the subject.
        Scenes.Enter(GameObject.Find("1"), GameObject.Find("Barrel"));
        Assert.Equal(0, Game.lastCheckpoint);
        Scenes.Enter(GameObject.Find("1"), Subject);
        Assert.Equal(1, Game.lastCheckpoint);
        // With a checkpoint recorded, pausing shows the checkpoint version of the pause canvas.
        Press("Cancel");
        Assert.NotNull(GameObject.Find("CheckpointPauseCanvas"));
    }

    [Fact]
    public void RestartsGoBackToTheStartOrTheCheckpoint()
    {
        Enter(2);
        Game.lastCheckpoint = 1;
        // With checkpoint 1, one step puts the subject at x 100 and the camera near x 100 at z
        // -35. The door stays open past a second, unlike in a fresh level.
        LevelMan.RestartToPoint();
        Host.Step();
        Assert.Equal(new Vector3(100, 0, 0), Subject.transform.position);
        Assert.Equal(100, Camera.main.transform.position.x, 0.5f);
        Assert.Equal(-35, Camera.main.transform.position.z, 0.01f);
        Host.Run(1.1f);
        Assert.False(Find<Animator>("Door").GetBool("close"));

        // Restart reloads scene 2, clears the checkpoint and puts the subject back at the origin.
        LevelMan.Restart();
        Host.Step();
        Assert.Equal((2, 0), (Scene, Game.lastCheckpoint));
        Assert.Equal(new Vector3(0, 0, 0), Subject.transform.position);

        Game.lastCheckpoint = 1;
        // Time is stopped first so the test can show that ToMainMenu sets timeScale back to 1 and
        // clears the checkpoint.
        Time.timeScale = 0;
        LevelMan.ToMainMenu();
        Host.Step();
        Assert.Equal((1, 0, 1f), (Scene, Game.lastCheckpoint, Time.timeScale));
    }

    [Fact]
    public void DieShowsTheDiedCanvasAndTheHudsDeadFace()
    {
        Enter(2);
        // Death swaps the HUD's Face 1 for Face 3, stops time and shows the cursor. Cancel then
        // opens no pause canvas.
        LevelMan.Die();
        Assert.NotNull(GameObject.Find("DiedCanvas"));
        Assert.Null(GameObject.Find("Face 1"));
        Assert.NotNull(GameObject.Find("Face 3"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        Press("Cancel");
        Assert.Null(GameObject.Find("PauseCanvas"));

        Game.lastCheckpoint = 1;
        LevelMan.RestartToPoint();
        Host.Step();
        // After a checkpoint restart, death shows CheckpointDiedCanvas instead of the plain
        // DiedCanvas.
        LevelMan.Die();
        Assert.NotNull(GameObject.Find("CheckpointDiedCanvas"));
        Assert.Null(GameObject.Find("DiedCanvas"));
    }

    [Fact]
    public void MusicSwapsWhileUnderAttackAndFadesOnStop()
    {
        Enter(2);
        var sounds = LevelMan.GetComponents<AudioSource>();
        // An underAttack above 0 swaps the second AudioSource for the third after a step, and 0
        // swaps them back.
        LevelMan.underAttack = 1;
        Host.Step();
        Assert.False(sounds[1].isPlaying);
        Assert.True(sounds[2].isPlaying);
        LevelMan.underAttack = 0;
        Host.Step();
        Assert.True(sounds[1].isPlaying);
        Assert.False(sounds[2].isPlaying);

        LevelMan.underAttack = 1;
        Host.Step();
        // StopMusic also fades the attack track, which is off within 1.1 seconds.
        LevelMan.StopMusic();
        Host.Run(1.1f);
        Assert.False(sounds[2].isPlaying);
        LevelMan.Quit();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DoorClosesASecondIntoAFreshLevel()
    {
        Enter(2);
        var door = Find<Animator>("Door");
        // In a fresh level the door closes between 0.9 and 1.1 seconds and plays its second sound.
        // OpenDoor plays the first.
        Host.Run(0.9f);
        Assert.False(door.GetBool("close"));
        Host.Run(0.2f);
        Assert.True(door.GetBool("close"));
        Assert.True(door.GetComponents<AudioSource>()[1].isPlaying);
        door.GetComponent<DoorSound>().OpenDoor();
        Assert.True(door.GetBool("open"));
        Assert.True(door.GetComponents<AudioSource>()[0].isPlaying);
    }

    [Fact]
    public void ExitResetsTheCheckpointAndLoadsTheNextScene()
    {
        Enter(2);
        Game.lastCheckpoint = 1;
        // The exit loads scene 3 after a step and clears the checkpoint.
        Scenes.Enter(GameObject.Find("Exit"), Subject);
        Host.Step();
        Assert.Equal((3, 0), (Scene, Game.lastCheckpoint));
    }
}
