using UnityEngine;

public class DecorationManager : MonoBehaviour {
	
	// the number of known decoration items (where the user doesn't see the sparks in the upper left corner)
	// to avoid showing the count on decoration items that the user already has
	public int defaultCountForSavegame;
	
	public PurchasableItem[] items;

	static DecorationManager instance;
	
	/// <summary>
	/// Hides all items at load so none appear before a save is applied.
	/// </summary>
	public void Awake() {
		instance = this;
		HideAll();
	}
	
	public static void OnGameStarted() {
		instance.Init();
	}

	/// <summary>
	/// An item's bit is its array index, so reordering items changes which saved bits belong to
	/// which decoration; an int holds at most 32 items.
	/// </summary>
	void Init() {
		for (int i = 0;	i < items.Length; i++) {
			// At this point we assume all items are active in the Editor for 
			//  easier positioning.
			items[i].bitFlag = 1 << i;
		}
		UpdateItems();
	}
	
	public static int GetItemCount() {
		return instance.items.Length;
	}
	
	public static PurchasableItem GetItem(int _index) {
		return instance.items[_index];
	}
	
	public static int GetDefaultCountForSavegame() {
		return instance.defaultCountForSavegame;
	}

	public static void UpdateItems() {
		SaveData saveData = Game.GetSaveData();
		if (saveData == null) {
			return;
		}
	
		for (int i = 0;	i < instance.items.Length; i++) {
			PurchasableItem item = instance.items[i];
			bool enabled = (item.bitFlag & saveData.decoBitmask) != 0;
			Utils.SetActiveRecursively(item.gameObject, enabled);
			
			MuteButton3D muteButton = item.GetComponent<MuteButton3D>();
			// The mute button is only changed when the item is shown.
			if (muteButton != null && enabled) {
				muteButton.SetEnabled(false);
			}
		}
	}
	
	public static void Buy(PurchasableItem deco) {
		SaveData saveData = Game.GetSaveData();
		if (saveData == null) {
			MonoBehaviour.print("cannot buy decoration because savegame is null!");
			return;
		}
		
		// The price is checked, but stars are not deducted here.
		if (saveData.stars < deco.price) {
			MonoBehaviour.print("not enough stars to buy item");
			return;
		}
		
		// buy
		saveData.decoBitmask = saveData.decoBitmask | deco.bitFlag;
		
		UpdateItems();
	}	
	
	public static void HideAll() {
		for (int i = 0; i < instance.items.Length; i++) {
			Utils.SetActiveRecursively(instance.items[i].gameObject, false);
		}
	}
}
