/*
 * Abstract entry point that creates one shared LocaManager and exposes byte loading and key
 * lookup.
 */
using System;

namespace GarvoMex
{
    public abstract class ILocaManager
    {
        private static LocaManager s_instance = null;
        /// <summary>
        /// The first call creates the instance, and later calls return that same object.
        /// </summary>
        public static ILocaManager Instance()
        {
            if(null == s_instance)
            {
                s_instance = new LocaManager();
            }
            return s_instance;
        }

        public abstract bool LoadFromText(Byte[] xmlBytes);

        public abstract string this[string key]
        {
            get;
        }
    }
}
