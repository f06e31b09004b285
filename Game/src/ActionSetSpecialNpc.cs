/// <summary>
/// Sets the special npc that will visit next
/// </summary>
public class ActionSetSpecialNpc : QuestAction
{
	public int npcId;

	public override void Execute()
	{
		// The id is stored first, so anything reacting to the removal already sees the new special
		// npc.
		Game.GetSaveData().specialNpcId = npcId;
		
		//upon executing the action immediately (at day end), the npc will return and we have to remove her
		Game.GetDayCycle().RemoveNpc();
	}

}
