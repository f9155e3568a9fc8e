// Stand-in for the UIFillProgressBar widget used with NGUI: a bar with a current value that can
// follow an object in the world.
using UnityEngine;

public class UIFillProgressBar : MonoBehaviour
{
	public float valueCurrent;

	/// <summary>
	/// While set, the bar sits at this object's position plus anchorOffset.
	/// </summary>
	public GameObject anchorObject;
	public Vector3 anchorOffset;

	void LateUpdate()
	{
		if (anchorObject != null)
		{
			transform.position = anchorObject.transform.position + anchorOffset;
		}
	}
}
