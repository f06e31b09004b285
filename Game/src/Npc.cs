using System;
using UnityEngine;

/// <summary>
///     an NPC (non player character) will give the player certain tasks
/// </summary>
[Serializable]
public sealed class Npc
{
    public string name;
    public int id;
    public int age;
    public Texture2D portrait;
    public AnimalType[] wantedAnimals;
    /// <summary>
    /// Default minimum animal condition for this visitor, in the same 0..1 range as the care
    /// rating.
    /// </summary>
    public float requiredAnimalCondition = 0.6f;

    public string GetNameLocaId()
    {
        // The id is appended directly, so id 2 gives the text id NPC_NAME2.
        return "NPC_NAME" + id;
    }

    public string GetStoryLocaId()
    {
        return "NPC_STORY" + id;
    }

    public override string ToString()
    {
        return String.Format("[Npc " + id + "]");
    }
}
