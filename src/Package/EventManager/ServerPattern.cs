using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Package.EventManager.Implementation.ServerPattern;

namespace Package.EventManager.Implementation.ServerPattern
{
    /// <summary>
    /// Kind of a topic: an event runs every listener, a function returns the value of its one listener.
    /// </summary>
    public enum TopicType
    {
        Event,
        Function
    }

    public delegate void CustomDelegate();
    public delegate void CustomDelegate<T>(T _param);
    public delegate void CustomDelegate<T1, T2>(T1 _first, T2 _second);
    public delegate TResult CustomFunction<TResult>();
    public delegate TResult CustomFunction<TResult, T>(T _param);
}

namespace Package.EventManager
{
    /// <summary>
    /// Hub of topics through which the scripts talk to each other. A topic is an enum member (its enum type
    /// and name make the key, since enums share numbers) or a string.
    /// </summary>
    public static class ServerPattern
    {
        class Topic
        {
            public Type[] types;
            public TopicType type;
            public bool isPersistent;
            public readonly List<Delegate> listeners = new List<Delegate>();
        }

        static readonly Dictionary<(Type, string), Topic> topics = new Dictionary<(Type, string), Topic>();

        static ServerPattern()
        {
            // Topics of the scene that unloads go with it; persistent ones belong to objects that live on.
            SceneManager.sceneUnloaded += _scene =>
            {
                foreach (var key in new List<(Type, string)>(topics.Keys))
                    if (!topics[key].isPersistent) topics.Remove(key);
            };
            Application.quitting += topics.Clear;
        }

        static (Type, string) Key(object _topic) => (_topic is Enum ? _topic.GetType() : typeof(string), _topic.ToString());

        #region AddEvent

        public static void AddEvent(object _topic, TopicType _type = TopicType.Event, bool isPersistent = false) =>
            Register(_topic, _type, isPersistent);

        public static void AddEvent<T>(object _topic, TopicType _type = TopicType.Event, bool isPersistent = false) =>
            Register(_topic, _type, isPersistent, typeof(T));

        public static void AddEvent<T1, T2>(object _topic, TopicType _type = TopicType.Event, bool isPersistent = false) =>
            Register(_topic, _type, isPersistent, typeof(T1), typeof(T2));

        static void Register(object _topic, TopicType _type, bool _isPersistent, params Type[] _types)
        {
            if (topics.ContainsKey(Key(_topic)))
            {
                Debug.LogError($"Topic {_topic} is already registered\n");
                return;
            }
            topics.Add(Key(_topic), new Topic { types = _types, type = _type, isPersistent = _isPersistent });
        }

        #endregion

        #region AddListener

        public static void AddListener(object _topic, CustomDelegate _listener) => Attach(_topic, _listener);
        public static void AddListener<T>(object _topic, CustomDelegate<T> _listener) => Attach(_topic, _listener);
        public static void AddListener<T>(object _topic, CustomFunction<T> _listener) => Attach(_topic, _listener);
        public static void AddListener<T1, T2>(object _topic, CustomDelegate<T1, T2> _listener) => Attach(_topic, _listener);
        public static void AddListener<TResult, T>(object _topic, CustomFunction<TResult, T> _listener) => Attach(_topic, _listener);

        /// <summary>
        /// The listener's type arguments must be those the topic was registered with; a function keeps one listener.
        /// </summary>
        static void Attach(object _topic, Delegate _listener)
        {
            if (!topics.TryGetValue(Key(_topic), out Topic topic))
            {
                Debug.LogError($"Topic {_topic} does not exist, cannot add its listener\n");
                return;
            }
            Type listenerType = _listener.GetType();
            Type[] listenerTypes = listenerType.IsGenericType ? listenerType.GetGenericArguments() : Type.EmptyTypes;
            if (!listenerTypes.SequenceEqual(topic.types))
            {
                Debug.LogError($"Listener of topic {_topic} has a wrong signature\n");
                return;
            }
            if (topic.type == TopicType.Function)
                topic.listeners.Clear();
            topic.listeners.Add(_listener);
        }

        #endregion

        #region Invoke

        public static void Invoke(object _topic) =>
            Run<CustomDelegate>(_topic, _listener => _listener());

        public static void Invoke<T>(object _topic, T _param) =>
            Run<CustomDelegate<T>>(_topic, _listener => _listener(_param));

        public static void Invoke<T1, T2>(object _topic, T1 _first, T2 _second) =>
            Run<CustomDelegate<T1, T2>>(_topic, _listener => _listener(_first, _second));

        public static T Invoke<T>(object _topic) =>
            Call<CustomFunction<T>, T>(_topic, _function => _function());

        public static TResult Invoke<TResult, T>(object _topic, T _param) =>
            Call<CustomFunction<TResult, T>, TResult>(_topic, _function => _function(_param));

        static void Run<TDelegate>(object _topic, Action<TDelegate> _call) where TDelegate : Delegate
        {
            // A copy, so listeners added or removed while the event runs take effect next time.
            foreach (Delegate listener in Listeners(_topic, typeof(TDelegate)) ?? new List<Delegate>())
                _call((TDelegate)listener);
        }

        static TResult Call<TFunction, TResult>(object _topic, Func<TFunction, TResult> _call) where TFunction : Delegate
        {
            List<Delegate> listeners = Listeners(_topic, typeof(TFunction));
            if (listeners == null || listeners.Count == 0)
            {
                if (listeners != null) Debug.LogError($"Topic {_topic} has no function\n");
                return default;
            }
            return _call((TFunction)listeners[listeners.Count - 1]);
        }

        /// <summary>
        /// Returns a copy of the topic's listeners, or null after logging when the topic is unknown or is
        /// asked with a signature other than its own.
        /// </summary>
        static List<Delegate> Listeners(object _topic, Type _delegateType)
        {
            if (!topics.TryGetValue(Key(_topic), out Topic topic))
            {
                Debug.LogError($"Topic {_topic} does not exist\n");
                return null;
            }
            Type[] askedTypes = _delegateType.IsGenericType ? _delegateType.GetGenericArguments() : Type.EmptyTypes;
            if (!askedTypes.SequenceEqual(topic.types)
                || topic.listeners.Exists(_listener => !_delegateType.IsInstanceOfType(_listener)))
            {
                Debug.LogError($"Topic {_topic} is invoked with a wrong signature\n");
                return null;
            }
            return new List<Delegate>(topic.listeners);
        }

        #endregion
    }
}
