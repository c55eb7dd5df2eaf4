/*
 * Serialized map from each WindowType to its UIWindow, kept on the asset.
 */
using RotaryHeart.Lib.SerializableDictionary;
using System;
using UnityEngine;



public class UIConfig : BaseScriptConfig<UIConfig>
{

    public Windows uiWindows;


    [Serializable]
    public class Windows : SerializableDictionaryBase<WindowType, UIWindow> { }

}
