/*
 * Achievement met when the saved successful child matchings reach numChildren; the description
 * puts numChildren, 2 by default, in place of %s in the localized text.
 */
using System;
using UnityEngine;

public class ChildNpcMatching : Achievement
{
	public int numChildren = 2;

	public override void Init() {
		nameLocaId = "AC_CHILDMATCH";
		descriptionLocaId = "ACD_CHILDMATCH";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numSuccessfulChildMatchings >= numChildren;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numChildren.ToString());
	}
}
