/// <summary>
/// Allows inspections from now on
/// </summary>
public class ActionEnableInspection : QuestAction
{
	public override void Execute()
	{
		// The flag lives in save data, and Continue saves after running actions.
		Game.GetSaveData().inspectionAllowed = true;
	}

}
