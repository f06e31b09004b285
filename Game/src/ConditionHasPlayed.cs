/*
 * True if any animal of any type has played today. An empty animal list gives false.
 */
using System.Collections.Generic;

public class ConditionHasPlayed : QuestCondition
{
	public ConditionHasPlayed()
	{
	}

	public override bool IsFulfilled()
	{
		List<Animal> animals = Game.GetAnimalFactory().animals;
		for(int i=0; i<animals.Count; ++i) {
			if(animals[i].props.hasPlayedToday) {
				return true;
			}
		}

		return false;
	}

}
