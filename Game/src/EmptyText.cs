/*
 * Drives the hint text on one animal box. While the camera focuses an empty box, it shows a
 * highlight and the localized key "EMPTY_BOX_<TYPE>", with "_BUY" appended for an unpurchased
 * premium type. When focus lands on an occupied box whose type is in allowedPremiumTypes and the
 * overview factor is 0, it opens an introduction popup. Each type's popup is shown only once
 * because the type is recorded in the savegame.
 */
using UnityEngine;
using System;

public class EmptyText : MonoBehaviour
{
    AnimalBox box;
    UITextField uitext;
    UIElement uiElement;
    GameObject highlight;
    /// <summary>
    /// This flag is reset whenever focus is lost, so the introduction check runs again on each new
    /// focus. The savegame list prevents repeat popups.
    /// </summary>
    bool checkedIntroduction;

    public EmptyText()
    {

    }

    public void Awake()
    {
        // Awake expects a parent with an AnimalBox and a sibling named "EmptyHighlight".
        box = transform.parent.GetComponent<AnimalBox>();
        uitext = GetComponent<UITextField>();
        uiElement = GetComponent<UIElement>();
        highlight = transform.parent.FindChild("EmptyHighlight").gameObject;
    }

    public void Update()
    {

        bool focused = box.HasCameraFocus();
        // This runs every frame, so while the box is shown as empty the localized text is set
        // again each frame.
        SetEnabled(focused && box.IsFree());

        if (!focused)
        {
            checkedIntroduction = false;
        }

        // NOTE: we need to check once when switching to an occupied (not empty) animal, because we cannot use "OnEnable"
        CameraControl cam;
        if (!checkedIntroduction && focused && !box.IsFree())
        {
            cam = CameraControl.GetInstance();
            // Until the overview factor reaches 0 the flag stays false, so the check retries on
            // every frame while focused.
            if (cam.GetOverviewFactor() == 0)
            {
                checkedIntroduction = true;

                CheckPremiumAnimalIntroduction();
            }
        }
    }

    public void SetEnabled(bool _enabled)
    {
        uitext.enabled = _enabled;
        uiElement.enabled = _enabled;
        highlight.SetActive(_enabled);

        if (_enabled)
        {
            bool boxContainsPremiumType = Game.GetAnimalFactory().IsPremiumType(box.type);
            bool purchasedPremiumType = Game.GetAnimalFactory().HasPurchasedPremiumType(box.type);
            // For example, a type listed in animalTypes, absent from the standard and free lists
            // and absent from allowedPremiumTypes gets the key with the "_BUY" suffix.
            bool givePurchaseHint = boxContainsPremiumType && !purchasedPremiumType;

            string locaId = "EMPTY_BOX_" + box.type.ToString().ToUpper();
            string finalId = givePurchaseHint ? locaId + "_BUY" : locaId;

            uitext.SetLocalizedText(finalId);
        }
    }

    private void CheckPremiumAnimalIntroduction()
    {
        bool isPremium = false;
        AnimalFactory factory = Game.GetAnimalFactory();
        // Here membership in allowedPremiumTypes, which holds types the store reports as
        // available, is what counts, not IsPremiumType.
        for (int i = 0; i < factory.allowedPremiumTypes.Length; i++)
        {
            if (factory.allowedPremiumTypes[i] == box.type)
            {
                isPremium = true;
                break;
            }
        }
        if (!isPremium)
        {
            return;
        }

        SaveData data = Game.GetSaveData();
        for (int i = 0; i < data.seenPremiumIntroductions.Length; i++)
        {
            if (box.type == data.seenPremiumIntroductions[i])
            {
                return;
            }
        }

        // show popup
        MenuController controller = Game.GetMenuController();
        controller.ShowPopup(PopupType.QuestDialog, PopupBehavior.ReopenIfAlreadyPresent);
        Popup view = controller.GetPopup();

        QuestDialog dialog = view.gameObject.GetComponent<QuestDialog>();
        string typeName = box.type.ToString().ToUpper();
        dialog.message.SetLocalizedText("INTRODUCTION_" + typeName);

        // write to savegame
        AnimalType[] newArray = new AnimalType[data.seenPremiumIntroductions.Length+1];
        for (int i = 0; i < data.seenPremiumIntroductions.Length; i++)
        {
            newArray[i] = data.seenPremiumIntroductions[i];
        }
        newArray[newArray.Length-1] = box.type;
        data.seenPremiumIntroductions = newArray;
        Game.Save();
    }
}
