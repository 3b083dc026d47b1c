using UnityEngine;

/// <summary>
/// Changes a camera's orthographic size to make it so the horizontal width of the camera is always the same,
/// even across different screen resolutions and aspect ratios.
/// </summary>
[ExecuteInEditMode]
public class CameraResizer : MonoBehaviour
{
	public	float	targetWidth;



	private void Awake()
	{
		AdjustSize();
	}
	
	
	private void LateUpdate()
	{
		// In play mode the size is set once in Awake; only the editor refits every frame.
		if (!Application.isPlaying)
		{
			AdjustSize();
		}
	}
	
	
	[ContextMenu("Adjust OrthoSize")]
	private void AdjustSize()
	{
		// Orthographic size is half the visible height, so width divided by aspect halved keeps
		// the width fixed; e.g. width 10 at aspect 0.5 gives size 10.
		camera.orthographicSize 			= targetWidth / camera.aspect * 0.5f;
	}

}
