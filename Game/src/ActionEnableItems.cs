using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enables all items of the specified animal type and target type
/// </summary>
public class ActionEnableItems : QuestAction
{
	public AnimalType animalType;
	public AnimalTargetType targetType;

	public override void Execute()
	{
		// An item needs both a matching target type and a matching animal type.
		List<Item> items = Inventory.GetItems();
		for(int i=0; i<items.Count; ++i) {
			Item item = items[i];
			if(item.template.targetType == targetType
				&& item.template.properties.animalType == animalType)
			{
				ItemEnabler.EnableItemInSavegame(item);
			}
		}

		//also try to activate all disabled items
		ItemEnabler.ActivateItemsFromSavegame();
	}

}
