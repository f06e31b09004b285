public class ConditionGotBrushed : QuestCondition
{
	public AnimalType animalType;

	//debug
	public int numBrushed;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numBrushed = 0;

		var animals = Game.GetAnimalFactory().animals;
		for(int i=0; i<animals.Count; ++i) {
			AnimalProperties props = animals[i].props;

			// Every animal of the type must be brushed today. With none, the result is false.
			if(props.properties.animalType == animalType){
				numAnimals++;

				if(props.gotBrushedToday) {
					numBrushed++;
				}
			}
		}

		//no animals in this level? then we do not need to check...
		if(numAnimals == 0) {
			return false;
		}
		return numBrushed == numAnimals;
	}

}
