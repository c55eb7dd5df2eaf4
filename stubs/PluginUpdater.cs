// Not a stand-in for a plugin: the hidden object whose Update drives the plugin stand-ins (DOTween's
// tweens, the store's answers) with the engine's frames. Created lazily, kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginUpdater : MonoBehaviour
{
    private static PluginUpdater _instance;
    private static List<Action> _nextFrame = new List<Action>();

    /// <summary>
    /// Runs every frame with Time.deltaTime.
    /// </summary>
    public static event Action<float> Tick;

    /// <summary>
    /// Raised when the updater is destroyed (the engine was reset), so the stand-ins drop their work.
    /// </summary>
    public static event Action Cleared;

    public static void Ensure()
    {
        if (_instance == null)
        {
            var go = new GameObject("[PluginUpdater]");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<PluginUpdater>();
        }
    }

    /// <summary>
    /// Runs the action at the next frame's Update.
    /// </summary>
    public static void NextFrame(Action action)
    {
        Ensure();
        _nextFrame.Add(action);
    }

    private void Update()
    {
        var actions = _nextFrame;
        _nextFrame = new List<Action>();
        foreach (var action in actions)
        {
            action();
        }
        if (Tick != null)
        {
            Tick(Time.deltaTime);
        }
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
            _nextFrame.Clear();
            if (Cleared != null)
            {
                Cleared();
            }
        }
    }
}
