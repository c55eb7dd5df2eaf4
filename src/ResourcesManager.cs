/*
 * Loads assets through Resources.Load; a missing path or a wrong type yields null.
 */
using UnityEngine;

public class ResourcesManager : Singleton<ResourcesManager>
{
    public T LoadAsset<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(path);
    }

}
