using UnityEngine;

/// <summary>
/// Walks its object to the target at the target's moveSpeed and stays there for waitSeconds;
/// after that it needs a new target. Setting a new target remembers the old one as lastTarget.
/// </summary>
public class TargetFollower : MonoBehaviour {

	public bool DEBUG = false;
	public float waitSeconds = 2f;
	public TargetObject lastTarget;

	private TargetObject currentTarget;
	private float waited;

	public TargetObject target {
		get { return currentTarget; }
		set {
			if (value == currentTarget) {
				return;
			}
			lastTarget = currentTarget;
			currentTarget = value;
			Reset();
		}
	}

	public void Update() {
		if (currentTarget == null) {
			return;
		}
		if (IsAtTarget()) {
			waited += Time.deltaTime;
			return;
		}
		float step = currentTarget.moveSpeed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, currentTarget.transform.position, step);
		if (DEBUG && IsAtTarget()) {
			Debug.Log(name + " reached " + currentTarget.name);
		}
	}

	public bool IsAtTarget() {
		return currentTarget != null && transform.position == currentTarget.transform.position;
	}

	public bool NeedsNewTarget() {
		return currentTarget == null || (IsAtTarget() && waited >= waitSeconds);
	}

	public void TeleportNow() {
		if (currentTarget != null) {
			transform.position = currentTarget.transform.position;
		}
	}

	/// <summary>
	/// The stay at the target starts again.
	/// </summary>
	public void Reset() {
		waited = 0f;
	}
}
