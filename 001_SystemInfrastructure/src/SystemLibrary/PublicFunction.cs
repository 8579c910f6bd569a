using System;
using System.IO;

namespace SystemLibrary
{
    public static class PublicFunction
    {
        /// <summary>Appends one line, stamped with the time, to the log file at path.</summary>
        public static void WriteLog(string text, string path)
        {
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }
    }
}
