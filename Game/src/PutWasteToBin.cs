/*
 * Achievement met once the saved count of waste put into the bin reaches numBuckets; the localized
 * description puts numBuckets in place of %s.
 */
using System;
using UnityEngine;

public class PutWasteToBin : Achievement
{
	public int numBuckets = 1;
	
	public override void Init() {
		nameLocaId = "AC_WASTE";
		descriptionLocaId = "ACD_WASTE";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numPutWasteToBin >= numBuckets;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numBuckets.ToString());
	}
}
