using UnityEngine;

/// <summary>
/// The achievements popup: a line for each achievement of the scene's achievement system, with
/// its name, its description and whether it is done.
/// </summary>
public class AchievementsPopup : MonoBehaviour {

	public UITextField list;

	public void Start() {
		AchievementSystem system = (AchievementSystem) FindObjectOfType(typeof(AchievementSystem));
		string text = string.Empty;
		for (int i = 0; i < system.achievements.Length; i++) {
			Achievement achievement = system.achievements[i];
			string state = LocaManager.GetString(system.IsCompleted(i) ? "ACHIEVEMENT_DONE" : "ACHIEVEMENT_OPEN");
			text += LocaManager.GetString(achievement.nameLocaId) + ": " + achievement.GetDescription() + " (" + state + ")\n";
		}
		list.SetText(text.TrimEnd());
	}
}
