/// <summary>
/// What a target in an enclosure is for, and which items it takes.
/// </summary>
public enum AnimalTargetType {
	Pose,
	Food,
	Drink,
	Clean,
	Dirt,
	Sleep,
	SpecialFood,
	StrokeBrush,
	Touched,
	Door,
	Outdoor,
	Play
}
