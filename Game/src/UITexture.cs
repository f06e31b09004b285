using UnityEngine;

/// <summary>
/// An image of the UI.
/// </summary>
public class UITexture : MonoBehaviour {
	public Texture2D texture;
}
