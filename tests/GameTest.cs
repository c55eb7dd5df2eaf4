using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays a fresh game: its own save folder, a fresh engine and fresh singletons, and the
/// game started the way the start starts it (GameManager on a GameObject, then frames).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "dorrimex-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Logs = new List<string>();
    protected readonly List<string> Exceptions = new List<string>();
    /// <summary>
    /// The first argument of each event a test listens to with Listen.
    /// </summary>
    protected readonly List<object> events = new List<object>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("DORRIMEX_DATA_PATH", DataPath);
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Logs.Add(condition);
        if (type == LogType.Exception)
        {
            Exceptions.Add(condition + "\n" + stackTrace);
        }
    }

    /// <summary>
    /// Starts the game on what DataPath holds (a save from an earlier StartGame, or none), with the
    /// first scene's service objects as the start creates them.
    /// </summary>
    protected GameManager StartGame()
    {
        Player.Reset();
        ModelManager.Instance = null;
        EventManager.Instance = null;
        ControllerManager.Instance = null;
        SerializeManager.Instance = null;
        PoolSpawnManager.Instance = null;
        UIManager.CurrentWindowType = WindowType.Main;
        var game = Player.LoadFirstScene();
        Player.Frame(Player.FrameTime);
        return game;
    }

    protected T Model<T>() where T : Model
    {
        return ModelManager.Instance.GetModel<T>();
    }

    protected T Config<T>(int id) where T : class, GameConfig.IConfig
    {
        return ConfigManager.Instance.GetConfig<T>(id);
    }

    protected void Dispatch<T>(T key, params object[] args)
    {
        EventManager.Instance.GetDispatcher<T>().Dispatch(key, args);
    }

    void OnEvent(object arg)
    {
        events.Add(arg);
    }

    protected void Listen<T>(T key)
    {
        EventManager.Instance.GetDispatcher<T>().AddListener(key, this, "OnEvent");
    }

    public virtual void Dispose()
    {
        Player.Reset();
        Application.logMessageReceived -= OnLog;
        UnityEngine.Purchasing.UnityPurchasing.StorePays = false;
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
        Assert.Empty(Exceptions);
    }
}
