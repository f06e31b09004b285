/// <summary>
/// Fulfilled exactly when the complete field has been set to true.
/// </summary>
public class ConditionDebug : QuestCondition
{
	public bool complete = false;

	public override bool IsFulfilled()
	{
		return complete;
	}

}
