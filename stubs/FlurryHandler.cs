// Stand-in for the Flurry analytics service: a logged event prints one line.
using UnityEngine;

public static class FlurryHandler
{
    public static void LogEvent(string eventName)
    {
        Debug.Log("Flurry event: " + eventName);
    }
}
