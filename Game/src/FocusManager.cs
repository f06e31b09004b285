using UnityEngine;

/// <summary>
/// Decides who gets the finger: of the requests made in a frame the one with the highest priority
/// gets OnGetFocus at the end of the frame and holds the focus until it releases it. While it is
/// held, other requests are refused.
/// </summary>
public class FocusManager : MonoBehaviour {

	private static IFocusHandler focused;
	private static IFocusHandler requested;
	private static FocusPriority requestedPriority;

	public static void RequestFocus(IFocusHandler _handler, FocusPriority _priority) {
		if (focused != null) {
			return;
		}
		if (requested == null || _priority > requestedPriority) {
			requested = _handler;
			requestedPriority = _priority;
		}
	}

	public static void ReleaseFocus(IFocusHandler _handler) {
		if (focused == _handler) {
			focused = null;
		}
		if (requested == _handler) {
			requested = null;
		}
	}

	public static bool IsHeld() {
		return focused != null;
	}

	public void Awake() {
		focused = null;
		requested = null;
	}

	public void LateUpdate() {
		if (requested == null) {
			return;
		}
		focused = requested;
		requested = null;
		focused.OnGetFocus();
	}
}
