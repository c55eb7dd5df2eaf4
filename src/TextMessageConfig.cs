/*
 * Looks up error messages by ErrorMessageType in a dictionary serialized on the asset; a type with
 * no entry gets a fixed placeholder string.
 */
using RotaryHeart.Lib.SerializableDictionary;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextMessageConfig : BaseScriptConfig<TextMessageConfig>
{
    [SerializeField]
    ErrorMessageDic errorMessag;
    public string GetErrorMessage(ErrorMessageType type)
    {
        if (errorMessag.ContainsKey(type))
        {
            return errorMessag[type];
        }
        return "??????";
    }

    [Serializable]
    public class ErrorMessageDic : SerializableDictionaryBase<ErrorMessageType, string> { }
}
