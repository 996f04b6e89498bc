using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with the example's scenes and no saved progress.
public abstract class Play
{
    protected const string Progress = "No205_Data\\progress.ini";

    protected Play()
    {
        Host.Reset();
        Scenes.Register();
        File.Delete(Progress);
    }

    protected static GameManager Game => (GameManager)Object.FindObjectOfType(typeof(GameManager));
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static GameObject Subject => GameObject.Find("Subject");
    protected static LevelManager LevelMan => Find<LevelManager>("LevelManager");
    protected static GameObject Child(string parent, string name) => GameObject.Find(parent).transform.Find(name).gameObject;

    // Holds the button for a frame, then lets it go.
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Step();
    }

    // Boot, then the scene asked for, with its scripts started.
    protected static void Enter(int scene)
    {
        Host.Load(0);
        Host.Load(scene);
        Host.Step();
    }
}
