using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's components. Listener methods are registered in Awake and stay registered
/// while the object is inactive or pooled; they are removed when it is destroyed.
/// </summary>
public class GameBehaviour : MonoBehaviour, IDespawnHandler
{
    EventListener listener;

    /// <summary>
    /// Holds this object's listeners; DeRegister removes all of them.
    /// </summary>
    protected EventListener eventListener
    {
        get
        {
            if (listener == null)
            {
                listener = new EventListener(this);
            }
            return listener;
        }
    }

    protected virtual void Awake()
    {
        RegisterEvent();
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
        eventListener.DeRegister();
    }

    public virtual void OnDespawn()
    {
    }

    /// <summary>
    /// Registers the listener methods; a second call does nothing.
    /// </summary>
    public void RegisterEvent()
    {
        eventListener.Register();
    }

    public T GetModel<T>() where T : Model
    {
        return Singleton<ModelManager>.Instance.GetModel<T>();
    }

    public T GetConfig<T>() where T : Config
    {
        return Singleton<ConfigManager>.Instance.GetConfig<T>();
    }

    public T GetConfig<T>(int id) where T : class, GameConfig.IConfig
    {
        return Singleton<ConfigManager>.Instance.GetConfig<T>(id);
    }

    public void Dispatch<T>(T key, params object[] args)
    {
        Extend.Dispatch(this, key, args);
    }

    public void Log(object message)
    {
        Debug.Log(message);
    }

    public void LogError(object message)
    {
        Debug.LogError(message);
    }

    public GameObject Spawn(GameObject prefab, Transform parent = null)
    {
        return PoolSpawnManager.Instance.Spawn(prefab, parent);
    }

    /// <summary>
    /// Spawns the prefab at a Resources path; null when there is none.
    /// </summary>
    public GameObject Spawn(string path, Transform parent)
    {
        var prefab = LoadAsset(path);
        if (!prefab)
        {
            return null;
        }
        return Spawn(prefab, parent);
    }

    public void DeSpawn(GameObject obj)
    {
        PoolSpawnManager.Instance.DeSpawn(obj);
    }

    public GameObject LoadAsset(string path)
    {
        return ResourcesManager.Instance.LoadAsset<GameObject>(path);
    }

    /// <summary>
    /// Runs the action after delay seconds.
    /// </summary>
    public void DoAction(Action action, float delay)
    {
        StartCoroutine(DelayAction(action, delay));
    }

    IEnumerator DelayAction(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
