/*
 * Holds one item that is either a 3D model in the world or on a shelf, a 2D icon in an inventory
 * slot, or an icon that follows the finger during a drag. itemState decides which of these is
 * drawn in UpdatePosition, which runs every late UI update, and SetItemState switches the state
 * and keeps the inventory slot and drag label in step. A press on the item asks FocusManager for
 * focus; only after OnGetFocus sets dragStarted does a drag start, remembering the previous state.
 * On drag end, a 2D drop zone is looked for first, then a 3D one under the finger, and the drop
 * decides the new state; a failed drop or a cancel returns the item to the state it had before the
 * drag.
 */
using UnityEngine;

public class Item : MonoBehaviour, IFocusHandler, ILateUIUpdate {

    public ItemTemplate template; // the config data loaded from Inventory-data.xml
    [HideInInspector]
    public Vector2 screenPos;

    private Vector3 shelfSpacePos;
    private Vector3 worldSpacePos;
    /// <summary>
    /// A slot index is assigned only on entering InventoryItem and reset to -1 on leaving it.
    /// </summary>
    public int slot = -1; // index, -1 if not in inventory

    private GameObject model;
    private Transform modelTrans;

    private GUITexture gfx;

    private bool dragStarted;

    private UITextField uitext;

    private UIElement uiElement;
    /// <summary>
    /// The base zIndex from Awake; a dragged icon is drawn at this plus 1000.
    /// </summary>
    private int zIndex;

    private ItemState itemState = ItemState.WorldItem;
    /// <summary>
    /// The state before the current drag, restored when a drop fails or the drag is cancelled.
    /// </summary>
    private ItemState lastItemState = ItemState.WorldItem;

    private Vector2 fingerPos;

	// Use this for initialization
	public void Awake () {
		// The model is the first MeshRenderer found under the parent object, so the item script
		// and its model must share that parent.
		MeshRenderer comp =  transform.parent.GetComponentInChildren<MeshRenderer>();
        model = comp.gameObject;
        modelTrans = model.transform;
        uitext = GetComponentInChildren<UITextField>();
        uitext.enabled = false;
        uiElement = GetComponent<UIElement>();
        zIndex = uiElement.zIndex;
    }

    /// <summary>
    /// World and shelf positions both start at the model's scene position; later drops overwrite
    /// worldSpacePos only.
    /// </summary>
    public void Start () {
        worldSpacePos = modelTrans.position;
        shelfSpacePos = modelTrans.position;
        gfx = gameObject.AddComponent<GUITexture>();
        screenPos = Vector2.zero;
        UpdateTexture();

        Inventory.RegisterItemFromScene(this);
    }

    public void LateUIUpdate () {
        UpdatePosition();
    }

    /// <summary>
    /// The icon is shown only once a template exists; without one the GUITexture has no texture and
    /// UpdatePosition is skipped here.
    /// </summary>
    private void UpdateTexture() {
        if (template == null) {
            print ("item inited without template and without texture");
            return;
        }
        Texture2D icon = template.icon;
        gfx.texture = icon;
        UpdatePosition();
    }

