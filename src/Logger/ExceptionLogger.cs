using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends one dated line per error to a log file named after the logger, beside the program.
    /// </summary>
    public class ExceptionLogger
    {
        static readonly object FileLock = new object();
        string LogFilePath;

        public ExceptionLogger(string name)
        {
            LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log");
        }

        public void LogError(string className, string method, Exception ex)
        {
            LogError(className, method, ex.GetType().FullName + ": " + ex.Message);
        }

        public void LogError(string className, string method, string message)
        {
            lock (FileLock)
            {
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + className + "." + method + ": "
                    + message.Replace(Environment.NewLine, " ") + Environment.NewLine);
            }
        }
    }
}
