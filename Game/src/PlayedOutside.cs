/*
 * Achievement met when the saved ball game count reaches numPlayedBallGame; the localized
 * description puts that target, 1 by default, in place of %s.
 */
using System;
using UnityEngine;

public class PlayedOutside : Achievement
{
	public int numPlayedBallGame = 1;
	
	public override void Init() {
		nameLocaId = "AC_BALLGAME";
		descriptionLocaId = "ACD_BALLGAME";
	}

	public override bool IsFulfilled() {
		SaveData saveData = Game.GetSaveData();
		return saveData.achievementData.numPlayedBallGame >= numPlayedBallGame;
	}
	
	public override string GetDescription() {
		string description = LocaManager.GetString(descriptionLocaId);
		return description.Replace("%s", numPlayedBallGame.ToString());
	}
}
