/// <summary>
/// Ordered from low to high: among the requests of one frame the highest wins.
/// </summary>
public enum FocusPriority {
	Normal,
	Item,
	High,
	Highest
}
