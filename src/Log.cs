/*
 * Appends timestamped lines to a log file under the application's base directory, and a static
 * lock keeps concurrent writers apart. Any exception while writing is swallowed, so Print does not
 * throw to its callers.
 */
using System;
using System.IO;

namespace CS_CommonAPI
{
    /// <summary>
    /// 記錄檔
    /// </summary>
    public static class C_Log
    {
        /// <summary>
        /// 記錄檔路徑 (主程式目錄\Log\CS_CommonAPI.log)
        /// </summary>
        public static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "CS_CommonAPI.log");

        /// <summary>
        /// A single lock object is shared by every caller of Print, so appends from different
        /// threads do not interleave.
        /// </summary>
        static readonly object LockLog = new object();

        /// <summary>
        /// 寫入一行含時間的記錄
        /// </summary>
        /// <param name="Message"></param>
        public static void Print(string Message)
        {
            try
            {
                lock (LockLog)
                {
                    // Creates the Log folder on first use, and does nothing if the folder already
                    // exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + Message + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
