/*
 * Follows the same flow as SplashScript but leaves GameEntered alone: it keeps the screen awake,
 * plays the intro loop, fades in, waits, then loads.
 */
using UnityEngine;
using System.Collections;

public class TitleSplashScript : MonoBehaviour {

	public UITexture textureSplash;
	
	public float Delay = 1.0f;
	
	public string LevelName;
	
	void Awake()
	{
		this.textureSplash.alpha = 0.0f;
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
		
	}
	
	void Start () {
		// BGMManager.instance must already be set, from this scene or a persisted earlier one.
		BGMManager.instance.PlayGameIntroLoop ();
		StartCoroutine (SplashAndLoadGame ());
	}
	
	IEnumerator SplashAndLoadGame()
	{
		for (float i = 0; i<Delay; i+=Time.deltaTime){
			textureSplash.alpha = i;
			yield return null;
		}
		
		yield return new WaitForSeconds(this.Delay);
		Application.LoadLevel(this.LevelName);
	}
}
