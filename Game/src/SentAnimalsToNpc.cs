/*
 * One achievement per animal type: Init builds both localization ids from the upper-cased type
 * name after AC_MATCH_ or ACD_MATCH_, and the check indexes the save's per-type matched count by
 * the enum's integer value.
 */
using System;
using UnityEngine;

public class SentAnimalsToNpc : Achievement
{
	public AnimalType animalType;
	public int count;
	
	public override void Init() {
		string type = animalType.ToString().ToUpper();
		nameLocaId = "AC_MATCH_" + type;
		descriptionLocaId = "ACD_MATCH_" + type;
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.npcMatchedAnimalsCount[(int)animalType] >= count;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", count.ToString());
	}
}
