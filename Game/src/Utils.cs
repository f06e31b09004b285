using System;
using UnityEngine;

public static class Utils {

	private static Vector2 fingerPos;

	/// <summary>
	/// Sets the object and everything below it active or inactive, each object in turn.
	/// </summary>
	public static void SetActiveRecursively(GameObject _obj, bool _active) {
		_obj.SetActive(_active);
		foreach (Transform child in _obj.transform) {
			SetActiveRecursively(child.gameObject, _active);
		}
	}

	public static int GetNumberOfSetBits(int _value) {
		int count = 0;
		for (uint bits = (uint) _value; bits != 0; bits >>= 1) {
			count += (int) (bits & 1);
		}
		return count;
	}

	public static int GetIntArraySum(int[] _values) {
		int sum = 0;
		for (int i = 0; i < _values.Length; i++) {
			sum += _values[i];
		}
		return sum;
	}

	public static int Limit(int _min, int _value, int _max) {
		return Math.Max(_min, Math.Min(_value, _max));
	}

	/// <summary>
	/// Called once a frame; GetFingerPos gives this position until the next call.
	/// </summary>
	public static void UpdateFingerPos() {
		fingerPos = Input.mousePosition;
	}

	public static Vector2 GetFingerPos() {
		return fingerPos;
	}

	public static string IntArrayToString(int[] _values) {
		return "[" + string.Join(", ", _values) + "]";
	}

	/// <summary>
	/// The app link only works where the Facebook app can be installed; elsewhere the browser link
	/// is opened.
	/// </summary>
	public static void OpenFBLink(string _appUrl, string _browserUrl) {
		Application.OpenURL(Application.isMobilePlatform ? _appUrl : _browserUrl);
	}
}
