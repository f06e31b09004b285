using UnityEngine;

/// <summary>
/// Settings for one popup prefab, read by MenuController when it opens and closes the popup.
/// </summary>
public class Popup : MonoBehaviour {
	
	#region public

	public PopupType type;

	public bool pauseOnOpen;
	public bool pauseOnClose;
	public bool hideIngameMenuWhenOpen;
	
	/*
	 * call this method when the popup should be closed
	 */
	public void DisableBlockingRects() {
		
		UIBlockingRect[] rects = gameObject.GetComponentsInChildren<UIBlockingRect>();
		for (int i = 0;i < rects.Length;i++){
			rects[i].enabled = false;
		}

	}
	#endregion
}
