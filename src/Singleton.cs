using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Non-generic base of Singleton&lt;T&gt;: created and updated by SingletonManager.
/// </summary>
public class Singleton
{
    public virtual void Init()
    {
    }

    public virtual void Update(float deltaTime)
    {
    }

    public void Log(object message)
    {
        Debug.Log(message);
    }

    public void LogError(object message)
    {
        Debug.LogError(message);
    }

    /// <summary>
    /// Singletons are no components, so coroutines run on SingletonManager's host object.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return SingletonManager.Instance.Host.StartCoroutine(routine);
    }
}

/// <summary>
/// Keeps one instance per singleton type, creates missing ones and updates them every frame.
/// </summary>
public class SingletonManager
{
    class CoroutineHost : MonoBehaviour
    {
    }

    static SingletonManager instance;

    public static SingletonManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SingletonManager();
            }
            return instance;
        }
    }

    Dictionary<Type, Singleton> singletons = new Dictionary<Type, Singleton>();
    List<Singleton> updating = new List<Singleton>();
    CoroutineHost host;

    public MonoBehaviour Host
    {
        get
        {
            if (!host)
            {
                var obj = new GameObject("SingletonManager");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                host = obj.AddComponent<CoroutineHost>();
            }
            return host;
        }
    }

    /// <summary>
    /// Stores the singleton under its type, replacing an earlier one; null is ignored.
    /// </summary>
    public void ReplaceSingleton(Singleton singleton)
    {
        if (singleton != null)
        {
            singletons[singleton.GetType()] = singleton;
        }
    }

    /// <summary>
    /// Reached while the static instance is null: before the first access, or after Instance was
    /// set to null. Creates the singleton, whose constructor registers it, and runs its Init once.
    /// </summary>
    public T GetInstance<T>()
    {
        var singleton = Activator.CreateInstance(typeof(T)) as Singleton;
        singleton.Init();
        return (T)(object)singleton;
    }

    public void Update(float deltaTime)
    {
        // A copy, as an update may create another singleton.
        updating.Clear();
        updating.AddRange(singletons.Values);
        foreach (var singleton in updating)
        {
            singleton.Update(deltaTime);
        }
    }
}

/// <summary>
/// Base of the signals SignalManager hands out.
/// </summary>
public class SignalBase
{
}
