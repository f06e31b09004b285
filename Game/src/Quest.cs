using UnityEngine;

/// <summary>
///     a quest to keep the player involved over the whole game
/// </summary>
public class Quest : MonoBehaviour
{
    public int    id;            // id of this quest
    public int    nextId;        // id of the next quest
    public float  startDelay = 0.1f; // delay from earlier quest finished to start time (default 0.1 seconds)
    public QuestState state;         // enum type for quest state
    public float  finishedDelay;     // delay from quest finished to start of next quest (0 = next quest will start right after this quest)
    [HideInInspector] public QuestCondition[] conditions;
    [HideInInspector] public QuestAction[]    actions;

    // your custom texts for state start, in progress and finish - these texts should be locaIds so they can be translated
    [HideInInspector] public string locaIdStart;
    [HideInInspector] public string locaIdProgress;
    [HideInInspector] public string locaIdFinished;
    [HideInInspector] public string locaIdProgressShort; // what the player should do right now

    public void Awake()
    {
        // create locaIds from quest id
        locaIdStart = "Q" + id + "_START";
        locaIdProgress = "Q" + id + "_PROGRESS";
        locaIdFinished = "Q" + id + "_FINISHED";
        locaIdProgressShort = "Q" + id + "_HINT";

        // load conditions and actions
        Component[] comps = gameObject.GetComponents(typeof (QuestCondition));
        conditions = new QuestCondition[comps.Length];
        for (var i = 0; i < conditions.Length; i++)
        {
            conditions[i] = (QuestCondition) comps[i];
        }

        Component[] acts = gameObject.GetComponents(typeof (QuestAction));
        actions = new QuestAction[acts.Length];
        for (var i = 0; i < actions.Length; i++)
        {
            actions[i] = (QuestAction) acts[i];
        }
    }

    // this is your custom logic about when is this quest complete
    // when it returns true, the next quest will be activated
    public bool IsComplete()
    {
        // Every condition must hold; with none the quest counts as complete at once.
        for (var i = 0; i < conditions.Length; i++)
        {
            if (!conditions[i].IsFulfilled())
            {
                return false;
            }
        }

        if (conditions.Length == 0)
        {
            Debug.LogWarning("quest without conditions will be complete instantly!");
        }

        return true;
    }

    // called by QuestController at quest start or finishing
    public void ExecuteActions(QuestExecutionType _execType)
    {
        if (_execType == QuestExecutionType.OnQuestStart)
        {
            // state can be finished if the game loaded the state because the player already had finished this quest last time
            if (state == QuestState.InProgress || state == QuestState.Finished)
            {
                Debug.LogWarning("skipping quest start actions becuase quest is not starting anymore");
                return;
            }
        }

        for (var i = 0; i < actions.Length; i++)
        {
            QuestAction action = actions[i];
            // Only actions whose execution type matches the call are run.
            if (action.executionType == _execType)
            {
                action.Execute();
            }
        }
    }
}
