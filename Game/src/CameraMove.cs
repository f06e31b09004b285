using UnityEngine;

/// <summary>
/// Drags the main camera sideways: a drag that begins in the overview while no one holds the
/// finger moves the camera with it. The movement of a frame is applied in LateUpdate.
/// </summary>
public class CameraMove : MonoBehaviour {

	public float unitsPerPixel = 0.02f;

	private float delta;
	private bool dragging;

	public void OnEnable() {
		FingerGestures.OnFingerDragBegin += OnDragBegin;
		FingerGestures.OnFingerDragMove += OnDragMove;
		FingerGestures.OnFingerDragEnd += OnDragEnd;
	}

	public void OnDisable() {
		FingerGestures.OnFingerDragBegin -= OnDragBegin;
		FingerGestures.OnFingerDragMove -= OnDragMove;
		FingerGestures.OnFingerDragEnd -= OnDragEnd;
	}

	private void OnDragBegin(int _fingerIndex, Vector2 _fingerPos, Vector2 _startPos) {
		dragging = CameraControl.GetInstance().GetOverviewFactor() == 1f && !FocusManager.IsHeld();
	}

	private void OnDragMove(int _fingerIndex, Vector2 _fingerPos, Vector2 _delta) {
		if (dragging) {
			delta -= _delta.x * unitsPerPixel;
		}
	}

	private void OnDragEnd(int _fingerIndex, Vector2 _fingerPos) {
		EndDrag();
	}

	/// <summary>
	/// Drops the movement not applied yet.
	/// </summary>
	public void ResetDelta() {
		delta = 0f;
	}

	/// <summary>
	/// The rest of the running drag no longer moves the camera.
	/// </summary>
	public void EndDrag() {
		dragging = false;
	}

	public void LateUpdate() {
		transform.position += new Vector3(delta, 0f, 0f);
		ResetDelta();
	}
}
