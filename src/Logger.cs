using System;

/// <summary>
/// Per-class log wrapper: each line carries its level and the class name and goes to the Unity console.
/// Lines more verbose than Logger.level are dropped.
/// </summary>
public class Logger
{
    /// <summary>
    /// The most verbose level still written; NONE silences every logger.
    /// </summary>
    public static LogLevels level = LogLevels.INFO;

    private readonly string className;

    public Logger(Type type)
    {
        className = type.Name;
    }

    public void Error(string message)
    {
        Log(LogLevels.ERROR, message);
    }

    public void Warn(string message)
    {
        Log(LogLevels.WARN, message);
    }

    public void Info(string message)
    {
        Log(LogLevels.INFO, message);
    }

    public void Debug(string message)
    {
        Log(LogLevels.DEBUG, message);
    }

    public void Verbose(string message)
    {
        Log(LogLevels.VERBOSE, message);
    }

    private void Log(LogLevels messageLevel, string message)
    {
        if (messageLevel <= level)
        {
            UnityEngine.Debug.Log(messageLevel + " " + className + ": " + message);
        }
    }
}
