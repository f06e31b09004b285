/*
 * Achievement met once the number of set bits in the save's deco bitmask reaches decoAmount; the
 * description puts decoAmount in place of the localized text's %s.
 */
using System;
using UnityEngine;

public class BuyDeco : Achievement
{

	public int decoAmount = 1;
	
	public override void Init() {
		nameLocaId = "AC_BUY_DECO";
		descriptionLocaId = "ACD_BUY_DECO";
	}
	
	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		int bits = Utils.GetNumberOfSetBits(saveData.decoBitmask);
		
		return bits >= decoAmount;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", decoAmount.ToString());
	}
}
