using UnityEngine;

/// <summary>
///     represents the professor in the apartment
///     - click hin to complete quest of same name
/// </summary>
public class Professor : MonoBehaviour, IFocusHandler
{
    public GameObject questMarker;

    public void OnUserClick()
    {
        FocusManager.RequestFocus(this, FocusPriority.High);
    }

    public void OnGetFocus()
    {
        // The quest handler is told before focus is released; the achievement counter is raised
        // after both.
        Game.GetQuestHandler().OnProfessorClicked();
        FocusManager.ReleaseFocus(this);

        Game.GetSaveData().achievementData.numClickedProf++;
    }
}
