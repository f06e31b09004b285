/*
 * Achievement met when the saved count of fetched water reaches numFetchedWater; the description
 * puts that target in place of %s in the localized text.
 */
using System;
using UnityEngine;

public class FetchWater : Achievement
{
	public int numFetchedWater = 1;
	
	public override void Init() {
		nameLocaId = "AC_WATER";
		descriptionLocaId = "ACD_WATER";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numFetchedWater >= numFetchedWater;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numFetchedWater.ToString());
	}
}
