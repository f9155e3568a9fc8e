/*
 * Fades in the splash, waits, then loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {

	public UITexture textureSplash;

	public float Delay = 1.0f;
	
	public string LevelName;

	void Awake()
	{
		this.textureSplash.alpha = 0.0f;
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
		// Resetting this marks a fresh launch for scripts that read GameEntered.
		PlayerPrefs.SetInt ("GameEntered", 0);

	}

	void Start () {
		BGMManager.instance.PlayGameIntroLoop ();
		StartCoroutine (SplashAndLoadGame ());
	}
	
	IEnumerator SplashAndLoadGame()
	{
		for (float i = 0; i<Delay; i+=Time.deltaTime){
			// Alpha tracks elapsed seconds and rises from 0 to 1 when Delay is 1; the total wait
			// is about twice Delay.
			textureSplash.alpha = i;
			yield return null;
		}
		
		yield return new WaitForSeconds(this.Delay);
		Application.LoadLevel(this.LevelName);
	}
}
