using System;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Base of the game's plain data objects: models, controllers, entities and saved slots.
/// </summary>
[Serializable]
public class Base
{
    public Base()
    {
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
}

/// <summary>
/// A saved game object with its own guid, by which the models find it.
/// </summary>
[Serializable]
public class Entity : Base, ISerializable
{
    [Serialize("guid")]
    public Guid guid { get; protected set; }

    public Entity()
    {
        guid = Guid.NewGuid();
    }

    public Entity(SerializationInfo info, StreamingContext context)
    {
        Extend.Deserialize(this, info);
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Extend.Serialize(this, info);
    }

    public virtual void OnDestroy()
    {
    }
}

/// <summary>
/// Saved game state. A model restored from a save has isLoadData set; a fresh one does not.
/// </summary>
[Serializable]
public class Model : Base, ISerializable
{
    public bool isLoadData { get; private set; }

    public Model()
    {
    }

    public Model(SerializationInfo info, StreamingContext context)
    {
        Extend.Deserialize(this, info);
        isLoadData = true;
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Extend.Serialize(this, info);
    }

    /// <summary>
    /// Called by ModelManager after the whole save is loaded.
    /// </summary>
    public virtual void OnDeSerialized()
    {
    }
}

/// <summary>
/// Game rules without a scene object. ControllerManager creates one of each and updates it
/// every frame; Init registers the listener methods.
/// </summary>
public class Controller : Base
{
    EventListener listener;

    public Controller()
    {
        listener = new EventListener(this);
    }

    public virtual void Init()
    {
        listener.Register();
    }

    public virtual void Update(float deltaTime)
    {
    }
}
