public class ConditionCheckedAllAnimals : QuestCondition
{
	public AnimalType[] types;

	//debug
	public int numChecked;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numChecked = 0;

		var animals = Game.GetAnimalFactory().animals;
		for(int i=0; i<animals.Count; ++i) {
			AnimalProperties props = animals[i].props;

			// A type listed twice counts an animal twice. Both counters grow together, so the
			// result is unchanged.
			for(int j=0; j<types.Length; ++j) {
				if(props.properties.animalType == types[j]){
					numAnimals++;

					if(props.checkedToday) {
						numChecked++;
					}
				}
			}
		}

		//no animals in this level? then we do not need to check...
		if(numAnimals == 0) {
			return false;
		}
		return numChecked == numAnimals;
	}

}
