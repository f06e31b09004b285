/*
 * Drives the day clock and the day end through the running scene and checks what the player sees:
 * the time text, the clock's blinking, the day report's bars and message, and each animal's daily
 * values. Every test starts from StartFirstQuest. Time moves either by setting the hours since the
 * day start or by letting the host run real seconds, so the clock readings below follow from how
 * many real seconds a day lasts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DayTests : SceneTest
{
    [Fact]
    public void TheClockRunsFromTheDayStartBlinksLateAndStopsAtTheDayEnd()
    {
        StartFirstQuest();
        UITextField time = GameObject.Find("TimeText").GetComponent<UITextField>();
        UIBlinking blink = GameObject.Find("Clock").GetComponent<UIBlinking>();
        // Half an hour past the 08:00 day start. The following 3 real seconds add 4 game minutes,
        // which is 80 game seconds a second, or 8 hours in 360 seconds.
        SetHoursSinceStart(0.5f);
        Assert.Equal("08:30", time.text);
        Host.Wait(3);
        Assert.Equal("08:34", time.text);
        Assert.False(blink.blinking);
        // at double speed the game time runs twice as fast, from the second frame on
        Game.GetDayCycle().timeScale = 2;
        Host.Wait(3);
        Game.GetDayCycle().timeScale = 1;
        Assert.Equal("08:41", time.text);

        // Blinking begins exactly at two hours past the start, 10:00. At 1.99 hours, 09:59, it is
        // still off.
        SetHoursSinceStart(1.99f);
        Assert.Equal("09:59", time.text);
        Assert.False(blink.blinking);
        SetHoursSinceStart(2f);
        Assert.Equal("10:00", time.text);
        Assert.True(blink.blinking);

        // 8.5 hours lie past the 8-hour day, so the clock halts at 16:00 and the cycle reports
        // overtime.
        SetHoursSinceStart(8.5f);
        Host.Wait(2);
        Assert.True(Game.GetDayCycle().IsOvertime());
        Assert.Equal("16:00", time.text);
    }

    [Fact]
    public void ABonusTimeAnimalLengthensTheNextDay()
    {
        StartFirstQuest();
        DayCycle cycle = Game.GetDayCycle();
        Game.GetAnimalFactory().CreateAnimal(2);
        // The day ends first, so the bonus animal lengthens the new day. Without the bonus, the
        // same 3 seconds would read 08:04.
        cycle.EndDay();
        MenuController.ClosePopup();

        Host.Wait(3);
        // 8 hours in 360 + 120 seconds: 60 game seconds a second
        Assert.Equal("08:03", Text("TimeText"));
    }

    [Fact]
    public void EndingTheDayReportsAndStartsTheNextDay()
    {
        StartFirstQuest();
        Host.Click("Cake");
        // Before dayEndAllowed is set, the cake opens no popup.
        Assert.Null(OpenPopup());

        Game.GetSaveData().dayEndAllowed = true;
        Host.Click("Shelf");
        Host.Wait(1.5f);
        // The dog food in the inventory takes one of six slots, which the report later rates as
        // 5/6 free.
        Host.Drag("DogFoodModel", "Inventory");
        Animal bello = Game.GetAnimalFactory().animals[0];
        bello.props.checkedToday = true;
        bello.props.gotSpecialFoodToday = true;
        bello.props.isNewGuest = true;
        bello.GetBox().GetTargetByType(AnimalTargetType.Sleep).fill = 1;
        int weight = bello.props.properties.weight;

        Host.Click("SwipeUpButton");
        Host.Wait(1.5f);
        Host.Click("Cake");
        Host.Frames(1);
        Assert.Equal(PopupType.DayEnd, OpenPopup());
        Host.Click("ContinueButton");

        Assert.Equal(PopupType.DayReport, OpenPopup());
        string report = Text("Message");
        Assert.True(report.Contains("Bello"), report);
        Assert.False(bello.props.isNewGuest);
        Assert.Equal(0f, GameObject.Find("BarMatching").GetComponent<UIProgressBar>().fill);
        Assert.Equal(5f / 6f, GameObject.Find("BarInventory").GetComponent<UIProgressBar>().fill, 3);
        // The day end lowers the weight by 2 and clears the daily flags and the sleep fill, while
        // the dog food goes back to the shelf.
        Assert.Equal(weight - 2, bello.props.properties.weight);
        Assert.False(bello.props.checkedToday);
        Assert.False(bello.props.gotSpecialFoodToday);
        Assert.Equal(0, bello.GetBox().GetTargetByType(AnimalTargetType.Sleep).fill);
        Assert.Equal(ItemState.ShelfItem, ItemNamed("DogFood").GetItemState());
        Assert.Equal("Day 2", Game.GetDayCycle().clock.dayText.text);

        Host.Click("CloseButton");
        Host.Wait(1);
        Assert.Null(OpenPopup());
        // The new day begins at 08:00 again, and one real second, 80 game seconds, shows 08:01.
        Assert.Equal("08:01", Text("TimeText"));
    }

    [Fact]
    public void TheReportRatesMatchingCareAndTidinessAndNamesNewAnimalsOnce()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        // Three matched dogs against one failed cat rate matching at 3 / (3 + 1) = 0.75.
        data.npcMatchedAnimalsCount[(int)AnimalType.Dog] = 3;
        data.npcFailedAnimalsCount[(int)AnimalType.Cat] = 1;
        Game.GetAnimalFactory().animals[0].props.isNewGuest = false;
        // The bucket in the inventory leaves 5 free slots, and this first day does not count as
        // cleaned.
        ItemNamed("DirtBucket").SetItemState(ItemState.InventoryItem);

        Game.GetDayCycle().EndDay();
        DayReport report = Game.GetDayCycle().report;
        Assert.False(report.dirtBucketRemoved);
        Assert.Equal(5, report.freeInventorySlots);
        Host.Frames(1);

        Assert.Equal(PopupType.DayReport, OpenPopup());
        Assert.Equal(0.75f, GameObject.Find("BarMatching").GetComponent<UIProgressBar>().fill);
        // 5 of 6 slots free, less half for the bucket left out
        Assert.Equal(5f / 6f - 0.5f, GameObject.Find("BarInventory").GetComponent<UIProgressBar>().fill, 3);
        Assert.Equal(report.totalAnimalResult, GameObject.Find("BarCare").GetComponent<UIProgressBar>().fill);
        // The only animal is no longer a new guest, so the message says there are no new animals.
        Assert.Contains(LocaManager.GetString("BRIEFING_NO_NEW_ANIMALS"), Text("Message"));
        Assert.Equal(0, data.achievementData.perfectlyCleanedDays);

        // the day end put the bucket back on the shelf: the next day counts as cleaned
        Game.GetDayCycle().EndDay();
        Assert.True(Game.GetDayCycle().report.dirtBucketRemoved);
        Assert.Equal(1, data.achievementData.perfectlyCleanedDays);
    }
}
