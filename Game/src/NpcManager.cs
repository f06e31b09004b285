/*
 * Keeps the scene's NPC list behind static methods that all go through the single instance set in
 * the constructor, so that instance must exist before any of them is called. It picks a random NPC
 * among those wanting an animal type the factory currently allows, and it looks NPCs up by id. It
 * also shows or hides the portrait button found by name in Awake, loading the current day's NPC
 * portrait when the button is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     an NPC is a non player character that comes with certain tasks to do
/// </summary>
public class NpcManager : MonoBehaviour
{
    private static NpcManager instance;
    public  Npc[]             npcs;
    private UIButton          npcButton;

    public NpcManager()
    {
        instance = this;
    }

    public void Awake()
    {
        var dialogTarget = GameObject.Find("NpcPortrait");
        npcButton = dialogTarget.GetComponent<UIButton>();
        SetNpcButtonVisible(false);
    }

    public static int CreateRandomNpc()
    {
        List<Npc> allowedNpcs = GetAllowedNpcs();
        int rnd = Random.Range(0, allowedNpcs.Count);
        // An empty list makes Range(0, 0) return 0, which fails the bound check and falls back to
        // id 3.
        if (allowedNpcs == null || allowedNpcs.Count == 0 || rnd >= allowedNpcs.Count)
        {
            return 3;
        }
        return allowedNpcs[rnd].id;
    }

    private static List<Npc> GetAllowedNpcs()
    {
        List<AnimalType> allowedAnimalTypes = Game.GetAnimalFactory().GetAllowedAnimalTypes();
        var allowedNpcs = new List<Npc>();
        for (var i = 0; i < instance.npcs.Length; i++)
        {
            Npc npc = instance.npcs[i];
            for (var j = 0; j < npc.wantedAnimals.Length; j++)
            {
                for (var k = 0; k < allowedAnimalTypes.Count; k++)
                {
                    // An NPC is added once, on its first wanted type that is allowed; the Contains
                    // check stops later matches from adding duplicates.
                    if (!allowedNpcs.Contains(npc) && npc.wantedAnimals[j] == allowedAnimalTypes[k])
                    {
                        allowedNpcs.Add(npc);
                        break;
                    }
                }
            }
        }
        return allowedNpcs;
    }

    public static Npc GetNpc(int _npcId)
    {
        for (var i = 0; i < instance.npcs.Length; i++)
        {
            if (instance.npcs[i].id == _npcId)
            {
                return instance.npcs[i];
            }
        }
        // Unknown ids are logged as errors and give null.
        Debug.LogError("npc not found for id: " + _npcId);
        return null;
    }

    public static void SetNpcButtonVisible(bool _visible)
    {
        if (_visible)
        {
            SetNpc(Game.GetDayCycle().npcId);
        }

        instance.npcButton.GetComponent<StayInactive>().SetReallyActive(_visible);
    }

    private static void SetNpc(int _npcIndex)
    {
        Npc npc = GetNpc(_npcIndex);

        Texture2D texture = npc.portrait;
        instance.npcButton.SetTextures(texture, texture, texture, texture);
    }

    public static void StartMatching()
    {
        MinigameManager.StartGame(MinigameType.NpcMatching, null, null, null);
    }
}
