/*
 * Drives the scene through clicks and waits to check the star economy: the decoration shop's three
 * tabs, a decoration's sound toggle, premium animals gated by a store product, and achievements
 * that pay stars and are listed. Each test starts with StartFirstQuest and changes the live
 * SaveData returned by Game.GetSaveData, so assertions on that object see what the shop and
 * achievement code did to it. Popups and labels are read through OpenPopup and Text. Later steps
 * depend on the state that earlier clicks in the same test leave behind.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// An object counts as shown when GameObject.Find locates it; Find returns only active objects,
    /// so a deactivated object also counts as not shown.
    /// </summary>
    private static bool IsShown(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void TheDecorationShopSellsForStarsMarksNewRowsAndShowsWhatWasBought()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        // 350 stars covers the plant (100) and the ball (150) and leaves exactly 100, which is
        // below the animal's price of 200 for the refusal check further down.
        data.stars = 350;
        // The counter reads 1 before the shop opens and is expected to be disabled once the shop
        // has closed.
        Assert.Equal("1", Text("DecoCounter"));
        Host.Click("DecoShopButton");
        Assert.Equal(PopupType.Decoration, OpenPopup());
        Assert.Equal("News", Text("NewsButton"));
        Assert.Equal("DecoRadio: 200 stars - new", Text("BuyButton#1"));
        Assert.Equal("DecoPlant: 100 stars", Text("BuyButton#3"));

        // Buying the plant leaves 350 - 100 = 250 stars, sets the decoration bitmask to 1, shows
        // the plant in the scene and writes the bitmask into the first save file at once.
        Host.Click("BuyButton#3");
        Assert.Equal(250, data.stars);
        Assert.Equal(1, data.decoBitmask);
        Assert.True(IsShown("DecoPlant"));
        Assert.Equal("DecoPlant: 100 stars - bought", Text("BuyButton#3"));
        Assert.Contains("<decoBitmask>1</decoBitmask>", File.ReadAllText(SaveGameManager.GetPath("petworld1.sav")));
        // Clicking a row that is already bought must not charge again, so the stars stay at 250.
        Host.Click("BuyButton#3");
        Assert.Equal(250, data.stars);

        Host.Click("TabItems");
        Assert.Equal("SuperBallIcon: 150 stars", Text("BuyButton"));
        // 250 - 150 leaves 100 stars, and the ball's template id joins the enabled items.
        Host.Click("BuyButton");
        Assert.Equal(100, data.stars);
        Assert.Contains(ItemNamed("SuperBall").template.id, data.enabledItems);

        Host.Click("TabAnimals");
        // With 100 stars the 200-star animal is labelled as unaffordable, and clicking it changes
        // neither the stars nor the purchased ids.
        Assert.Equal("Struppi: 200 stars - not enough stars", Text("BuyButton"));
        Host.Click("BuyButton");
        Assert.Equal(100, data.stars);
        Assert.Empty(data.purchasedAnimalIds);
        // Raising the stars to exactly the price and reopening the tab refreshes the row, so this
        // time the purchase goes through and records animal id 3.
        data.stars = 200;
        Host.Click("TabAnimals");
        Host.Click("BuyButton");
        Assert.Equal(new int[] { 3 }, data.purchasedAnimalIds);
        // With the starting dog removed, the dog the factory creates carries the purchased
        // animal's loca id.
        Game.GetAnimalFactory().RemoveAnimal(Bello().props.id);
        Assert.Equal("ANIMAL_STRUPPI", Game.GetAnimalFactory().CreateRandomAnimalByType(AnimalType.Dog, false).props.nameLocaId);

        // After the close animation, three decoration rows count as known and the counter's text
        // field is disabled.
        Host.Click("CloseButton");
        Host.Wait(1);
        Assert.Equal(3, data.numKnownDecoItems);
        Assert.False(GameObject.Find("DecoCounter").GetComponent<UITextField>().enabled);
    }

    [Fact]
    public void ADecorationsMuteButtonPlaysItsSoundAndSwitchesTheOthersOff()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        data.stars = 500;
        // Buying through DecorationManager skips the shop UI but still puts DecoRadio into the
        // scene; 500 stars is enough for it.
        DecorationManager.Buy(DecorationManager.GetItem(2));
        AudioSource radio = GameObject.Find("DecoRadio").GetComponent<AudioSource>();
        Assert.False(radio.isPlaying);
        // Each click toggles the sound: the first starts the AudioSource and shows RadioOn, the
        // second stops it and shows RadioOff.
        Host.Click("DecoRadio");
        Assert.True(radio.isPlaying);
        Assert.True(IsShown("RadioOn"));
        Host.Click("DecoRadio");
        Assert.False(radio.isPlaying);
        Assert.True(IsShown("RadioOff"));
    }

    [Fact]
    public void PremiumAnimalsStayLockedUntilTheStoreHasTheProduct()
    {
        StartFirstQuest();
        AnimalFactory factory = Game.GetAnimalFactory();
        // Foals are premium and dogs are not; before the product is owned, foals are not allowed
        // and creating one returns null.
        Assert.True(factory.IsPremiumType(AnimalType.Foal));
        Assert.False(factory.IsPremiumType(AnimalType.Dog));
        Assert.False(factory.IsTypeAllowed(AnimalType.Foal));
        Assert.Null(factory.CreateRandomAnimalByType(AnimalType.Foal, false));
        // The first ShopButton click opens no popup; after going home and back to the game, the
        // same button opens the shop.
        Host.Click("ShopButton");
        Assert.Null(OpenPopup());

        Host.Click("HomeButton");
        Host.Click("ShopButton");
        Assert.Equal(PopupType.Shop, OpenPopup());
        Host.Click("CloseButton");
        Host.Wait(1);

        // Granting the store product and reloading slot 1 allows foals, enables FoalFood and
        // leaves SuperBall out of the enabled items.
        GameObject.Find("ItemStore").GetComponent<ItemStore>().GiveProductForTest("petcare.foals", 1);
        Host.Click("PlayButton");
        Host.Click("Slot1");
        Assert.True(factory.IsTypeAllowed(AnimalType.Foal));
        Assert.NotNull(factory.CreateRandomAnimalByType(AnimalType.Foal, false));
        Assert.Contains(ItemNamed("FoalFood").template.id, Game.GetSaveData().enabledItems);
        Assert.DoesNotContain(ItemNamed("SuperBall").template.id, Game.GetSaveData().enabledItems);

        // The first visit to the foal box shows its introduction; after that is dismissed and the
        // game left, a second visit shows no popup, so the introduction appears once.
        Host.Click("BoxFoal");
        Host.Wait(1.5f);
        Assert.Equal(PopupType.QuestDialog, OpenPopup());
        Assert.Equal(LocaManager.GetString("INTRODUCTION_FOAL"), Text("Message"));
        Host.Click("ContinueButton");
        Host.Key(KeyCode.Escape);
        Host.Wait(1.5f);
        Host.Click("BoxFoal");
        Host.Wait(1.5f);
        Assert.Null(OpenPopup());
    }

    [Fact]
    public void AFulfilledAchievementCompletesOncePaysItsStarsAndIsListed()
    {
        StartFirstQuest();
        PetworldAchievementSystem system = (PetworldAchievementSystem)UnityEngine.Object.FindObjectOfType(typeof(PetworldAchievementSystem));
        // 13 achievements are registered, and the list checked at the end is expected to have one
        // line for each.
        Assert.Equal(13, system.achievements.Length);
        SaveData data = Game.GetSaveData();
        // The test waits five seconds after each change before reading the results; with no
        // progress, nothing is completed.
        Host.Wait(5);
        Assert.Empty(data.achievementData.completedAchievements);

        data.achievementData.numClickedProf = 3;
        Host.Wait(5);
        // The index is looked up by type, so the assertion does not depend on where the
        // achievement sits in the array.
        int index = Array.FindIndex(system.achievements, a => a is ProfClickerAchievement);
        Assert.Equal(new int[] { index }, data.achievementData.completedAchievements);
        // Completion pays 50 stars; a further wait leaves 50, so the reward is paid only once.
        Assert.Equal(50, data.stars);
        Host.Wait(5);
        Assert.Equal(50, data.stars);

        Host.Click("AchievementButton");
        Assert.Equal(PopupType.Achievements, OpenPopup());
        string list = Text("AchievementList");
        Assert.Contains("Curious: Talk to the professor 3 times. (done)", list);
        Assert.Contains("Decorator: Buy 1 decorations. (open)", list);
        Assert.Equal(13, list.Split('\n').Length);
    }

    [Fact]
    public void AchievementsAreNotCheckedInTheMenuAndCountSetBits()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        // In the main menu both goals are met (3 clicks, bitmask 5), yet six seconds later nothing
        // has been completed.
        Host.Click("HomeButton");
        data.achievementData.numClickedProf = 3;
        data.decoBitmask = 5;
        Host.Wait(6);
        Assert.Empty(data.achievementData.completedAchievements);

        // decoAmount is set on the live achievement object found in the scene, so the value still
        // holds after the slot is loaded.
        BuyDeco buyDeco = (BuyDeco)UnityEngine.Object.FindObjectOfType(typeof(BuyDeco));
        buyDeco.decoAmount = 2;
        Host.Click("PlayButton");
        Host.Click("Slot1");
        // Loading a slot replaces the save object, so the reference is fetched again before the
        // bitmask is set on it.
        data = Game.GetSaveData();
        // 5 is binary 101, which has two set bits: a goal of 2 is met and a goal of 3 is not.
        data.decoBitmask = 5;
        Assert.True(buyDeco.IsFulfilled());
        buyDeco.decoAmount = 3;
        Assert.False(buyDeco.IsFulfilled());
        // -1 in two's complement has all 32 bits set.
        Assert.Equal(32, Utils.GetNumberOfSetBits(-1));
    }
}
