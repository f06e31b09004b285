/*
 * Achievement met when the saved total stroke distance, a float, reaches the integer target
 * strokeDistance (10 by default); each check logs the total, and the description puts the target
 * in place of %s.
 */
using System;
using UnityEngine;

public class StrokeMeter : Achievement
{
	public int strokeDistance = 10;
	
	public override void Init() {
		nameLocaId = "AC_STROKE";
		descriptionLocaId = "ACD_STROKE";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		float total = saveData.achievementData.totalStrokeDistance;
		Debug.Log("total stroke distance: " + total);
		return total >= strokeDistance;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", strokeDistance.ToString());
	}
}
