// Stands in for the LocalNotify plugin (local notifications of the device). No device here: it keeps
// what it is given in public lists.
using System.Collections.Generic;

public class LocalNotify
{
    public class Notification
    {
        public int Seconds;
        public string Text;
        public string Title;
        public string Subtitle;
    }

    private static LocalNotify _instance;

    public static LocalNotify Instance
    {
        get { return _instance ?? (_instance = new LocalNotify()); }
    }

    /// <summary>
    /// Registered, waiting for SetScheduleNotification.
    /// </summary>
    public List<Notification> Registered = new List<Notification>();

    /// <summary>
    /// Handed to the device by SetScheduleNotification, until cancelled.
    /// </summary>
    public List<Notification> Scheduled = new List<Notification>();

    /// <summary>
    /// A notification shown seconds from now.
    /// </summary>
    public void RegisterScheduleNotification(int seconds, string text, string title, string subtitle)
    {
        Registered.Add(new Notification { Seconds = seconds, Text = text, Title = title, Subtitle = subtitle });
    }

    public void SetScheduleNotification()
    {
        Scheduled.AddRange(Registered);
        Registered.Clear();
    }

    /// <summary>
    /// Drops the registered notifications not yet handed to the device.
    /// </summary>
    public void ClearAllNotifications()
    {
        Registered.Clear();
    }

    public void CancelAllNotifications()
    {
        Scheduled.Clear();
    }
}
