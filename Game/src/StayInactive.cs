using UnityEngine;

/// <summary>
/// Keeps its object inactive when a parent switches everything below on, unless reallyActive.
/// </summary>
public class StayInactive : MonoBehaviour {

	public bool reallyActive;

	public void OnEnable() {
		if (!reallyActive) {
			gameObject.SetActive(false);
		}
	}

	public void SetReallyActive(bool _active) {
		reallyActive = _active;
		gameObject.SetActive(_active);
	}
}
