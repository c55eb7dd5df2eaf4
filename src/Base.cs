/*
 * Shared helpers used across the game. Singleton<T> keeps one static instance per type and
 * registers it with SingletonManager. TriggerValue<T> wraps a value with optional read and write
 * transforms and fires change listeners, each subscribed at most once. UIBehaviour and View stack
 * nested canvases above an ancestor canvas and keep a grid's children in step with an item count.
 * Version parses and orders dotted numeric version strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Dorrimex.Util;
using Object = UnityEngine.Object;
using System.Linq;
using System.Runtime.Serialization;

/// <summary>
/// Only the first constructed instance is stored and passed to SingletonManager; later
/// constructions leave it unchanged. The Instance getter asks SingletonManager lazily, and the
/// setter overwrites the stored instance and registers the new one.
/// </summary>
public class Singleton<T> : Singleton where T : Singleton<T> {
    static T instance;

    public Singleton() {
        if (instance == null) {
            instance = this as T;
            SingletonManager.Instance.ReplaceSingleton(this);
        }
    }

    public static T Instance {
        get {
            if (instance == null) {
                instance = SingletonManager.Instance.GetInstance<T>();
            }

            return instance;
        }

        set {
            instance = value;
            SingletonManager.Instance.ReplaceSingleton(value);
        }
    }
}

[Serializable]
public class TriggerValue<T> : ISerializable {
    [Serialize(nameof(Value), false)] T _value;

    public TriggerValue(T value) {
        Value = value;
    }

    public TriggerValue() {
    }

    /// <summary>
    /// Deserialization constructor required by ISerializable; it pairs with GetObjectData, and both
    /// delegate to Extend.
    /// </summary>
    public TriggerValue(SerializationInfo info, StreamingContext context) {
        Extend.Deserialize(this, info);
    }

    public Func<T, T> Setter { get; set; }
    public Func<T, T> Getter { get; set; }

#pragma warning disable 67
    event Action<T, T> onValueChange;

    /// <summary>
    /// The actions set is created on first subscription. A handler already in it is logged and
    /// ignored, so one delegate is never subscribed twice. Remove unsubscribes even if the handler
    /// was never tracked.
    /// </summary>
    public event Action<T, T> OnValueChange {
        add {
            if (actions == null) {
                actions = new HashSet<Action<T, T>>();
            }

            if (actions.Contains(value)) {
                Debug.Log($"!!!!{value}");
                return;
            }

            onValueChange += value;
            actions.Add(value);
        }
        remove {
            onValueChange -= value;
            if (actions != null && actions.Contains(value)) {
                actions.Remove(value);
            }
        }
    }
#pragma warning restore 67

    public T Value {
        get {
            if (Getter != null) {
                return Getter(_value);
            }

            return _value;
        }

        // The incoming value is compared with the raw stored value before Setter runs, and
        // listeners get the previous raw value and the transformed new one. Example: Setter clamps
        // to 10 and _value is 5; assigning 20 stores 10 and fires (5, 10). Assigning 20 again
        // compares 20 with 10, stores 10 again and fires (10, 10).
        set {
            if (!EqualityComparer<T>.Default.Equals(_value, value)) {
                var prev = _value;

                if (Setter != null) {
                    _value = Setter(value);
                } else {
                    _value = value;
                }

                if (onValueChange != null) {
                    onValueChange(prev, _value);
                }
            }
        }
    }

    // 隐式转换 
    public static implicit operator T(TriggerValue<T> trigger) {
        // Goes through Value so Getter applies; converting a null trigger throws
        // NullReferenceException.
        return trigger.Value;
    }

    public override string ToString() {
        return Value.ToString();
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        Extend.Serialize(this, info);
    }

    /// <summary>
    /// Mirrors the subscribed handlers so the add accessor can detect duplicates.
    /// </summary>
    HashSet<Action<T, T>> actions;
}

/// <summary>
/// 组件行为
/// </summary>
public class UIBehaviour : GameBehaviour {
    /// <summary>
    /// 添加canvas组件
    /// </summary>
    public Canvas AddCanvas(GameObject obj, int layer = 1) {
        // The search starts at the parent, so a Canvas already on obj is not taken as the base.
        // Without an ancestor canvas nothing is added and null is returned. Example: base order 5
        // and layer 1 give order 6.
        var baseCanvas = obj.transform.parent.FindComponentInParents<Canvas>();
        if (!baseCanvas) {
            return null;
        }

        var canvas = obj.GetOrAddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.additionalShaderChannels = baseCanvas.additionalShaderChannels;
        canvas.sortingLayerID = baseCanvas.sortingLayerID;
        canvas.sortingOrder = baseCanvas.sortingOrder + layer;
        obj.GetOrAddComponent<GraphicRaycaster>();
        return canvas;
    }

    /// <summary>
    /// Uses the given layer and order directly, with no ancestor lookup.
    /// </summary>
    public Canvas AddCanvas(GameObject obj, int layerID, int order) {
        var canvas = obj.GetOrAddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerID = layerID;
        canvas.sortingOrder = order;

        obj.GetOrAddComponent<GraphicRaycaster>();
        return canvas;
    }

    public void RemoveCanvas(GameObject obj) {
        obj.DestroyComponent<GraphicRaycaster>();
        obj.DestroyComponent<Canvas>();
    }

    /// <summary>
    /// 根据父物体的canvas设置canvas的层级
    /// </summary>
    public void SortCanvas(GameObject obj) {
        // Each Canvas found under obj gets the base layer and consecutive orders after the base.
        // Example: base order 10 with three canvases gives 11, 12 and 13.
        var baseCanvas = obj.transform.FindComponentInParents<Canvas>();
        if (!baseCanvas) {
            return;
        }

        var order = baseCanvas.sortingOrder;
        var canvases = obj.GetComponentsInChildren<Canvas>();

        foreach (var canvas in canvases) {
            canvas.sortingOrder = ++order;
            canvas.sortingLayerID = baseCanvas.sortingLayerID;
        }
    }
}

public class Version : IComparable<Version> {
    int[] parts;

    public Version(string version) {
        // int.Parse throws on any empty or non-numeric segment, such as in "1..2" or "1.a".
        string[] partTexts = version.Split(new char[] { '.' });
        parts = new int[partTexts.Length];
        for (var i = 0; i < partTexts.Length; i++) {
            parts[i] = int.Parse(partTexts[i]);
        }
    }

    public int Length {
        get {
            if (parts == null) {
                return 0;
            }

            return parts.Length;
        }
    }

    /// <summary>
    /// An index outside the parsed parts throws IndexOutOfRangeException.
    /// </summary>
    public void Add(int index, int count) {
        if (parts != null) {
            parts[index] += count;
        }
    }

    public void AddLast(int count) {
        if (parts != null) {
            parts[parts.Length - 1] += count;
        }
    }

    /// <summary>
    /// Parts are compared numerically, and missing trailing parts count as 0. So "1.2" equals
    /// "1.2.0", and "1.2" is less than "1.10" because 2 &lt; 10.
    /// </summary>
    public int CompareTo(Version other) {
        if (parts == null) {
            return -1;
        }

        if (other.parts == null) {
            return 1;
        }

        var len = Math.Max(Length, other.Length);
        for (int i = 0; i < len; i++) {
            var a = 0;
            var b = 0;
            if (i < Length) {
                a = parts[i];
            }

            if (i < other.Length) {
                b = other.parts[i];
            }

            var n = (a).CompareTo(b);
            if (n != 0) {
                return n;
            }
        }

        return 0;
    }

    public override bool Equals(object obj) {
        if (obj is Version) {
            return this.CompareTo((Version) obj) == 0;
        }

        return base.Equals(obj);
    }

    /// <summary>
    /// Each operator calls CompareTo on the left operand, so a null left operand throws.
    /// </summary>
    public static bool operator >=(Version left, Version right) {
        return left.CompareTo(right) >= 0;
    }

    public static bool operator <=(Version left, Version right) {
        return left.CompareTo(right) <= 0;
    }

    public static bool operator !=(Version left, Version right) {
        return left.CompareTo(right) != 0;
    }

    public static bool operator ==(Version left, Version right) {
        return left.CompareTo(right) == 0;
    }

    public static bool operator <(Version left, Version right) {
        return left.CompareTo(right) < 0;
    }

    public static bool operator >(Version left, Version right) {
        return left.CompareTo(right) > 0;
    }

    /// <summary>
    /// Parts are printed as stored integers, so "1.01" prints as "1.1" and AddLast changes show up
    /// here.
    /// </summary>
    public override string ToString() {
        if (Length <= 0) {
            return string.Empty;
        }

        var v = parts[0].ToString();
        for (var i = 1; i < parts.Length; i++) {
            v += "." + parts[i].ToString();
        }

        return v;
    }
}

/// <summary>
/// UI界面类
/// </summary>
public class View : UIBehaviour {
    protected override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// 高频率调用次数较多在Layout中应该缓存Transform
    /// </summary>
    public void UpdateGrid(Transform grid, GameObject prefab, int count,
        System.Action<int, GameObject> setter) {
        // The first min(count, childCount) children are reused, each filled by setter before it is
        // shown. Example: with 3 children, count 5 reuses 0–2 and spawns two from prefab. Count 1
        // reuses child 0 and hides 1–2. Hidden children are kept, so a later larger count reuses
        // them.
        var i = 0;

        for (; i < grid.childCount && i < count; i++) {
            var child = grid.GetChild(i);
            setter(i, child.gameObject);
            child.gameObject.SetActive(true);
        }


        if (count > grid.childCount) {
            for (; i < count; i++) {
                var child = Spawn(prefab, grid);
                setter(i, child);
                child.gameObject.SetActive(true);
            }
        } else if (grid.childCount > count) {
            for (; i < grid.childCount; i++) {
                var child = grid.GetChild(i);
                child.gameObject.SetActive(false);
            }
        }
    }
}
