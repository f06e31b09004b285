/*
 * Runs the quest chain in the scene and checks how quests move through None, Starting, InProgress
 * and Finished, and what the professor and the popups say at each state. It also checks what quest
 * actions and conditions do. The quest handler keeps one active quest. The helpers find a quest by
 * one of its components, so a test can reach an action or condition without knowing which quest
 * holds it. Quest delays run on game time, so pausing the day cycle also holds them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestTests : SceneTest
{
    private static Quest QuestWith<T>() where T : Component
    {
        // Passing true also searches inactive children. The first quest with a T component wins,
        // and null means no quest has one.
        foreach (Quest quest in Game.GetQuestHandler().gameObject.GetComponentsInChildren<Quest>(true))
        {
            if (quest.GetComponent<T>() != null)
            {
                return quest;
            }
        }
        return null;
    }

    private static T Part<T>() where T : Component
    {
        // When no quest holds T, QuestWith returns null and this call throws, which fails the
        // test.
        return QuestWith<T>().GetComponent<T>();
    }

    private static Quest Active()
    {
        return Game.GetQuestHandler().GetActiveQuest();
    }

    [Fact]
    public void TheProfessorAndTheDialogMoveAQuestFromStartToFinishAndTheNextFollows()
    {
        StartNewGame();
        // Before the first quest starts, the professor only says there is no quest.
        Host.Click("Professor");
        Assert.Equal(LocaManager.GetString("PROFESSOR_NO_QUEST"), Text("Message"));
        Host.Click("ContinueButton");
        Assert.Null(OpenPopup());
        Assert.Equal(QuestState.None, Active().state);

        // The first quest waits about 14 seconds before its start dialog opens, and Continue then
        // puts it in progress.
        Host.Wait(14);
        Assert.Equal(QuestState.Starting, Active().state);
        Assert.Equal(LocaManager.GetString("Q0_START"), Text("Message"));
        Host.Click("ContinueButton");
        Assert.Equal(QuestState.InProgress, Active().state);
        Assert.Equal("Feed the dog.", Text("shortQuestText"));

        Host.Click("Professor");
        Assert.Equal(LocaManager.GetString("Q0_PROGRESS"), Text("Message"));
        Host.Click("ContinueButton");
        Assert.Null(OpenPopup());

        // A full food target meets the first quest's condition. One frame later it is finished,
        // and quest 1 is already active in state None.
        Game.GetAnimalFactory().animals[0].GetBox().GetTargetByType(AnimalTargetType.Food).fill = 1;
        Host.Frames(1);
        Assert.Equal(LocaManager.GetString("Q0_FINISHED"), Text("Message"));
        Assert.Equal(1, Active().id);
        Assert.Equal(QuestState.None, Active().state);
        Host.Click("ContinueButton");
        // Quest 1 starts within five seconds after the finish dialog is closed.
        Host.Wait(5);
        Assert.Equal(QuestState.Starting, Active().state);
        Assert.Equal(LocaManager.GetString("Q1_START"), Text("Message"));
    }

    [Fact]
    public void AFinishedDelayWaitsGameTimeAndAPausedGameWaitsToo()
    {
        StartFirstQuest();
        Active().finishedDelay = 0.5f;
        Game.GetAnimalFactory().animals[0].GetBox().GetTargetByType(AnimalTargetType.Food).fill = 1;
        Host.Frames(1);
        Assert.Equal(QuestState.Finished, Active().state);
        Assert.Null(OpenPopup());

        Game.GetDayCycle().SetPause(true);
        Host.Wait(30);
        Assert.Equal(QuestState.Finished, Active().state);
        Game.GetDayCycle().SetPause(false);
        // At the day clock's 80 game seconds a second, a delay of 0.5 game hours lasts 22.5
        // seconds. So 22 seconds fall short, 24 pass it, and the 30 paused seconds count for
        // nothing.
        Host.Wait(22);
        Assert.Equal(QuestState.Finished, Active().state);
        Host.Wait(2);
        Assert.Equal(LocaManager.GetString("Q0_FINISHED"), Text("Message"));
        Assert.Equal(1, Active().id);
    }

    [Fact]
    public void DayEndActionsRunOnlyForAStartedQuestAndMarkTheirAnimalsNew()
    {
        StartNewGame();
        ActionCreateAnimal cat = Part<ActionCreateAnimal>();
        // The quest that creates a cat is made active but left in state None, so its day-start
        // action does not run.
        Game.GetQuestHandler().SetQuestActive(cat.GetComponent<Quest>().id, QuestState.None);
        Game.GetQuestHandler().OnDayStart();
        Assert.Empty(Game.GetAnimalFactory().animals);

        Active().state = QuestState.InProgress;
        // Once the quest is in progress, the day start creates the cat and marks it as a new
        // guest.
        Game.GetQuestHandler().OnDayStart();
        Animal arrived = Assert.Single(Game.GetAnimalFactory().animals);
        Assert.Equal(AnimalType.Cat, arrived.props.properties.animalType);
        Assert.True(arrived.props.isNewGuest);

        cat.executionType = QuestExecutionType.OnQuestStart;
        Game.GetAnimalFactory().RemoveAnimal(arrived.props.id);
        // Run at quest start instead, the same action creates the cat without marking it as new.
        cat.Execute();
        Assert.False(Assert.Single(Game.GetAnimalFactory().animals).props.isNewGuest);
    }

    [Fact]
    public void TheChainsActionsCreateAnimalsEnableItemsAndSwitchFeaturesOn()
    {
        StartNewGame();
        QuestHandler handler = Game.GetQuestHandler();
        for (int id = 0; id <= 7; id++)
        {
            Assert.Equal(id, Active().id);
            // skipCurrentQuest moves on to the next quest within one frame, so eight frames run
            // through quests 0 to 7 and their actions.
            handler.skipCurrentQuest = true;
            Host.Frames(1);
        }
        SaveData data = Game.GetSaveData();
        Assert.True(data.dayEndAllowed);
        Assert.True(data.inspectionAllowed);
        Assert.True(data.npcsEnabled);
        Assert.Equal(1, data.specialNpcId);
        List<string> enabled = new List<string>();
        foreach (int id in data.enabledItems)
        {
            enabled.Add(Inventory.GetItems().Find(item => item.template.id == id).name);
        }
        // The enabled item ids map to these icons in exactly this order.
        Assert.Equal(new string[] { "DogFoodIcon", "DogWaterIcon", "SpongeIcon", "DirtBucketIcon", "DogTreatIcon", "DogBrushIcon",
            "DogBallIcon", "CatFoodIcon", "CatWaterIcon", "CatBrushIcon" }, enabled);
        // Once popups are closed and a frame has run, enabled items show in the scene, while the
        // foal food stays hidden.
        MenuController.ClosePopup();
        Host.Frames(1);
        Assert.True(ItemNamed("CatBrush").gameObject.activeInHierarchy);
        Assert.False(ItemNamed("FoalFood").gameObject.activeInHierarchy);
        // Skipping the chain adds no animal: only the dog remains, and it is not marked as new.
        Animal bello = Assert.Single(Game.GetAnimalFactory().animals);
        Assert.False(bello.props.isNewGuest);
    }

    [Fact]
    public void TheLastQuestsDelayedFinishShowsOnce()
    {
        StartFirstQuest();
        // Quest 10 finishes and shows its dialog within the 3-second wait, since 0.05 game hours
        // are 2.25 seconds. Two frames after Continue no popup reopens, so the finish is shown
        // only once.
        Game.GetQuestHandler().SetQuestActive(10, QuestState.InProgress);
        Active().finishedDelay = 0.05f;
        Host.Wait(3);
        Assert.Equal(LocaManager.GetString("Q10_FINISHED"), Text("Message"));
        Host.Click("ContinueButton");
        Host.Frames(2);
        Assert.Null(OpenPopup());
    }

    [Fact]
    public void RandomAnimalsFillFreeBoxesOfAllowedTypesByTheirLikelihoods()
    {
        StartFirstQuest();
        ActionCreateRandomAnimals random = Part<ActionCreateRandomAnimals>();
        List<Animal> animals = Game.GetAnimalFactory().animals;

        // an index past the array's end counts as 0
        random.likelihoodPerFreeBoxes = new float[] { 0f };
        random.Execute();
        Assert.Single(animals);

        // one free cat box: the chance for one animal is index 1, for none index 0
        random.likelihoodPerFreeBoxes = new float[] { 0f, 1f };
        random.Execute();
        Assert.Equal(2, animals.Count);
        Assert.Equal(AnimalType.Cat, animals[1].props.properties.animalType);
        // Animals from this action are not new guests.
        Assert.False(animals[1].props.isNewGuest);

        // The cat box is now filled and index 0 holds 0, so nothing is added, and box 2, free but
        // not of an allowed type, stays empty.
        random.Execute();
        Assert.Equal(2, animals.Count);
        Assert.Null(Game.GetAnimalFactory().boxes[2].GetAnimal());
    }

    [Fact]
    public void AllAnimalsOfATypeMustMeetConditionsOfThatKindAndNoAnimalIsNotEnough()
    {
        StartNewGame();
        ConditionGotLeckerli leckerli = Part<ConditionGotLeckerli>();
        ConditionGotBrushed brushed = Part<ConditionGotBrushed>();
        ConditionAllAtTarget touched = Part<ConditionAllAtTarget>();
        ConditionTargetFill food = Part<ConditionTargetFill>();
        ConditionCheckedAllAnimals checkedCats = Part<ConditionCheckedAllAnimals>();
        ConditionHealedAllAnimals healedCats = Part<ConditionHealedAllAnimals>();
        // Each condition checks the animals of its own type. With no such animal each one is
        // false, so an empty set does not count as done.
        QuestCondition[] conditions = { leckerli, brushed, touched, food, checkedCats, healedCats };
        foreach (QuestCondition condition in conditions)
        {
            Assert.False(condition.IsFulfilled());
        }

        AnimalFactory factory = Game.GetAnimalFactory();
        // Each condition still fails until its animal meets it. The cat's health of 0 keeps the
        // healing condition unmet.
        Animal dog = factory.CreateAnimal(0);
        Animal cat = factory.CreateAnimal(4);
        cat.props.properties.health = 0;
        foreach (QuestCondition condition in conditions)
        {
            Assert.False(condition.IsFulfilled());
        }

        dog.props.gotSpecialFoodToday = true;
        dog.props.gotBrushedToday = true;
        dog.GetFollower().target = dog.GetBox().GetTargetByType(AnimalTargetType.Touched);
        dog.GetBox().GetTargetByType(AnimalTargetType.Food).fill = 1;
        cat.props.checkedToday = true;
        // Checking the cat is not enough for the healing condition; its health must equal
        // Properties.healthChecked.
        Assert.False(healedCats.IsFulfilled());
        cat.props.properties.health = Properties.healthChecked;
        foreach (QuestCondition condition in conditions)
        {
            Assert.True(condition.IsFulfilled());
        }
    }

    [Fact]
    public void PropertyRangesItemsDecorationsPlayMatchingAndPremiumConditions()
    {
        StartFirstQuest();
        Animal bello = Game.GetAnimalFactory().animals[0];
        ConditionProperties fur = Part<ConditionProperties>();
        // Fur care 4 fails and 5 passes, so 5 is the range's lower bound.
        bello.props.properties.furcare = 4;
        Assert.False(fur.IsFulfilled());
        bello.props.properties.furcare = 5;
        Assert.True(fur.IsFulfilled());
        Game.GetAnimalFactory().CreateAnimal(1);
        // the cat lies outside the range's types and does not count
        Assert.True(fur.IsFulfilled());

        ConditionHasItem bucket = Part<ConditionHasItem>();
        Assert.False(bucket.IsFulfilled());
        ItemNamed("DirtBucket").SetItemState(ItemState.InventoryItem);
        Assert.True(bucket.IsFulfilled());

        SaveData data = Game.GetSaveData();
        ConditionHasDecoration decoration = Part<ConditionHasDecoration>();
        Assert.False(decoration.IsFulfilled());
        // A mask of 4 sets only bit 2, which fulfils this condition.
        data.decoBitmask = 4;
        Assert.True(decoration.IsFulfilled());

        ConditionHasPlayed played = Part<ConditionHasPlayed>();
        Assert.False(played.IsFulfilled());
        bello.props.hasPlayedToday = true;
        Assert.True(played.IsFulfilled());

        ConditionSentToNpc sent = Part<ConditionSentToNpc>();
        data.npcMatchedAnimalsCount[(int)AnimalType.Cat] = 1;
        // While any popup is open, the sending condition stays false even with a matched cat;
        // closing the popup lets it pass.
        Game.GetMenuController().Notify("a popup");
        Assert.False(sent.IsFulfilled());
        MenuController.ClosePopup();
        Assert.True(sent.IsFulfilled());

        ConditionBuyPremium premium = Part<ConditionBuyPremium>();
        Assert.False(premium.IsFulfilled());
        // Listing the foal among the fully free types meets the premium condition.
        Game.GetAnimalFactory().fullFreeTypes = new AnimalType[] { AnimalType.Foal };
        Assert.True(premium.IsFulfilled());

        ConditionClickDayEnd clicked = Part<ConditionClickDayEnd>();
        ConditionClickDayEnd.dayEnded = true;
        Assert.True(clicked.IsFulfilled());
        // The static dayEnded makes the condition true only for the first check after it is set.
        Assert.False(clicked.IsFulfilled());
    }
}
