// Stand-in for the cross-promotion news service (an ad service): it keeps and prints whether the
// news are shown.
using UnityEngine;

public static class NewsSystem
{
    private static bool visible;

    public static bool IsVisible()
    {
        return visible;
    }

    public static void ShowNews(bool show)
    {
        visible = show;
        Debug.Log(show ? "news shown" : "news hidden");
    }
}
