/*
 * Achievement met once the save's day counter reaches days, logging both values on each check; the
 * description puts days in place of the localized text's %s.
 */
using System;
using UnityEngine;

public class PlayedDays : Achievement
{
	public int days = 1;
	
	public override void Init() {
		nameLocaId = "AC_PLAY_DAYS";
		descriptionLocaId = "ACD_PLAY_DAYS";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		
		Debug.Log("days:" + days + "  savedata day:" + saveData.day);
		return saveData.day >= days;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", days.ToString());
	}
}
