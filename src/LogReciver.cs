/*
 * Routes each Unity log message to one of four static handlers by log type, passing the message
 * text and stack trace; the static constructor installs the handlers and the subscription.
 */
using UnityEngine;

public static class LogReciver {
    public static System.Action<string,string> OnLog;
    public static System.Action<string,string> OnLogError;
    public static System.Action<string,string> OnLogWarning;
    public static System.Action<string,string> OnLogException;

    static LogReciver() {
        // Empty delegates let the callback invoke each handler without a null check.
        OnLog = (a,b) => {};
        OnLogError = (a,b) => {};
        OnLogWarning = (a,b) => {};
        OnLogException = (a,b) => {};
        // Runs only once the class is first touched, so earlier log messages are not forwarded.
        Application.logMessageReceived += OnLogCallbackHandler;
    }

    static void OnLogCallbackHandler(string condition, string stackTrace, LogType type) {
        // LogType.Assert matches no case and is dropped.
        switch (type) {
            case LogType.Log:
                OnLog(condition, stackTrace);
                break;
            case LogType.Error:
                OnLogError(condition, stackTrace);
                break;
            case LogType.Warning:
                OnLogWarning(condition, stackTrace);
                break;
            case LogType.Exception:
                OnLogException(condition, stackTrace);
                break;
        }
    }
}
