public class ConditionSentToNpc : QuestCondition
{
	public ConditionSentToNpc()
	{
	}

	public override bool IsFulfilled()
	{
		SaveData data = Game.GetSaveData();

		//we can not know the exact number of remaining animals (they are swapped randomly), so we can only check if no animals are present at all
		if(Game.GetMenuController().GetPopup() != null) {
			return false;
		}

		return Utils.GetIntArraySum(data.npcMatchedAnimalsCount) > 0;
	}

}
