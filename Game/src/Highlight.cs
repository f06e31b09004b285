using UnityEngine;

/// <summary>
/// Marks an enclosure; uitext is the text that names it.
/// </summary>
public class Highlight : MonoBehaviour {
	public UITextField uitext;
}
