/// <summary>
/// A popup whose list rows can be bought.
/// </summary>
public interface IPurchasableListPopup {
	void OnElementClicked(int _type, PurchasableItem _item, PurchasableListElement _element);
}
