// Stand-in for Unity's SerializeField attribute: Instantiate copies such a field too.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
