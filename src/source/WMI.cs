/*
 * Runs WQL queries against Windows Management Instrumentation namespaces and flattens each
 * returned object into a Struct_WMIData. Each entry holds the object's property values and CIM
 * types, keyed by property name and numbered in result order. The query methods share one loop and
 * differ only in which namespace they connect to. Separate helpers read the raw SMBIOS table: one
 * copies it into unmanaged memory along with its version and size, and the other returns it as a
 * managed byte array. A last helper asks a CIMV2 object for its owner through its GetOwner method.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Linq;
using System.Runtime.InteropServices;

namespace CS_CommonAPI
{
	/// <summary>
	/// WMI 資料結構
	/// </summary>
	public struct Struct_WMIData
	{
		/// <summary>
		/// 群組 ID
		/// </summary>
		public int GroupID { get; set; }

		/// <summary>
		/// Dict 資料
		/// </summary>
		public Dictionary<string, object> DictData { get; set; }

		/// <summary>
		/// Dict 類型
		/// </summary>
		public Dictionary<string, CimType> DictType { get; set; }
	}

	/// <summary>
	/// RAW BIOS 資料結構
	/// </summary>
	public struct Struct_RAWBIOSData
	{
		/// <summary>
		/// SMBIOS 主版本
		/// </summary>
		public byte MajorVer { get; set; }

		/// <summary>
		/// SMBIOS 次版本
		/// </summary>
		public byte MinorVer { get; set; }

		/// <summary>
		/// 資料長度
		/// </summary>
		public uint DataLen { get; set; }

		/// <summary>
		/// 資料記憶體位址
		/// </summary>
		public IntPtr RAWData { get; set; }
	}

	public static class EX_WMI
	{
		#region 查詢 WMI
		/// <summary>
		/// 查詢 WMI(Windows Management Instrumentation)
		/// </summary>
		/// <param name="QuerySyntax">查詢語句</param>
		/// <returns>查詢後資料結構</returns>
		public static List<Struct_WMIData> QueryWMI(string QuerySyntax)
		{
			// Callers get a list in every case; a blank query returns it empty without contacting
			// WMI.
			List<Struct_WMIData> WMIDataList = [];

			// 檢查查詢語句是否為 Null 或空值
			if (!string.IsNullOrWhiteSpace(QuerySyntax))
			{
				Struct_WMIData WMIData;
				// GroupID is the zero-based position of the object in the result set, e.g. the
				// third object returned gets 2, so rows with the same property names stay
				// distinguishable.
				int GroupID = 0;

				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\WMI", QuerySyntax))
				{
					// 待查詢資料寫入資料緩衝區
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						WMIData = new()
						{
							GroupID = GroupID,
							DictData = [],
							DictType = []
						};

						// 儲存查詢內容
						foreach (PropertyData Property in MO.Properties)
						{
							// Both dictionaries receive the same keys in step, so any name found
							// in DictData can also be looked up in DictType; the stored value
							// itself may be null.
							WMIData.DictData.Add(Property.Name, Property.Value);
							WMIData.DictType.Add(Property.Name, Property.Type);
						}

						// 新增查詢內容至串列
						WMIDataList.Add(WMIData);

						GroupID++;
					}
				}
			}

			return WMIDataList;
		}
		#endregion

		#region 查詢 CIMV2
		/// <summary>
		/// 查詢 CIMV2(Common Information Model Version 2)
		/// </summary>
		/// <param name="QuerySyntax">查詢語句</param>
		/// <returns>查詢後資料結構</returns>
		public static List<Struct_WMIData> QueryCIMV2(string QuerySyntax)
		{
			// Same flow as QueryWMI; only the namespace changes to root\CIMV2.
			List<Struct_WMIData> WMIDataList = [];

			// 檢查查詢語句是否為 Null 或空值
			if (!string.IsNullOrWhiteSpace(QuerySyntax))
			{
				Struct_WMIData WMIData;
				int GroupID = 0;

				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\CIMV2" , QuerySyntax))
				{
					// 待查詢資料寫入資料緩衝區
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						WMIData = new()
						{
							GroupID = GroupID,
							DictData = [],
							DictType = []
						};

						// 儲存查詢內容
						foreach (PropertyData Property in MO.Properties)
						{
							WMIData.DictData.Add(Property.Name, Property.Value);
							WMIData.DictType.Add(Property.Name, Property.Type);
						}

						// 新增查詢內容至串列
						WMIDataList.Add(WMIData);

						GroupID++;
					}
				}
			}

			return WMIDataList;
		}

		/// <summary>
		/// 查詢 CIMV2(Common Information Model Version 2)
		/// </summary>
		/// <param name="ExternalPath">外部路徑</param>
		/// <param name="QuerySyntax">查詢語句</param>
		/// <returns>查詢後資料結構</returns>
		public static List<Struct_WMIData> QueryCIMV2(string ExternalPath, string QuerySyntax)
		{
			// ExternalPath is appended as a child of root\CIMV2, e.g. an ExternalPath of X
			// connects to root\CIMV2\X.
			List<Struct_WMIData> WMIDataList = [];

			// 檢查查詢語句是否為 Null 或空值
			if (!string.IsNullOrWhiteSpace(QuerySyntax))
			{
				Struct_WMIData WMIData;
				int GroupID = 0;

				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\CIMV2" + @"\" + ExternalPath, QuerySyntax))
				{
					// 待查詢資料寫入資料緩衝區
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						WMIData = new()
						{
							GroupID = GroupID,
							DictData = [],
							DictType = []
						};

						// 儲存查詢內容
						foreach (PropertyData Property in MO.Properties)
						{
							WMIData.DictData.Add(Property.Name, Property.Value);
							WMIData.DictType.Add(Property.Name, Property.Type);
						}

						// 新增查詢內容至串列
						WMIDataList.Add(WMIData);

						GroupID++;
					}
				}
			}

			return WMIDataList;
		}
		#endregion

		#region 查詢外部路徑
		/// <summary>
		/// 查詢外部路徑
		/// </summary>
		/// <param name="ExternalPath">外部路徑</param>
		/// <param name="QuerySyntax">查詢語句</param>
		/// <returns>查詢後資料結構</returns>
		public static List<Struct_WMIData> QueryExternal(string ExternalPath, string QuerySyntax)
		{
			// Here ExternalPath sits directly under root, so any top-level namespace can be
			// queried.
			List<Struct_WMIData> WMIDataList = [];

			// 檢查查詢語句是否為 Null 或空值
			if (!string.IsNullOrWhiteSpace(QuerySyntax))
			{
				Struct_WMIData WMIData;
				int GroupID = 0;

				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\" + ExternalPath, QuerySyntax))
				{
					// 待查詢資料寫入資料緩衝區
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						WMIData = new()
						{
							GroupID = GroupID,
							DictData = new Dictionary<string, object>(),
							DictType = new Dictionary<string, CimType>()
						};

						// 儲存查詢內容
						foreach (PropertyData Property in MO.Properties)
						{
							WMIData.DictData.Add(Property.Name, Property.Value);
							WMIData.DictType.Add(Property.Name, Property.Type);
						}

						// 新增查詢內容至串列
						WMIDataList.Add(WMIData);

						GroupID++;
					}
				}
			}

			return WMIDataList;
		}
		#endregion

		#region 查詢 RAW BIOS 資料
		/// <summary>
		/// 查詢 RAW BIOS 資料
		/// </summary>
		/// <param name="RAWBIOSData">RAW BIOS 記憶體位址</param>
		/// <return>函式執行成功與否</return>
		public static bool QueryRAWBIOSData(out Struct_RAWBIOSData RAWBIOSData)
		{
			// RAWData starts as IntPtr.Zero and stays zero when no table or an empty one is found,
			// while the method still returns true; callers must check it before use.
			RAWBIOSData = new() { RAWData = IntPtr.Zero };

			try
			{
				byte[] Buffer = null;

				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\WMI", @"SELECT SmbiosMajorVersion, SmbiosMinorVersion, SMBiosData, Size FROM MSSmBios_RawSMBiosTables"))
				{
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						foreach (PropertyData Property in MO.Properties)
						{
							switch (Property.Name)
							{
								case "SmbiosMajorVersion":
									RAWBIOSData.MajorVer = Convert.ToByte(Property.Value);
									break;
								case "SmbiosMinorVersion":
									RAWBIOSData.MinorVer = Convert.ToByte(Property.Value);
									break;
								case "SMBiosData":
									Buffer = (byte[])Property.Value;
									break;
								case "Size":
									RAWBIOSData.DataLen = Convert.ToUInt32(Property.Value);
									break;
							}
						}

						if (RAWBIOSData.DataLen > 0 && Buffer != null)
						{
							// Both the allocation and the copy use Size as the byte count. The
							// unmanaged block is not released here, so the caller owns RAWData and
							// must free it with Marshal.FreeHGlobal.
							RAWBIOSData.RAWData = Marshal.AllocHGlobal((int)RAWBIOSData.DataLen);
							Marshal.Copy(Buffer, 0, RAWBIOSData.RAWData, (int)RAWBIOSData.DataLen);
						}

						// Only the first returned table instance is read.
						break;
					}
				}
			}
			catch
			{
				// Any WMI or conversion failure is reported only as false; fields assigned before
				// the failure keep their values.
				return false;
			}

			return true;
		}
		#endregion

		#region 查詢 BIOS 資料
		/// <summary>
		/// 查詢 BIOS 資料
		/// </summary>
		/// <return>BIOS 緩衝資料</return>
		public static byte[] QueryBIOSData()
		{
			// Stays null when no instance is returned or the query throws, since exceptions are
			// swallowed below.
			byte[] QueryDatas = null;

			try
			{
				//搜尋 WMI 管理物件內容
				using (ManagementObjectSearcher MOSWMI = new(@"root\WMI", @"SELECT SMBiosData FROM MSSmBios_RawSMBiosTables"))
				{
					foreach (ManagementObject MO in MOSWMI.Get())
					{
						foreach (PropertyData Property in MO.Properties)
						{
							switch (Property.Name)
							{
								case "SMBiosData":
									// If several instances are returned, the array from the last
									// one is kept.
									QueryDatas = (byte[])Property.Value;
									break;
							}
						}
					}
				}
			}
			catch
			{
			}

			return QueryDatas;
		}
		#endregion

		#region 查詢持有者
		/// <summary>
		/// 查詢持有者
		/// </summary>
		/// <param name="ClassName">類別名稱</param>
		/// <param name="Filter">篩選條件</param>
		/// <returns>持有者名稱</returns>
		public static string GetOwner(string ClassName, string Filter)
		{
			try
			{
				// ClassName and Filter are joined straight into the WQL text, so Filter must be a
				// complete WHERE condition, e.g. "ProcessId = 4".
				using var query = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM " + ClassName + " WHERE " + Filter);

				if (query != null)
				{
					using var Results = query.Get();
					// Only the first matching object is asked for its owner.
					using var ProcessInfo = Results.OfType<ManagementObject>().FirstOrDefault();

					if (ProcessInfo != null)
					{
						// InvokeMethod writes GetOwner's two output parameters back into this
						// array in place, with the user name at index 0 and the domain at index 1.
						object[] args = new string[2];
						int ReturnValue = Convert.ToInt32(ProcessInfo.InvokeMethod("GetOwner", args));

						if (ReturnValue == 0)
							return string.Join("\\", args.Reverse().ToArray());
					}
				}
			}
			catch (Exception)
			{
			}

			// A missing match, a non-zero return code, or any exception all yield an empty string.
			return "";
		}
		#endregion
	}
}
