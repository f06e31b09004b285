using UnityEngine;

/// <summary>
/// Clicking the object (an enclosure or a shelf) zooms the camera to it, unless switched off.
/// </summary>
public class ClickBehaviorZoomTo : MonoBehaviour {

	public static bool isEnabled = true;

	public void OnUserClick() {
		if (isEnabled) {
			CameraControl.GetInstance().SetTarget(gameObject);
		}
	}
}
