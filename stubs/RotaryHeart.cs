// Stands in for RotaryHeart's SerializableDictionary: a Dictionary that can sit in a serialized field.
using System;
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
