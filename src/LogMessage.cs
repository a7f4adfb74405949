/*
 * Stores one log entry with its type, context object, format string and arguments, stamped with
 * the UTC time of creation.
 */
using System;

[Serializable]
public class LogMessage
{
    public UnityEngine.LogType LogType;
    public DateTime TimeStampUtc;
    public UnityEngine.Object Context;
    public string Format;
    public object[] FormatArgs;

    public LogMessage(UnityEngine.LogType logType, UnityEngine.Object context, string format,
        params object[] args)
    {
        LogType = logType;
        Context = context;
        Format = format;
        FormatArgs = args;
        TimeStampUtc = DateTime.UtcNow;
    }

    /// <summary>
    /// Formatted on every read, so a format and argument mismatch throws here, not in the
    /// constructor.
    /// </summary>
    public string Text => string.Format(Format, FormatArgs);
}
