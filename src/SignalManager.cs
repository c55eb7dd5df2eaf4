/*
 * Keeps one lazily created instance per SignalBase subtype: GetSignal returns the cached instance,
 * or creates one through its parameterless constructor and caches it.
 */
using System;
using System.Collections.Generic;


class SignalManager : Singleton<SignalManager>
{
    Dictionary<System.Type, SignalBase> signals = new Dictionary<Type, SignalBase>();
    public override void Init()
    {
        base.Init();
    }
    public T GetSignal<T>() where T : SignalBase
    {
        Type t = typeof(T);
        if (signals.ContainsKey(t))
        {
            return signals[t] as T;
        }

        var v = Activator.CreateInstance(t) as T;
        signals[t] = v;
        return v;

    }
}
