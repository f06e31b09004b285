/// <summary>
/// Illness state set on animal variations and inspection cases.
/// </summary>
public enum AnimalIllness {
	Nothing,
	Healthy,
	Healed
}
