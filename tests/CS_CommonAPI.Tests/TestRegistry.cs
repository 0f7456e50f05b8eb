/*
 * Sets one HKLM value for the span of a using block and records the shallowest key on its path
 * that did not exist, so that Dispose removes the keys it added, or only the value when the whole
 * path already existed.
 */
using System;
using Microsoft.Win32;

namespace CS_CommonAPI.Tests
{
    /// <summary>
    /// Writes one HKLM value and, on Dispose, removes it and the keys that it created.
    /// </summary>
    sealed class TestRegistry : IDisposable
    {
        public const string Product = @"SOFTWARE\PELRAVEL\PELRAVEL Center\";

        readonly string KeyPath;
        readonly string Name;
        readonly string CreatedKey;

        public TestRegistry(string Path, string ValueName, object Value)
        {
            KeyPath = Path;
            Name = ValueName;
            string[] Parts = Path.Split('\\');
            // Prefixes are opened shortest first and the loop stops at the first missing one: for
            // Product + "BaseInfo" with only SOFTWARE\PELRAVEL present, CreatedKey is
            // SOFTWARE\PELRAVEL\PELRAVEL Center, whose tree Dispose deletes.
            for (int i = 1; i <= Parts.Length && CreatedKey == null; i++)
            {
                string Sub = string.Join("\\", Parts, 0, i);
                using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(Sub))
                    if (Key == null)
                        CreatedKey = Sub;
            }
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(Path))
                Key.SetValue(Name, Value);
        }

        public void Dispose()
        {
            if (CreatedKey != null)
                Registry.LocalMachine.DeleteSubKeyTree(CreatedKey, false);
            else
                using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(KeyPath, true))
                    Key?.DeleteValue(Name, false);
        }
    }
}
