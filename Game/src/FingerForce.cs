using UnityEngine;

/// <summary>
/// A thrown object (the play ball): a tap on it takes the finger's focus, which it holds until the
/// object lets go of it.
/// </summary>
public class FingerForce : MonoBehaviour, IFocusHandler {

	public void OnUserClick() {
		FocusManager.RequestFocus(this, FocusPriority.Normal);
	}

	public void OnGetFocus() {
		Debug.Log("finger holds " + name);
	}

	public void ReleaseFocus() {
		FocusManager.ReleaseFocus(this);
	}
}
