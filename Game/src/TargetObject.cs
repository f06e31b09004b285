using UnityEngine;

/// <summary>
/// A place a TargetFollower walks to, at moveSpeed world units a second.
/// </summary>
public class TargetObject : MonoBehaviour {
	public float moveSpeed = 1f;
}
