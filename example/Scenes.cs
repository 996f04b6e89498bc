// The game's scenes, built in code as Unity would load them from its scene files: the objects,
// children, tags, components and the serialized fields that the inspector would set. No art: a
// placeholder is an empty object. Also the contacts that the physics engine would send.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene(0, Boot);
        Host.AddScene(1, Menu);
    }

    static void Boot()
    {
        var manager = Make("GameManager");
        manager.AddComponent<AudioSource>().Play();
        manager.AddComponent<GameManager>();
        Make("Splash").AddComponent<CakeLoad>();
    }

    static void Menu()
    {
        var main = Make("MainCanvas");
        main.AddComponent<Canvas>();
        var play = Make("Play", main).AddComponent<Button>();
        var levels = Make("LevelCanvas", active: false);
        levels.AddComponent<Canvas>();
        var buttons = new Button[3];
        for (int i = 0; i < buttons.Length; i++)
            buttons[i] = Add<Button>(Make("Level " + (i + 1), levels), "interactable", false);
        var newGame = Make("New Game", levels).AddComponent<Button>();
        var intro = Make("Intro", active: false);
        intro.AddComponent<RawImage>();
        intro.AddComponent<AudioSource>();
        Add<PlayVideo>(intro, "movie", new MovieTexture { duration = 3 });
        intro.AddComponent<HideMouseStopMusic>();
        Add<MainMenuManagement>(Make("MainMenu"), "mainCanvas", main, "levelCanvas", levels, "playButton", play,
            "buttons", buttons, "newGame", newGame, "intro", intro);
        var events = Make("EventSystem");
        Add<SelectOnInput>(events, "eventSystem", events.AddComponent<EventSystem>(), "selectedObject", play.gameObject);
    }

    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    public static T Add<T>(GameObject to, params object[] fieldsAndValues) where T : Component, new() =>
        Host.Set(to.AddComponent<T>(), fieldsAndValues);
}
