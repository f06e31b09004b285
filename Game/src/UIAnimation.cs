using UnityEngine;

/// <summary>
/// Slides its UIElement between where it was laid out (shown) and hiddenOffset away from there
/// (hidden), in moveTimeSeconds of real time.
/// </summary>
public class UIAnimation : MonoBehaviour {

	public Vector2 hiddenOffset = new Vector2(0, -1000);
	public float moveTimeSeconds = 0.3f;

	private UIElement element;
	private Vector2 shownPosition;
	private Vector2 from;
	private Vector2 to;
	private float elapsed;
	private bool moving;

	public void Awake() {
		element = GetComponent<UIElement>();
		shownPosition = element.position;
		to = shownPosition;
	}

	public void Show() {
		MoveTo(shownPosition);
	}

	public void Hide() {
		MoveTo(shownPosition + hiddenOffset);
	}

	/// <summary>
	/// Stops at once where the last Show or Hide sends it (the laid-out position before any).
	/// </summary>
	public void Reset() {
		moving = false;
		element.position = to;
	}

	/// <summary>
	/// Ends a running slide at its end.
	/// </summary>
	public void Skip() {
		if (moving) {
			moving = false;
			element.position = to;
		}
	}

	private void MoveTo(Vector2 _position) {
		from = element.position;
		to = _position;
		elapsed = 0f;
		moving = true;
	}

	public void Update() {
		if (!moving) {
			return;
		}
		elapsed += Time.unscaledDeltaTime;
		float t = moveTimeSeconds > 0f ? elapsed / moveTimeSeconds : 1f;
		element.position = Vector2.Lerp(from, to, t);
		if (t >= 1f) {
			moving = false;
		}
	}
}
