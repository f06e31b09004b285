using UnityEngine;

/// <summary>
/// Moves the main camera between camera targets: SetTarget starts a fade of fadeSeconds to the new
/// target, which sends OnTargetLost to the target left at once and OnIsTarget to the target
/// reached at the end. currentTarget is never null; nextTarget is set while fading.
/// </summary>
public class CameraControl : MonoBehaviour {

	public CameraTarget overviewTarget;
	public float fadeSeconds = 1f;

	public CameraTarget currentTarget;
	public CameraTarget nextTarget;

	private static CameraControl instance;

	private Camera cam;
	private Vector3 fadeFromPosition;
	private float fadeFromSize;
	private float fadeTime;

	public void Awake() {
		instance = this;
		cam = GetComponent<Camera>();
		currentTarget = overviewTarget;
		MoveTo(currentTarget, 1f);
	}

	public static CameraControl GetInstance() {
		return instance;
	}

	public void SetTarget(GameObject _target) {
		CameraTarget target = _target.GetComponent<CameraTarget>();
		if (target == nextTarget || (target == currentTarget && nextTarget == null)) {
			return;
		}
		if (nextTarget == null) {
			currentTarget.gameObject.SendMessage("OnTargetLost", null, SendMessageOptions.DontRequireReceiver);
		}
		nextTarget = target;
		fadeFromPosition = transform.position;
		fadeFromSize = cam.orthographicSize;
		fadeTime = 0f;
	}

	public void Overview() {
		SetTarget(overviewTarget.gameObject);
	}

	/// <summary>
	/// Ends a running fade at its target now.
	/// </summary>
	public void UseTempTargetNow() {
		if (nextTarget != null) {
			fadeTime = fadeSeconds;
			Arrive();
		}
	}

	public void SkipFade() {
		UseTempTargetNow();
	}

	/// <summary>
	/// Ends a running fade to a fixed view (the menu's) there; else back to the overview at once.
	/// </summary>
	public void ResetMoveTarget() {
		if (nextTarget == null || nextTarget.GetComponent<FixedCamera>() == null) {
			Overview();
		}
		UseTempTargetNow();
	}

	public bool IsFading() {
		return nextTarget != null;
	}

	public bool IsAtTarget(CameraTarget _target) {
		return !IsFading() && currentTarget == _target;
	}

	/// <summary>
	/// 1 at the overview, 0 at any other target, in between while fading.
	/// </summary>
	public float GetOverviewFactor() {
		float from = currentTarget == overviewTarget ? 1f : 0f;
		if (nextTarget == null) {
			return from;
		}
		float to = nextTarget == overviewTarget ? 1f : 0f;
		return from + (to - from) * Mathf.Clamp01(fadeTime / fadeSeconds);
	}

	public void Update() {
		if (nextTarget == null) {
			return;
		}
		fadeTime += Time.unscaledDeltaTime;
		if (fadeTime >= fadeSeconds) {
			Arrive();
		}
		else {
			MoveTo(nextTarget, fadeTime / fadeSeconds);
		}
	}

	private void Arrive() {
		currentTarget = nextTarget;
		nextTarget = null;
		MoveTo(currentTarget, 1f);
		currentTarget.gameObject.SendMessage("OnIsTarget", null, SendMessageOptions.DontRequireReceiver);
	}

	private void MoveTo(CameraTarget _target, float _t) {
		Camera view = _target.targetCamera;
		Vector3 position = view != null ? view.transform.position : _target.transform.position;
		float size = view != null ? view.orthographicSize : cam.orthographicSize;
		transform.position = Vector3.Lerp(fadeFromPosition, position, _t);
		cam.orthographicSize = fadeFromSize + (size - fadeFromSize) * _t;
	}
}
