/// <summary>
/// Where an item is: in the world, on its shelf, in an inventory slot or under the finger.
/// </summary>
public enum ItemState {
	WorldItem,
	ShelfItem,
	InventoryItem,
	Dragging
}
