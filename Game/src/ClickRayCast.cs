using UnityEngine;

/// <summary>
/// Finds the world object under a screen point with the main camera's raycast. A tap (finger down
/// and up on the same object) sends that object OnUserClick. Nothing is found under a blocking UI
/// rectangle.
/// </summary>
public class ClickRayCast : MonoBehaviour {

	private static GameObject downObject;
	private static RaycastHit hitInfo;

	public void OnEnable() {
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}

	public void OnDisable() {
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
	}

	private void OnFingerDown(int _fingerIndex, Vector2 _fingerPos) {
		downObject = GetObjectUnderPoint((int) _fingerPos.x, (int) _fingerPos.y);
	}

	private void OnFingerUp(int _fingerIndex, Vector2 _fingerPos, float _timeHeldDown) {
		GameObject upObject = GetObjectUnderPoint((int) _fingerPos.x, (int) _fingerPos.y);
		if (upObject != null && upObject == downObject) {
			upObject.SendMessage("OnUserClick", null, SendMessageOptions.DontRequireReceiver);
		}
		downObject = null;
	}

	/// <summary>
	/// The object the finger went down on.
	/// </summary>
	public static GameObject GetDownObject() {
		return downObject;
	}

	public static GameObject GetObjectUnderPoint(int _x, int _y) {
		Vector2 point = new Vector2(_x, _y);
		RaycastHit hit;
		if (UIBlockingRect.IsBlocking(point) || !Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit)) {
			return null;
		}
		hitInfo = hit;
		return hit.collider.gameObject;
	}

	/// <summary>
	/// The last hit found by GetObjectUnderPoint.
	/// </summary>
	public static RaycastHit GetHitInfo() {
		return hitInfo;
	}
}
