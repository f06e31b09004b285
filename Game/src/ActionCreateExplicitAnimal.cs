using UnityEngine;

/// <summary>
/// Create a new animal from the specified variation
/// </summary>
public class ActionCreateExplicitAnimal : QuestAction
{
	public AnimalVariation animalPrefab;	

	public override void Execute()
	{
		// The factory may return null. Created animals are not treated as new guests.
		Animal animal = Game.GetAnimalFactory().CreateAnimal(animalPrefab.prefabId);
		if(animal != null) {
			animal.props.isNewGuest = false;
		}
	}

}
