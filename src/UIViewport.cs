/*
 * Each late update, projects topLeft and bottomRight through the source camera and sets this
 * camera's normalized viewport rect between them. It also scales orthographic size by the rect
 * height, and disables the camera while topLeft is inactive.
 */
using UnityEngine;

/// <summary>
/// Attach to cameras that you want to be used as viewports.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour {
	public Camera sourceCamera;
	public Transform topLeft, bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start () {
		mCam = camera;

		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate () {
		if (topLeft != null && bottomRight != null) {
			if (topLeft.gameObject.activeInHierarchy) {
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// On a 1000x500 screen, tl (100,400) and br (300,200) give rect (0.1, 0.4, 0.2,
				// 0.4).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			} else
				mCam.enabled = false;
		}
	}
}
