/*
 * Tracks network time by fetching a server timestamp once and then advancing it by the real time
 * elapsed since that fetch, alongside a static Now taken from UnbiasedTime.
 */
using UnityEngine;
using System.Collections;
using System;

public class TimeManager : Singleton<TimeManager>
{
    Coroutine timeCoroutine;
    const string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";

    public TimeManager()
    {
    }

    public static DateTime Now => UnbiasedTime.Instance.Now();

    public bool HaveSyncTime { get; set; } = false;

    public DateTime LastSyncTime { get; set; }

    public float LastSyncGameTime { get; set; }

    /// <summary>
    /// Example: synced at realtimeSinceStartup 10 and read at 70 gives LastSyncTime plus 60
    /// seconds; the value means something only once HaveSyncTime is true.
    /// </summary>
    public DateTime NetTime => LastSyncTime.AddSeconds(Time.realtimeSinceStartup - LastSyncGameTime);

    void SyncTime()
    {
        // Starts at most one fetch at a time, and none after a successful sync.
        if (timeCoroutine == null && !HaveSyncTime)
        {
            timeCoroutine = StartCoroutine(GetInternetTime());
        }
    }

    IEnumerator GetInternetTime()
    {
        WWW www = new WWW(timeURL);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            LastSyncTime = DateTime.Parse(www.text);
            LastSyncGameTime = Time.realtimeSinceStartup;
            HaveSyncTime = true;
        }
        else
        {
            Log(www.error);
        }
        timeCoroutine = null;
    }
}
