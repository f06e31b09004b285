using UnityEngine;

/// <summary>
/// The example's quests, each a child of the quest handler with its conditions and actions; the
/// chain uses every Condition* and Action* class of the game.
/// </summary>
public static class QuestChain
{
    public static QuestHandler Build()
    {
        GameObject go = SceneBuilder.Obj("QuestHandler", null, Vector3.zero);
        QuestHandler handler = SceneBuilder.Add<QuestHandler>(go);

        // 0: the first dog arrives and is fed, a while after the game starts
        GameObject q = Quest(go, 0);
        q.GetComponent<Quest>().startDelay = 0.3f;
        ActionCreateExplicitAnimal bello = Action<ActionCreateExplicitAnimal>(q, QuestExecutionType.OnQuestStart);
        bello.animalPrefab = ((GameObject)Resources.Load("animalPrefabs/Bello")).GetComponent<AnimalVariation>();
        EnableItems(q, AnimalType.Dog, AnimalTargetType.Food);
        Fill(q, AnimalTargetType.Food);

        // 1: water and cleaning; the dirt bucket ends up in the inventory
        q = Quest(go, 1);
        EnableItems(q, AnimalType.Dog, AnimalTargetType.Drink);
        Action<ActionEnableAllItems>(q, QuestExecutionType.OnQuestStart).animalTypes = new AnimalType[] { AnimalType.All };
        Fill(q, AnimalTargetType.Drink);
        Fill(q, AnimalTargetType.Clean);
        ConditionHasItem bucket = SceneBuilder.Add<ConditionHasItem>(q);
        bucket.animalType = AnimalType.All;
        bucket.targetType = AnimalTargetType.Dirt;
        bucket.itemState = ItemState.InventoryItem;

        // 2: a treat and a touch
        q = Quest(go, 2);
        EnableItems(q, AnimalType.Dog, AnimalTargetType.SpecialFood);
        SceneBuilder.Add<ConditionGotLeckerli>(q).animalType = AnimalType.Dog;
        ConditionAllAtTarget touched = SceneBuilder.Add<ConditionAllAtTarget>(q);
        touched.animalType = AnimalType.Dog;
        touched.targetType = AnimalTargetType.Touched;

        // 3: brushing until the fur is cared for
        q = Quest(go, 3);
        EnableItems(q, AnimalType.Dog, AnimalTargetType.StrokeBrush);
        SceneBuilder.Add<ConditionGotBrushed>(q).animalType = AnimalType.Dog;
        ConditionProperties fur = SceneBuilder.Add<ConditionProperties>(q);
        fur.rangeStart = SceneBuilder.Props(AnimalType.Dog, 0, 5, 0, 0, 0);
        int max = Properties.maxValue;
        fur.rangeEnd = SceneBuilder.Props(AnimalType.Dog, max, max, max, max, max);

        // 4: playing outside
        q = Quest(go, 4);
        EnableItems(q, AnimalType.Dog, AnimalTargetType.Play);
        SceneBuilder.Add<ConditionHasPlayed>(q);

        // 5: the day can be ended now, and is
        q = Quest(go, 5);
        Action<ActionEnableDayEnd>(q, QuestExecutionType.OnQuestStart);
        SceneBuilder.Add<ConditionClickDayEnd>(q);

        // 6: a cat arrives at each day end and must be inspected
        q = Quest(go, 6);
        Action<ActionEnableInspection>(q, QuestExecutionType.OnQuestStart);
        Action<ActionCreateAnimal>(q, QuestExecutionType.OnEveryDayEnd).animalType = AnimalType.Cat;
        SceneBuilder.Add<ConditionCheckedAllAnimals>(q).types = new AnimalType[] { AnimalType.Cat };
        SceneBuilder.Add<ConditionHealedAllAnimals>(q).types = new AnimalType[] { AnimalType.Cat };

        // 7: visitors; the first one is the child who wants a cat
        q = Quest(go, 7);
        Action<ActionEnableNpcs>(q, QuestExecutionType.OnQuestStart);
        Action<ActionEnableAllItems>(q, QuestExecutionType.OnQuestStart).animalTypes = new AnimalType[] { AnimalType.Cat };
        Action<ActionSetSpecialNpc>(q, QuestExecutionType.OnQuestStart).npcId = 1;
        SceneBuilder.Add<ConditionSentToNpc>(q);

        // 8: free enclosures fill up; a decoration is bought
        q = Quest(go, 8);
        ActionCreateRandomAnimals random = Action<ActionCreateRandomAnimals>(q, QuestExecutionType.OnQuestStart);
        random.animalTypes = new AnimalType[] { AnimalType.Dog, AnimalType.Cat };
        random.likelihoodPerFreeBoxes = new float[] { 0f, 1f };
        SceneBuilder.Add<ConditionHasDecoration>(q);

        // 9: the premium foals
        q = Quest(go, 9);
        SceneBuilder.Add<ConditionBuyPremium>(q).types = new AnimalType[] { AnimalType.Foal };

        // 10: the last quest, done by hand
        q = Quest(go, 10);
        SceneBuilder.Add<ConditionDebug>(q).complete = true;
        return handler;
    }

    private static GameObject Quest(GameObject handler, int id)
    {
        GameObject go = SceneBuilder.Obj("Quest" + id, handler.transform, Vector3.zero);
        Quest quest = SceneBuilder.Add<Quest>(go);
        quest.id = id;
        quest.nextId = id + 1;
        return go;
    }

    private static T Action<T>(GameObject quest, QuestExecutionType type) where T : QuestAction
    {
        T action = SceneBuilder.Add<T>(quest);
        action.executionType = type;
        return action;
    }

    private static void EnableItems(GameObject quest, AnimalType animalType, AnimalTargetType targetType)
    {
        ActionEnableItems action = Action<ActionEnableItems>(quest, QuestExecutionType.OnQuestStart);
        action.animalType = animalType;
        action.targetType = targetType;
    }

    private static void Fill(GameObject quest, AnimalTargetType targetType)
    {
        ConditionTargetFill fill = SceneBuilder.Add<ConditionTargetFill>(quest);
        fill.animalType = AnimalType.Dog;
        fill.targetType = targetType;
        fill.minFill = 1;
    }
}
