/*
 * Achievement met when the saved numClickedProf count reaches numClicks; with no value set,
 * numClicks is 0 and the check passes at once; %s shows numClicks.
 */
using UnityEngine;

public class ProfClickerAchievement : Achievement
{
	public int numClicks;
	
	public override void Init() {
		nameLocaId = "AC_CLICK_PROF";
		descriptionLocaId = "ACD_CLICK_PROF";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numClickedProf >= numClicks;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numClicks.ToString());
	}
}
