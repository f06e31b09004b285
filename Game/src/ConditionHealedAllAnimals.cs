/// <summary>
/// Counts the animals matching any listed type and reports true only when at least one exists and
/// each is Healed or Healthy, or has health of at least Properties.healthChecked. A type listed
/// twice counts each of its animals twice in both totals.
/// </summary>
public class ConditionHealedAllAnimals : QuestCondition
{
	public AnimalType[] types;

	//debug
	public int numHealed;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numAnimals = 0;
		numHealed = 0;

		var animals = Game.GetAnimalFactory().animals;
		for(int i=0; i<animals.Count; ++i) {
			AnimalProperties props = animals[i].props;

			for(int j=0; j<types.Length; ++j) {
				if(props.properties.animalType == types[j]){
					numAnimals++;

					if(props.illness == AnimalIllness.Healed || props.illness == AnimalIllness.Healthy || props.properties.health >= Properties.healthChecked) {
						numHealed++;
					}
				}
			}
		}

		//no animals in this level? then we do not need to check...
		if(numAnimals == 0) {
			return false;
		}
		return numHealed == numAnimals;
	}

}
