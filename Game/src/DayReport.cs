/*
 * Builds a snapshot of how the day went when it is constructed with the day cycle. The snapshot
 * holds the average animal condition, inventory usage, whether a dirt item is still carried,
 * whether every occupied box was cleaned, and the summed NPC match counts from the save data. On
 * day 0 nothing is gathered and all fields keep their defaults. The constructor also bumps the
 * clean-day and cared-day achievement counters, so each report built counts once toward them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     stores data describing how the player treated his animals and his apartment today
///     calculates data from the current inventory and animals
/// </summary>
[Serializable]
public class DayReport
{
    public int freeInventorySlots;
    public int totalInventorySlots;
    public bool dirtBucketRemoved;

    public bool boxesCleaned;

    public int npcMatchedAnimals;
    public int npcFailedAnimals;

    public float totalAnimalResult;
    private readonly DayCycle dayCycle;

    public DayReport(DayCycle _dayCycle)
    {
        dayCycle = _dayCycle;
        if (dayCycle.day > 0)
        {
            CollectAnimalResults();
            CheckItems();
            CheckBoxes();

            SaveData data = Game.GetSaveData();
            npcMatchedAnimals = Utils.GetIntArraySum(data.npcMatchedAnimalsCount);
            npcFailedAnimals = Utils.GetIntArraySum(data.npcFailedAnimalsCount);

            // A day counts as perfectly cleaned only when no visible item remains in the
            // inventory.
            int itemCount = Inventory.GetVisibleItemCount();
            if (itemCount == 0)
            {
                data.achievementData.perfectlyCleanedDays++;
            }

            if (totalAnimalResult >= AchievementData.perfectAnimalResult)
            {
                data.achievementData.perfectlyCaredDays++;
            }
        }
    }

    private void CollectAnimalResults()
    {
        List<Animal> animals = Game.GetAnimalFactory().animals;
        if (animals.Count == 0)
        {
            // With no animals the care result counts as perfect, and the average below is never
            // computed, so there is no division by zero.
            totalAnimalResult = 1f;
            return;
        }

        for (var i = 0; i < animals.Count; i++)
        {
            totalAnimalResult += animals[i].props.GetOverallAnimalCondition();
        }
        // Example: conditions of 0.8 and 0.4 sum to 1.2 and average to 0.6.
        totalAnimalResult /= animals.Count;
    }

    private void CheckItems()
    {
        totalInventorySlots = Inventory.GetItemSlots().Length;
        freeInventorySlots = totalInventorySlots - Inventory.GetVisibleItemCount();

        List<Item> items = Inventory.GetItems();
        for (var i = 0; i < items.Count; i++)
        {
            Item item = items[i];
            // Shelf items are ignored here; any other item aimed at dirt means the bucket was not
            // removed.
            if (item.GetItemState() != ItemState.ShelfItem)
            {
                if (item.template.targetType == AnimalTargetType.Dirt)
                {
                    dirtBucketRemoved = false;
                    return;
                }
            }
        }
        dirtBucketRemoved = true;
    }

    private void CheckBoxes()
    {
        AnimalBox[] boxes = Game.GetAnimalFactory().boxes;
        foreach (AnimalBox box in boxes)
        {
            if (box.IsFree())
            {
                continue;
            }

            AnimalTarget target = box.GetTargetByType(AnimalTargetType.Clean);
            // An occupied box without a Clean target fails the check just like one whose fill is
            // 0.
            if (target == null || target.fill == 0)
            {
                boxesCleaned = false;
                return;
            }
        }

        boxesCleaned = true;
    }
}
