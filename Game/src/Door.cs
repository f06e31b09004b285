using UnityEngine;

/// <summary>
/// The door of an enclosure to its outdoor area; the player opens and closes it by clicking it.
/// Its Animation, if any, plays the clips "open" and "close".
/// </summary>
public class Door : MonoBehaviour, IFocusHandler {

	private bool open = false;

	public bool GetOpen() {
		return open;
	}

	public void SetOpen(bool _open) {
		open = _open;
		Animation anim = gameObject.animation;
		if (anim != null) {
			anim.Play(open ? "open" : "close");
		}
	}

	/// <summary>
	/// Shows the door at the end of its animation.
	/// </summary>
	public void SkipAni() {
		Animation anim = gameObject.animation;
		AnimationState state = anim != null ? anim[open ? "open" : "close"] : null;
		if (state != null) {
			state.time = state.length;
			anim.Sample();
		}
	}

	public void OnUserClick() {
		FocusManager.RequestFocus(this, FocusPriority.Normal);
	}

	public void OnGetFocus() {
		FocusManager.ReleaseFocus(this);
		SetOpen(!open);
		Debug.Log(open ? "door opened" : "door closed");
	}
}
