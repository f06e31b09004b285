using UnityEngine;

/// <summary>
/// A tap (finger down and up inside its GUITexture) on an active, enabled button sends method to
/// target with an EventInfo naming this button.
/// </summary>
public class UIButton : MonoBehaviour {

	public GameObject target;
	public string method;

	private bool pressed;

	public static void SetButtonListener(GameObject _root, string _buttonName, GameObject _target, string _callback) {
		foreach (UIButton button in _root.GetComponentsInChildren<UIButton>(true)) {
			if (button.name == _buttonName) {
				button.target = _target;
				button.method = _callback;
			}
		}
	}

	/// <summary>
	/// The textures for normal, hover, pressed and disabled; only the normal one is drawn here.
	/// </summary>
	public void SetTextures(Texture2D _normal, Texture2D _hover, Texture2D _pressed, Texture2D _disabled) {
		GetComponent<GUITexture>().texture = _normal;
	}

	public void OnEnable() {
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
	}

	public void OnDisable() {
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		pressed = false;
	}

	private bool IsUnderFinger(Vector2 _fingerPos) {
		GUITexture gui = GetComponent<GUITexture>();
		return enabled && gui != null && gui.HitTest(_fingerPos);
	}

	private void OnFingerDown(int _fingerIndex, Vector2 _fingerPos) {
		pressed = IsUnderFinger(_fingerPos);
	}

	private void OnFingerUp(int _fingerIndex, Vector2 _fingerPos, float _timeHeldDown) {
		if (pressed && IsUnderFinger(_fingerPos) && target != null && !string.IsNullOrEmpty(method)) {
			EventInfo info = new EventInfo();
			info.caller = gameObject;
			target.SendMessage(method, info);
		}
		pressed = false;
	}
}
