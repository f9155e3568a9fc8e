/*
 * On click, plays the button effect and then opens the configured url.
 */
using UnityEngine;

public class OpenURLButton : MonoBehaviour {

    public string url;

	void OnClick()
    {
        VFXManager.instance.PlayButton();
        Application.OpenURL(url);
    }

}
