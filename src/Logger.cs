using System;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 
/// Use...
/// 
/// Logger.Debug("Testing Logger with Debug");
/// Logger.Info("Testing Logger with Info");
/// 
/// Logger.Error("Testing Logger with Error");
/// 
/// </summary>
public static class Logger
{
    /// <summary>
    /// Type of loggers...
    /// </summary>
    public enum LoggerType
    {
        DEBUG,
        INFO,
        ERROR,
        STATS,
        DATA_COLLECTION,
        OTHERS
    }

    //To debug file
    public static string mDebugLogFilePath = "/" + "Debug.log";
    //To gather data
    public static string mDataCollectionLogFilePath = "/" + "DataCollection.log";
    public static void Debug(string jsonData)
    {

    }

    public static void RecordData(string log)
    {
    }

    public static void Info(string jsonData)
    {
       
    }

    public static void Error(string jsonData) 
    {
    
    }

    //Crash logs to catagorize...
    public static void HandleCrashLog(string logString, string stackTrace, LogType type)
    {
        // Only exceptions are treated as crashes; warnings, errors and asserts pass through
        // untouched.
        if (type == LogType.Exception) {
            JSONNode logData = JSONNode.Parse("{}");
            // The stack trace follows a fixed prefix so the entry records where the exception was
            // thrown.
            logData.Add("err", "app is crashed ! " + stackTrace);
        }
    }
}
