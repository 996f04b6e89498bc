using UnityEngine;
using System.IO;

public class GameManager : MonoBehaviour {

    public int lastCheckpoint;
    public int maxLvl;
    public int startLvl;
    public int enemiesKilled;

    AudioSource music;

    //Kept over scene loads, with the progress of earlier runs
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        music = GetComponent<AudioSource>();

        string dir = "No205_Data";
        string progressFile = dir + "\\progress.ini";
        if (File.Exists(progressFile))
        {
            maxLvl = int.Parse(File.ReadAllText(progressFile));
        }
    }

    public void StopMusic() {
        StartCoroutine(LevelManager.FadeOut(music));
    }

}
