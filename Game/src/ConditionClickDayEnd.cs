/// <summary>
/// Reads and clears the static dayEnded flag, so each setting fulfills once.
/// </summary>
public class ConditionClickDayEnd : QuestCondition
{
	public static bool dayEnded = false;

	public override bool IsFulfilled()
	{
		bool temp = dayEnded;
		dayEnded = false;
		return temp;
	}

}
