/*
 * Keeps item visibility in line with the savegame's list of enabled item ids. Activation hides
 * every registered item and shows those whose template id is in the list, and only while the
 * inventory object is active. Buying or unlocking an animal type adds that type's items to the
 * list, except items carrying a PurchasableItem, and then runs the activation again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemEnabler : MonoBehaviour {

    public static void ActivateItemsFromSavegame() {
        if (Game.GetSaveData() == null) {
            Debug.LogError("cannot set items enabled, no savegame");
            return;
        }
        // Each item is deactivated first and then reactivated if its id matches, so an item not in
        // the list always ends up hidden.
        int[] enabledItemIds = Game.GetSaveData().enabledItems;
        List<Item> items = Inventory.GetItems();

        foreach (Item item in items) {
            if (item == null) {
                continue;
            }
            SetItemActive(item, false);
            for (int i = 0; i < enabledItemIds.Length; i++) {
                if (item.template.id == enabledItemIds[i]) {
                    SetItemActive(item, true);
                }
            }
        }
    }

    /// <summary>
    /// The item's parent object is toggled so the model and icon change together; while the
    /// inventory is inactive nothing is changed.
    /// </summary>
    private static void SetItemActive(Item _item, bool _enabled) {
        if (Inventory.GetInstance().gameObject.activeInHierarchy) {
            Utils.SetActiveRecursively(_item.transform.parent.gameObject, _enabled);
        }
    }

    /// <summary>
    /// An id already in the list returns early, so no id is stored twice.
    /// </summary>
    public static void EnableItemInSavegame(Item _item) {
        if (Game.GetSaveData() == null) {
            Debug.LogError("cannot set items enabled, no savegame");
            return;
        }
        int[] enabledItemIds = Game.GetSaveData().enabledItems;
        int idToEnable = _item.template.id;

        foreach (int itemId in enabledItemIds) {
            if (itemId == idToEnable) {
                return;
            }
        }
        // add new item
        int[] newArray = new int[enabledItemIds.Length + 1];
        // The array grows by one and the new id is placed last: [3, 7] plus 9 gives [3, 7, 9].
        enabledItemIds.CopyTo(newArray, 0);
        newArray[newArray.Length - 1] = idToEnable;
        Game.GetSaveData().enabledItems = newArray;
    }

    /// <summary>
    /// A type found in both the premium and the full-free lists is enabled twice; the second pass
    /// adds no new ids but runs the activation again.
    /// </summary>
    public static void EnableItemsIfPurchased(AnimalType _animalType) {

        AnimalFactory factory = Game.GetAnimalFactory();
        for (int i = 0; i < factory.allowedPremiumTypes.Length; i++) {
            if (_animalType == factory.allowedPremiumTypes[i]) {
                Debug.Log("enabling items for purchased animal type: " + _animalType);
                EnableItemsForAnimal(_animalType);
                break;
            }
        }

        for (int i = 0;i < factory.fullFreeTypes.Length; i++) {
            if (_animalType == factory.fullFreeTypes[i]) {
                Debug.Log("enabling items for fullfree animal type: " + _animalType);
                EnableItemsForAnimal(_animalType);
                break;
            }
        }
    }

    // enables all items for a purchased animal, except items from a PurchasableItem (SUPER PLAY item)
    // this is still suboptimal, because we need to iterate over all items, but ok for now
    private static void EnableItemsForAnimal(AnimalType _animalType) {
        // Items are matched by their template's animal type; an item with a PurchasableItem
        // component is skipped and only logged.
        List<Item> items = Inventory.GetItems();
        foreach (Item item in items) {
            if (item.template.properties.animalType == _animalType) {
                PurchasableItem purchasableItem = item.GetComponent<PurchasableItem>();
                if (purchasableItem != null) { // this is the "SUPER PLAY ITEM", it cannot be activated by a purchase, but only by savegame
                    Debug.Log("cannot enable purchasable item (super play item) by quest");
                } else {
                    EnableItemInSavegame(item);
                }
            }
        }
        // One activation pass after all ids are added makes the newly enabled items visible.
        ActivateItemsFromSavegame();
    }
}
