using UnityEngine;

/// <summary>
///     conditions get called by game events to progress the state of a quest
/// </summary>
[RequireComponent(typeof (Quest))]
public class QuestCondition : MonoBehaviour
{
    //quest flow when the game starts:
    //a) awake() gets called on al scripts
    //b) each quest.start gets called
    //c) for each QuestCondition script attached the the quest object -> QuestCondition.start() gets called
    //d) IsFulfilled can be called from anytime (UI, another script, a custom QuestCondition, ...)
    public virtual bool IsFulfilled()
    {
        // The base returns false, so a condition that is not overridden keeps its quest from ever
        // completing.
        Debug.LogError("QuestCondition.IsFulfilled must be overwritten by your quest condition implementation");
        return false;
    }
}
