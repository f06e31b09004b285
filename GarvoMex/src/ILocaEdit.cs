/*
 * Declares a read-only string indexer, which LocaManager implements beside ILocaManager.
 */
using System;

namespace GarvoMex
{
    public interface ILocaEdit
    {
        String this[String key] { get; }
    }
}