    /// <summary>
    /// The 3D states show the model at the stored world or shelf position and hide the icon; every
    /// other state hides the model and draws the icon at screenPos.
    /// </summary>
    private void UpdatePosition() {
        if (Is3DItem()) {
            Vector3 position = Vector3.zero;
            if (itemState == ItemState.WorldItem) {
                position = worldSpacePos;
            } else if (itemState == ItemState.ShelfItem) {
                position = shelfSpacePos;
            }
            if (!model.activeInHierarchy) {
                Utils.SetActiveRecursively(model, true);
            }
            if (modelTrans.position != position) {
                modelTrans.position = position;
            }
            screenPos = Vector2.zero;
            gfx.enabled = false;
        } else {
            if (model.activeInHierarchy) {
                Utils.SetActiveRecursively(model, false);
            }
            // Inventory items get their screen position from the Inventory before the rect is
            // built from it.
            if (itemState == ItemState.InventoryItem) {
                Inventory.GetInstance().ApplyItemPos(this);
            }
            gfx.enabled = true;
            int textureWidth = 0, textureHeight = 0;
            if (gfx.texture != null) {
                textureWidth = gfx.texture.width;
                textureHeight = gfx.texture.height;
            }
            // The icon rect is in unscaled UI units and is converted to pixels by UIScaleManager;
            // a missing texture gives a 0x0 rect.
            Rect rect = new Rect(screenPos.x, screenPos.y, textureWidth, textureHeight);
            gfx.pixelInset = UIScaleManager.ApplyScaleInfo(rect);

            if (itemState == ItemState.Dragging) {
                uiElement.zIndex = zIndex + 1000;
            } else {
                uiElement.zIndex = zIndex;
            }

            // Only while dragging is the UIElement moved with the icon, which also carries the
            // drag label along.
            if (itemState == ItemState.Dragging) {
                uiElement.position.x = screenPos.x;
                uiElement.position.y = screenPos.y;
            }
        }
    }

    /// <summary>
    /// Takes the finger position from Utils.GetFingerPos(), stores it in fingerPos and centres the
    /// icon on it in unscaled units: a reverse-scaled finger at (200, 300) with a 64x32 icon gives
    /// screenPos (168, 284).
    /// </summary>
    private void SetScreenPosFromFingerPos(Vector2 _fingerPos) {
        fingerPos = Utils.GetFingerPos();
        Rect rect = new Rect(fingerPos.x, fingerPos.y, 0, 0);
        rect = UIScaleManager.ReverseApplyScaleInfo(rect);
        int textureWidth = 0, textureHeight = 0;
        if (gfx.texture != null) {
            textureWidth = gfx.texture.width;
            textureHeight = gfx.texture.height;
        }
        screenPos.x = rect.x - textureWidth/2;
        screenPos.y = rect.y - textureHeight/2;
    }

    /// <summary>
    /// ShelfItem and WorldItem draw the 3D model; InventoryItem and Dragging draw the icon.
    /// </summary>
    private bool Is3DItem() {
        return (itemState == ItemState.ShelfItem) || (itemState == ItemState.WorldItem);
    }

    public ItemState GetItemState() {
        return itemState;
    }

    /// <summary>
    /// Setting the current state again returns at once, so a request for the same state leaves the
    /// slot and label untouched.
    /// </summary>
    public void SetItemState(ItemState _state) {
        if (_state == itemState) {
            return;
        }
        // A full inventory turns the request into ShelfItem, with the parent-renderer and text
        // updates below.
        if (_state == ItemState.InventoryItem) {
            if (Inventory.IsFull()) {
                SetItemState(ItemState.ShelfItem);
                return;
            }
            // The slot is taken before the state changes, so the Inventory places the icon there
            // on the next UpdatePosition.
            slot = Inventory.GetFirstFreeSlot();
            itemState = ItemState.InventoryItem;
        } else {
            itemState = _state;
            slot = -1;
        }
        if (Is3DItem()) {
            // item-group-object needs deactivation, because the
            // item-group-texture is a child and has no own renderer
            // so the texture would be visible or invisible like the parent
            Transform parent = transform.parent;
            if (parent != null && parent.renderer != null) {
                parent.renderer.enabled = Is3DItem();
            }
        }
        // The text label is visible only while dragging, and the icon is moved under the finger on
        // every state change.
        if (uitext != null) {
            bool dragState = (itemState == ItemState.Dragging);
            uitext.transform.gameObject.SetActive(dragState);
            uitext.enabled = dragState;
            SetScreenPosFromFingerPos(fingerPos);
            uiElement.ForceUiUpdate();
        }
    }

    public Vector3 GetWorldSpacePos() {
        return worldSpacePos;
    }

