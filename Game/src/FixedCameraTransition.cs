/// <summary>
/// Kinds of transition for a fixed camera: fade or instant.
/// </summary>
public enum FixedCameraTransition {
	Fade,
	Instant
}
