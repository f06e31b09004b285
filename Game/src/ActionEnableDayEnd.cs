/// <summary>
/// Allows the player to end the day
/// </summary>
public class ActionEnableDayEnd : QuestAction
{
	public override void Execute()
	{
		// The flag lives in save data, and Continue saves after running actions.
		Game.GetSaveData().dayEndAllowed = true;
	}

}
