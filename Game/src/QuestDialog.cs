/*
 * Registers itself as the quest handler's dialog while alive and stops any running minigame on
 * creation. It clears that link on destroy if the handler still exists, and forwards Continue to
 * the handler.
 */
using UnityEngine;

/// <summary>
///     displays a quest in ui
/// </summary>
public class QuestDialog : MonoBehaviour
{
    public UITextField message;

    public void Awake()
    {
        Game.GetQuestHandler().questDialog = this;
        MinigameManager.StopGame();
    }

    public void OnDestroy()
    {
        QuestHandler handler = Game.GetQuestHandler();
        if (handler != null)
        {
            handler.questDialog = null;
        }
    }

    public void OnContinue(EventInfo _info)
    {
        Game.GetQuestHandler().Continue();
    }
}
