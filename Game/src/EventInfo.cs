using UnityEngine;

/// <summary>
/// Handed to a UI callback: the object that raised it.
/// </summary>
public class EventInfo {
	public GameObject caller;
}
