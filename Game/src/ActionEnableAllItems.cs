using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enables all items that belong to the specified animal types
/// </summary>
public class ActionEnableAllItems : QuestAction
{
	public AnimalType[] animalTypes;

	public override void Execute()
	{
		// Items whose animal type matches any listed type are enabled in the savegame. Activation
		// is then attempted once for all of them.
		List<Item> items = Inventory.GetItems();
		for(int i=0; i<items.Count; ++i) {
			AnimalType itemAnimalType = items[i].template.properties.animalType;
			
			for(int animalTypeIdx=0; animalTypeIdx<animalTypes.Length; ++animalTypeIdx) {
				if(animalTypes[animalTypeIdx] == itemAnimalType) {
					ItemEnabler.EnableItemInSavegame(items[i]);
				}
			}
		}

		//also try to activate all disabled items
		ItemEnabler.ActivateItemsFromSavegame();
	}

}
