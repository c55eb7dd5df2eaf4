using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A view settings asset. The instance is loaded lazily from "ScriptableConfigs/{T}" on first use,
/// like SpriteConfig.
/// </summary>
public class BaseScriptConfig<T> : ScriptableObject where T : BaseScriptConfig<T>
{
    static T s_instance;
    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = Singleton<ResourcesManager>.Instance.LoadAsset<T>("ScriptableConfigs/" + typeof(T).Name);
            }
            return s_instance;
        }
    }

    /// <summary>
    /// A null image is skipped. A null sprite leaves the current sprite in place.
    /// </summary>
    public void SetSprite(Image image, Sprite sprite)
    {
        if (!image)
        {
            return;
        }
        if (sprite)
        {
            image.sprite = sprite;
        }
    }
}
