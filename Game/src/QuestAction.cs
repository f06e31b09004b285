using UnityEngine;

/// <summary>
///     actions performed on a certain quest - attach your custom classes to a quest game object
/// </summary>
public class QuestAction : MonoBehaviour
{
    public QuestExecutionType executionType; // should this action be executed on quest start or finish?

    public virtual void Execute()
    {
        // The base Execute does nothing but log an error; every action has to override it.
        Debug.LogError("QuestAction.Execute must be overwritten by your quest action implementation");
    }
}
