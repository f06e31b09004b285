// Stand-in for Unity's LocalNotification (Unity 4, iOS): the text and when it shows.
using System;

namespace UnityEngine
{
    public sealed class LocalNotification
    {
        public string alertBody;
        public DateTime fireDate;
    }
}
