/*
 * Writes exception text to a log file; File.AppendAllText creates the file if it is missing, so no
 * setup is needed first.
 */
using System;
using System.IO;

namespace ZenviNo
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 把异常连同时间追加到工作目录下的 Error.log
        /// </summary>
        public static void SaveError(Exception ex)
        {
            File.AppendAllText(Path.Combine(Environment.CurrentDirectory, "Error.log"), DateTime.Now + " " + ex + Environment.NewLine);
        }
    }
}
