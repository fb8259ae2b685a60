using UnityEngine;

/// <summary>
/// This script, when attached to a camera, will force it to match the specified source camera's viewport rect.
/// Generally used to create picture-in-picture effects.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rect in LateUpdate() to ensure that all dependent scripts get the updated version last.
	/// Without it, the scroll bars may occasionally look out of place.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 topLeftScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Normalises the screen-space corners into a viewport rect. Screen y grows upward,
				// so bottomRightScreen.y is the bottom edge. For example, on a 1000x1000 screen,
				// corners at (100,500) and (300,200) give x 0.1, y 0.2, width 0.2, height 0.3.
				Rect rect = new Rect(topLeftScreen.x / Screen.width,
					bottomRightScreen.y / Screen.height,
					(bottomRightScreen.x - topLeftScreen.x) / Screen.width,
					(topLeftScreen.y - bottomRightScreen.y) / Screen.height);

				// The orthographic size follows the viewport height: fullSize 1 with height 0.3
				// gives 0.3.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;

				mCam.enabled = true;
			}
			else
			{
				// An inactive topLeft switches the camera off rather than leaving a stale rect.
				mCam.enabled = false;
			}
		}
	}
}
