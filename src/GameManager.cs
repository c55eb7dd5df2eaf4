/*
 * Starts the game and drives its lifecycle. It caches the assembly's types for reflection-based
 * discovery, sets up the application in Awake, loads saved data and settles the start-guide state.
 * It then forwards each frame's deltaTime to SingletonManager, and saves on pause or quit when
 * SaveData is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public class GameManager : GameBehaviour
{
    public bool isDebug;
    public bool SaveData = true;
    #region 基础

    /// <summary>
    /// Runs once before the class is first used, so types is filled before any GetSubTypes call.
    /// </summary>
    static GameManager()
    {
        assembly = Assembly.GetExecutingAssembly();
        types = assembly.GetTypes();
    }
    public static Assembly assembly { get; private set; }
    public static Type[] types { get; private set; }


    /// <summary>
    /// IsSubclassOf leaves out T itself and matches indirect descendants, abstract ones included.
    /// For an interface T the list comes back empty.
    /// </summary>
    public static List<Type> GetSubTypes<T>()
    {
        var subTypes = new List<Type>();
        var baseType = typeof(T);

        foreach (var type in types)
        {
            if (type.IsSubclassOf(baseType))
            {
                subTypes.Add(type);
            }
        }

        return subTypes;
    }
    #endregion 基础

    public static GameManager Instance;

    protected override void Awake()
    {
        // The stopwatch covers base.Awake and InitGame, and the elapsed milliseconds are printed
        // afterwards.
        Stopwatch sw = new Stopwatch();
        sw.Start();
        base.Awake();
        Application.runInBackground = false;
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
        Instance = this;
        InitGame();
        sw.Stop();
        print("初始化时间为：" + sw.ElapsedMilliseconds);
        print("本地时间 " + DateTime.Now);
        print("世界时间 " + DateTime.UtcNow);
        Dorrimex.Analysis.AnalysisManager.Instance.Event("GameLaunch", "LocalTime", TimeManager.Now);
    }
    /// <summary>
    /// 初始化游戏
    /// </summary>
    private void InitGame()
    {
        bool isNeedOldVersionGuide = false;
        var serializeManager = SerializeManager.Instance;
        if (SaveData)
        {
            isNeedOldVersionGuide = SerializeManager.Instance.LoadData();
        }

        string guideID = "StartGuide";       
        // If StartGuide is unfinished, a non-empty saved Version clears every model. An empty
        // Version with a true LoadData result instead marks the guide finished and keeps the data.
        if (!GetModel<GuideModel>().IsFinished(guideID))
        {
            if (SerializeManager.Instance.Version != string.Empty)
            {
                ModelManager.Instance.ClearAllModel();
                Log("新手引导未完成，清除数据");
            }
            else if(isNeedOldVersionGuide)
            {
                GetModel<GuideModel>().FinishGuide(guideID);
                Log("旧版新手引导未完成，标记完成！");
            }
        }

        // The locals are unused; these lines only read each singleton's Instance during startup.
        var resourcesManager = ResourcesManager.Instance;
        var poolSpawnManager = PoolSpawnManager.Instance;

        var controllerManager = ControllerManager.Instance;
    }

    void Update()
    {
        SingletonManager.Instance.Update(Time.deltaTime);
    }

    private void OnApplicationQuit()
    {
        Log("OnApplicationQuit");
        // Listeners get the quit event before the save, so changes they make are included in it.
        Dispatch(ApplicationEvent.OnApplicationQuit);
        if (SaveData)
        {
            SerializeManager.Instance.SaveData();
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        Log("OnApplicationPause , isPause = " + isPause);
        Dispatch(ApplicationEvent.OnApplicationPause, isPause);
        // Saves only when pausing, not when resuming.
        if (isPause && SaveData)
        {
            SerializeManager.Instance.SaveData();
        }
    }
}
