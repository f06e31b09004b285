/*
 * Holds the persisted game state as public fields, marked serializable, with XML attributes naming
 * the animal array and its items. OnPreSave copies live state from the day cycle, animal factory,
 * quest handler and inventory into these fields just before saving. ApplySaveData pushes them back
 * after loading, recreating animals and restoring the quest. ApplySaveData also upgrades older
 * saves by padding the per-type arrays, filling missing objects and seeding the decoration
 * counter, so code that runs afterwards can index those arrays by animal type.
 */
using System;
using LitJson;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SaveData : ISaveGame
{
    /// <summary>
    /// Length of the per-type counter arrays, which are indexed by the integer value of an animal
    /// type.
    /// </summary>
    private const int AnimalTypeCount = 11;

    /// <summary>
    /// Serialized as an element named animalData with one animal element per entry.
    /// </summary>
    [XmlArray("animalData"), XmlArrayItem("animal")]
    public AnimalSaveData[] animalData = new AnimalSaveData[0];

    public string name = "noname";
    public int stars = 0;
    public int decoBitmask = 0;
    public int numKnownDecoItems = 0; // tracks if new decos were unlocked.
    public int day = 1;
    public int npcId = -1;
    public float npcTimeout = 0.0f;

    // current game state info
    public float time = 0; // accumulatedMs

    // tracking npc matching per animal type
    public int[] npcMatchedAnimalsCount = new int[AnimalTypeCount];
    /// <summary>
    /// Same layout as npcMatchedAnimalsCount: one failed-match counter per animal type.
    /// </summary>
    public int[] npcFailedAnimalsCount = new int[AnimalTypeCount];

    // emergency stuff
    public bool npcsEnabled = false;
    public int specialNpcId = -1;

    // quests
    public bool dayEndAllowed = false; // quest-related
    public bool inspectionAllowed = false; // quest-related
    public int maxAnimalId = 0;
    public int questId = 0;
    /// <summary>
    /// Restored into the quest handler only when the saved quest id is above 0.
    /// </summary>
    public float nextQuestDelay = -1;
    public QuestState questState = QuestState.None;
    public bool questScheduled = false;

    // achievements
    public AchievementData achievementData;

    // item menu
    public int[] enabledItems = new int[0];
    public int[] itemSlots = new int[0]; // saves which items are in which inventory slots for bono status tracking

    // stars packs
    public AnimalType[] seenPremiumIntroductions = new AnimalType[0];
    public int[] purchasedAnimalIds = new int[0];

    // This method is called just BEFORE saving to collect all
    // data that we want to put into the xml-node.
    public void OnPreSave()
    {
        // get day cycle info
        DayCycle cycle = Game.GetDayCycle();
        // The day cycle's accumulatedMs is stored in time, and ApplySaveData writes it back the
        // same way.
        this.npcId = cycle.npcId;
        this.npcTimeout = cycle.npcTimeout;
        this.day = cycle.day;
        this.time = cycle.accumulatedMs;

        // load animal info
        AnimalFactory factory = Game.GetAnimalFactory();
        int numAnimals = factory.animals.Count;
        // The animal array is rebuilt on every save with one entry per live animal, so removed
        // animals drop out.
        animalData = new AnimalSaveData[numAnimals];
        for (int i = 0; i < numAnimals; i++)
        {
            animalData[i] = new AnimalSaveData();
            animalData[i].LoadFromAnimal(factory.animals[i]);
        }
        this.maxAnimalId = factory.maxAnimalId;

        // save quest id that was already reached
        QuestHandler qh = Game.GetQuestHandler();
        // Expects an active quest; its id and state are stored together.
        Quest q = qh.GetActiveQuest();
        this.questId = q.id;                // save quest id we're on
        this.questState = q.state;
        this.nextQuestDelay = qh.nextQuestDelay;
        this.questScheduled = qh.questScheduled;

        // item slots
        itemSlots = Inventory.GetItemSlots();
    }

    public void ApplySaveData()
    {
        DayCycle cycle = Game.GetDayCycle();
        cycle.accumulatedMs = this.time;
        cycle.day = this.day;
        cycle.npcId = this.npcId;
        cycle.npcTimeout = this.npcTimeout;

        // augment: animal info
        Debug.Log("creating animals from savedata!");
        AnimalFactory f = Game.GetAnimalFactory();
        // The id counter is restored before any animal is recreated.
        f.maxAnimalId = this.maxAnimalId;
        if (animalData != null)
        {
            // create the animals
            for (int i = 0; i < animalData.Length; i++)
            {
                AnimalType type = animalData[i].properties.animalType;
                // Animals of a type the factory does not allow are logged and skipped; since
                // OnPreSave rebuilds from the factory's animals, they are absent from the next
                // save.
                if (Game.GetAnimalFactory().IsTypeAllowed(type))
                {
                    animalData[i].CreateAnimalFromSaveData();
                }
                else
                {
                    Debug.LogError("cannot add animal that was not purchased: " + type);
                }
            }
        }


        // get saved quest and apply it
        QuestHandler qh = Game.GetQuestHandler();
        qh.SetQuestActive(this.questId, this.questState);
        // Delay and scheduling are applied only past quest 0; for quest 0 the handler keeps
        // whatever SetQuestActive left.
        if (this.questId > 0)
        {
            qh.nextQuestDelay = this.nextQuestDelay;
            qh.questScheduled = this.questScheduled;
        }

        // activate enabled items
        ItemEnabler.ActivateItemsFromSavegame();

        // set item slot for bono tracking
        Inventory.SetItemSlots(itemSlots);

        // migrate old savegames
        if (npcMatchedAnimalsCount == null
            || npcMatchedAnimalsCount.Length == 0
            || npcMatchedAnimalsCount.Length < AnimalTypeCount)
        {
            // A missing or short array is replaced by a zeroed array of full length with the old
            // values copied in; for example, 8 saved entries keep their values and 3 zeros are
            // added.
            Debug.Log("savegame migration: npcMatchedAnimalsCount");
            int[] oldArray = npcMatchedAnimalsCount;
            npcMatchedAnimalsCount = new int[AnimalTypeCount];
            for (int i = 0; oldArray != null && i < oldArray.Length; i++)
            {
                npcMatchedAnimalsCount[i] = oldArray[i];
            }
        }
        if (npcFailedAnimalsCount == null
            || npcFailedAnimalsCount.Length == 0
            || npcFailedAnimalsCount.Length < AnimalTypeCount)
        {
            // Same padding as for the matched counts.
            Debug.Log("savegame migration: npcFailedAnimalsCount");
            int[] oldArray = npcFailedAnimalsCount;
            npcFailedAnimalsCount = new int[AnimalTypeCount];
            for (int i = 0; oldArray != null && i < oldArray.Length; i++)
            {
                npcFailedAnimalsCount[i] = oldArray[i];
            }
        }
        // Saves without achievement data get a fresh object, so the counters written by matching
        // and stroking start from its defaults.
        if (achievementData == null)
        {
            Debug.Log("savegame migration: achievementData");
            achievementData = new AchievementData();
        }
        if (achievementData.completedAchievements == null)
        {
            Debug.Log("savegame migration: completedAchievements");
            achievementData.completedAchievements = new int[0];
        }
        if (purchasedAnimalIds == null)
        {
            Debug.Log("savegame migration: purchasedAnimalIds");
            purchasedAnimalIds = new int[0];
        }

        // tune deco counter
        if (numKnownDecoItems == 0)
        {
            // A zero count is replaced by the decoration manager's default count for the savegame.
            numKnownDecoItems = DecorationManager.GetDefaultCountForSavegame();
        }
    }

    // Debug method to determine whether the current user should see the
    // premium upsell popup
    private bool UserHasAnimalThatCanPlay()
    {
        // Returns true as soon as any allowed premium type is a cat, dog or foal, and false when
        // none is.
        AnimalFactory f = Game.GetAnimalFactory();
        for (int i = 0; i < f.allowedPremiumTypes.Length; i++)
        {
            var type = f.allowedPremiumTypes[i];
            switch (type)
            {
                case AnimalType.Cat:
                case AnimalType.Dog:
                case AnimalType.Foal:
                    Debug.Log("user can play");
                    return true;
            }
        }
        Debug.Log("user can NOT play");
        return false;
    }
}
