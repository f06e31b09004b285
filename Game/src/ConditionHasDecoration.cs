public class ConditionHasDecoration : QuestCondition
{
	public ConditionHasDecoration()
	{
	}

	public override bool IsFulfilled()
	{
		// Any nonzero bit in the mask fulfils this.
		SaveData data = Game.GetSaveData();

		//we can not measure the number of missing decorations - only if ANY decoration is missing
		return data.decoBitmask != 0;
	}

}
