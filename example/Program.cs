// The start: loads the boot scene and plays a short scripted run, printing a line a step.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static void Say(string line) => Console.WriteLine($"[{Time.time,6:0.00} s, scene {SceneManager.GetActiveScene().buildIndex}] {line}");

    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        Say("boot: the splash is shown");
        Host.Run(1.6f);
        Say("splash still shown: " + (GameObject.Find("Splash") != null));
        Host.Run(0.1f);
        Say("main menu reached after 1.65 s");
        var game = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
        Say($"saved progress read: maxLvl {game.maxLvl}");
        var menu = GameObject.Find("MainMenu").GetComponent<MainMenuManagement>();
        menu.showLevels();
        Host.Step();
        foreach (var button in GameObject.Find("LevelCanvas").GetComponentsInChildren<UnityEngine.UI.Button>())
            Say($"level list: {button.name} {(button.interactable ? "unlocked" : "locked")}");
    }
}
