// Stand-in for NGUI's UITexture: a widget drawing one texture with an alpha.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public float alpha = 1f;
	public Texture mainTexture;
}
