/*
 * Checks animals against inclusive bounds from rangeStart to rangeEnd on each property. IsInRange
 * adds an animal to numAnimals only once its animalType is within bounds, so other types are
 * ignored. The result is true when some counted animal exists and all counted ones are in range.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConditionProperties : QuestCondition
{
	public Properties rangeStart;
	public Properties rangeEnd;
	public bool checkOnlyLastAnimal;

	//debug
	public int numInRange;
	public int numAnimals;

	public ConditionProperties()
	{
	}

	/// <summary>
	/// Checks if every animal is inside boundaries
	/// </summary>
	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numInRange = 0;

		List<Animal> animals = Game.GetAnimalFactory().animals;
		for(int i=animals.Count-1; i>=0; i--) {
			if(IsInRange(animals[i].props.properties)) {
				numInRange++;
			}

			// With checkOnlyLastAnimal, the scan from the end of the list stops at the first
			// counted animal and reports on that animal alone.
			if(checkOnlyLastAnimal && numAnimals >= 1) {
				return numInRange == 1;
			}
		}

		if(numAnimals == 0) {
			return false;
		}

		return numInRange == numAnimals;
	}

	private bool IsInRange(Properties _properties) {
		if(rangeStart.animalType > _properties.animalType || _properties.animalType > rangeEnd.animalType)
			return false;

		numAnimals ++;

		if(rangeStart.weight > _properties.weight || _properties.weight > rangeEnd.weight)
			return false;

		if(rangeStart.furcare > _properties.furcare || _properties.furcare > rangeEnd.furcare)
			return false;
		
		if(rangeStart.activity > _properties.activity || _properties.activity > rangeEnd.activity)
			return false;

		if(rangeStart.attitude > _properties.attitude || _properties.attitude > rangeEnd.attitude)
			return false;

		if(rangeStart.health > _properties.health || _properties.health > rangeEnd.health)
			return false;
		
		return true;
	}
}
