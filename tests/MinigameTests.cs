/*
 * Plays the inspection, stroking, brushing and ball minigames through clicks, drags and strokes on
 * the host. It checks when each game is offered, how progress is counted and which animal values
 * change when it ends. Values are applied only when a game finishes. A game that is not allowed,
 * lacks its tool or has no animal to play leaves everything unchanged.
 */
using UnityEngine;
using Xunit;

public class MinigameTests : SceneTest
{
    private static bool IsShown(string name)
    {
        // GameObject.Find returns only active objects, so a hidden panel or button counts as not
        // shown.
        return GameObject.Find(name) != null;
    }

    private static void ZoomToAnimal(string box)
    {
        Host.Click(box);
        // Waits up to five seconds for the stroke button, the sign that the animal's view is open.
        // The assert fails if it never shows.
        Assert.True(WaitFor(() => IsShown("StrokeButton"), 5));
    }

    [Fact]
    public void InspectingAnIllAnimalShowsItsCaseAndARightAnswerHealsIt()
    {
        StartFirstQuest();
        Game.GetSaveData().inspectionAllowed = true;
        // Clicking the cat's board opens the props view as a minigame, with the illness still
        // unchecked and the weight bar at half.
        Animal minka = Game.GetAnimalFactory().CreateAnimal(1);
        Host.Click("BoardBoxCat");

        Assert.NotNull(MinigameManager.GetActiveGame());
        Assert.Equal("Type: Cat", Text("TypeText"));
        Assert.Equal("Name: Minka", Text("NameText"));
        Assert.Equal("Age: 2", Text("AgeText"));
        Assert.Equal(LocaManager.GetString("PROPS_ILLNESS_NOT_CHECKED"), Text("IllnessText"));
        Assert.Equal(0.5f, GameObject.Find("BarWeight").GetComponent<UIProgressBar>().fill);
        Host.Click("InspectButton");
        Assert.Equal(LocaManager.GetString("INSPECTION_CASE_HEALTHY"), Text("Description"));
        Assert.False(IsShown("PropsPanel"));

        // button1 is a wrong answer: it offers a retry and heals nothing. button2, after the
        // retry, is right and counts one healed animal.
        Host.Click("button1");
        Assert.True(IsShown("RetryButton"));
        Assert.Equal(0, Game.GetSaveData().achievementData.numHealedAnimals);
        Host.Click("RetryButton");
        Host.Click("button2");
        Assert.True(IsShown("FinishButton"));
        Assert.Equal(1, Game.GetSaveData().achievementData.numHealedAnimals);
        Host.Click("FinishButton");
        Host.Frames(1);

        Assert.Null(MinigameManager.GetActiveGame());
        Assert.True(minka.props.checkedToday);
        // Finishing sets the health to Properties.healthChecked and marks the cat as checked for
        // the day.
        Assert.Equal(Properties.healthChecked, minka.props.properties.health);
    }

    [Fact]
    public void TheInspectionIsOfferedOnlyWhenAllowedAndForAnIllAnimal()
    {
        StartFirstQuest();
        Game.GetAnimalFactory().CreateAnimal(1);
        Host.Click("BoardBoxCat");
        // Without inspectionAllowed there is no inspect button, yet closing the view still marks
        // the cat as checked.
        Assert.False(IsShown("InspectButton"));
        Host.Click("CloseButton");
        Host.Frames(1);
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.True(Game.GetAnimalFactory().animals[1].props.checkedToday);

        Game.GetSaveData().inspectionAllowed = true;
        Host.Click("BoardBoxDog");
        // The dog is not ill, so even with inspection allowed it gets no button and shows as
        // healed.
        Assert.False(IsShown("InspectButton"));
        Assert.Equal("Illness: Healed", Text("IllnessText"));
    }

    [Fact]
    public void StrokingCountsFingerDistanceOverTheAnimalAndAppliesItsValuesAtTheEnd()
    {
        StartFirstQuest();
        ZoomToAnimal("BoxDog");
        int attitude = Bello().props.properties.attitude;
        Host.Click("StrokeButton");
        Assert.NotNull(MinigameManager.GetActiveGame());
        Host.Wait(1);

        UIProgressBar progress = GameObject.Find("StrokeProgress").GetComponent<UIProgressBar>();
        // Strokes over anything but the animal add nothing.
        Host.Stroke("Shelf", 10);
        Assert.Equal(0f, progress.fill);
        Host.Stroke("0_Bello", 10);
        // 200 pixels of a 1024 screen a move
        Assert.Equal(10 * 200f / 1024f / 4f, progress.fill, 3);
        // The fill of about 0.49 is 1.95 screen widths out of a goal of 4, and the attitude stays
        // unchanged until the game ends.
        Assert.Equal(attitude, Bello().props.properties.attitude);

        // 21 moves in all make about 4.1 widths, past the goal of 4, so the game ends and adds 2
        // to the attitude.
        Host.Stroke("0_Bello", 11);
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.Equal(attitude + 2, Bello().props.properties.attitude);
        Assert.True(Game.GetSaveData().achievementData.totalStrokeDistance >= 4f);
        Assert.False(Bello().props.gotBrushedToday);
        Assert.True(IsShown("DogFoodModel"));
    }

