/*
 * Plays the tutorial, loaded from the menu as scene 5 with maxLvl 0, step by step: each step waits
 * for its "<name> Text" object, then gives the input that step asks for, until the tutorial ends
 * and returns to the menu scene.
 */
using System;
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
    // Runs frames until the step's text shows, failing after a minute.
    static void Shows(string text)
    {
        for (int frame = 0; GameObject.Find(text + " Text") == null; frame++)
        {
            Assert.True(frame < 3000, text + " never showed");
            Host.Step();
        }
    }

    static void Land() => Scenes.Enter(GameObject.Find("Ground"), Child("Subject", "WalkCollider"));

    [Fact]
    public void TutorialWalksThroughItsStepsAndReturnsToTheMenu()
    {
        Enter(1);
        Find<MainMenuManagement>("MainMenu").LoadSceneByIndex(4);
        Host.Step();
        Assert.Equal((5, 0), (Scene, Game.maxLvl));
        Assert.NotNull(GameObject.Find("Intro Text"));
        Host.Run(1);
        Land();
        Shows("Movement");
        Input.SetAxis("Horizontal", 1);
        Shows("Jump");
        Input.SetAxis("Horizontal", 0);
        Press("Jump");
        Land();
        Shows("Health");
        // At the Health step the subject has 50 health.
        Assert.Equal(50, Subject.GetComponent<SubjectHealth>().currentHealth);
        foreach (var (text, button) in new[] { ("Crouch", "Crouch"), ("Walk", "Walk"), ("TailAttack", "Melee Attack") })
        {
            Shows(text);
            Press(button);
        }
        Shows("JumpAttack");
        Host.Run(0.6f);
        Press("Jump");
        Press("Melee Attack");
        Land();
        Shows("GP2");
        Assert.NotNull(GameObject.Find("Barrel"));
        Shows("GPattack");
        Press("GP Attack");
        Shows("obstacles");
        Assert.Null(GameObject.Find("Obstacle"));
        // The obstacles step removes Obstacle and moves the subject to (-17, -7, 0).
        Assert.Equal(new Vector3(-17, -7, 0), Subject.transform.position);
        Shows("obstacles2");
        // obstacles2 stays past five seconds until the stalactite hits the subject, and its pieces
        // are gone by the glass step.
        Host.Run(5);
        Assert.NotNull(GameObject.Find("obstacles2 Text"));
        Scenes.Hit(GameObject.Find("Stalactite"), Subject);
        Shows("glassText");
        Assert.Null(GameObject.Find("StalactitePieces"));
        Assert.NotNull(GameObject.Find("Glass"));
        Shows("end");
        Assert.NotNull(GameObject.Find("ShatteredGlass"));
        Assert.Null(GameObject.Find("Glass"));
        Cursor.visible = false;
        // After "end", 5.6 seconds bring back scene 1 with the cursor shown.
        Host.Run(5.6f);
        Assert.Equal(1, Scene);
        Assert.True(Cursor.visible);
    }
}
