// Stand-in for the FingerGestures input plug-in: the finger events the game subscribes to. The
// host raises them; no gesture is recognised here.
using UnityEngine;

public static class FingerGestures
{
    /// <summary>
    /// Only Up here; the plug-in's enum has the other directions too.
    /// </summary>
    public enum SwipeDirection
    {
        Up
    }

    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
    public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);

    public static event FingerDownEventHandler OnFingerDown;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerDragBeginEventHandler OnFingerDragBegin;
    public static event FingerDragMoveEventHandler OnFingerDragMove;
    public static event FingerDragEndEventHandler OnFingerDragEnd;

    /// <summary>
    /// Each Raise method reports finger 0; the plug-in numbers each touching finger.
    /// </summary>
    public static void RaiseFingerDown(Vector2 fingerPos)
    {
        if (OnFingerDown != null) OnFingerDown(0, fingerPos);
    }

    public static void RaiseFingerUp(Vector2 fingerPos, float timeHeldDown)
    {
        if (OnFingerUp != null) OnFingerUp(0, fingerPos, timeHeldDown);
    }

    public static void RaiseDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        if (OnFingerDragBegin != null) OnFingerDragBegin(0, fingerPos, startPos);
    }

    public static void RaiseDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (OnFingerDragMove != null) OnFingerDragMove(0, fingerPos, delta);
    }

    public static void RaiseDragEnd(Vector2 fingerPos)
    {
        if (OnFingerDragEnd != null) OnFingerDragEnd(0, fingerPos);
    }
}
