/*
 * Achievement met once the saved number of healed animals reaches numHealed; the localized
 * description shows numHealed, 1 by default, in place of %s.
 */
using System;
using UnityEngine;

public class HealedAnimals : Achievement
{
	public int numHealed = 1; // number of healed animals
	
	public override void Init() {
		nameLocaId = "AC_HEALED";
		descriptionLocaId = "ACD_HEALED";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numHealedAnimals >= numHealed;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numHealed.ToString());
	}
}
