using UnityEngine;

/// <summary>
/// A 2D element of the UI. Its position (in unscaled UI units, y up as on the screen) is relative
/// to the nearest UIElement above it; a GUITexture on the same object is drawn there at its
/// texture's size. After that, ILateUIUpdate scripts on the object get their late update.
/// </summary>
public class UIElement : MonoBehaviour {

	public Vector2 position;
	public int zIndex;

	public Vector2 GetAccumulatedPosition() {
		Vector2 result = position;
		for (Transform t = transform.parent; t != null; t = t.parent) {
			UIElement parentElement = t.GetComponent<UIElement>();
			if (parentElement != null) {
				result += parentElement.position;
			}
		}
		return result;
	}

	public void ForceUiUpdate() {
		GUITexture gui = GetComponent<GUITexture>();
		if (gui != null && gui.texture != null) {
			Vector2 pos = GetAccumulatedPosition();
			gui.pixelInset = UIScaleManager.ApplyScaleInfo(new Rect(pos.x, pos.y, gui.texture.width, gui.texture.height));
		}
	}

	public void LateUpdate() {
		ForceUiUpdate();
		foreach (Component c in gameObject.GetComponents(typeof(ILateUIUpdate))) {
			(c as ILateUIUpdate).LateUIUpdate();
		}
	}
}
