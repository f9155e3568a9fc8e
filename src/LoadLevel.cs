/*
 * Loads the chosen world's scene; with nothing stored, curEnvi 1 gives "SceneLevel1".
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	void Start () {
		int curEnvi = PlayerPrefs.GetInt (GameData.PREFS_CUR_ENVI, 1);
		Application.LoadLevel ("SceneLevel"+curEnvi);
	}
}
