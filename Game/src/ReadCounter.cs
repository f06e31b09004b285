using UnityEngine;

/// <summary>
/// A badge that shows how many things are not seen yet; it is hidden at 0 or below.
/// </summary>
public abstract class ReadCounter : MonoBehaviour {

	public UITextField counterText;

	protected abstract int GetCount();

	protected void UpdateCounterValue() {
		int count = GetCount();
		counterText.SetText(count > 0 ? count.ToString() : string.Empty);
		counterText.enabled = count > 0;
	}
}
