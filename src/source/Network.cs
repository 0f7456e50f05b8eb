/*
 * Wraps Windows firewall rule changes and an IPv4 TCP connection listing, and also declares a
 * socket receive state holder. SetFirewall runs netsh advfirewall with generated arguments and
 * waits for it to finish. GetAllTcpConnections calls GetExtendedTcpTable twice, first for the size
 * and then to fill the table, and marshals each row into a list. Both methods log failures through
 * C_Log instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace CS_CommonAPI
{
	/// <summary>
	/// 網路設定
	/// </summary>
	public static class C_Network
	{
		/// <summary>
		/// 新增(true)或刪除(false)防火牆的輸入允許規則
		/// </summary>
		/// <param name="IsAdd">新增或刪除</param>
		/// <param name="RuleName">規則名稱</param>
		/// <param name="Port">Port</param>
		/// <param name="Protocol">tcp / udp</param>
		public static void SetFirewall(bool IsAdd, string RuleName, int Port, string Protocol)
		{
			// For example, (true, "Svc", 8080, "tcp") produces: advfirewall firewall add rule
			// name="Svc" dir=in action=allow protocol=tcp localport=8080. A delete matches on
			// name, protocol and port.
			string Arguments = IsAdd
				? string.Format("advfirewall firewall add rule name=\"{0}\" dir=in action=allow protocol={1} localport={2}", RuleName, Protocol, Port)
				: string.Format("advfirewall firewall delete rule name=\"{0}\" protocol={1} localport={2}", RuleName, Protocol, Port);

			try
			{
				using (Process NetSh = Process.Start(new ProcessStartInfo("netsh", Arguments) { CreateNoWindow = true, UseShellExecute = false }))
				{
					// Blocks the caller until netsh has finished.
					NetSh.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				C_Log.Print("Set firewall [" + RuleName + "]: " + ex.Message);
			}
		}
	}

	public static class EX_Network
	{
		const int AF_INET = 2;

		[DllImport("iphlpapi.dll", SetLastError = true)]
		static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, TCP_TABLE_CLASS tblClass, uint reserved);

		/// <summary>
		/// 取得所有IPv4 TCP連線與所屬PID
		/// </summary>
		/// <returns>TCP連線列表</returns>
		public static List<MIB_TCPROW_OWNER_PID> GetAllTcpConnections()
		{
			List<MIB_TCPROW_OWNER_PID> TcpRows = [];
			IntPtr TableBuffer = IntPtr.Zero;

			try
			{
				int BufferLen = 0;
				// With a null buffer, this call only writes the required byte count into
				// BufferLen.
				GetExtendedTcpTable(IntPtr.Zero, ref BufferLen, true, AF_INET, TCP_TABLE_CLASS.TCP_TABLE_OWNER_PID_ALL, 0);
				TableBuffer = Marshal.AllocHGlobal(BufferLen);

				// A result of 0 means the buffer was filled. If the table grew between the two
				// calls, the call fails and the list stays empty.
				if (GetExtendedTcpTable(TableBuffer, ref BufferLen, true, AF_INET, TCP_TABLE_CLASS.TCP_TABLE_OWNER_PID_ALL, 0) == 0)
				{
					MIB_TCPTABLE_OWNER_PID Table = Marshal.PtrToStructure<MIB_TCPTABLE_OWNER_PID>(TableBuffer);
					// Rows follow the dwNumEntries header. They are read starting at the offset of
					// the "table" field, and each step advances by one row size.
					IntPtr RowPtr = TableBuffer + (int)Marshal.OffsetOf<MIB_TCPTABLE_OWNER_PID>("table");

					for (int i = 0; i < Table.dwNumEntries; i++)
					{
						TcpRows.Add(Marshal.PtrToStructure<MIB_TCPROW_OWNER_PID>(RowPtr));
						RowPtr += Marshal.SizeOf<MIB_TCPROW_OWNER_PID>();
					}
				}
			}
			catch (Exception ex)
			{
				C_Log.Print("Get TCP connections: " + ex.Message);
			}
			finally
			{
				if (TableBuffer != IntPtr.Zero)
					Marshal.FreeHGlobal(TableBuffer);
			}

			// The list is empty whenever the query or the marshalling failed.
			return TcpRows;
		}
	}

	/// <summary>
	/// Socket 接收狀態
	/// </summary>
	public class StateObject
	{
		public Socket WorkSocket = null;
		public byte[] Buffer_L1 = new byte[DataCenter.BufferSize];
		/// <summary>
		/// Starts as an empty array rather than null.
		/// </summary>
		public byte[] Buffer_L2 = new byte[0];
	}
}
