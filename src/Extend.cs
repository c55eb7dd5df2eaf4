/*
 * Extension helpers used across the game: shortcuts to the EventManager, ModelManager,
 * ConfigManager and SerializeManager singletons, number and rate formatting for display, and
 * reflection queries that collect members carrying a given attribute. The forwarding methods
 * ignore the object they are called on, so any instance can reach the shared managers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;

public static class Extend
{
    /// <summary>
    /// Character code base for the two-letter suffixes used past the named units.
    /// </summary>
    private const int startUnit = 97;
    /// <summary>
    /// Suffix for each power of 1000, from unit 1 (K) to unit 5 (T).
    /// </summary>
    private static string[] unitStrs = new string[] { "K", "M", "B", "G", "T" };

    public static void Dispatch<T>(this object obj, T type, params object[] args)
    {
        // The dispatcher is looked up by the event key's type T, and args are passed through
        // unchanged.
        Singleton<EventManager>.Instance.GetDispatcher<T>().Dispatch(type, args);
    }

    public static T GetModel<T>(this object obj) where T : Model
    {
        return Singleton<ModelManager>.Instance.GetModel<T>();
    }

    public static T GetConfig<T>(this object obj, int id) where T : class, GameConfig.IConfig
    {
        return Singleton<ConfigManager>.Instance.GetConfig<T>(id);
    }

    public static string ToHtmlColorStr(this string str, Color color)
    {
        string colorStr = ColorUtility.ToHtmlStringRGBA(color);
        // Builds a rich-text tag with an RRGGBBAA hex, so opaque red wraps str as
        // <color=#FF0000FF>str</color>.
        return string.Format("<color=#{0}>{1}</color>", colorStr, str);
    }

    /// <summary>
    /// Linear scan comparing with item.Equals; returns the first matching position, or -1 when none
    /// matches.
    /// </summary>
    public static int IndexOf(this Array array, object item)
    {
        int index = 0;
        foreach (object element in array)
        {
            if (item.Equals(element))
            {
                break;
            }
            index++;
        }
        if (index >= array.Length)
        {
            index = -1;
        }
        return index;
    }

    public static bool RandomRange(this float rate, float min, float max)
    {
        // True when a uniform draw between min and max falls below rate; 0.3f.RandomRange(0, 1) is
        // true about 30% of the time.
        return UnityEngine.Random.Range(min, max) < rate;
    }

    public static void ResetPosAndScale(this Transform transform, Transform parent)
    {
        transform.SetParent(parent);
        ResetPosAndScale(transform);
    }

    public static void ResetPosAndScale(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public static string RateToString(this float rate)
    {
        // Uses the current culture and rounds to a whole percent, so 0.256 gives 26%.
        return (rate * 100f).ToString("#,0") + "%";
    }

    public static string NumberToString(this double value, bool sign = false)
    {
        double origin = value;
        value = Math.Abs(value);
        int unit = 0;
        // Divides by 1000 only while the value is above 1000, so exactly 1000 stays unscaled;
        // 1234567 becomes 1.234567 with unit 2 and prints as 1.23M.
        while (value > 1000d)
        {
            value /= 1000d;
            unit++;
        }
        string result;
        // Precision shrinks as the value grows, keeping about three significant digits: two
        // decimals below 10, one below 100, none above that.
        if (value < 10d)
        {
            result = value.ToString("#,0.00", CultureInfo.InvariantCulture);
        }
        else if (value >= 10d && value < 100d)
        {
            result = value.ToString("#,0.0", CultureInfo.InvariantCulture);
        }
        else
        {
            result = value.ToString("#,0", CultureInfo.InvariantCulture);
        }
        if (unit > 0)
        {
            if (unit < 6)
            {
                result += unitStrs[unit - 1];
            }
            else
            {
                // Past T the suffix is two letters, the first upper-case: unit 6 gives Aa, unit 7
                // gives Ab, and unit 32 gives Ba.
                int extra = unit - 6;
                char first = (char)(extra / 26 + startUnit);
                char second = (char)(extra % 26 + startUnit);
                result += first.ToString().ToUpper() + second;
            }
        }
        if (sign)
        {
            // The sign comes from the original value, since value was made absolute above.
            result = (origin >= 0d ? "+" : "-") + result;
        }
        return result;
    }

    public static string NumberToString(this System.Numerics.BigInteger value, bool sign = false)
    {
        System.Numerics.BigInteger origin = value;
        value = System.Numerics.BigInteger.Abs(value);
        int unit = 0;
        System.Numerics.BigInteger thousand = new System.Numerics.BigInteger(1000);
        // last keeps the value from before the final integer division, and the fraction that
        // BigInteger division drops is restored by a double division: 1234567 ends with last 1234,
        // number 1.234, and prints as 1.23M.
        System.Numerics.BigInteger last = value;
        while (value > 1000L)
        {
            last = value;
            value /= thousand;
            unit++;
        }
        double number = (double)last;
        // When no division happened, last equals value and number is used as is.
        if (last != value)
        {
            number /= 1000d;
        }
        string result;
        if (number < 10d)
        {
            result = number.ToString("#,0.00", CultureInfo.InvariantCulture);
        }
        else if (number >= 10d && number < 100d)
        {
            result = number.ToString("#,0.0", CultureInfo.InvariantCulture);
        }
        else
        {
            result = number.ToString("#,0", CultureInfo.InvariantCulture);
        }
        if (unit > 0)
        {
            if (unit < 6)
            {
                result += unitStrs[unit - 1];
            }
            else
            {
                int extra = unit - 6;
                char first = (char)(extra / 26 + startUnit);
                char second = (char)(extra % 26 + startUnit);
                result += first.ToString().ToUpper() + second;
            }
        }
        if (sign)
        {
            result = (origin >= 0L ? "+" : "-") + result;
        }
        return result;
    }

    /// <summary>
    /// Both serialization helpers hand the object and info straight to SerializeManager.
    /// </summary>
    public static void Deserialize(this ISerializable obj, SerializationInfo info)
    {
        SerializeManager.Deserialize(obj, info);
    }

    public static void Serialize(this ISerializable obj, SerializationInfo info)
    {
        SerializeManager.Serialize(obj, info);
    }

    /// <summary>
    /// Maps each instance field, public or not, that declares T (inherited attributes not counted)
    /// to all its attributes of type T. The two methods below do the same for properties and
    /// methods.
    /// </summary>
    public static Dictionary<FieldInfo, List<T>> GetFieldsIsDefined<T>(this Type type) where T : Attribute
    {
        Type attrType = typeof(T);
        Dictionary<FieldInfo, List<T>> result = new Dictionary<FieldInfo, List<T>>();
        FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (FieldInfo field in fields)
        {
            if (field.IsDefined(attrType, false))
            {
                result.Add(field, new List<T>());
                foreach (object attr in field.GetCustomAttributes(false))
                {
                    if (attr is T)
                    {
                        result[field].Add(attr as T);
                    }
                }
            }
        }
        return result;
    }

    public static Dictionary<PropertyInfo, List<T>> GetPropertiesDefined<T>(this Type type) where T : Attribute
    {
        Type attrType = typeof(T);
        Dictionary<PropertyInfo, List<T>> result = new Dictionary<PropertyInfo, List<T>>();
        PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (PropertyInfo property in properties)
        {
            if (property.IsDefined(attrType, false))
            {
                result.Add(property, new List<T>());
                foreach (object attr in property.GetCustomAttributes(false))
                {
                    if (attr is T)
                    {
                        result[property].Add(attr as T);
                    }
                }
            }
        }
        return result;
    }

    public static Dictionary<MethodInfo, List<T>> GetMethodsIsDefined<T>(this Type type) where T : Attribute
    {
        Type attrType = typeof(T);
        Dictionary<MethodInfo, List<T>> result = new Dictionary<MethodInfo, List<T>>();
        MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        foreach (MethodInfo method in methods)
        {
            if (method.IsDefined(attrType, false))
            {
                result.Add(method, new List<T>());
                foreach (object attr in method.GetCustomAttributes(false))
                {
                    if (attr is T)
                    {
                        result[method].Add(attr as T);
                    }
                }
            }
        }
        return result;
    }
}
