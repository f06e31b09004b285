using UnityEngine;

/// <summary>
/// A text of the UI or of the world; it shows while its object is active, it is enabled and
/// render is on.
/// </summary>
public class UITextField : MonoBehaviour {

	public string text = string.Empty;
	public bool render = true;

	public void SetText(string _text) {
		text = _text;
	}

	public void SetLocalizedText(string _locaId) {
		SetText(LocaManager.GetString(_locaId));
	}
}
