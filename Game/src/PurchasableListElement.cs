using UnityEngine;

/// <summary>
/// One row of a purchasable list: the item's name and price. Its button buys the item through the
/// list's popup when the player has the stars and does not own it yet.
/// </summary>
public class PurchasableListElement : MonoBehaviour {

	public UITextField label;

	private int type;
	private PurchasableItem item;
	private bool purchased;

	public void Setup(int _type, PurchasableItem _item, bool _purchased, int _stars, bool _isNew) {
		type = _type;
		item = _item;
		purchased = _purchased;

		string text = _item.name + ": " + (int) _item.price + " " + LocaManager.GetString("SHOP_STARS");
		if (_purchased) {
			text += " - " + LocaManager.GetString("SHOP_PURCHASED");
		}
		else if (_stars < _item.price) {
			text += " - " + LocaManager.GetString("SHOP_TOO_EXPENSIVE");
		}
		if (_isNew) {
			text += " - " + LocaManager.GetString("SHOP_NEW");
		}
		label.SetText(text);
	}

	/// <summary>
	/// The stars are read when clicked, since buying another row may have spent them.
	/// </summary>
	public void OnClick(EventInfo _info) {
		if (purchased || Game.GetSaveData().stars < item.price) {
			return;
		}
		for (Transform t = transform.parent; t != null; t = t.parent) {
			IPurchasableListPopup popup = t.GetComponent(typeof(IPurchasableListPopup)) as IPurchasableListPopup;
			if (popup != null) {
				popup.OnElementClicked(type, item, this);
				return;
			}
		}
	}
}
