/*
 * Holds one save slot's file name, its buttons and star text, and an isEmpty flag hidden from the
 * inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveGameSlot
{
    [HideInInspector]
    public bool isEmpty = true;
    public string fileName;

    public UIButton button;
    public UIButton deleteButton;
    public UITextField stars;
    public string name;
    public string locaId;
}
