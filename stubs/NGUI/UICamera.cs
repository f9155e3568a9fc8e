// Stand-in for NGUI's UICamera: only the input control scheme and its change event.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	public delegate void OnSchemeChange();

	/// <summary>
	/// Raised after currentScheme changes to a different value.
	/// </summary>
	public static OnSchemeChange onSchemeChange;

	static ControlScheme mCurrentScheme = ControlScheme.Touch;

	/// <summary>
	/// The scheme in use, Touch at start; setting the same value again raises nothing.
	/// </summary>
	public static ControlScheme currentScheme
	{
		get { return mCurrentScheme; }
		set
		{
			if (mCurrentScheme == value)
			{
				return;
			}

			mCurrentScheme = value;

			if (onSchemeChange != null)
			{
				onSchemeChange();
			}
		}
	}
}
