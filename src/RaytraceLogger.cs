/*
 * In debug builds, installs itself as Unity's log handler. It forwards each message and exception
 * to the previous handler and also stores them in public lists, which typed filter properties
 * query. Awake keeps one instance: a second copy destroys its own game object. In non-debug builds
 * it neither registers nor sets Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using UnityEngine;
using Object = UnityEngine.Object;

public class RaytraceLogger : MonoBehaviour, ILogHandler
{
    public List<LogMessage> LogMessages = new List<LogMessage>();
    public List<Exception> Exceptions = new List<Exception>();
    public static RaytraceLogger Instance { get; private set; }
    static ILogHandler _defaultLogHandler;

    void Awake()
    {
        if (!Debug.isDebugBuild)
        {
            return;
        }
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(true);
        
            Instance = this;

            // The previous handler is captured before the swap so messages still reach the
            // console; capturing it afterwards would make the logger forward to itself.
            _defaultLogHandler = Debug.logger.logHandler;
            Debug.logger.logHandler = this;
            Debug.Log("Raytrace Logger Initialized");
        }
    }

	public void DebugCall()
	{
	}

    public LogMessage[] ErrorsOnly => Filter(LogType.Error);

    public LogMessage[] AssertsOnly => Filter(LogType.Assert);

    public LogMessage[] WarningsOnly => Filter(LogType.Warning);

    public LogMessage[] LogOnly => Filter(LogType.Log);
    public LogMessage[] ExceptionOnly => Filter(LogType.Exception);

    LogMessage[] Filter(LogType type)
    {
        // Scans the whole list on each property read, so the cost grows with the number of stored
        // messages.
        return LogMessages.Where(m=>m.LogType==type).ToArray();
    }
    
    public void LogFormat(LogType logType, Object context, string format, params object[] args)
    {
        if (_defaultLogHandler != null)
        {
            _defaultLogHandler.LogFormat(logType, context, format, args);
        }

        LogMessages.Add(new LogMessage(logType, context, format, args));

        switch (logType)
        {
        case LogType.Error:
            break;
        case LogType.Assert:
                break;
        case LogType.Warning:
                break;
        case LogType.Log:
            break;
        case LogType.Exception:
                break;
        }
    }

    public void LogException(Exception exception, Object context)
    {
        if (_defaultLogHandler != null)
        {
            _defaultLogHandler.LogException(exception, context);
        }

        Exceptions.Add(exception);
    }
}
