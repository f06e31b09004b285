/*
 * Achievement checked against the best NPC matching streak on record, not the current one, so a
 * later mistake cannot undo it; the description puts numMatchedInARow in place of %s.
 */
using System;
using UnityEngine;

public class NpcMatchingStreak : Achievement
{
	public int numMatchedInARow = 2;
	
	public override void Init() {
		nameLocaId = "AC_NPC_STREAK";
		descriptionLocaId = "ACD_NPC_STREAK";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.bestNpcMatchingStreak >= numMatchedInARow;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numMatchedInARow.ToString());
	}
}
