/*
 * Steps through the tutorial images, then closes the panel and unpauses.
 */
using UnityEngine;

public class TutoGotItButton : MonoBehaviour {

	public GameObject PanelTuto;
	public UITexture tutTexture;
	public Texture[] tutTextures;
	private int tutCnt;

	// Use this for initialization
	void Start () {
		 tutCnt=0;
		 tutTexture.mainTexture=tutTextures[tutCnt];
	}
	
	void OnClick () 
	{
		VFXManager.instance.PlayButton();
		tutCnt++;
		// With 3 textures, the first two clicks show indexes 1 and 2; the third click makes tutCnt
		// 3 and closes.
		if(tutCnt>tutTextures.Length-1)
		{
			Time.timeScale=1;
			PanelTuto.SetActive(false);
		}
		else
		{
			tutTexture.mainTexture=tutTextures[tutCnt];
		}
	}
}
