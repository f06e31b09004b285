/*
 * Ties the generic achievement system to the save data. A reward adds stars, autosaves and plays
 * the unlock sound. Completed ids are kept in the save's achievement data. Updates run only while
 * in game, or when no menu controller is found.
 */
using UnityEngine;

public class PetworldAchievementSystem : AchievementSystem
{
	public override void SaveReward(int _reward)
	{
		Game.GetSaveData().stars += _reward;
		Game.Save();
		
		SoundPlayer.Instance.Play(SoundPlayer.ESound.ACHIEVEMENT_UNLOCKED);
	}
	
	public override int[] GetCompletedAchievements() {
		return Game.GetSaveData().achievementData.completedAchievements;
	}
	
	public override void SetCompletedAchievements(int[] _completed) {
		Game.GetSaveData().achievementData.completedAchievements = _completed;
	}
	
	public override void UpdateAchievements()
	{
		MenuController menuController = Game.GetMenuController();
		if (menuController != null && !menuController.isIngame)
		{
			return;
		}
		
		base.UpdateAchievements();
	}
}
