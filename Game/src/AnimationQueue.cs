using UnityEngine;

/// <summary>
/// The animations of an animal, played by its Animation component.
/// </summary>
public class AnimationQueue : MonoBehaviour {

	/// <summary>
	/// Jumps the animations to their end, so the animal is ready for what comes next.
	/// </summary>
	public void SkipAnimation() {
		Animation anim = gameObject.animation;
		if (anim != null) {
			foreach (AnimationState state in anim) {
				state.time = state.length;
			}
			anim.Sample();
		}
	}

	/// <summary>
	/// Stops the animations, the running one and those waiting.
	/// </summary>
	public void ClearQueue() {
		Animation anim = gameObject.animation;
		if (anim != null) {
			anim.Stop();
		}
	}
}
