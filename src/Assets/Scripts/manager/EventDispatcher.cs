/*
 * A process-wide queue of named events: producers enqueue under a lock on the queue, and OnTick
 * drains it and calls the delegate chain stored for each name. The listener map itself has no
 * lock, so registering and removing belong on the thread that runs OnTick.
 */
using System.Collections.Generic;

namespace Assets.Scripts.manager
{
    /// <summary>
    /// DispatchEvent may be called from any thread; OnTick delivers the queued events on the
    /// main thread, each once.
    /// </summary>
    public class EventDispatcher
    {
        public delegate void EventCallback(EventBase e);

        private static readonly EventDispatcher instance = new EventDispatcher();
        private Dictionary<string, EventCallback> listeners = new Dictionary<string, EventCallback>();
        private Queue<EventBase> events = new Queue<EventBase>();

        public static EventDispatcher Instance()
        {
            return instance;
        }

        public void RegistEventListener(string eventName, EventCallback callback)
        {
            EventCallback old;
            listeners.TryGetValue(eventName, out old);
            // Delegate + accepts a null old value, so the first callback simply becomes the chain;
            // adding the same callback twice makes it run twice.
            listeners[eventName] = old + callback;
        }

        public void removeEventListener(string eventName, EventCallback callback)
        {
            EventCallback old;
            if (listeners.TryGetValue(eventName, out old))
            {
                // Removing the last callback stores null, which OnTick skips.
                listeners[eventName] = old - callback;
            }
        }

        public void DispatchEvent(string eventName, object value)
        {
            lock (events)
            {
                events.Enqueue(new EventBase(eventName, value));
            }
        }

        public void OnTick()
        {
            while (true)
            {
                EventBase e;
                // The lock is released before the callback runs, so a callback may dispatch again;
                // such events are delivered within the same OnTick.
                lock (events)
                {
                    if (events.Count == 0)
                    {
                        return;
                    }
                    e = events.Dequeue();
                }
                EventCallback callback;
                if (listeners.TryGetValue(e.sEventName, out callback) && callback != null)
                {
                    callback(e);
                }
            }
        }
    }
}
