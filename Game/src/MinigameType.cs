/// <summary>
/// Minigame kinds; each has one prefab registered under minigames/.
/// </summary>
public enum MinigameType {
	Inspection,
	NpcMatching,
	PlayOutdoor,
	Stroke
}
