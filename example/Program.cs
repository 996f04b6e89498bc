// The start: loads the boot scene and plays a short scripted run through the menu and level 1 into
// level 2, printing a line a step. Contacts are sent as the physics engine would send them.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static void Say(string line) => Console.WriteLine($"[{Time.time,6:0.00} s, scene {SceneManager.GetActiveScene().buildIndex}] {line}");

    static GameObject Find(string name) => GameObject.Find(name);

    static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Run(0.1f);
        Input.SetButton(button, false);
        Host.Step();
    }

    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        Say("boot: the splash is shown");
        Host.Run(1.6f);
        Say("splash still shown: " + (Find("Splash") != null));
        Host.Run(0.1f);
        Say("main menu reached after 1.65 s");
        var game = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
        Say($"saved progress read: maxLvl {game.maxLvl}");
        var menu = Find("MainMenu").GetComponent<MainMenuManagement>();
        menu.showLevels();
        Host.Step();
        for (int level = 1; level <= 3; level++)
            Say($"level list: level {level} {(Find("Level " + level).GetComponent<UnityEngine.UI.Button>().interactable ? "unlocked" : "locked")}");

        menu.LoadSceneByIndex(1);
        Host.Step();
        var subject = Find("Subject");
        var health = subject.GetComponent<SubjectHealth>();
        var levelMan = Find("LevelManager").GetComponent<LevelManager>();
        Scenes.Enter(Find("Ground"), Find("WalkCollider"));
        Say($"level 1 started: GP {levelMan.currentGP}, health {health.currentHealth}, subject at {subject.transform.position}");

        Input.SetAxis("Horizontal", 1);
        Host.Run(1);
        Input.SetAxis("Horizontal", 0);
        Say($"walked right to {subject.transform.position}");
        Scenes.Enter(Find("Barrel"), subject);
        Host.Step();
        Say($"took the barrel: GP {levelMan.currentGP}");

        var enemy = Find("Enemy 1");
        Scenes.Enter(enemy, subject);
        Host.Run(0.1f);
        Scenes.Enter(Find("SmallDart(Clone)"), subject);
        Host.Step();
        Say($"enemy 1 stood to shoot; its dart hit: health {health.currentHealth}, under attack {levelMan.underAttack}");

        var hitbox = enemy.transform.Find("Hitbox").gameObject;
        var tail = subject.transform.Find("TailAttack").gameObject;
        for (int swing = 0; swing < 5; swing++)
        {
            Press("Melee Attack");
            Scenes.Enter(tail, hitbox);
            Host.Run(0.5f);
        }
        Say($"enemy 1 killed with five tail swings: kills {game.enemiesKilled}, under attack {levelMan.underAttack}");

        subject.transform.position = new Vector3(100, 0, 0);
        Scenes.Enter(Find("1"), subject);
        Host.Run(1);
        Say($"checkpoint 1 reached: lastCheckpoint {game.lastCheckpoint}");
        Press("Cancel");
        Say($"paused: checkpoint pause canvas {Find("CheckpointPauseCanvas") != null}, timeScale {Time.timeScale}");
        Press("Cancel");
        Say($"resumed: timeScale {Time.timeScale}");

        Input.SetButton("GP Attack", true);
        Input.mousePosition = new Vector3(960 + 50 * 54, 540, 0);
        Host.Run(0.1f);
        var field = Find("GPField");
        var target = Find("Enemy 2");
        Scenes.Enter(field, target.transform.Find("Hitbox").gameObject);
        Say($"GP attack held: timeScale {Time.timeScale}, field over enemy 2 at x {field.transform.position.x:0}");
        Input.SetButton("GP Attack", false);
        Host.Step();
        Say($"GP attack released: enemy 2 gravityScale {target.GetComponent<Rigidbody2D>().gravityScale}, GP {levelMan.currentGP}");

        subject.transform.position = new Vector3(200, 0, 0);
        Scenes.Enter(Find("Exit"), subject);
        Host.Step();
        Say($"through the exit into level 2: saved progress reads {File.ReadAllText("No205_Data\\progress.ini")}");
    }
}
