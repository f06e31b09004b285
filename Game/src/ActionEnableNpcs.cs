/// <summary>
/// Enables the npcs
/// </summary>
public class ActionEnableNpcs : QuestAction
{
	public override void Execute()
	{
		// The flag lives in save data, and Continue saves after running actions.
		Game.GetSaveData().npcsEnabled = true;
	}

}
