// Stand-in for NGUI's UIProgressBar: a bar whose fill is a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float mValue;

	/// <summary>
	/// The fill, clamped to 0..1.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}
