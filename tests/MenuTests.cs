/*
 * Presses menu buttons and the back and menu keys in the running scene, then checks which popup,
 * overlay or camera target results. Each back press undoes only the first of these: a running
 * minigame, the news, an open popup, a camera zoom, and being in game; in the main menu it
 * requests the quit. Captured collects log output, so calls the host only logs, such as opening a
 * link, can still be checked.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void NewsShowAndHideAndFacebookOpensTheLink()
    {
        // Both news buttons on the main menu must show the news, and the back key must hide it
        // without leaving the main menu.
        foreach (string button in new string[] { "NewsButton", "NewsButton_FREE" })
        {
            Host.Click(button);
            Assert.True(NewsSystem.IsVisible());
            Host.Key(KeyCode.Escape);
            Assert.False(NewsSystem.IsVisible());
            Assert.Equal(PopupType.MainMenu, OpenPopup());
        }
        string opened = Captured(() => Host.Click("FacebookButton"));
        Assert.Contains("Application.OpenURL: http://www.facebook.com/examplepetstudio", opened);

        StartFirstQuest();
        Host.Click("NewsButton_FULL");
        Assert.True(NewsSystem.IsVisible());
        Host.Key(KeyCode.Escape);
        Assert.False(NewsSystem.IsVisible());
        Assert.True(Game.GetMenuController().isIngame);
    }

    [Fact]
    public void TheBackKeyUndoesOneThingAtATimeInItsOrder()
    {
        StartFirstQuest();
        Game.GetSaveData().dayEndAllowed = true;
        Host.Click("Cake");
        Host.Frames(1);
        Assert.Equal(PopupType.DayEnd, OpenPopup());
        // Back on the day-end popup goes on to the report, as Continue would, and the day has
        // already turned to 2.
        Host.Key(KeyCode.Escape);
        Assert.Equal(PopupType.DayReport, OpenPopup());
        Assert.Equal(2, Game.GetDayCycle().day);

        NewsSystem.ShowNews(true);
        Host.Key(KeyCode.Escape);
        Assert.False(NewsSystem.IsVisible());
        Assert.Equal(PopupType.DayReport, OpenPopup());
        Host.Key(KeyCode.Escape);
        Assert.Null(OpenPopup());

        Host.Click("BoxDog");
        Host.Wait(1.5f);
        Host.Click("StrokeButton");
        NewsSystem.ShowNews(true);
        // A running minigame is closed before the news over it, which stays visible for the next
        // press.
        Host.Key(KeyCode.Escape);
        Assert.Null(MinigameManager.GetActiveGame());
        Assert.True(NewsSystem.IsVisible());
        Host.Key(KeyCode.Escape);
        Assert.False(NewsSystem.IsVisible());

        CameraControl camera = CameraControl.GetInstance();
        Host.Wait(1.5f);
        Assert.Equal("BoxDog", camera.currentTarget.name);
        // The first press starts the fade back to the overview. A second press during it lands on
        // the overview at once, and the game stays open.
        Host.Key(KeyCode.Escape);
        Assert.Equal("Overview", camera.nextTarget.name);
        Host.Key(KeyCode.Escape);
        Assert.False(camera.IsFading());
        Assert.Equal("Overview", camera.currentTarget.name);
        Assert.True(Game.GetMenuController().isIngame);

        Host.Key(KeyCode.Escape);
        Assert.False(Game.GetMenuController().isIngame);
        Assert.Equal(PopupType.MainMenu, OpenPopup());
        Host.Click("PlayButton");
        // Back from the popup that Play opened returns to the main menu. Only a press in the main
        // menu itself requests the quit.
        Host.Key(KeyCode.Escape);
        Assert.Equal(PopupType.MainMenu, OpenPopup());
        Assert.False(Engine.quitRequested);
        Host.Key(KeyCode.Escape);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void TheMenuKeyQuitsEvenInGame()
    {
        StartFirstQuest();
        Host.Key(KeyCode.Menu);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void HiddenCheatButtonsStillCreateATypedAnimalAndEnableEveryItemOnceShown()
    {
        StartFirstQuest();
        Assert.Null(GameObject.Find("CheatAnimalButton"));
        Assert.Null(GameObject.Find("CheatItemsButton"));
        // The buttons start inactive, which is why GameObject.Find misses them.
        // Resources.FindObjectsOfTypeAll also returns inactive objects.
        CheatButtonsSwitch cheats = (CheatButtonsSwitch)Resources.FindObjectsOfTypeAll(typeof(CheatButtonsSwitch))[0];
        Utils.SetActiveRecursively(cheats.gameObject, true);

        Host.Type("CheatAnimalButton", "4");
        Host.Click("CheatAnimalButton");
        Assert.Equal("ANIMAL_FELIX", Game.GetAnimalFactory().animals[1].props.nameLocaId);

        Host.Type("CheatAnimalButton", "felix");
        // Text that is not a number makes the parse throw. The exception only shows in the log,
        // and no animal is added.
        string log = Captured(() => Host.Click("CheatAnimalButton"));
        Assert.Contains("FormatException", log);
        Assert.Equal(2, Game.GetAnimalFactory().animals.Count);

        Host.Click("CheatItemsButton");
        Assert.Equal(Inventory.GetItems().Count, Game.GetSaveData().enabledItems.Length);
        Assert.True(ItemNamed("FoalFood").gameObject.activeInHierarchy);
    }

    [Fact]
    public void EveryTextShownComesFromTheTextsFile()
    {
        // Text ids are upper-case words joined by underscores. Since a missing text is shown as
        // its id, any match on screen is a text the file lacks.
        Regex id = new Regex("[A-Z][A-Z0-9]*_[A-Z0-9_]+");
        Action noIds = () => Assert.DoesNotMatch(id, Host.Screen());
        noIds();
        Host.Click("PlayButton");
        noIds();
        StartFirstQuest();
        noIds();
        Host.Click("Professor");
        noIds();
        Host.Click("ContinueButton");
        Host.Click("BoardBoxDog");
        noIds();
        Host.Key(KeyCode.Escape);
        Host.Click("AchievementButton");
        noIds();
        Host.Key(KeyCode.Escape);
        Host.Click("DecoShopButton");
        noIds();
    }
}
