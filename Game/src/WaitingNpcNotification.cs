/*
 * Gives the localized notification text only while in game with an active NPC for the day;
 * otherwise it returns null.
 */
using UnityEngine;

public class WaitingNpcNotification : NotificationInfo
{
    public string locaId;

    public override string GetLocalizedMessage()
    {
        bool inGame = Game.GetMenuController().isIngame;
        if (inGame && Game.GetDayCycle().npcActive)
        {
            Debug.Log("npc is active (" + Game.GetDayCycle().npcId + "), so lets schedule the npc notification");
            return LocaManager.GetString(locaId);
        }
        return null;
    }
}
