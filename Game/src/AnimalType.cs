/// <summary>
/// Kinds of animal; the value indexes the per-type counters of SaveData, so it stays below 11.
/// </summary>
public enum AnimalType {
	All,
	Cat,
	Dog,
	Fawn,
	Foal
}
