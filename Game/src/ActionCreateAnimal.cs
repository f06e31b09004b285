/// <summary>
/// Create a new animal of specified type
/// </summary>
public class ActionCreateAnimal : QuestAction
{
	public AnimalType animalType;

	public override void Execute()
	{
		// Animals created by day-end actions are flagged temporary.
		bool temporary = executionType == QuestExecutionType.OnEveryDayEnd;

		Game.GetAnimalFactory().CreateRandomAnimalByType(animalType, temporary);
	}

}
