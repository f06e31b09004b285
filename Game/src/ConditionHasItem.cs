/*
 * True when any inventory item in itemState has a template matching both animalType and
 * targetType. An empty inventory gives false.
 */
using UnityEngine;

public class ConditionHasItem : QuestCondition
{
	public AnimalType animalType;
	public AnimalTargetType targetType;
	public ItemState itemState;


	public ConditionHasItem()
	{
	}

	public override bool IsFulfilled()
	{
		var items = Inventory.GetItems();
		for(int i=0; i<items.Count; ++i) {
			// State is checked first, so items in other states never match.
			if(items[i].GetItemState() != itemState) {
				continue;
			}

			ItemTemplate template = items[i].template;
			if(template.properties.animalType == animalType
				&& template.targetType == targetType)
			{
				return true;
			}
		}

		return false;
	}

}