    public GameObject GetModel() {
        return model;
    }

    /// <summary>
    /// Finger events are handled only while the item is enabled; OnDisable removes the same five
    /// handlers.
    /// </summary>
    public void OnEnable() {
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;
        FingerGestures.OnFingerDragBegin += OnDragBegin;
        FingerGestures.OnFingerDragMove += OnDragMove;
        FingerGestures.OnFingerDragEnd += OnDragEnd;
        uitext.enabled = false;
    }

    public void OnDisable() {
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;
        FingerGestures.OnFingerDragBegin -= OnDragBegin;
        FingerGestures.OnFingerDragMove -= OnDragMove;
        FingerGestures.OnFingerDragEnd -= OnDragEnd;
    }

    /// <summary>
    /// The icon is hit-tested only for inventory items, with item priority; the model is tested by
    /// raycast only for the other states, with top priority.
    /// </summary>
    public void OnFingerDown(int _fingerIndex, Vector2 _fingerPos) {
        Vector2 fingerState = Utils.GetFingerPos();
        Vector3 fingerState3 = new Vector3(fingerState.x, fingerState.y, 0);
        bool hit2d = gfx.HitTest(fingerState3) && (itemState == ItemState.InventoryItem);
        if (hit2d)  {
            print ("clicked item texture: " + gameObject);
            FocusManager.RequestFocus(this, FocusPriority.Item);
        } else {
            GameObject downObject = ClickRayCast.GetDownObject();
            bool hit3d = (downObject == model) && (itemState != ItemState.InventoryItem);
            if (hit3d) {
            print ("clicked item mesh: " + gameObject);
                FocusManager.RequestFocus(this, FocusPriority.Highest);
            }
        }
    }

    /// <summary>
    /// Releasing finger 0 while not dragging ends a press that never turned into a drag and gives
    /// focus back.
    /// </summary>
    public void OnFingerUp(int _fingerIndex, Vector2 _fingerPos, float _timeHeldDown) {
        if (_fingerIndex != 0) {
            return;
        }
        
        if (itemState != ItemState.Dragging) {
            CancelDrag();
        }
    }

    /// <summary>
    /// Focus is what allows a drag; taking a drink item off a shelf also counts toward the
    /// water-fetching achievement.
    /// </summary>
    public void OnGetFocus() {
        dragStarted = true;
        if (template.targetType == AnimalTargetType.Drink && itemState == ItemState.ShelfItem) {
            Debug.Log("numFetchedWater++");
            Game.GetSaveData().achievementData.numFetchedWater++;
        }
    }

    public void OnDragBegin(int _fingerIndex, Vector2 _fingerPos, Vector2 _startPos) {
        if (_fingerIndex != 0) {
            return;
        }
        // Without focus the drag is ignored, so another item that won focus is the only one that
        // moves.
        if (dragStarted) {
            lastItemState = itemState;
            SetItemState(ItemState.Dragging);
            if (lastItemState == ItemState.WorldItem || lastItemState == ItemState.ShelfItem) {
                SoundPlayer.Instance.Play(SoundPlayer.ESound.PickupItemShelf);
            } else {
                SoundPlayer.Instance.Play(SoundPlayer.ESound.PickupItemInventory);
            }
            Vector2 fingerState = Utils.GetFingerPos();
            SetScreenPosFromFingerPos(fingerState);
        }
    }

    public void OnDragMove(int _fingerIndex, Vector2 _fingerPos, Vector2 _delta) {
        if (_fingerIndex != 0) {
            return;
        }
        if (itemState == ItemState.Dragging) {
            Vector2 fingerState = Utils.GetFingerPos();
            SetScreenPosFromFingerPos(fingerState);
        }
    }

