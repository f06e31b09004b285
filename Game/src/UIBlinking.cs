using UnityEngine;

/// <summary>
/// While blinking, the texts below this object go off and on every intervalSeconds.
/// </summary>
public class UIBlinking : MonoBehaviour {

	public bool blinking;
	public float intervalSeconds = 0.5f;

	private float elapsed;

	public void Update() {
		bool visible = true;
		if (blinking) {
			elapsed += Time.unscaledDeltaTime;
			visible = (int) (elapsed / intervalSeconds) % 2 == 0;
		}
		foreach (UITextField text in GetComponentsInChildren<UITextField>()) {
			text.enabled = visible;
		}
	}
}
