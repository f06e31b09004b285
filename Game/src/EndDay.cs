/*
 * Ends the day on click: the click requests high-priority focus. On receiving focus, the focus is
 * released and, if the save data allows ending the day, the popup closes and both day-end flags
 * are set.
 */
using UnityEngine;

/// <summary>
///     floating socket for DayEnd - will be attached to cake object
/// </summary>
public class EndDay : MonoBehaviour, IFocusHandler
{
    public void OnUserClick()
    {
        FocusManager.RequestFocus(this, FocusPriority.High);
    }

    public void OnGetFocus()
    {
        FocusManager.ReleaseFocus(this);

        if (Game.GetSaveData().dayEndAllowed)
        {
            OnReallyEndDay(null);
        }
        else
        {
            Debug.LogWarning("cannot end day (not allowed by quest)");
        }
    }

    public void OnReallyEndDay(EventInfo _info)
    {
        MenuController.ClosePopup();
        Game.GetDayCycle().dayEnded = true;
        ConditionClickDayEnd.dayEnded = true;
    }

    public void Update()
    {
        if (Game.GetSaveData() != null)
        {
            Utils.SetActiveRecursively(gameObject, Game.GetSaveData().dayEndAllowed);
            // Children follow the permission, but the root is reactivated so Update keeps running
            // and can show them again.
            gameObject.SetActive(true);
        }
    }
}
