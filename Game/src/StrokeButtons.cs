using System;
using UnityEngine;

/**
 * This script handles activation of the stroke controls by
 * looking at the euler angles of the cameracontrol.
 * */


public class StrokeButtons : MonoBehaviour {
    /// <summary>
    /// Shared flag that is set each frame by any StrokeStartTracker and cleared by this script
    /// after it has been read.
    /// </summary>
    public static bool activeThisFrame = false;

    public UIButton strokeButton;
    public UIButton brushButton;

    public void Awake()
    {
        SetIconVisibility(false);
    }

    public void OnEnable()
    {
        // just to make sure the thing is who he looks like it is
        SetIconVisibility(false);
    }

    public void Update()
    {
        // This reads and clears the flag in the same call. If trackers update after this script in
        // a frame, the buttons show one frame late.
        SetIconVisibility(activeThisFrame);
    }

    // parameter decides whether the button is activated
    // and active for the current frame or not
    private void SetIconVisibility(Boolean _visible)
    {
        // StayInactive is flagged alongside the activation call, so the buttons keep the intended
        // state.
        strokeButton.GetComponent<StayInactive>().reallyActive = _visible;
        brushButton.GetComponent<StayInactive>().reallyActive = _visible;

        Utils.SetActiveRecursively(strokeButton.gameObject, _visible);
        Utils.SetActiveRecursively(brushButton.gameObject, _visible);

        // the button is reenabled each new frame if the camera is zoomed enough
        activeThisFrame = false;
    }

    /// <summary>
    /// With an item, stroking requires a brush for this animal type in the inventory. Otherwise the
    /// player is told and no game starts.
    /// </summary>
    public static void StartMinigame(bool _useItem)
    {
        Animal animal = GetAnimal();
        Item item = null;
        if (_useItem)
        {
            // The first inventory item matching both the animal type and the StrokeBrush target is
            // used.
            item = FindItem(animal);
            if (item == null || item.GetItemState() != ItemState.InventoryItem)
            {
                // Notify the user that they don't have a brush at hand
                var missingBrushMsg = LocaManager.GetString("MISSING_BRUSH");
                Game.GetMenuController().Notify(missingBrushMsg);
                return;
            }
        }
        MinigameManager.StartGame(MinigameType.Stroke, animal, item, null);
    }

    private static Item FindItem(Animal _animal)
    {
        AnimalType type = _animal.props.properties.animalType;
        var items = Inventory.GetItems();
        for (var i = 0; i < items.Count; i++)
        {
            var tpl = items[i].template;
            if (tpl.properties.animalType == type && tpl.targetType == AnimalTargetType.StrokeBrush)
            {
                return items[i];
            }
        }
        return null;
    }

    private static Animal GetAnimal()
    {
        CameraTarget camTarget = CameraControl.GetInstance().currentTarget;
        AnimalBox b = camTarget.GetComponent<AnimalBox>();

        if (b != null)
        {
            return b.GetAnimal();
        }
        return null;
    }
}
