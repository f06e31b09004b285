using System;
using UnityEngine;

/// <summary>
/// Checks the achievements below it every checkSeconds: one that is not completed yet and is
/// fulfilled is completed, by its index in achievements, and its reward is saved. Subclasses keep
/// the completed indices and the rewards.
/// </summary>
public abstract class AchievementSystem : MonoBehaviour {

	public float checkSeconds = 5f;

	[NonSerialized]
	public Achievement[] achievements;

	private float sinceCheck;

	public void Awake() {
		achievements = GetComponentsInChildren<Achievement>();
		foreach (Achievement achievement in achievements) {
			achievement.Init();
		}
	}

	public void Update() {
		sinceCheck += Time.deltaTime;
		if (sinceCheck >= checkSeconds) {
			sinceCheck = 0f;
			UpdateAchievements();
		}
	}

	public abstract void SaveReward(int _reward);

	public abstract int[] GetCompletedAchievements();

	public abstract void SetCompletedAchievements(int[] _completed);

	public bool IsCompleted(int _index) {
		return Array.IndexOf(GetCompletedAchievements(), _index) >= 0;
	}

	public virtual void UpdateAchievements() {
		for (int i = 0; i < achievements.Length; i++) {
			if (!IsCompleted(i) && achievements[i].IsFulfilled()) {
				Debug.Log("achievement completed: " + achievements[i].nameLocaId);
				int[] completed = GetCompletedAchievements();
				int[] newCompleted = new int[completed.Length + 1];
				completed.CopyTo(newCompleted, 0);
				newCompleted[completed.Length] = i;
				SetCompletedAchievements(newCompleted);
				SaveReward(achievements[i].reward);
			}
		}
	}
}
