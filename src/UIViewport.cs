using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a UI Viewport Camera.
/// 
/// NOTE: World Anchors do not currently work with multiple cameras - they will always appear to use the
/// top-left corner of the screen as (0, 0). Anchoring to child transforms works, however.
/// 
/// Example of how to anchor to a child transform:
/// 
/// UI Anchor top-left: 0, 1
/// UI Anchor bottom-right: 1, 0
/// UI Viewport top-left: {left-corner-reference-transform}
/// UI Viewport bottom-right: {right-corner-reference-transform}
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect in 0..1 fractions with the origin at bottom-left, so y comes from the
			// bottom-right marker. Example: on an 800x600 screen, tl (200,450) and br (600,150)
			// give (0.25, 0.25, 0.5, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Orthographic size follows the viewport height so content keeps its on-screen scale.
			// With fullSize 1 and height 0.5, size is 0.5.
			float size = fullSize * rect.height;

			// Assigned only on change, so unchanged frames leave the camera untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
