/*
 * xUnit scenario tests that drive the pet game through Host clicks, drags, key presses and waits,
 * then check camera focus, animal targets, item states, fills and save data. Most tests start with
 * StartFirstQuest and act on the dog Bello in the BoxDog enclosure. TargetOf reads the type of the
 * animal's current follower target, which is how the tests follow Bello between pose, door,
 * outdoor and treat places. ZoomTo clicks a named object and waits 1.5 seconds before the test
 * goes on. The last test needs no scene and checks the condition weighting on a bare
 * AnimalProperties.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest
{
    /// <summary>
    /// The cast throws if the target is not an AnimalTarget, and a null target gives a
    /// NullReferenceException, so the tests read a possibly null target through
    /// GetFollower().target instead.
    /// </summary>
    private static AnimalTargetType TargetOf(Animal animal)
    {
        return ((AnimalTarget)animal.GetFollower().target).type;
    }

    private static void ZoomTo(string name)
    {
        Host.Click(name);
        Host.Wait(1.5f);
    }

    [Fact]
    public void ClickingAnEnclosureZoomsToItAndSwipingUpGoesBackAndSaves()
    {
        StartFirstQuest();
        // The save file is deleted first so that the later File.Exists check can only pass if
        // going back to the overview wrote it.
        File.Delete(SaveGameManager.GetPath("petworld1.sav"));
        ZoomTo("BoxDog");
        Assert.Equal("BoxDog", CameraControl.GetInstance().currentTarget.name);
        // Bello's collider is enabled only while its enclosure is focused and is disabled again at
        // the overview, as the two asserts around the swipe require.
        Assert.True(Bello().GetComponent<BoxCollider>().enabled);
        Assert.Equal(AnimalTargetType.Pose, TargetOf(Bello()));

        Host.Click("SwipeUpButton");
        Host.Wait(1.5f);
        Assert.Equal("Overview", CameraControl.GetInstance().currentTarget.name);
        Assert.False(Bello().GetComponent<BoxCollider>().enabled);
        Assert.True(File.Exists(SaveGameManager.GetPath("petworld1.sav")));

        ZoomTo("BoxCat");
        // The cat text is compared literally, but the foal text is compared against
        // LocaManager.GetString, so that check does not depend on the text of that key.
        Assert.Equal("This enclosure waits for a cat.", Text("EmptyTextBoxCat"));
        Host.Key(KeyCode.Escape);
        Host.Wait(1.5f);
        Assert.Equal("Overview", CameraControl.GetInstance().currentTarget.name);
        // Find returns only active objects, so the text object itself stays active here; only its
        // UITextField component is disabled by the Escape return.
        Assert.False(GameObject.Find("EmptyTextBoxCat").GetComponent<UITextField>().enabled);

        ZoomTo("BoxFoal");
        Assert.Equal(LocaManager.GetString("EMPTY_BOX_FOAL_BUY"), Text("EmptyTextBoxFoal"));
    }

    [Fact]
    public void TheDoorTheAnimalOutAndFocusBringsItBackIn()
    {
        StartFirstQuest();
        Host.Click("DoorBoxDog");
        // Each stage is polled separately with WaitFor and a limit of 10, so the animal must pass
        // through the Door target before reaching Outdoor, not jump straight there.
        Assert.True(WaitFor(() => TargetOf(Bello()) == AnimalTargetType.Door, 10));
        Assert.True(WaitFor(() => TargetOf(Bello()) == AnimalTargetType.Outdoor, 10));
        Assert.True(WaitFor(() => Bello().GetFollower().IsAtTarget(), 10));

        ZoomTo("BoxDog");
        Assert.True(WaitFor(() => TargetOf(Bello()) == AnimalTargetType.Door, 10));
        Assert.True(WaitFor(() => TargetOf(Bello()) == AnimalTargetType.Pose && Bello().GetFollower().IsAtTarget(), 10));
    }

    [Fact]
    public void NewTargetsKeepToTheDoorRules()
    {
        StartFirstQuest();
        AnimalBox box = Bello().GetBox();
        AnimalTarget pose = box.GetTargetByType(AnimalTargetType.Pose);
        AnimalTarget door = box.GetTargetByType(AnimalTargetType.Door);
        AnimalTarget outdoor = box.GetTargetByType(AnimalTargetType.Outdoor);
        // The door must be closed at this point: GetNewTarget(outdoor) is expected to return
        // outdoor until SetOpen(true) is called.
        Door boxDoor = GameObject.Find("DoorBoxDog").GetComponent<Door>();

        // wandering inside never ends on the treat or brush place, nor goes out
        for (int i = 0; i < 200; i++)
        {
            AnimalTargetType type = box.GetNewTarget(pose).type;
            Assert.True(type != AnimalTargetType.SpecialFood && type != AnimalTargetType.StrokeBrush, type.ToString());
            // This assumes each target type maps to one target in the box, because the type is
            // looked up again to ask IsInside.
            Assert.True(box.GetTargetByType(type).IsInside(), type.ToString());
        }

        // outside, a closed door keeps the animal out, an open one lets it pass to come in
        Assert.Equal(outdoor, box.GetNewTarget(outdoor));
        boxDoor.SetOpen(true);
        // Trace with the door open: at the overview the path runs outward, pose to door and door
        // to outdoor; once the camera targets the box it runs inward, outdoor to door and door to
        // pose.
        Assert.Equal(door, box.GetNewTarget(pose));
        Assert.Equal(outdoor, box.GetNewTarget(door));
        // SetTarget is called directly rather than through ZoomTo, and the asserts that follow
        // expect GetNewTarget to see the new focus at once, without a wait.
        CameraControl.GetInstance().SetTarget(box.gameObject);
        Assert.Equal(door, box.GetNewTarget(outdoor));
        Assert.Equal(pose, box.GetNewTarget(door));

        // an animal heading for a closing door turns back
        Bello().GetFollower().target = pose;
        Bello().GetFollower().target = door;
        boxDoor.SetOpen(false);
        Host.Frames(1);
        Assert.Equal(pose, Bello().GetFollower().target);
    }

    [Fact]
    public void ItemsGoFromTheShelfIntoTheInventoryAndOntoTheFocusedEnclosure()
    {
        StartFirstQuest();
        // at the overview the inventory bar is hidden, and its button shows it
        UIElement bar = Inventory.GetInstance().GetComponent<UIElement>();
        // A negative y means the bar is out of view; after the button and one second it must sit
        // at exactly 10.
        Assert.True(bar.position.y < 0);
        Host.Click("InventoryButton");
        Host.Wait(1);
        Assert.Equal(10f, bar.position.y);
        AnimalFactory factory = Game.GetAnimalFactory();
        factory.OnCheatItems(null);
        ZoomTo("Shelf");
        Host.Drag("DogFoodModel", "Inventory");
        Host.Drag("SpongeModel", "Inventory");
        // Slots are given in the order of the drags: the first item dragged gets slot 0 and the
        // second gets slot 1.
        Assert.Equal(0, ItemNamed("DogFood").slot);
        Assert.Equal(1, ItemNamed("Sponge").slot);
        Host.Click("SwipeUpButton");
        ZoomTo("BoxDog");

        AnimalTarget bowl = Bello().GetBox().GetTargetByType(AnimalTargetType.Food);
        // The weight is read before feeding so that the expected value after the drops can be
        // computed from it.
        int weight = Bello().props.properties.weight;
        Host.Drag("DogFoodIcon", "BoxDog");
        // the first quest is done: its dialog closes
        Host.Click("ContinueButton");
        for (int i = 0; i < 3; i++)
        {
            Host.Drag("DogFoodIcon", "BoxDog");
        }
        Assert.Equal(3, bowl.fill);
        // Four food drops are made in all, yet the bowl must hold 3 and the weight must be 6
        // higher, capped at Properties.maxValue; a starting weight of 5 expects 11 unless maxValue
        // is lower. The food item itself stays in the inventory.
        Assert.Equal(System.Math.Min(weight + 6, Properties.maxValue), Bello().props.properties.weight);
        Assert.Equal(ItemState.InventoryItem, ItemNamed("DogFood").GetItemState());

        Host.Drag("SpongeIcon", "BoxDog");
        Assert.Equal(1, Bello().GetBox().GetTargetByType(AnimalTargetType.Clean).fill);
        // Cleaning with the sponge fills the Clean target and moves the DirtBucket into the
        // inventory; emptying it into the WasteBin then puts it back on the shelf and counts one
        // numPutWasteToBin.
        Assert.Equal(ItemState.InventoryItem, ItemNamed("DirtBucket").GetItemState());

        Host.Click("SwipeUpButton");
        ZoomTo("Shelf");
        Host.Drag("DirtBucketIcon", "WasteBin");
        Assert.Equal(ItemState.ShelfItem, ItemNamed("DirtBucket").GetItemState());
        Assert.Equal(1, Game.GetSaveData().achievementData.numPutWasteToBin);
    }

    [Fact]
    public void TreatsAndTouchesNeedTheAnimalAtItsPose()
    {
        StartFirstQuest();
        Game.GetAnimalFactory().OnCheatItems(null);
        ItemNamed("DogTreat").SetItemState(ItemState.InventoryItem);
        ZoomTo("BoxDog");
        // The three-second wait comes before the treat and the touch, which the test name says
        // need Bello at its pose.
        Host.Wait(3);

        // The treat is dropped on the animal object 0_Bello rather than on its enclosure.
        Host.Drag("DogTreatIcon", "0_Bello");
        Assert.True(Bello().props.gotSpecialFoodToday);
        Assert.Equal(AnimalTargetType.SpecialFood, TargetOf(Bello()));
        Host.Wait(4);
        Assert.Equal(AnimalTargetType.Pose, TargetOf(Bello()));
        Host.Click("0_Bello");
        Assert.Equal(AnimalTargetType.Touched, TargetOf(Bello()));

        // an animal without a target refuses the treat and the touch
        AnimalDropHandler handler = Bello().GetComponent<AnimalDropHandler>();
        // OnItemDropped and OnUserClick are called on the handler directly, and with no target
        // neither of them sets one.
        Bello().GetFollower().target = null;
        handler.OnItemDropped(ItemNamed("DogTreat"));
        handler.OnUserClick();
        Assert.Null(Bello().GetFollower().target);
    }

    [Fact]
    public void RefusedDropsReturnTheItemToTheInventory()
    {
        StartFirstQuest();
        Game.GetAnimalFactory().OnCheatItems(null);
        SaveData data = Game.GetSaveData();
        AnimalBox dogBox = Bello().GetBox();
        foreach (string name in new string[] { "CatFood", "DirtBucket", "DogFood", "DogWater" })
        {
            // Items are put into the inventory with SetItemState instead of drags, so only the
            // drops below are under test.
            ItemNamed(name).SetItemState(ItemState.InventoryItem);
        }

        // no focus: the box is not zoomed to
        Host.Click("InventoryButton");
        // Here the bar is opened at the overview without zooming, so the dog food drop on BoxDog
        // must leave the bowl empty.
        Host.Drag("DogFoodIcon", "BoxDog");
        Assert.Equal(0, dogBox.GetTargetByType(AnimalTargetType.Food).fill);

        ZoomTo("BoxDog");
        Host.Drag("CatFoodIcon", "BoxDog");
        Host.Drag("DirtBucketIcon", "BoxDog");
        Assert.Equal(0, dogBox.GetTargetByType(AnimalTargetType.Food).fill);
        Assert.Equal(ItemState.InventoryItem, ItemNamed("CatFood").GetItemState());
        Assert.Equal(ItemState.InventoryItem, ItemNamed("DirtBucket").GetItemState());
        Host.Drag("DogWaterIcon", "BoxDog");
        Host.Drag("DogWaterIcon", "BoxDog");
        // Two water drops are made but the Drink fill is expected at 1.
        Assert.Equal(1, dogBox.GetTargetByType(AnimalTargetType.Drink).fill);

        Host.Click("SwipeUpButton");
        ZoomTo("BoxCat");
        // BoxCat holds no cat at this point (the first test reads its empty-enclosure text there),
        // and the cat food is refused there as well and stays in the inventory.
        Host.Drag("CatFoodIcon", "BoxCat");
        Assert.Equal(0, Game.GetAnimalFactory().boxes[1].GetTargetByType(AnimalTargetType.Food).fill);
        Assert.Equal(ItemState.InventoryItem, ItemNamed("CatFood").GetItemState());

        // a full inventory: no new item, and no cleaning while the bucket has no room
        Host.Click("SwipeUpButton");
        foreach (string name in new string[] { "Sponge", "DogTreat" })
        {
            ItemNamed(name).SetItemState(ItemState.InventoryItem);
        }
        // With the bucket back on the shelf, cleaning would have to move it into the inventory;
        // IsFull is asserted rather than assumed before that is tried.
        ItemNamed("DirtBucket").SetItemState(ItemState.ShelfItem);
        ItemNamed("DogBrush").SetItemState(ItemState.InventoryItem);
        Assert.True(Inventory.IsFull());
        ZoomTo("Shelf");
        Host.Drag("DogBallModel", "Inventory");
        Assert.Equal(ItemState.ShelfItem, ItemNamed("DogBall").GetItemState());
        // Find returns only active objects, so null means no DogBallLabel is active after the
        // refused drag.
        Assert.Null(GameObject.Find("DogBallLabel"));
        Host.Click("SwipeUpButton");
        ZoomTo("BoxDog");
        Host.Drag("SpongeIcon", "BoxDog");
        Assert.Equal(0, dogBox.GetTargetByType(AnimalTargetType.Clean).fill);
        Assert.Equal(PopupType.Notify, OpenPopup());
        // The refusal is reported through a Notify popup whose Message text must equal the
        // localized CANNOT_CLEAN_WITH_FULL_INVENTORY string.
        Assert.Equal(LocaManager.GetString("CANNOT_CLEAN_WITH_FULL_INVENTORY"), Text("Message"));
    }

    [Fact]
    public void TheHudShowsTheStarsAndTheFocusedAnimalsCondition()
    {
        StartFirstQuest();
        Game.GetSaveData().stars = 120;
        // One frame is enough for the HUD to show the new star count from the save data.
        Host.Frames(1);
        Assert.Equal("120", Text("StarsText"));
        // At the overview no ConditionBarFill object is active; it is looked up only after zooming
        // to BoxDog.
        Assert.Null(GameObject.Find("ConditionBarFill"));

        ZoomTo("BoxDog");
        UIProgressBar bar = GameObject.Find("ConditionBarFill").GetComponent<UIProgressBar>();
        Assert.Equal(Bello().props.GetOverallAnimalCondition(), bar.fill);
        Bello().props.properties.attitude = 0;
        // After attitude drops to 0, one frame must bring the bar's fill back in line with the
        // recomputed overall condition.
        Host.Frames(1);
        Assert.Equal(Bello().props.GetOverallAnimalCondition(), bar.fill);
        Assert.True(GameObject.Find("particle_hearts_totalAnimalCondition").GetComponent<ParticleSystem>().IsAlive());
    }

    [Fact]
    public void OverallConditionWeighsHealthAndBestWeightIsHalf()
    {
        AnimalProperties props = new AnimalProperties();
        // A dog with these values scores a full 1; setting weight to 10 costs one of seven parts,
        // so 5 is taken as the best weight.
        props.properties = SceneBuilder.Props(AnimalType.Dog, 5, 10, 10, 10, 10);
        Assert.Equal(1f, props.GetOverallAnimalCondition());
        props.properties.weight = 10;
        // weight scores 0 of 7 parts
        Assert.Equal(6f / 7f, props.GetOverallAnimalCondition(), 4);
        props.properties.weight = 5;
        props.properties.health = 0;
        // The expected fractions fit health counting 3 of 7 parts: with weight back at 5 and
        // health 0, 7/7 drops to 4/7.
        Assert.Equal(4f / 7f, props.GetOverallAnimalCondition(), 4);
        props.isSmallAnimal = true;
        props.properties.furcare = 0;
        // For a small animal the expected total is 6 parts and furcare 0 costs nothing, which fits
        // furcare being left out; with health still 0, 3 of 6 remain.
        Assert.Equal(3f / 6f, props.GetOverallAnimalCondition(), 4);
    }
}