    /// <summary>
    /// The drop runs before CancelDrag; by then the state is no longer Dragging, so CancelDrag only
    /// clears dragStarted and releases focus.
    /// </summary>
    public void OnDragEnd(int _fingerIndex, Vector2 _fingerPos) {
        if (_fingerIndex != 0) {
            return;
        }
        if (itemState != ItemState.Dragging) {
            return;
        }
        Vector2 fingerState = Utils.GetFingerPos();
        // A 2D drop zone such as the inventory takes priority over any 3D object under the same
        // point.
        DropZone dropZone = Inventory.Get2DDropZoneUnderPoint((int)fingerState.x, (int)fingerState.y);
        if (dropZone == null)  {
            GameObject go = ClickRayCast.GetObjectUnderPoint((int)fingerState.x, (int)fingerState.y);
            if (go != null) {
                dropZone = go.GetComponent<DropZone>();
            }
        }
        OnItemDropped(dropZone);
        CancelDrag();
    }

    public void CancelDrag() {
        if (dragStarted) {
            dragStarted = false;
            FocusManager.ReleaseFocus(this);
            if (itemState == ItemState.Dragging) {
                SetItemState(lastItemState);
            }
        }
    }

    /// <summary>
    /// A missing zone counts as Unknown and returns the item to its state before the drag.
    /// </summary>
    private void OnItemDropped(DropZone _dropZone) {
        DropZoneType dropzoneType = (_dropZone != null) ? _dropZone.dropZoneType : DropZoneType.Unknown;
        print ("dropped on dropzone: " + _dropZone + " which has type: " + dropzoneType.ToString());
        switch (dropzoneType) {
        case DropZoneType.Unknown:
                SetItemState(lastItemState);
            break;
        case DropZoneType.Inventory:
                SetItemState(ItemState.InventoryItem);
                SoundPlayer.Instance.Play(SoundPlayer.ESound.PickupItemInventory);
            break;
        case DropZoneType.Shelf:
            // On a shelf that does not accept this target type the item goes back, and a no-place
            // sound plays.
            if (IsTypeAllowed(_dropZone)) {
                SetItemState(ItemState.ShelfItem);
                if (template.targetType == AnimalTargetType.Dirt) {
                    SoundPlayer.Instance.Play(SoundPlayer.ESound.WasteBin, _dropZone.transform.position);
                    Game.GetSaveData().achievementData.numPutWasteToBin++;
                } else {
                    SoundPlayer.Instance.Play(SoundPlayer.ESound.PickupItemShelf);
                }
            } else {
                SetItemState(lastItemState);
                Debug.Log("going back to last item state: " + lastItemState);
                SoundPlayer.Instance.Play(SoundPlayer.ESound.NoPlace);
            }
            break;
        case DropZoneType.World:
                SetItemState(ItemState.WorldItem);
                // The state changes first and the position is set after it, so the model moves to
                // the new raycast point on the next UpdatePosition.
                worldSpacePos = CalculateWorldSpacePos();
            break;
        case DropZoneType.Custom:
                SetItemState(ItemState.WorldItem);
                worldSpacePos = CalculateWorldSpacePos();
                // After the item becomes a world item, the custom zone's object receives
                // "OnItemDropped" with this item.
                _dropZone.gameObject.SendMessage("OnItemDropped", this);
            break;
        }
    }

    /// <summary>
    /// Uses the last hit point from ClickRayCast; no hit is checked for here.
    /// </summary>
    private Vector3 CalculateWorldSpacePos() {
        RaycastHit hitInfo = ClickRayCast.GetHitInfo();
        print ("dropped free item at " + hitInfo.point);
        return hitInfo.point;
    }

    /// <summary>
    /// A zone with an empty allowedTypes array rejects every item.
    /// </summary>
    private bool IsTypeAllowed(DropZone _dropZone) {
        for (int t = 0; t < _dropZone.allowedTypes.Length; t++) {
            if (template.targetType == _dropZone.allowedTypes[t]) {
                return true;
            }
        }
        print ("type is not allowed on this dropzone!");
        return false;
    }

}
