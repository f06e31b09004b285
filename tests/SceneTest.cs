using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test gets the example's scene anew, with its saves in a folder of its own.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "petcare-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Host.Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(saveFolder))
        {
            Directory.Delete(saveFolder, true);
        }
    }

    protected static void StartNewGame()
    {
        Host.Click("PlayButton");
        Host.Click("Slot1");
    }

    /// <summary>
    /// Waits for the first quest's dialog and accepts it: the dog Bello is there.
    /// </summary>
    protected static void StartFirstQuest()
    {
        StartNewGame();
        Host.Wait(14);
        Host.Click("ContinueButton");
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most that many seconds.
    /// </summary>
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds / Host.FrameSeconds && !condition(); frame++)
        {
            Host.Frames(1);
        }
        return condition();
    }

    protected static void SetHoursSinceStart(float hours)
    {
        Game.GetDayCycle().accumulatedMs = hours * 3600f * 1000f;
        Host.Frames(1);
    }

    /// <summary>
    /// What the action prints.
    /// </summary>
    protected static string Captured(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static string Text(string name)
    {
        return Host.Find(name).GetComponent<UITextField>().text;
    }

    protected static Animal Bello()
    {
        return Game.GetAnimalFactory().animals[0];
    }

    protected static Item ItemNamed(string name)
    {
        return Inventory.GetItems().Find(item => item.name == name + "Icon");
    }

    protected static PopupType? OpenPopup()
    {
        Popup popup = Game.GetMenuController().GetPopup();
        return popup != null ? popup.type : (PopupType?)null;
    }
}
