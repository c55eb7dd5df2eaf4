using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

/// <summary>
/// The method listens for the key (an enum value or a string); higher priority runs first.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class ListenEventTypeAttribute : Attribute
{
    public object Key { get; private set; }
    public int Priority { get; private set; }

    public ListenEventTypeAttribute(object key, int priority = 0)
    {
        Key = key;
        Priority = priority;
    }
}

/// <summary>
/// ListenEventType with priority 0.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class ListenEventAttribute : ListenEventTypeAttribute
{
    public ListenEventAttribute(object key) : base(key)
    {
    }
}

/// <summary>
/// The method, which takes no arguments, listens for every key of the enum.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class ListenAllEventAttribute : Attribute
{
    public Type EnumType { get; private set; }

    public ListenAllEventAttribute(Type enumType)
    {
        EnumType = enumType;
    }
}

/// <summary>
/// Marks an enum whose values are event keys.
/// </summary>
[AttributeUsage(AttributeTargets.Enum)]
public class EventTagAttribute : Attribute
{
}

/// <summary>
/// The listeners of one key type. Dispatch calls the listeners of the key, highest priority
/// first; a handler returning true stops the lower ones. Arguments are fitted to each handler by
/// position: extra ones are dropped, missing ones take the parameter's default.
/// </summary>
public class EventDispatcher
{
    class Listener
    {
        public bool all;
        public object key;
        public object target;
        public MethodInfo method;
        public int priority;
        public bool removed;
    }

    List<Listener> listeners = new List<Listener>();

    /// <summary>
    /// Adds the target's method of that name (private ones and those of base classes included).
    /// </summary>
    public void AddListener(object key, object target, string method)
    {
        AddListener(key, target, EventListener.FindMethod(target.GetType(), method), 0);
    }

    public void AddListener(object key, object target, MethodInfo method, int priority)
    {
        listeners.Add(new Listener() { key = key, target = target, method = method, priority = priority });
    }

    /// <summary>
    /// Adds a listener for every key of this dispatcher.
    /// </summary>
    public void AddAllListener(object target, MethodInfo method)
    {
        listeners.Add(new Listener() { all = true, target = target, method = method });
    }

    public void RemoveAllListener(object target)
    {
        foreach (var listener in listeners.Where(l => l.target == target))
        {
            listener.removed = true;
        }
        listeners.RemoveAll(l => l.target == target);
    }

    public void Dispatch(object key, object[] args)
    {
        // A snapshot, as handlers add, remove and dispatch while it runs.
        var targets = listeners.Where(l => l.all || Equals(l.key, key)).ToList();
        targets.Sort((a, b) => b.priority.CompareTo(a.priority));

        foreach (var listener in targets)
        {
            if (listener.removed)
            {
                continue;
            }

            var unityObject = listener.target as UnityEngine.Object;
            if (listener.target is UnityEngine.Object && !unityObject)
            {
                RemoveAllListener(listener.target);
                continue;
            }

            object result;
            try
            {
                result = listener.method.Invoke(listener.target, Fit(listener.method, listener.all ? new object[0] : args));
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }

            if (result is bool && (bool)result)
            {
                break;
            }
        }
    }

    static object[] Fit(MethodInfo method, object[] args)
    {
        var parameters = method.GetParameters();
        var ret = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            var type = parameters[i].ParameterType;
            if (args != null && i < args.Length)
            {
                var arg = args[i];
                if (arg != null && !type.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    arg = type.IsEnum ? Enum.ToObject(type, arg) : Convert.ChangeType(arg, type);
                }
                ret[i] = arg;
            }
            else if (parameters[i].HasDefaultValue)
            {
                ret[i] = parameters[i].DefaultValue;
            }
            else
            {
                ret[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
        return ret;
    }
}

/// <summary>
/// Registers an object's [ListenEventType], [ListenEvent] and [ListenAllEvent] methods, those of
/// its base classes included, and removes them again.
/// </summary>
public class EventListener
{
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    object target;
    bool registered;
    HashSet<EventDispatcher> dispatchers = new HashSet<EventDispatcher>();

    public EventListener(object target)
    {
        this.target = target;
    }

    public static MethodInfo FindMethod(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var method = type.GetMethod(name, Flags);
            if (method != null)
            {
                return method;
            }
        }
        return null;
    }

    /// <summary>
    /// Only the first call registers.
    /// </summary>
    public void Register()
    {
        if (registered)
        {
            return;
        }
        registered = true;

        var events = Singleton<EventManager>.Instance;
        // An override is registered once, under its most derived declaration.
        var seen = new HashSet<MethodInfo>();
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            foreach (var method in type.GetMethods(Flags))
            {
                if (!seen.Add(method.GetBaseDefinition()))
                {
                    continue;
                }

                foreach (ListenEventTypeAttribute attr in method.GetCustomAttributes(typeof(ListenEventTypeAttribute), false))
                {
                    var dispatcher = events.GetDispatcher(attr.Key.GetType());
                    dispatcher.AddListener(attr.Key, target, method, attr.Priority);
                    dispatchers.Add(dispatcher);
                }

                foreach (ListenAllEventAttribute attr in method.GetCustomAttributes(typeof(ListenAllEventAttribute), false))
                {
                    var dispatcher = events.GetDispatcher(attr.EnumType);
                    dispatcher.AddAllListener(target, method);
                    dispatchers.Add(dispatcher);
                }
            }
        }
    }

    /// <summary>
    /// Removes every listener of the object for good.
    /// </summary>
    public void DeRegister()
    {
        foreach (var dispatcher in dispatchers)
        {
            dispatcher.RemoveAllListener(target);
        }
        dispatchers.Clear();
        registered = true;
    }
}

/// <summary>
/// An event key chosen in the editor: the key type's full name and the member's name.
/// </summary>
[Serializable]
public class EventItem
{
    public string typeName;
    public string valueName;

    public Type Type
    {
        get { return typeName.GetTypeByName(); }
    }

    public object Value
    {
        get { return Enum.Parse(Type, valueName); }
    }
}
