/*
 * Plays a movie texture on this object's RawImage with its sound track on the attached
 * AudioSource. When the movie ends it loads the next scene: build 2 when shown in build 1,
 * otherwise build 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement; 

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour {

    [SerializeField]
	private MovieTexture movie;

	AudioSource audio;

	void Start()
	{
		GetComponent<UnityEngine.UI.RawImage>().texture = movie;
		audio = GetComponent<AudioSource>();
		audio.clip = movie.audioClip;
		movie.Play();
		audio.Play();
        StartCoroutine(WaitForVideoToEnd());
	}

    IEnumerator WaitForVideoToEnd()
    {
        yield return new WaitForSeconds(movie.duration);
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            SceneManager.LoadScene(2);
        }
        else {
            SceneManager.LoadScene(1);
            // Outside build 1 the menu follows, so the cursor is shown unless a controller is
            // reported.
            if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames()[0].Length == 0)
            {
                Cursor.visible = true;
            }
        }
    }
} 
