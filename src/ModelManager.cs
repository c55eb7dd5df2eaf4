/*
 * Holds one Model instance per type, created lazily, and is itself serialized through Extend using
 * the Serialize-tagged fields. GetObjectData copies the live dictionary into modelList before
 * saving. After loading, OnDeSerialized rebuilds the dictionary from that list and notifies each
 * model.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class ModelManager : Singleton<ModelManager>, ISerializable
{
    [Serialize("modelList")]
    private List<Model> modelList = new List<Model>();

    [Serialize("models", true)]
    Dictionary<Type, Model> models = new Dictionary<Type, Model>();

    Dictionary<Type, Model> dic = new Dictionary<Type, Model>();
    public ModelManager() { }
    public ModelManager(SerializationInfo info, StreamingContext context)
    {
        Extend.Deserialize(this, info);
    }

    public T GetModel<T>() where T : Model
    {
        var type = typeof(T);
        if (!dic.ContainsKey(type))
        {
            var model = Activator.CreateInstance(type) as Model;
            dic.Add(type, model);
        }

        return dic[type] as T;
    }

    public void OnDeSerialized()
    {
        // When only the models dictionary holds entries, its values are copied into modelList, so
        // both saved layouts load the same way.
        if (models.Count > 0 && modelList.Count == 0)
        {
            foreach (var model in models.Values)
            {
                modelList.Add(model);
            }
        }

        foreach (var model in modelList)
        {
            // Add throws if two saved models share a type.
            dic.Add(model.GetType(), model);
            model.OnDeSerialized();
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        modelList.Clear();
        foreach (var model in dic.Values)
        {
            modelList.Add(model);
        }

        Extend.Serialize(this, info);
    }

    public void SetModel<T>(T model) where T : Model
    {
        // Add throws when a model of type T is already present, including one created earlier by
        // GetModel.
        dic.Add(typeof(T), model);
    }

    private void CreateModels()
    {
        dic = new Dictionary<Type, Model>();
        var modelTypes = GameManager.GetSubTypes<Model>();
        foreach (var modelType in modelTypes)
        {
            var model = Activator.CreateInstance(modelType) as Model;
            dic.Add(modelType, model);
        }
    }
    /// <summary>
    /// 重置所有Model数据
    /// </summary>
    public void ClearAllModel()
    {
        // Replacing the dictionary makes each later GetModel create a new instance. References
        // held elsewhere keep the old models.
        dic = new Dictionary<Type, Model>();
    }
}
