using UnityEngine;

/// <summary>
/// Something the player can buy for stars.
/// </summary>
public class PurchasableItem : MonoBehaviour {
	public int bitFlag;
	public float price;
}
