using System;
using System.IO;

/// <summary>
/// Appends error entries to a log file.
/// </summary>
internal static class LogWriter
{
    /// <summary>
    /// Appends one dated entry with the message and the stack trace to the file.
    /// </summary>
    public static void write(string file, string message, string stackTrace)
    {
        File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message
            + Environment.NewLine + stackTrace + Environment.NewLine);
    }
}
