/*
 * Achievement met once the save's perfectly cleaned day count reaches days; its localized
 * description puts that day target in place of %s.
 */
using System;
using UnityEngine;

public class CleanupDays : Achievement
{
	public int days = 1;
	
	public override void Init() {
		nameLocaId = "AC_CLEAN";
		descriptionLocaId = "ACD_CLEAN";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.perfectlyCleanedDays >= days;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", days.ToString());
	}
}
