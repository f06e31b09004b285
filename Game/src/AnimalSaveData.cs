/*
 * Snapshots one animal for the savegame and rebuilds it on load. LoadFromAnimal copies the flags
 * and Properties, plus each box target's fill count indexed by target id. CreateAnimalFromSaveData
 * creates a fresh animal through AnimalFactory.CreateAnimal, which also picks the box. It then
 * overwrites that animal's state with the saved values and replays each target's fill animation.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimalSaveData
{
    public int prefabId;
    public int id;
    public bool isNewGuest;

    // states
    public bool checkedToday;
    public bool gotSpecialFoodToday;
    public bool hasPlayedToday;

    // properties
    public Properties properties;

    // targets
    public int[] fill; // index is target id

    public AnimalSaveData()
    {
    }

    public void LoadFromAnimal(Animal animal)
    {
        AnimalProperties props = animal.props;
        prefabId = props.prefabId;
        id = props.id;
        isNewGuest = props.isNewGuest;
        checkedToday = props.checkedToday;
        gotSpecialFoodToday = props.gotSpecialFoodToday;
        hasPlayedToday = props.hasPlayedToday;

        properties = props.properties;

        AnimalBox box = animal.GetBox();
        List<AnimalTarget> targets = box.GetTargets();

        // The array length is the target count but it is indexed by target id, so the ids in a box
        // must run from 0 to Count-1. A higher id would be out of range.
        fill = new int[targets.Count];
        for (int i = 0; i < targets.Count; i++)
        {
            int target = targets[i].id;
            fill[target] = targets[i].fill;
        }
    }

    public void CreateAnimalFromSaveData()
    {
        // Creation assigns a fresh id and advances maxAnimalId; the saved id then replaces it
        // below.
        Animal animal = Game.GetAnimalFactory().CreateAnimal(prefabId);
        if (animal == null)
        {
            Debug.LogError("could not create animal for prefabId: " + prefabId);
            return;
        }

        AnimalProperties props = animal.props;
        props.prefabId = prefabId;
        props.id = id;
        props.isNewGuest = isNewGuest;
        props.checkedToday = checkedToday;
        props.gotSpecialFoodToday = gotSpecialFoodToday;
        props.hasPlayedToday = hasPlayedToday;

        props.properties = properties;

        List<AnimalTarget> targets = animal.GetBox().GetTargets();

        foreach(AnimalTarget target in targets)
        {
            // A target with an id beyond the saved array starts empty, and PlayFillAni then shows
            // each target's restored fill level.
            if(target.id < fill.Length)
            {
                target.fill = fill[target.id];
            }
            else
            {
                Debug.Log("savegame migration: new animal target starting with fill=0: " + target);
                target.fill = 0;
            }
            target.PlayFillAni();
        }
    }
}
