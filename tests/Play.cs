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

    // Boot, then the scene asked for, with its scripts started.
    protected static void Enter(int scene)
    {
        Host.Load(0);
        Host.Load(scene);
        Host.Step();
    }
}
