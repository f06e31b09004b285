/*
 * Builds a scrollable shop list with three tabs: bonus animals, super items and decorations.
 * SetTab clears the list, puts the news banner first and appends one element per entry from the
 * chosen source, marking entries already owned according to the save data. OnElementClicked
 * records the purchase in the save data for that tab, subtracts the price from the stars, saves,
 * and redraws the element as owned. The decoration count stored on destroy lets the next opening
 * flag decorations added since then as new.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorationPopup : AdScrollableList, IPurchasableListPopup
{
	public PurchasableListElement prefab;
	
	/// <summary>
	/// Each element receives its tab as an int, and OnElementClicked casts it back. All only
	/// combines the other three lists.
	/// </summary>
	private enum DecoTab { BonusAnimals, SuperItems, Decoration, All }
	
	protected void Start() 
	{
		SetTab(DecoTab.Decoration);
	}
	
	protected override void OnDestroy()
	{
		// Remembers how many decorations existed when the popup closed. AddDecoration compares
		// against this number to flag new ones.
		if (Game.GetSaveData() != null)
		{
			Game.GetSaveData().numKnownDecoItems = DecorationManager.GetItemCount();
		}
		
		base.OnDestroy();
	}
	
	private void SetTab(DecoTab _tab)
	{
		ClearList();
		ResetScrolling();
		
		AddNewsBanner();
		
		switch (_tab)
		{
			case DecoTab.BonusAnimals: AddBonusAnimals(); break;
			case DecoTab.SuperItems: AddSuperItems(); break;
			case DecoTab.Decoration: AddDecoration(); break;
			case DecoTab.All: 
			{
				AddBonusAnimals();
				AddSuperItems();
				AddDecoration();
				break;
			}
		}
	}
	
	private void AddBonusAnimals()
	{
		AnimalFactory animFact = Game.GetAnimalFactory();
		
		for (int i = 0; i < animFact.numAnimalVariations; i++)
		{
			AnimalVariation animVar = animFact.GetPrefab(i);
			
			if (! animVar.isPurchasableBonusAnimal) 
				continue;
				
			PurchasableItem item = animVar.GetComponent<PurchasableItem>();
			if (item == null)
			{
				Debug.LogError("Animal variation must be pourchased but there is no PurchasableItem component: " + animVar.name);
				continue;
			}
			
			int preId = item.GetComponent<AnimalVariation>().prefabId;
			
			SaveData data = Game.GetSaveData();
			
			bool purchased = false;
			// Linear search of the purchased prefab ids.
			for (int p = 0; p < data.purchasedAnimalIds.Length; p++)
			{
				if (data.purchasedAnimalIds[p] == preId)
				{
					purchased = true;
					break;
				}
			}

			PurchasableListElement element = (PurchasableListElement)AddElement(prefab);
			element.Setup((int)DecoTab.BonusAnimals, item, purchased, data.stars, false);
		}
	}
	
	private void AddSuperItems()
	{
		List<Item> allItems = Inventory.GetItems();
		for (int i = 0; i < allItems.Count; i++)
		{
			PurchasableItem item = allItems[i].GetComponent<PurchasableItem>();
			if (item == null) continue;
			
			int itemId = item.GetComponent<Item>().template.id;
			
			SaveData data = Game.GetSaveData();
			
			bool enabled = false;
			for (int p = 0; p < data.enabledItems.Length; p++)
			{
				if (data.enabledItems[p] == itemId)
				{
					enabled = true;
					break;
				}
			}
			
			PurchasableListElement element = (PurchasableListElement)AddElement(prefab);
			element.Setup((int)DecoTab.SuperItems, item, enabled, data.stars, false);
		}
	}
	
	private void AddDecoration()
	{
		int itemCount = DecorationManager.GetItemCount();
		// The highest indices are treated as the newest. Example: with 12 decorations and 9 known,
		// numNew is 3. The loop starts at index 11, so indices 11, 10 and 9 are flagged new and
		// index 8 downward is not.
		int numNew = itemCount - Game.GetSaveData().numKnownDecoItems;
		for (int i = itemCount - 1; i >= 0; i--)
		{
			PurchasableItem item = DecorationManager.GetItem(i);
			
			SaveData data = Game.GetSaveData();
			
			// A decoration is owned when its bit is set in the save data's bitmask.
			bool purchased = (data.decoBitmask & item.bitFlag) != 0;
			
			PurchasableListElement element = (PurchasableListElement)AddElement(prefab);
			element.Setup((int)DecoTab.Decoration, item, purchased, data.stars, numNew>0);
			
			numNew--;
		}
	}

	public void OnClickedTabAnimals(EventInfo _info)
	{
		SetTab(DecoTab.BonusAnimals);
	}
	
	public void OnClickedTabItems(EventInfo _info)
	{
		SetTab(DecoTab.SuperItems);
	}
	
	public void OnClickedTabDeco(EventInfo _info)
	{
		SetTab(DecoTab.Decoration);
	}
	
	public void OnElementClicked(int _type, PurchasableItem _item, PurchasableListElement _element)
	{
		SaveData data = Game.GetSaveData();
		
		DecoTab tab = (DecoTab)_type;
		switch (tab)
		{
			case DecoTab.BonusAnimals:
			{
				int preId = _item.GetComponent<AnimalVariation>().prefabId;
				
				int bonusAnims = data.purchasedAnimalIds.Length;
				// The id array is replaced by a copy one element longer, with the new prefab id
				// appended at the end.
				int[] purchasedAnims = new int[bonusAnims + 1];
				
				for (int i = 0; i < bonusAnims; i++)
					purchasedAnims[i] = data.purchasedAnimalIds[i];
				
				purchasedAnims[bonusAnims] = preId;
				
				data.purchasedAnimalIds = purchasedAnims;
				break;
			}
			case DecoTab.SuperItems:
				ItemEnabler.EnableItemInSavegame(_item.GetComponent<Item>());
				ItemEnabler.ActivateItemsFromSavegame();
				break;
			case DecoTab.Decoration:
				DecorationManager.Buy(_item);
				break;
		}
		
		// The price is deducted for every tab. The game is then saved and the clicked element
		// redrawn as purchased with the new star count.
		data.stars -= (int)_item.price;
		Game.Save();
		_element.Setup(_type, _item, true, data.stars, false);
		SoundPlayer.Instance.Play(SoundPlayer.ESound.Popup_buy);
	}
}
