using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the host's part: starts the scene, runs frames, turns commands into finger input and keys,
/// and prints what the screen shows (the renderer's part).
/// </summary>
public static class Host
{
    public const float FrameSeconds = 1f / 30f;

    public static void Start()
    {
        Engine.SetScreenSize(1024, 768);
        SceneBuilder.Build();
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(FrameSeconds);
        }
    }

    public static void Wait(float seconds)
    {
        Frames((int)Math.Round(seconds / FrameSeconds));
    }

    /// <summary>
    /// A UI element at the centre of its rectangle, a world object at the screen point of its
    /// collider's front.
    /// </summary>
    public static Vector2 ScreenPoint(GameObject go)
    {
        GUITexture gui = go.GetComponent<GUITexture>();
        if (gui != null)
        {
            return gui.pixelInset.center;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        Vector3 world = box != null ? go.transform.position + box.center : go.transform.position;
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>
    /// The active object of that name; "NAME#N" is the N-th of a name that several share (list
    /// rows).
    /// </summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            if (t.name == parts[0] && --index == 0)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Runs a frame first, so that what the last command opened is laid out.
    /// </summary>
    private static GameObject Named(string name)
    {
        Frames(1);
        GameObject go = Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object named " + name);
        }
        return go;
    }

    public static void Click(string name)
    {
        GameObject go = Named(name);
        if (go != null)
        {
            Tap(ScreenPoint(go));
        }
    }

    public static void Tap(Vector2 point)
    {
        Engine.SetMousePosition(point);
        Frames(1);
        FingerGestures.RaiseFingerDown(point);
        Frames(1);
        FingerGestures.RaiseFingerUp(point, 0.1f);
        Frames(1);
    }

    public static void Drag(string name, string targetName)
    {
        GameObject go = Named(name);
        GameObject target = Named(targetName);
        if (go == null || target == null)
        {
            return;
        }
        Vector2 from = ScreenPoint(go);
        Vector2 to = ScreenPoint(target);
        Vector2[] path = new Vector2[7];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = Vector2.Lerp(from, to, i / 6f);
        }
        Gesture(path);
    }

    /// <summary>
    /// Moves a finger back and forth across the object, 200 pixels a move.
    /// </summary>
    public static void Stroke(string name, int moves)
    {
        GameObject go = Named(name);
        if (go == null)
        {
            return;
        }
        Vector2 center = ScreenPoint(go);
        Vector2[] path = new Vector2[moves + 1];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = center + new Vector2(i % 2 == 0 ? -100 : 100, 0);
        }
        Gesture(path);
    }

    /// <summary>
    /// A finger goes down on the first point, drags through the others a frame each and lifts.
    /// </summary>
    private static void Gesture(Vector2[] path)
    {
        Vector2 last = path[0];
        Engine.SetMousePosition(last);
        Frames(1);
        FingerGestures.RaiseFingerDown(last);
        Frames(1);
        FingerGestures.RaiseDragBegin(last, last);
        Frames(1);
        for (int i = 1; i < path.Length; i++)
        {
            Engine.SetMousePosition(path[i]);
            Frames(1);
            FingerGestures.RaiseDragMove(path[i], path[i] - last);
            last = path[i];
        }
        FingerGestures.RaiseDragEnd(last);
        Frames(1);
        FingerGestures.RaiseFingerUp(last, 1f);
        Frames(1);
    }

    /// <summary>
    /// Sets the text of the named text field, shown or not (the cheat buttons start hidden).
    /// </summary>
    public static void Type(string name, string text)
    {
        foreach (UITextField field in Resources.FindObjectsOfTypeAll(typeof(UITextField)))
        {
            if (field.name == name)
            {
                field.SetText(text);
                return;
            }
        }
        Console.WriteLine("no text field named " + name);
    }

    public static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Frames(1);
    }

    public static void Pause(bool paused)
    {
        Engine.Pause(paused);
        Frames(1);
    }

    /// <summary>
    /// The open popup, the camera's target, every text shown, the inventory bar and every bar shown.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        Popup popup = Game.GetMenuController().GetPopup();
        screen.AppendLine("popup: " + (popup != null ? popup.type.ToString() : "none"));
        CameraControl camera = CameraControl.GetInstance();
        screen.AppendLine("camera: " + camera.currentTarget.name + (camera.IsFading() ? " -> " + camera.nextTarget.name : string.Empty));
        foreach (UITextField text in Visible<UITextField>())
        {
            if (text.enabled && text.render && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine("  " + text.name + ": " + text.text.Replace("\n", "\n    "));
            }
        }
        foreach (Animal animal in Game.GetAnimalFactory().animals)
        {
            TargetFollower follower = animal.GetFollower();
            string target = follower.target != null ? follower.target.name : "nothing";
            screen.AppendLine("  " + animal.name + (follower.IsAtTarget() ? " at " : " walking to ") + target);
        }
        if (Inventory.GetInstance().gameObject.activeInHierarchy)
        {
            screen.AppendLine("  inventory bar " + (Inventory.GetInstance().GetComponent<UIElement>().position.y < 0 ? "hidden" : "shown"));
        }
        foreach (Item item in Inventory.GetItems())
        {
            if (item.GetItemState() == ItemState.InventoryItem && item.slot != -1)
            {
                screen.AppendLine("  inventory slot " + item.slot + ": " + item.name);
            }
        }
        foreach (UIProgressBar bar in Visible<UIProgressBar>())
        {
            screen.AppendLine("  " + bar.name + ": " + Mathf.FloorToInt(bar.fill * 100f + 0.5f) + "%");
        }
        return screen.ToString().TrimEnd();
    }

    private static List<T> Visible<T>() where T : Component
    {
        List<T> found = new List<T>();
        foreach (UnityEngine.Object obj in UnityEngine.Object.FindObjectsOfType(typeof(T)))
        {
            found.Add((T)obj);
        }
        return found;
    }
}
