/*
 * Checks visitors: when one arrives, which ones can be chosen, adopting an animal through the
 * visitor minigame, refusals, postponing or ignoring a visitor, and the notifications scheduled on
 * pause. Most tests use StartWithVisitor, which turns visitors on, forces the next visitor id and
 * prepares a well kept cat. Time is moved with SetHoursSinceStart, and Host.Frames runs the frames
 * in which arrivals and departures take effect.
 */
using System;
using UnityEngine;
using Xunit;

public class VisitorTests : SceneTest
{
    /// <summary>
    /// Visitors are on and the given visitor is next; a well kept cat waits in its enclosure.
    /// </summary>
    private static Animal StartWithVisitor(int npcId)
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        data.npcsEnabled = true;
        data.specialNpcId = npcId;
        Animal felix = Game.GetAnimalFactory().CreateAnimal(4);
        // The four 10s are the values the refusal test later drops to 0 to make the cat poorly
        // kept.
        felix.props.properties = SceneBuilder.Props(AnimalType.Cat, 5, 10, 10, 10, 10);
        // One frame lets the day cycle take the forced id before the clock moves to 1.5 hours, the
        // arrival time checked below; a second frame lets the visitor appear.
        Host.Frames(1);
        SetHoursSinceStart(1.5f);
        Host.Frames(1);
        return felix;
    }

    [Fact]
    public void AVisitorArrivesNotBeforeTheVisitingTimeAndShowsItsPortrait()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        DayCycle cycle = Game.GetDayCycle();
        data.npcsEnabled = true;
        data.specialNpcId = 1;
        Host.Frames(1);
        // The forced id is taken on the first frame, and the special id is reset to -1.
        Assert.Equal(1, cycle.npcId);
        Assert.Equal(-1, data.specialNpcId);

        // 1.45 hours is still too early; at 1.5 hours, after one frame, the visitor is active and
        // its portrait is shown.
        SetHoursSinceStart(1.45f);
        Assert.False(cycle.npcActive);
        Assert.Null(GameObject.Find("NpcPortrait"));
        SetHoursSinceStart(1.5f);
        Host.Frames(1);
        Assert.True(cycle.npcActive);
        Assert.NotNull(GameObject.Find("NpcPortrait"));

        // After the visitor is removed and the clock moves to 7.6 hours, two frames later no
        // visitor is chosen, shown by -1.
        cycle.RemoveNpc();
        SetHoursSinceStart(7.6f);
        Host.Frames(2);
        Assert.Equal(-1, cycle.npcId);
    }

    [Fact]
    public void OnlyVisitorsWantingAnAllowedKindOfAnimalCome()
    {
        StartFirstQuest();
        // While foals are not allowed, 30 draws never produce visitor 2; once Foal is among the
        // full free types, at least one of 30 draws must produce it.
        for (int i = 0; i < 30; i++)
        {
            Assert.NotEqual(2, NpcManager.CreateRandomNpc());
        }
        Game.GetAnimalFactory().fullFreeTypes = new AnimalType[] { AnimalType.Foal };
        bool foalVisitor = false;
        for (int i = 0; i < 30; i++)
        {
            foalVisitor |= NpcManager.CreateRandomNpc() == 2;
        }
        Assert.True(foalVisitor);
    }

    [Fact]
    public void AGoodMatchAdoptsTheAnimalForStarsAndTheVisitorLeaves()
    {
        Animal felix = StartWithVisitor(1);
        // The portrait starts the matching minigame, which shows the visitor's name, age, story
        // and an info message.
        Host.Click("NpcPortrait");
        Assert.NotNull(MinigameManager.GetActiveGame());
        Assert.Equal("Lisa", Text("NpcName"));
        Assert.Equal("Age: 8", Text("NpcAge"));
        Assert.Equal(LocaManager.GetString("NPC_STORY1"), Text("NpcStory"));
        Assert.NotNull(GameObject.Find("InfoMessage"));

        Host.Click("BoxCat");
        Host.Wait(1.5f);
        Assert.Equal("Name: Felix", Text("AnimalName"));
        Assert.Equal(felix.props.GetOverallAnimalCondition(), GameObject.Find("AnimalCondition").GetComponent<UIProgressBar>().fill);
        // Seeding Unity's random generator makes the outcome of Select repeatable.
        UnityEngine.Random.InitState(1);
        Host.Click("SelectButton");
        Host.Frames(1);

        SaveData data = Game.GetSaveData();
        Assert.Equal(PopupType.NpcMatchSuccess, OpenPopup());
        Assert.Equal(felix.portrait, GameObject.Find("portraitAnimal").GetComponent<UITexture>().texture);
        Assert.Equal(NpcManager.GetNpc(1).portrait, GameObject.Find("portraitNpc").GetComponent<UITexture>().texture);
        // A match pays 100 stars, frees the cat's box at index 1, sends the visitor away, counts
        // one cat match and sets both the best streak and the child matching count to 1.
        Assert.Equal(100, data.stars);
        Assert.True(Game.GetAnimalFactory().boxes[1].IsFree());
        Assert.Equal(-1, Game.GetDayCycle().npcId);
        Assert.Equal(1, data.npcMatchedAnimalsCount[(int)AnimalType.Cat]);
        Assert.Equal(1, data.achievementData.bestNpcMatchingStreak);
        Assert.Equal(1, data.achievementData.numSuccessfulChildMatchings);
        Assert.Null(MinigameManager.GetActiveGame());
    }

    [Fact]
    public void AWrongTypeOrAPoorlyKeptAnimalIsRefusedAndBreaksTheStreak()
    {
        Animal felix = StartWithVisitor(1);
        SaveData data = Game.GetSaveData();
        // Starting the streak at 2 shows that a refusal resets it to 0 while the best streak stays
        // at 2.
        data.achievementData.npcMatchingStreak = 2;
        Host.Click("NpcPortrait");
        Host.Click("BoxDog");
        Host.Wait(1.5f);
        Host.Click("SelectButton");

        // Offering the dog to this visitor gives the first refusal hint; the dog stays and the
        // visitor keeps waiting.
        Assert.Equal(LocaManager.GetString("HINT_VERMITTLUNG_BAD_1"), Text("Message"));
        Assert.Equal(0, data.achievementData.npcMatchingStreak);
        Assert.Equal(2, data.achievementData.bestNpcMatchingStreak);
        Assert.Equal(1, data.npcFailedAnimalsCount[(int)AnimalType.Dog]);
        Assert.Single(Game.GetAnimalFactory().animals.FindAll(a => a == Bello()));
        Assert.Equal(1, Game.GetDayCycle().npcId);

        MenuController.ClosePopup();
        // With all values at 0 the cat is of the right type but is still refused, with the second
        // hint, and it stays in its box.
        felix.props.properties = SceneBuilder.Props(AnimalType.Cat, 0, 0, 0, 0, 0);
        Host.Frames(2);
        Host.Click("NpcPortrait");
        Host.Click("BoxCat");
        Host.Wait(1.5f);
        Host.Click("SelectButton");
        Assert.Equal(LocaManager.GetString("HINT_VERMITTLUNG_BAD_2"), Text("Message"));
        Assert.False(Game.GetAnimalFactory().boxes[1].IsFree());
    }

    [Fact]
    public void MatchLaterKeepsTheVisitorAndIgnoreSendsItAway()
    {
        StartWithVisitor(0);
        Host.Click("NpcPortrait");
        // Later ends the minigame but keeps visitor 0 and its portrait.
        Host.Click("LaterButton");
        Host.Frames(1);
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.Equal(0, Game.GetDayCycle().npcId);
        Assert.NotNull(GameObject.Find("NpcPortrait"));

        Host.Click("NpcPortrait");
        Host.Click("IgnoreButton");
        Host.Frames(1);
        Assert.Null(MinigameManager.GetActiveGame());
        // the next visitor is chosen at once and comes after the spawn delay
        Assert.False(Game.GetDayCycle().npcActive);
        Assert.Null(GameObject.Find("NpcPortrait"));
    }

    [Fact]
    public void PausingSchedulesANotificationForAWaitingVisitorAndAnUnboughtPremiumAnimal()
    {
        StartWithVisitor(0);
        // Captured collects the log output; lines starting with "local notification" are the
        // scheduled ones, and exactly two are expected, the visitor message first and the foal
        // message second.
        string log = Captured(() =>
        {
            Host.Pause(true);
            Game.GetDayCycle().RemoveNpc();
            GameObject.Find("ItemStore").GetComponent<ItemStore>().GiveProductForTest("petcare.foals", 1);
            Host.Pause(true);
        });
        string[] scheduled = Array.FindAll(log.Split('\n'), line => line.StartsWith("local notification"));
        Assert.Equal(2, scheduled.Length);
        Assert.EndsWith(": A visitor is waiting for you!", scheduled[0].TrimEnd());
        Assert.EndsWith(": Have you met the foals yet?", scheduled[1].TrimEnd());
    }
}
