using System;
using System.Collections.Generic;

namespace EasyUnityLib.Runtime
{
    /// <summary>
    /// Keeps listeners per event and calls them when the event is sent; one for the process
    /// through XSingleton&lt;EventManager&gt;.Instance.
    /// </summary>
    public class EventManager
    {
        private readonly Dictionary<EventEnum, Action<EventParams>> mListeners = new Dictionary<EventEnum, Action<EventParams>>();

        /// <summary>
        /// Adds a listener of the event.
        /// </summary>
        public void AddListening(EventEnum eventEnum, Action<EventParams> listener)
        {
            Action<EventParams> listeners;
            mListeners.TryGetValue(eventEnum, out listeners);
            mListeners[eventEnum] = listeners + listener;
        }

        /// <summary>
        /// Calls every listener of the event with the params.
        /// </summary>
        public void SendListening(EventEnum eventEnum, EventParams p)
        {
            Action<EventParams> listeners;
            if (mListeners.TryGetValue(eventEnum, out listeners))
            {
                listeners(p);
            }
        }
    }
}
