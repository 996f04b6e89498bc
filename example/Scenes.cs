// The game's scenes, built in code as Unity would load them from its scene files: the objects,
// children, tags, components and the serialized fields that the inspector would set. No art: a
// placeholder is an empty object. Also the contacts that the physics engine would send.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene(0, Boot);
        Host.AddScene(1, Menu);
        for (int level = 1; level <= 3; level++)
        {
            int number = level;
            Host.AddScene(level + 1, () => Level(number));
        }
        Host.AddScene(5, Tutorial);
        Host.AddPrefab("SmallDart", Dart("SmallDart", 10, 40));
        Host.AddPrefab("BigDart", Dart("BigDart", 25, 30));
    }

    // The physics engine's part: the trigger, while it has a collider, is told that the other's
    // collider entered or left it, and a body that the other hit it.
    public static void Enter(GameObject trigger, GameObject other) => Touch(trigger, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
    public static void Leave(GameObject trigger, GameObject other) => Touch(trigger, "OnTriggerExit2D", other.GetComponent<Collider2D>());
    public static void Hit(GameObject body, GameObject other) => Touch(body, "OnCollisionEnter2D", new Collision2D(other));

    static void Touch(GameObject receiver, string message, object value)
    {
        if (receiver.GetComponent<Collider2D>() != null) receiver.SendMessage(message, value);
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

    // A level: the player's part, then what lies along the way from x 0 to the exit at 200.
    static void Level(int number)
    {
        var levelMan = Player(new[] { new Vector3(0, 0, 0), new Vector3(100, 0, 0) }, out var subject);
        Solid<Ground>(Make("Ground", y: -3));
        Solid<Barrel>(Make("Barrel", x: 20), "levelman", levelMan);
        Solid<Saving>(Make("1", x: 100), "subject", subject, "levelMan", levelMan);
        if (number < 3) Solid<ExitingLevel>(Make("Exit", x: 200));
        var door = Make("Door", x: -5);
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        door.AddComponent<AudioSource>();
        door.AddComponent<DoorSound>();
        door.AddComponent<DoorStartAnimation>();
        Solid<SkyScript>(Make("Sky", y: 60), "levelman", levelMan);
        Solid<Ceiling>(Make("Ceiling", x: 150, y: 30));
        Solid<GlassRoof>(Make("GlassRoof", x: 60, y: 20), "shatteredGlass", Make("ShatteredGlass", x: 60, y: 20, active: false));
        Solid<Breakable>(Make("Rock", x: 40), "pieces", Make("Pieces", x: 40, active: false));
        var rain = Make("Rain", x: 120);
        rain.AddComponent<AudioSource>();
        Solid<Rain>(rain);
        Make("BackRain", rain, active: false);
        Make("FrontRain", rain, active: false);
        var tree = Make("Tree", x: 30);
        tree.AddComponent<AudioSource>();
        Solid<TreesLeaves>(tree, "leaves", Make("Leaves", active: false).AddComponent<ParticleSystem>());
        Enemy("Enemy 1", 1, 50, subject, levelMan);
        Enemy("Enemy 2", 2, 150, subject, levelMan);
        if (number == 3) Boss(subject);
    }

    // Level 3's end: the warning, the octopus behind its sight with eight tentacles, the boss door,
    // the ending by kills and the thanks screen.
    static void Boss(GameObject subject)
    {
        var warning = Make("BossAhead", x: 160);
        warning.AddComponent<AudioSource>();
        Solid<BossAhead>(warning);
        var door = Make("BossDoor", x: 195);
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        door.AddComponent<AudioSource>();
        var sight = Make("OctoSight", x: 170);
        sight.AddComponent<AudioSource>();
        sight.AddComponent<AudioSource>();
        Solid<OctoSight>(sight, "octoIntro", Make("OctoIntro", active: false));
        var octopus = Make("Octopus", sight, x: 10);
        octopus.AddComponent<Animator>();
        var brain = Make("OctoAI", octopus);
        brain.AddComponent<AudioSource>();
        brain.AddComponent<AudioSource>();
        Add<OctoAI>(brain, "subject", subject, "damage", 15, "door", door.AddComponent<DoorSound>());
        for (int i = 0; i < 8; i++)
        {
            var arm = Make("Octo Arm " + i, brain, tag: "Tentacle");
            Solid<OctoTentacle>(arm, "health", 40, "blood", Make("Blood", arm).AddComponent<ParticleSystem>());
        }
        Solid<EndOfTheGame>(Make("End", x: 200), "rocks", Make("Rocks", active: false), "bars", Make("Bars", active: false),
            "endingCrushed", Make("EndingCrushed", active: false).AddComponent<Canvas>(),
            "endingCaptured", Make("EndingCaptured", active: false).AddComponent<Canvas>(), "subject", subject);
        Animator Shown(string name) => Make(name, active: false).AddComponent<Animator>();
        Animator thanks = Shown("Thanks"), title = Shown("Title"), quitText = Shown("QuitText"),
            quit = Shown("QuitButton"), restart = Shown("RestartButton");
        Solid<LevelEndExit>(Make("LevelEnd", x: 210), "blackImage", Make("BlackImage").AddComponent<Animator>(),
            "thxTextAnim", thanks, "thxText", thanks.gameObject, "quitTextAnim", quitText, "quitText", quitText.gameObject,
            "no205Anim", title, "no205", title.gameObject, "quitButtonAnim", quit, "quitButton", quit.gameObject,
            "restartButtonAnim", restart, "restartButton", restart.gameObject, "subject", subject);
    }

    // The tutorial: a text for each step, the barrel, the stalactite, the obstacle and the glass.
    static void Tutorial()
    {
        var levelMan = Player(new[] { new Vector3(0, 0, 0) }, out var subject);
        Solid<Ground>(Make("Ground", y: -3));
        var fields = new List<object>();
        foreach (var text in new[] { "Intro", "Movement", "Jump", "Health", "Crouch", "Walk", "TailAttack", "JumpAttack",
            "GP", "GP2", "GPattack", "GPattack2", "obstacles", "obstacles2", "end", "glassText" })
        {
            fields.Add(text);
            fields.Add(Make(text + " Text", active: false));
        }
        var barrel = Make("Barrel", x: 10, active: false);
        Solid<Barrel>(barrel, "levelman", levelMan);
        var pieces = Make("StalactitePieces", x: -17, active: false);
        var stalactite = Make("Stalactite", x: -17, y: 5, active: false);
        Solid<Breakable>(stalactite, "pieces", pieces);
        fields.AddRange(new object[] { "barrel", barrel, "subject", subject, "stalagnate", stalactite, "stalagnatePieces", pieces,
            "obstacle", Make("Obstacle", x: -10), "glass", Make("Glass", active: false),
            "shatteredGlass", Make("ShatteredGlass", active: false) });
        var guide = Make("HowToPlay");
        guide.AddComponent<AudioSource>();
        Add<HTP>(guide, fields.ToArray());
    }

    // The level manager with its canvases and HUD, the subject, the GP attack field and the camera.
    static LevelManager Player(Vector3[] checkpoints, out GameObject subject)
    {
        var manager = Make("LevelManager");
        for (int i = 0; i < 3; i++) manager.AddComponent<AudioSource>(); // GP pick-up, music, attack music
        var levelMan = manager.AddComponent<LevelManager>();
        var hud = Make("HUD");
        var slider = Add<Slider>(Make("Health", hud), "value", 100);
        var head = Make("Head", Make("Faces", hud));
        head.AddComponent<Animation>();
        for (int i = 0; i < 4; i++) Make("Face " + i, head, active: i != 3);
        var damage = Make("Damage", hud).AddComponent<Image>();
        var gp = new Animator[3];
        for (int i = 0; i < 3; i++) gp[i] = Make("GP " + (i + 1), hud).AddComponent<Animator>();

        subject = Make("Subject", tag: "Player");
        var animator = subject.AddComponent<Animator>();
        subject.AddComponent<Rigidbody2D>();
        subject.AddComponent<CircleCollider2D>();
        subject.AddComponent<AudioSource>();
        var body = Make("Body", subject);
        body.AddComponent<SpriteRenderer>();
        Make("Tail", body);
        var tentacles = Make("Tentacles", subject);
        for (int i = 0; i < 4; i++)
        {
            var tentacle = Make("Tentacle " + i, tentacles);
            tentacle.AddComponent<SpriteRenderer>();
            if (i % 2 == 0) Make("Tip", tentacle).AddComponent<SpriteRenderer>();
        }
        Make("Glow", Make("Blob", subject, active: false), active: false);
        var tail = Make("TailAttack", subject, active: false, tag: "Player");
        tail.AddComponent<AudioSource>();
        tail.AddComponent<AudioSource>();
        Solid<TailAttack>(tail);
        Make("WalkCollider", subject).AddComponent<BoxCollider2D>();
        var field = Make("GPField", y: 9.23f, active: false);
        Solid<GPMassAttack>(field, "subject", subject);
        Add<SubjectControls>(subject, "thisAnimator", animator, "levelMan", levelMan, "touchingGrounds", new List<GameObject>());
        Add<SubjectHealth>(subject, "healthSlider", slider, "damageImage", damage, "levelman", levelMan, "headGroup", head, "anim", animator);
        Add<SubjectAttacksControls>(subject, "thisAnimator", animator, "levelMan", levelMan, "attackField", field);

        var camera = Make("Main Camera", z: -10, tag: "MainCamera");
        camera.AddComponent<Camera>();
        var total = Make("TotalBackground");
        total.AddComponent<SpriteRenderer>();
        Add<SmoothFollow2D>(camera, "background", Make("Background").transform, "totalBackground", total,
            "target", subject.transform, "maxPos", 180, "useSmoothing", true);

        return Host.Set(levelMan, "pauseCanvas", Make("PauseCanvas", active: false).transform,
            "checkpointPauseCanvas", Make("CheckpointPauseCanvas", active: false).transform,
            "diedCanvas", Make("DiedCanvas", active: false).transform,
            "checkpointDiedCanvas", Make("CheckpointDiedCanvas", active: false).transform,
            "hudCanvas", hud.transform, "gp1Anim", gp[0], "gp2Anim", gp[1], "gp3Anim", gp[2],
            "subject", subject, "checkpoints", checkpoints);
    }

    // An enemy patrolling 10 either side of x: child 0 holds its sprites, wounds under the torso.
    static void Enemy(string name, int gender, float x, GameObject subject, LevelManager levelMan)
    {
        var enemy = Make(name, x: x);
        enemy.AddComponent<Animator>();
        for (int i = 0; i < 5; i++) enemy.AddComponent<AudioSource>(); // death, fall, small dart, big dart, ceiling
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CircleCollider2D>();
        var sprites = Make("Sprites", enemy);
        var torso = Sprite("Torso", sprites, 1);
        Sprite("Front Arm", sprites, 2);
        Sprite("Legs", sprites, 3);
        var wounds = new List<GameObject>[3];
        for (int i = 0; i < 3; i++) wounds[i] = new List<GameObject> { Sprite("Wound " + (i + 1), torso, 0, false) };
        var arm = Sprite("Arm", enemy, 2, false);
        arm.AddComponent<ShootingArm>();
        var gunEnd = Sprite("GunEnd", Sprite("Gun", arm, 2), 2);
        Make("Hitbox", enemy, tag: "Enemy").AddComponent<BoxCollider2D>();
        Add<EnemyAI>(enemy, "level1", wounds[0], "level2", wounds[1], "level3", wounds[2],
            "blood", Make("Blood", enemy).AddComponent<ParticleSystem>(), "subject", subject, "levelMan", levelMan,
            "gunEnd", gunEnd, "gender", gender, "arm", arm, "minX", x - 10, "maxX", x + 10);
    }

    static GameObject Sprite(string name, GameObject parent, int order, bool active = true)
    {
        var sprite = Make(name, parent, active: active);
        Add<SpriteRenderer>(sprite, "sortingOrder", order);
        return sprite;
    }

    static GameObject Dart(string name, int damage, float speed)
    {
        var dart = new GameObject(name);
        Solid<Dart>(dart, "damage", damage, "speed", speed);
        return dart;
    }

    // A script on an object with a collider, so that contacts reach it.
    static T Solid<T>(GameObject on, params object[] fieldsAndValues) where T : Component, new()
    {
        on.AddComponent<BoxCollider2D>();
        return Add<T>(on, fieldsAndValues);
    }

    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    public static T Add<T>(GameObject to, params object[] fieldsAndValues) where T : Component, new() =>
        Host.Set(to.AddComponent<T>(), fieldsAndValues);
}
