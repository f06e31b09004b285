using UnityEngine;

/// <summary>
/// Somewhere the main camera can go: it takes the place and zoom of targetCamera.
/// </summary>
public class CameraTarget : MonoBehaviour {
	public Camera targetCamera;
}
