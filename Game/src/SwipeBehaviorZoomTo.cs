using UnityEngine;

/// <summary>
/// On a camera target: a swipe up goes back to the overview, unless switched off.
/// </summary>
public class SwipeBehaviorZoomTo : MonoBehaviour {

	public static bool isEnabled = true;

	public FingerGestures.SwipeDirection direction;

	public void OnGetFocus() {
		if (isEnabled && direction == FingerGestures.SwipeDirection.Up) {
			CameraControl.GetInstance().Overview();
		}
	}
}
