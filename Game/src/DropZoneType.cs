/// <summary>
/// Drop zone kinds; the scene uses Inventory, Shelf and Custom.
/// </summary>
public enum DropZoneType {
	Unknown,
	Inventory,
	Shelf,
	World,
	Custom
}
