/*
 * Follows a save game from the main menu onward: starting a new game and its clock, reloading a
 * slot with its stars, day, animal and quest state, saving on the back key, and renaming and
 * deleting slot 1. Tests read the save file on disk through SaveGameManager.GetPath to check what
 * was persisted. They compare UI labels and the popup type to see which screen is active.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void NewGameShowsTheGameRunsTheClockAndStartsTheFirstQuestAfterItsDelay()
    {
        Assert.Equal(PopupType.MainMenu, OpenPopup());
        StartNewGame();

        Assert.Null(OpenPopup());
        Assert.NotNull(GameObject.Find("HomeButton"));
        Assert.Equal("Day 1", Text("DayText"));
        // After 10 seconds of play the clock reads 08:13 and no quest has appeared yet; four more
        // seconds bring up the first quest's dialog.
        Host.Wait(10);
        Assert.Equal("08:13", Text("TimeText"));
        Assert.Null(OpenPopup());

        Host.Wait(4);
        Assert.Equal(PopupType.QuestDialog, OpenPopup());
        Assert.Equal(LocaManager.GetString("Q0_START"), Text("Message"));
        Assert.Equal("Bello", Text("NameBoxDog"));
    }

    [Fact]
    public void ContinueLoadsTheSavedGameAsItWas()
    {
        StartFirstQuest();
        SaveData data = Game.GetSaveData();
        // Each change touches a different kind of state (a save field, an animal property, a box
        // target's fill and the day counter), so the reload below shows that each one is saved.
        data.stars = 42;
        Animal bello = Game.GetAnimalFactory().animals[0];
        bello.props.properties.weight = 9;
        bello.GetBox().GetTargetByType(AnimalTargetType.Drink).fill = 1;
        Game.GetDayCycle().day = 3;

        Host.Click("HomeButton");
        Assert.Equal(PopupType.MainMenu, OpenPopup());
        // Going home unloads the animals, so the single animal seen after loading must come from
        // the file.
        Assert.Empty(Game.GetAnimalFactory().animals);
        Host.Click("PlayButton");
        Assert.Equal("First game", Text("Slot1"));
        Assert.Equal("Stars: 42", Text("StarsSlot1"));

        Host.Click("Slot1");
        Assert.Null(OpenPopup());
        Assert.Equal(42, Game.GetSaveData().stars);
        Assert.Equal("Day 3", Text("DayText"));
        Animal loaded = Assert.Single(Game.GetAnimalFactory().animals);
        Assert.Equal("ANIMAL_BELLO", loaded.props.nameLocaId);
        Assert.Equal(9, loaded.props.properties.weight);
        Assert.Equal(1, loaded.GetBox().GetTargetByType(AnimalTargetType.Drink).fill);
        Assert.Equal(QuestState.InProgress, Game.GetQuestHandler().GetActiveQuest().state);
        Assert.Equal("Feed the dog.", Text("shortQuestText"));
    }

    [Fact]
    public void TheBackKeyGoesHomeAndSaves()
    {
        StartFirstQuest();
        Game.GetSaveData().stars = 5;

        // Escape returns to the main menu, leaves the in-game state, points the camera at
        // MenuCamera and saves, as the file contents show.
        Host.Key(KeyCode.Escape);

        Assert.Equal(PopupType.MainMenu, OpenPopup());
        Assert.False(Game.GetMenuController().isIngame);
        Assert.Equal("MenuCamera", CameraControl.GetInstance().currentTarget.name);
        Assert.Contains("<stars>5</stars>", File.ReadAllText(SaveGameManager.GetPath("petworld1.sav")));
    }

    [Fact]
    public void RenamingSavesTheNewNameAndDeletingAsksThenEmptiesTheSlot()
    {
        StartNewGame();
        // Renaming writes to disk at once; the new name is in the file without any other save
        // step.
        Game.SetSaveGameName("My shelter");
        string file = SaveGameManager.GetPath("petworld1.sav");
        Assert.Contains("<name>My shelter</name>", File.ReadAllText(file));

        Host.Click("HomeButton");
        Host.Click("PlayButton");
        Assert.Equal("My shelter", Text("Slot1"));
        // Deleting asks first: No keeps the file and returns to the load list, while Yes removes
        // the file, relabels the slot as empty and removes its delete button.
        Host.Click("DeleteSlot1");
        Assert.Equal(PopupType.Confirm, OpenPopup());
        Host.Click("NoButton");
        Assert.True(File.Exists(file));
        Assert.Equal(PopupType.LoadAndSave, OpenPopup());

        Host.Click("DeleteSlot1");
        Host.Click("YesButton");
        Assert.False(File.Exists(file));
        Assert.Equal("Empty - new game", Text("Slot1"));
        Assert.Null(GameObject.Find("DeleteSlot1"));
    }
}
