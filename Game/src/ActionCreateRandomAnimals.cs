using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Create new animals of random types (they can be bought from the npc now!)
/// </summary>
public class ActionCreateRandomAnimals : QuestAction
{
	public bool debugOneAnimalOnly = false;
	public AnimalType[] animalTypes;
	//how likely it is that (free) boxes will get a new animal. eg. 4 boxes with [0.0, 0.5, 1.0] -> there will be 0 up to 2 new animals
	public float[] likelihoodPerFreeBoxes = new float[0];


	public override void Execute()
	{
		//debug
		if(debugOneAnimalOnly && Game.GetAnimalFactory().animals.Count >= 1) {
			MonoBehaviour.print("skipping animals, only one animals is allowed in debug mode");
			return;
		}

		AddNewAnimals();
	}

	/// <summary>
	/// Only types that the factory allows and that are listed here get animals. A type listed twice
	/// is rolled twice.
	/// </summary>
	private void AddNewAnimals() {
		List<AnimalType> allowedAnimalTypes = Game.GetAnimalFactory().GetAllowedAnimalTypes();

		//traverse all animal types
		foreach(AnimalType type in allowedAnimalTypes) {
			//and check if we have to create animals for them! (we don't want give free animals to stuff in the hippie box, for example)
			for(int i=0; i<animalTypes.Length; ++i) {
				if(animalTypes[i] == type) {
					//has this type free boxes?
					int animalCount = GetAnimalCountOfType(type);
					int boxCount = GetBoxCountOfType(type);
					// Example: 4 boxes and 1 animal leave 3 free.
					int freeBoxCount = boxCount - animalCount;

					//at least one free box?
					if(freeBoxCount > 0) {
						RandomizeAnimal(type, freeBoxCount, boxCount);
					}
				}
			}
		}
	}

	private int GetAnimalCountOfType(AnimalType _type) {
		int count = 0;

		List<Animal> animals = Game.GetAnimalFactory().animals;
		for(int j=0; j<animals.Count; ++j) {
			if(animals[j].props.properties.animalType == _type) {
				count++;
			}
		}

		return count;
	}

	private int GetBoxCountOfType(AnimalType _type) {
		int count = 0;

		AnimalBox[] boxes = Game.GetAnimalFactory().boxes;
		for(int j=0; j<boxes.Length; ++j) {
			if(_type == boxes[j].type) {
				count++;
			}
		}

		return count;
	}

	private void RandomizeAnimal(AnimalType _type, int _freeBoxes, int _totalBoxes) {
		if(_freeBoxes == 0) {
			return;
		}
	
		//we can have any number of new animals from 0 up to number of free boxes. use likelihood curve to determine result
		int freeBoxes = _freeBoxes;
		// The loop runs freeBoxes+1 times and tests likelihoodPerFreeBoxes from index freeBoxes
		// down to 0. Each pass that succeeds adds one animal; an index past the array's end counts
		// as 0. Example: 2 free boxes with [0.0, 0.5, 1.0] test 1.0, then 0.5, then 0.0.
		for(int j=0; j<=_freeBoxes; ++j) {
			//find how likely we should have this number of animals:
			float existanceLikeliness = freeBoxes < likelihoodPerFreeBoxes.Length ? likelihoodPerFreeBoxes[ freeBoxes ] : 0f;

			//create between 0..freeBoxes animals
			float v = UnityEngine.Random.Range(0f, 1f);
			if(v <= existanceLikeliness) {
				bool temporary = executionType == QuestExecutionType.OnEveryDayEnd;
				Game.GetAnimalFactory().CreateRandomAnimalByType(_type, temporary);
			}

			//prepare for next propability test
			freeBoxes --;
		}
	}
}
