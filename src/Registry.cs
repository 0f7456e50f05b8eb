/*
 * Reads values from HKEY_LOCAL_MACHINE, either under a fixed product key prefix or under an
 * arbitrary path. Each public reader goes through GetValue and converts the raw object. Any
 * exception is logged and replaced with 0 for integers or an empty string for strings.
 */
using System;
using Microsoft.Win32;

namespace CS_CommonAPI
{
    /// <summary>
    /// 登錄檔讀取 (HKLM)
    /// </summary>
    public static class C_Registry
    {
        /// <summary>
        /// 產品登錄檔路徑
        /// </summary>
        const string ProductKeyPath = @"SOFTWARE\PELRAVEL\PELRAVEL Center\";

        /// <summary>
        /// 讀取產品登錄檔整數值，不存在時為0
        /// </summary>
        /// <param name="SubKey"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static int GetKeyIntValue(string SubKey, string Name)
        {
            try
            {
                // A missing key or value makes GetValue return null, and Convert.ToInt32(null)
                // gives 0 without throwing. Only non-numeric data or access errors reach the
                // catch.
                return Convert.ToInt32(GetValue(ProductKeyPath + SubKey, Name));
            }
            catch (Exception e)
            {
                C_Log.Print("Registry [" + SubKey + "\\" + Name + "] : " + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// 讀取產品登錄檔字串值，不存在時為""
        /// </summary>
        /// <param name="SubKey"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string GetKeyValue(string SubKey, string Name)
        {
            // The prefix already ends in a backslash, so SubKey is appended as-is and should not
            // start with one.
            return GetExternKeyValue(ProductKeyPath + SubKey, Name);
        }

        /// <summary>
        /// 讀取HKLM\Path字串值，不存在時為""
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string GetExternKeyValue(string Path, string Name)
        {
            try
            {
                // Convert.ToString of a null object returns an empty string, so a missing value
                // yields "" without any log entry.
                return Convert.ToString(GetValue(Path, Name));
            }
            catch (Exception e)
            {
                C_Log.Print("Registry [" + Path + "\\" + Name + "] : " + e.Message);
                return "";
            }
        }

        /// <summary>
        /// OpenSubKey returns null for a missing path, and the ?. operator turns that into a null
        /// result. The key is opened read-only and disposed after the single read.
        /// </summary>
        static object GetValue(string Path, string Name)
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(Path))
            {
                return Key?.GetValue(Name);
            }
        }
    }
}
