using UnityEngine;

public class PlayButton : MonoBehaviour {

    public string LevelName;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
    {
        // LevelName must match a scene included in the build settings.
        Application.LoadLevel(LevelName);
    }

}
