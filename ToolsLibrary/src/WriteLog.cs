/*
 * Appends timestamped lines to log.txt in the working directory and swallows any write failure, so
 * logging never throws to its caller.
 */
using System;
using System.IO;

namespace ToolsLibrary.util
{
    /// <summary>
    /// 写日志：追加到工作目录下的 log.txt
    /// </summary>
    public class WriteLog
    {
        private static object lockObject = new object();
        public static void WriteMsg(string msg)
        {
            // The shared static lock lets only one thread append at a time, so two messages never
            // interleave within a line.
            lock (lockObject)
            {
                try
                {
                    File.AppendAllText("log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
