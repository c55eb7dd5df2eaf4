/*
 * Hands out one EventDispatcher per key type and creates it on the first request. The type is only
 * a lookup key and is never instantiated, so every caller using the same type shares one
 * dispatcher.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EventManager : Singleton<EventManager>
{
    Dictionary<Type, EventDispatcher> dispatchers;

    public override void Init()
    {
        base.Init();
        dispatchers = new Dictionary<Type, EventDispatcher>();
    }

    public EventDispatcher GetDispatcher<T>()
    {
        return GetDispatcher(typeof(T));
    }

    public EventDispatcher GetDispatcher(Type type)
    {
        if (dispatchers.ContainsKey(type))
        {
            return dispatchers[type];
        }
        else
        {
            return dispatchers[type] = Activator.CreateInstance(typeof(EventDispatcher)) as EventDispatcher;
        }
    }
}
