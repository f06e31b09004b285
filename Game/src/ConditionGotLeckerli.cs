public class ConditionGotLeckerli : QuestCondition
{
	public AnimalType animalType;

	//debug
	public int numLeckerli;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numLeckerli = 0;

		var animals = Game.GetAnimalFactory().animals;
		for(int i=0; i<animals.Count; ++i) {
			AnimalProperties props = animals[i].props;

			// Every animal of the type must have had special food today. With none, the result is
			// false.
			if(props.properties.animalType == animalType){
				numAnimals++;

				if(props.gotSpecialFoodToday) {
					numLeckerli++;
				}
			}
		}

		//no animals in this level? then we do not need to check...
		if(numAnimals == 0) {
			return false;
		}
		return numLeckerli == numAnimals;
	}

}
