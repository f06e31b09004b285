/*
 * Achievement met once the save's perfectly cared day count reaches days; its localized
 * description puts that day target in place of %s.
 */
using System;
using UnityEngine;

public class CaredDays : Achievement
{
	public int days = 1;
	
	public override void Init() {
		nameLocaId = "AC_CARE";
		descriptionLocaId = "ACD_CARE";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.perfectlyCaredDays >= days;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", days.ToString());
	}
}
