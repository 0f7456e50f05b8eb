/*
 * Reads a platform description and a package list from the two JSON files named on the command
 * line, and attaches the package list to the platform info. It then prints, for each defined
 * package component, whether EX_Support reports that component as supported. Returns 1 on a wrong
 * argument count or unreadable input, and 0 otherwise.
 */
using System;
using System.IO;

namespace CS_CommonAPI.Example
{
    /// <summary>
    /// 列出Package定義的每個元件在此平台是否支援
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono Example.exe <platform.json> <packages.json>");
                return 1;
            }

            Struct_PlatformInfo PlatformInfo = EX_JSON.JSONDeSerializer<Struct_PlatformInfo>(File.ReadAllText(args[0]));
            PackageDataV1 PackageData = EX_JSON.JSONDeSerializer<PackageDataV1>(File.ReadAllText(args[1]));
            // The null-conditional check also rejects a missing DefinePackage list, so the foreach
            // below never walks a null collection.
            if (PlatformInfo == null || PackageData?.DefinePackage == null)
            {
                Console.WriteLine("cannot read the platform or the package file.");
                return 1;
            }

            // The package list is attached before EX_Support is constructed, so the checker
            // receives platform info that already carries the packages.
            PlatformInfo.PackageData = PackageData;
            EX_Support Support = new EX_Support(PlatformInfo);

            foreach (PackageDetailV1 Package in PackageData.DefinePackage)
                Console.WriteLine(Package.Component + " : " + (Support.ParseIsSupport(Package.Component) ? "supported" : "not supported"));

            return 0;
        }
    }
}
