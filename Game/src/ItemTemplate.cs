/*
 * Holds an item's configured id, icon, target type and property changes, with ToString giving a
 * one-line form for logging.
 */
using UnityEngine;

[System.Serializable]
public class ItemTemplate { // the stuff from Inventory-data.xml
    public int id;
    public Texture2D icon;
    public AnimalTargetType targetType;
    public Properties properties;
    public override string ToString () {
        return "ItemTemplate: id=" + id + " icon=" + icon + " targetType=" + targetType + " properties=" + properties;
    }
}
