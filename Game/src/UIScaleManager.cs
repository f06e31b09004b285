using UnityEngine;

/// <summary>
/// The UI is laid out for a screen referenceHeight pixels high and scaled to the real screen.
/// </summary>
public static class UIScaleManager {

	public static float referenceHeight = 768f;

	private static float Scale {
		get { return Screen.height / referenceHeight; }
	}

	public static Rect ApplyScaleInfo(Rect _rect) {
		float s = Scale;
		return new Rect(_rect.x * s, _rect.y * s, _rect.width * s, _rect.height * s);
	}

	public static Rect ReverseApplyScaleInfo(Rect _rect) {
		float s = Scale;
		return new Rect(_rect.x / s, _rect.y / s, _rect.width / s, _rect.height / s);
	}
}
