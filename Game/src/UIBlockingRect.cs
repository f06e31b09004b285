using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While enabled, no tap reaches the world under its GUITexture, or under the whole screen when it
/// has none.
/// </summary>
public class UIBlockingRect : MonoBehaviour {

	private static readonly List<UIBlockingRect> active = new List<UIBlockingRect>();

	public void OnEnable() {
		active.Add(this);
	}

	public void OnDisable() {
		active.Remove(this);
	}

	public static bool IsBlocking(Vector2 _screenPos) {
		foreach (UIBlockingRect rect in active) {
			GUITexture gui = rect.GetComponent<GUITexture>();
			if (gui == null || gui.HitTest(_screenPos)) {
				return true;
			}
		}
		return false;
	}
}
