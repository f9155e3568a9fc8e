// Stand-in for NGUI's UILabel: a text label; only the text is kept.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
