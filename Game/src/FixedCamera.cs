using UnityEngine;

/// <summary>
/// A fixed view (the menu's): activating it takes the main camera there, deactivating it goes back
/// to the overview; Fade moves the camera, Instant jumps.
/// </summary>
public class FixedCamera : MonoBehaviour {

	public void Activate(FixedCameraTransition _transition) {
		CameraControl.GetInstance().SetTarget(gameObject);
		Finish(_transition);
	}

	public void Deactivate(FixedCameraTransition _transition) {
		CameraControl.GetInstance().Overview();
		Finish(_transition);
	}

	private void Finish(FixedCameraTransition _transition) {
		if (_transition == FixedCameraTransition.Instant) {
			CameraControl.GetInstance().UseTempTargetNow();
		}
	}
}
