/// <summary>
/// Reasons an NPC matching fails: wrong animal or bad condition.
/// </summary>
public enum NpcMatchingFailReason {
	WrongAnimal,
	BadAnimalCondition
}
