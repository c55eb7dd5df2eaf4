/*
 * Persists the whole ModelManager instance as one binary blob and restores it at load time.
 * SaveData serializes into memory first and writes the data file and the current application
 * version file only when serialization succeeded, and Update calls it every few seconds when
 * GameManager allows saving. LoadData reads the version file, deserializes through
 * VersionDeserializationBinder and replaces ModelManager.Instance. The static Serialize and
 * Deserialize helpers are for ISerializable types: they map members marked with the Serialize
 * attribute to named entries, and each member's first Serialize attribute supplies the name and a
 * deprecated flag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class SerializeManager : Singleton<SerializeManager>
{
    /// <summary>
    /// Seconds accumulated since the last autosave check; Update resets it each time the check
    /// fires.
    /// </summary>
    float timer;

    /// <summary>
    /// Application version recorded by the last save and read back in LoadData; it stays empty when
    /// no version file exists.
    /// </summary>
    public string Version { get; private set; } = string.Empty;
    private VersionDeserializationBinder Binder = new VersionDeserializationBinder();
    private Stopwatch stopwatch = new Stopwatch();

    private string dataPath => Application.persistentDataPath + "/SaveData";
    private string versionPath => Application.persistentDataPath + "/Version";

    public override void Init()
    {
        base.Init();
    }

    public void SaveData()
    {
        stopwatch.Restart();
        // Serializing into memory first means a failed serialization leaves the previous save file
        // untouched.
        MemoryStream m = new MemoryStream();
        try
        {
            BinaryFormatter b = new BinaryFormatter();
            b.Binder = Binder;
            b.Serialize(m, ModelManager.Instance);
        }
        catch (Exception e)
        {
            LogError(e);
            m.Close();
            // Nulling the stream is the failure signal that the write step below checks.
            m = null;
        }

        if (m != null)
        {
            System.IO.File.WriteAllBytes(dataPath, m.ToArray());
            // The version file is written only after the data file, so it names the version that
            // produced the current data.
            System.IO.File.WriteAllText(versionPath, Application.version);
            m.Close();
            stopwatch.Stop();
            Log("SaveData use time :" + stopwatch.ElapsedMilliseconds + "  version:" + Application.version);
        }
    }

    public bool LoadData()
    {
        stopwatch.Restart();
        // Version is read before the data check, so it is set even when LoadData returns false for
        // a missing data file.
        if (System.IO.File.Exists(versionPath))
        {
            Version = System.IO.File.ReadAllText(versionPath);
        }
        if (!System.IO.File.Exists(dataPath))
        {
            return false;
        }

        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = Binder;
        // FileShare.None keeps other writers out while reading, and the finally block closes the
        // stream on every path.
        Stream stream = new FileStream(dataPath, FileMode.Open, FileAccess.Read, FileShare.None);
        try
        {
            object _object = bf.Deserialize(stream);

            if (_object != null)
            {
                ModelManager.Instance = _object as ModelManager;
                // OnDeSerialized runs only when a non-null object came back, and a null result
                // still returns true.
                ModelManager.Instance.OnDeSerialized();
            }
            stopwatch.Stop();
            Log("LoadData use time :" + stopwatch.ElapsedMilliseconds + "  version:" + Version + " path:" + dataPath);
            return true;
        }
        catch (Exception e)
        {
            LogError(e);
            // On any deserialization error the models are cleared and false is returned, so
            // callers see an empty model state.
            ModelManager.Instance.ClearAllModel();
            return false;
        }
        finally
        {
            stream.Close();
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        timer += deltaTime;
        // Example: at 60 frames per second deltaTime is about 0.0167, so the check fires roughly
        // every 300 frames; the timer resets even when saving is disabled.
        if (timer > 5)
        {
            if (GameManager.Instance.SaveData)
            {
                SaveData();
            }
            timer = 0;
        }
    }

    /// <summary>
    /// Walks every entry stored in info and assigns it to the field whose first Serialize attribute
    /// carries the same name, falling back to a property with that name, so fields win when both
    /// match. Deprecated members are still filled from old data and logged, read-only properties
    /// only get an error log, and entries matching no member are ignored.
    /// </summary>
    public static void Deserialize(ISerializable obj, SerializationInfo info)
    {
        Type type = obj.GetType();
        var variables = type.GetFieldsIsDefined<Serialize>();
        var Properties = type.GetPropertiesDefined<Serialize>();

        var senum = info.GetEnumerator();
        while (senum.MoveNext())
        {
            var fields = variables.Where(f => f.Value[0].name == senum.Current.Name).ToList();
            if (fields.Count > 0)
            {
                var val = fields.First();
                val.Key.SetValue(obj, senum.Value);
                if (val.Value[0].deprecated)
                {
                    Debug.Log(string.Format("读取旧数据 , {0}.{1} ", type.Name, senum.Current.Name));
                }
                continue;
            }
            else
            {
                var properties = Properties.Where(f => f.Value[0].name == senum.Current.Name).ToList();
                if (properties.Count > 0)
                {
                    var val = properties.First();
                    if (val.Key.CanWrite)
                    {
                        val.Key.SetValue(obj, senum.Value, null);
                        if (val.Value[0].deprecated)
                        {
                            Debug.Log(string.Format("读取旧数据 , {0}.{1} ", type.Name, senum.Current.Name));
                        }
                    }
                    else
                    {
                        Debug.LogError("Can't set value to " + val.Key.Name + " of:" + obj.GetType().Name);
                    }
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Writes every non-deprecated field and then every non-deprecated property marked with
    /// Serialize into info under the attribute's name, skipping null values, so on reading
    /// Deserialize leaves such members untouched.
    /// </summary>
    public static void Serialize(ISerializable obj, SerializationInfo info)
    {
        Type type = obj.GetType();
        var variables = type.GetFieldsIsDefined<Serialize>();

        foreach (var item in variables)
        {
            if (item.Value[0].deprecated) continue;
            var val = item.Key.GetValue(obj);
            if (val != null)
                info.AddValue(item.Value[0].name, val);
        }

        var Properties = type.GetPropertiesDefined<Serialize>();
        foreach (var item in Properties)
        {
            if (item.Value[0].deprecated) continue;
            var val = item.Key.GetValue(obj, null);
            if (val != null)
                info.AddValue(item.Value[0].name, val);
        }
    }
}

/// <summary>
/// Ignores the assembly name recorded in the stream and resolves every type name against the
/// executing assembly, so saved data binds to the current build's types even when the recorded
/// assembly identity differs.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder
{
    public VersionDeserializationBinder()
        : base()
    {
    }

    public override Type BindToType(string assemblyName, string typeName)
    {
        if (!String.IsNullOrEmpty(assemblyName) && !String.IsNullOrEmpty(typeName))
        {
            Type typeToDeserialize = null;

            // For each assemblyName/typeName that you want to deserialize to
            // a different type, set typeToDeserialize to the desired type.
            assemblyName = Assembly.GetExecutingAssembly().FullName;
            // Now return the valid type...
            typeToDeserialize = Type.GetType(String.Format(
                "{0}, {1}", typeName, assemblyName));

            return typeToDeserialize;
        }

        //返回一个null导致class反序列化错误，导致之前的数据变为new ModelManager
        return null;
    }
}
