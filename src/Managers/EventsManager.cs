using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Synchronous events by type. Listeners are kept as immutable multicast delegates, so a listener
    /// that removes itself during dispatch does not disturb the dispatch in progress.
    /// </summary>
    public class EventsManager : MonoBehaviour
    {
        public static EventsManager Instance;

        private Dictionary<Type, Delegate> _listeners;
        private Dictionary<Type, Action<Delegate, IEvent>> _invokers;

        private void Awake()
        {
            Instance = this;
            _listeners = new Dictionary<Type, Delegate>();
            _invokers = new Dictionary<Type, Action<Delegate, IEvent>>();
        }

        public void AddListener<T>(Action<T> listener) where T : IEvent
        {
            Delegate listeners;
            _listeners.TryGetValue(typeof(T), out listeners);
            _listeners[typeof(T)] = Delegate.Combine(listeners, listener);
            _invokers[typeof(T)] = (d, e) => ((Action<T>)d)((T)e);
        }

        public void RemoveListener<T>(Action<T> listener) where T : IEvent
        {
            Delegate listeners;
            if (_listeners.TryGetValue(typeof(T), out listeners))
            {
                _listeners[typeof(T)] = Delegate.Remove(listeners, listener);
            }
        }

        /// <summary>
        /// The event object is not kept: callers reuse one object for many triggers.
        /// </summary>
        public void TriggerEvent(IEvent e)
        {
            Delegate listeners;
            if (_listeners.TryGetValue(e.GetType(), out listeners) && listeners != null)
            {
                _invokers[e.GetType()](listeners, e);
            }
        }
    }
}
