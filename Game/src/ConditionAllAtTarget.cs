/*
 * Counts the animals of animalType and those whose follower target has targetType, resetting both
 * debug counters on every call. The condition is fulfilled only when every such animal is at that
 * target.
 */
using System.Collections.Generic;

public class ConditionAllAtTarget : QuestCondition
{
	public AnimalType animalType;
	public AnimalTargetType targetType;

	//debug
	public int numAtTarget;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numAtTarget = 0;

		List<Animal> animals = Game.GetAnimalFactory().animals;
		for(int j=0; j<animals.Count; ++j) {
			if(animals[j].props.properties.animalType == animalType) {
				//found one of the correct type
				numAnimals++;

				//check if it is at the target
				AnimalTarget animalTarget = (AnimalTarget) animals[j].GetFollower().target;
				
				if(animalTarget != null && animalTarget.type == targetType) {
					numAtTarget++;
				}
			}
		}

		// With no animals of this type the condition stays unfulfilled.
		if(numAnimals == 0) {
			return false;
		}

		return numAtTarget == numAnimals;
	}
}
