using UnityEngine;

/// <summary>
/// A bar filled from 0 to 1.
/// </summary>
public class UIProgressBar : MonoBehaviour {
	public float fill;
}
