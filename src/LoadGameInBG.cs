/*
 * Starts loading the named scene additively, so its objects join the current scene.
 */
using UnityEngine;
using System.Collections;

public class LoadGameInBG : MonoBehaviour {

	public string levelName;

	// Use this for initialization
	IEnumerator Start () {
		AsyncOperation async=Application.LoadLevelAdditiveAsync(levelName);
		yield return async;
	}
}
