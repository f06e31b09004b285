using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2D-gui part of the inventory
/// </summary>
public class Inventory : MonoBehaviour
{
	private static Inventory instance;

	//user parameters / we decided to have that hardcoded - it will be hard to make it dynamic, for example the 'secret' wardrobe
	private uint slotCount = 6;
	private uint itemSize = 110;
	private Vector2 itemOffset = new Vector2(2, -7); //move items a little and hide start and end - items should be attached behind the background

	private List<Item> items = new List<Item>();

	//autohide vars
	CameraTarget menuCam;
	bool open = true; //needed because of 'animation missing' error (hide/show has to alter this state first)
	private UIElement bg;
	private float lastOverviewFactor;

	/// <summary>
	/// The static methods all go through the single instance set here. A second Inventory would
	/// replace it.
	/// </summary>
	public Inventory()
	{
		instance = this;
	}

	public void Awake() {
		bg = gameObject.GetComponent<UIElement>();

		MenuController menu = GameObject.Find("MenuController").GetComponent<MenuController>();
		menuCam = menu.menuCamera.gameObject.GetComponent<CameraTarget>();

		SetOpen(false);
	}

	public void OnEnable() {
		//try to activate more items each time the inventory opens - new animal might have arrived in the meantime
		ItemEnabler.ActivateItemsFromSavegame();

		SetOpen(open);

		for(int i=0; i<items.Count; ++i) {
			items[i].LateUIUpdate();
		}

		//try to activate disabled items just behind the ref shown popup!
		ItemEnabler.ActivateItemsFromSavegame();
	}

	public void OnDisable() {
		foreach(Item item in items) {
			if(item != null) {
				Utils.SetActiveRecursively(item.transform.parent.gameObject, false);
			}
		}
	}

	/// <summary>
	/// This method must be called by items themselves, so that a certain item can have different positions than others
	/// </summary>
	public void ApplyItemPos(Item _item) {
		// Example: slot 2, background at x 100 and itemSize 110 give 100+220+2=322.
		_item.screenPos.x = bg.GetAccumulatedPosition().x + _item.slot*itemSize + itemOffset.x;
		_item.screenPos.y = bg.GetAccumulatedPosition().y + itemOffset.y;
	}

	public static int GetFirstFreeSlot() {
		//find free slot
		bool[] freeSlots = new bool[instance.slotCount];
		for(int i=0; i<freeSlots.Length; ++i) {
			freeSlots[i] = true;
		}

		//check all items...
		foreach(Item item in instance.items) {
			if(item.GetItemState() == ItemState.InventoryItem) {
				// Slot -1 means an inventory item with no slot. It occupies nothing.
				if(item.slot != -1)
					freeSlots[item.slot] = false;
			}
		}

		//return first free space!
		for(int i=0; i<freeSlots.Length; ++i) {
			if(freeSlots[i])
				return i;
		}
		// -1 means every slot is taken.
		return -1; //all slots used!
	}

	public void Update() {
		CheckAutoHide();
	}

	public static int[] GetItemSlots() {
		// An empty slot is -1. If two items share a slot, the first in the list wins.
		int[] ids = new int[instance.slotCount];

		for(int i=0; i<ids.Length; ++i) {
			ids[i] = -1;
			
			for(int j=0; j<instance.items.Count; ++j) {
				if(instance.items[j].slot == i) {
					ids[i] = (int)instance.items[j].template.id;
					break;
				}
			}
		}

		Debug.Log("GetItemSlots: "+Utils.IntArrayToString(ids));

		return ids;
	}

	public static void SetItemSlots(int[] slots) {
		Debug.Log("SetItemSlots: "+Utils.IntArrayToString(slots));

		// Every item loses its slot first. Items not in the array keep their state but stay at -1.
		for(int j=0; j<instance.items.Count; ++j) {
			instance.items[j].slot = -1;
			
			for(int i=0; i<slots.Length; ++i) {
				if(slots[i] == instance.items[j].template.id) {
					instance.items[j].SetItemState(ItemState.InventoryItem);
					instance.items[j].slot = i;
					break;
				}
			}
		}
	}

	public static DropZone Get2DDropZoneUnderPoint(int _x, int _y) {
		//raycast to 2D gui
		GUITexture tex = instance.bg.gameObject.GetComponent<GUITexture>();
		if(tex.HitTest(new Vector2(_x, _y))) {
			DropZone drop = instance.transform.GetComponent<DropZone>();
			return drop;
		}

		return null;
	}

	public static void RegisterItemFromScene(Item _item) {
		instance.items.Add(_item);
	}

	public static void ResetItems() {
		foreach(Item item in instance.items) {
			if(item != null) {
				item.SetItemState(ItemState.ShelfItem);
			}
		}
	}

	public static bool IsFull() {
		int visibleItemCount = GetVisibleItemCount();
		// Only inventory items that have a slot count. Dragged items do not.
		return visibleItemCount >= instance.slotCount;
	}

	public static Inventory GetInstance() {
		return instance;
	}

	public static List<Item> GetItems() {
		return instance.items;
	}

	//inactive items are becoming dragged items!!
	public static int GetVisibleItemCount() {
		int count = 0;

		foreach(Item item in instance.items) {
			if(item.GetItemState() == ItemState.InventoryItem && item.slot != -1) {
				count++;
			}
		}

		return count;
	}

	private void CheckAutoHide() {
		CameraControl cam = Camera.main.GetComponent<CameraControl>();

		//auto hide inventory while zooming
		if(menuCam == cam.currentTarget) {
			//dont hide inventory bar while dressing up
			return;
		}
		
		float factor = cam.GetOverviewFactor();
		// Zooming out (factor rising) hides the bar, zooming in shows it. Example: 0.3 to 0.5
		// hides it.
		bool hasChanged = lastOverviewFactor != factor;

		if(hasChanged) {
			bool isZoomingOut = factor > lastOverviewFactor;
			SetOpen(!isZoomingOut);
		}

		lastOverviewFactor = factor; 
	}

	public static void StopDrag() {
		foreach(Item item in instance.items) {
			item.CancelDrag();
		}
	}

	public static void SetActive(bool _active) {
		if(_active) {
			instance.OnEnable();
		}
		else {
			instance.OnDisable();
		}	
	}

	public void ToggleHide(EventInfo _info) {
		SetOpen(!open);
	}

	private void SetOpen(bool _open) {
		// The open state is stored before animating. The animation plays only when the state
		// actually changes.
		bool hasChanged = open != _open;
		
		open = _open;

		UIAnimation anim = gameObject.GetComponent<UIAnimation>();
		if(open) {
			if(hasChanged)
				anim.Show();
		}
		else {
			if(hasChanged)
				anim.Hide();
		}
	}
}
