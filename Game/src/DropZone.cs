using UnityEngine;

/// <summary>
/// basic dropzone script - more complex drop zones should inherit, but this is enough for the old animal box
/// </summary>
public class DropZone : MonoBehaviour
{
	public DropZoneType dropZoneType;
	/// <summary>
	/// Target types this zone accepts.
	/// </summary>
	public AnimalTargetType[] allowedTypes;

}
