public class ConditionTargetFill : QuestCondition
{
	public AnimalType animalType;
	public AnimalTargetType targetType;
	public int minFill;

	//debug
	public int numFilled;
	public int numAnimals;

	public override bool IsFulfilled()
	{
		numFilled = 0;
		numAnimals = 0;

		AnimalBox[] boxes = Game.GetAnimalFactory().boxes;
		foreach(AnimalBox box in boxes) {
			// Only occupied boxes of this type count. Each must reach a fill of at least minFill.
			if(box.type == animalType && !box.IsFree()) {

				//animal there... check animal:
				AnimalTarget target = box.GetTargetByType(targetType);

				if(target.fill >= minFill) {
					numFilled++;
				}
				numAnimals++;
			}
		}
		//no animals in this level? then we do not need to check...
		if(numAnimals == 0) {
			return false;
		}
		return numFilled == numAnimals;
	}

}