    [Fact]
    public void BrushingNeedsTheBrushInTheInventory()
    {
        StartFirstQuest();
        // OnCheatItems enables every item, so the brush exists but is still not in the inventory.
        Game.GetAnimalFactory().OnCheatItems(null);
        ZoomToAnimal("BoxDog");
        Host.Click("BrushButton");
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.Equal(LocaManager.GetString("MISSING_BRUSH"), Text("Message"));
        Host.Click("CloseButton");

        ItemNamed("DogBrush").SetItemState(ItemState.InventoryItem);
        ZoomToAnimal("BoxDog");
        int furcare = Bello().props.properties.furcare;
        Host.Click("BrushButton");
        Assert.NotNull(MinigameManager.GetActiveGame());
        Host.Wait(1);
        // 21 moves are enough to end brushing too, which adds 3 to the fur care and marks the dog
        // as brushed.
        Host.Stroke("0_Bello", 21);
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.True(Bello().props.gotBrushedToday);
        Assert.Equal(furcare + 3, Bello().props.properties.furcare);
    }

    [Fact]
    public void TheBallDroppedOutsideIsFetchedByTheAnimalOutside()
    {
        StartFirstQuest();
        Game.GetAnimalFactory().OnCheatItems(null);
        ItemNamed("DogBall").SetItemState(ItemState.InventoryItem);
        int activity = Bello().props.properties.activity;

        // no animal outside yet
        Host.Drag("DogBallIcon", "OutdoorArea");
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.Equal(ItemState.InventoryItem, ItemNamed("DogBall").GetItemState());

        Host.Click("DoorBoxDog");
        // Waits up to 15 seconds until the dog has walked to its outdoor target before the ball is
        // dropped again.
        Assert.True(WaitFor(() => Bello().GetFollower().target.name == "TgtOutdoor" && Bello().GetFollower().IsAtTarget(), 15));
        Host.Drag("DogBallIcon", "OutdoorArea");
        Assert.NotNull(MinigameManager.GetActiveGame());
        // The chosen animal's follower now heads for the ball. When the game ends, the ball is
        // back in the inventory.
        Assert.Equal("Ball", Bello().GetFollower().target.name);
        Assert.True(WaitFor(() => MinigameManager.GetActiveGame() == null, 15));

        Assert.True(Bello().props.hasPlayedToday);
        Assert.Equal(activity + 3, Bello().props.properties.activity);
        Assert.Equal(1, Game.GetSaveData().achievementData.numPlayedBallGame);
        Assert.Equal(ItemState.InventoryItem, ItemNamed("DogBall").GetItemState());

        // a ball for another kind of animal is refused
        ItemNamed("SuperBall").SetItemState(ItemState.InventoryItem);
        Host.Drag("SuperBallIcon", "OutdoorArea");
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.Equal(ItemState.InventoryItem, ItemNamed("SuperBall").GetItemState());
    }

    [Fact]
    public void TheNearestAnimalOutsideIsChosenForTheBall()
    {
        StartFirstQuest();
        OutdoorArea area = GameObject.Find("OutdoorArea").GetComponent<OutdoorArea>();
        Animal foal = Game.GetAnimalFactory().CreateAnimal(2);
        Vector3 left = new Vector3(-8, -6, 0);
        Vector3 right = new Vector3(8, -6, 0);
        Assert.Null(area.FindClosestAnimal(left));

        foal.SetToTarget(foal.GetBox().GetTargetByType(AnimalTargetType.Outdoor));
        Assert.Equal(foal, area.FindClosestAnimal(left));
        Bello().SetToTarget(Bello().GetBox().GetTargetByType(AnimalTargetType.Outdoor));
        // Bello, placed outside second, becomes the choice for the left point, while the foal is
        // nearer the right point, so the choice goes by distance.
        Assert.Equal(Bello(), area.FindClosestAnimal(left));
        Assert.Equal(foal, area.FindClosestAnimal(right));
        Bello().GetFollower().target = null;
        // With the follower's target cleared, the dog is still chosen, so the choice does not
        // depend on where its follower is headed.
        Assert.Equal(Bello(), area.FindClosestAnimal(left));
    }
}
