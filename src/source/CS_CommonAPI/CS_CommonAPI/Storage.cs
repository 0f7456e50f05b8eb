using Microsoft.CSharp;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;


namespace CS_CommonAPI
{
    #region === CS_ZeroFrozr ###
    /// <summary>
    /// Serialized keys are SUP, DEF_ON and MODE. Property names can change freely, but changing a
    /// Name stops data written under the old key from matching.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class cls_ZeroFrozr
    {
        [global::System.Runtime.Serialization.DataMember(Name = "SUP")]
        public bool Support { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "DEF_ON")]
        public bool DefaultOn { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "MODE")]
        public List<cls_ZF_Mode> Mode { get; set; }

        public cls_ZeroFrozr() { }
    }
    #endregion === CS_ZeroFrozr ###

    #region === CS_Feature_Support ###
    /// <summary>
    /// The first three members are ints and the last two are bools, so serialized data must give
    /// numbers for CB, FM and SCCEF and true or false for DCCM and GFT.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class cls_Feature_Support
    {
        [global::System.Runtime.Serialization.DataMember(Name = "CB")]
        public int Cooler_Boost { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "FM")]
        public int Fan_Monitor { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "SCCEF")]
        public int Sync_CC_Engine_FAN { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "DCCM")]
        public bool DC_Creator_Mode { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "GFT")]
        public bool Graphics_Fan_Tool { get; set; }

        public cls_Feature_Support() { }
    }
    #endregion === CS_Feature_Support ###

    #region === CS_VGADataV2 ###
    /// <summary>
    /// No property has an initializer, so every list and nested object stays null until it is
    /// assigned or filled by deserialization; check before indexing.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class Class_VGADataV2
    {
        [global::System.Runtime.Serialization.DataMember(Name = "HWID")]
        public string HWID { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "NAME")]
        public string Name { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "RULE")]
        public int iRule { get; set; }

        #region == OC_TAB == 
        [global::System.Runtime.Serialization.DataMember(Name = "GF")]
        public List<int> GpuClock { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "DGF")]
        public int DefaultGpuClock { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MF")]
        public List<int> MemoryClock { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "DMF")]
        public int DefaultMemoryClock { get; set; }

        /// <summary>
        /// A list of int lists; nothing in this class limits how many inner lists there are or how
        /// long each one is.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "SF")]
        public List<List<int>> SmartFan { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "PL")]
        public int PowerLimit { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "ZF")]
        public cls_ZeroFrozr ZeroFrozr { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "FS")]
        public cls_Feature_Support FeatureSupport { get; set; }

        /// <summary>
        /// Serialized data is matched by the key AMD_TC, not by the spelling of the property name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "AMD_TC")]
        public bool IsNavi_TruningControl { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "AMD_BC")]
        public bool IsNavi_BoostControl { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "NV_TC")]
        public int NVIDIA_Tensor_Cores { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "NV_CC")]
        public int NVIDIA_CUDA_Cores { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "NV_AI_TOPS")]
        public int NVIDIA_AI_TOPS { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "HM_TYPE")]
        public int HM_TYPE { get; set; }

        #endregion == OC_TAB == 
    }
    #endregion === CS_VGADataV2 ###

    #region === CS_VGAEngineV2 ###
    /// <summary>
    /// The contract name is given explicitly, so renaming the class keeps the serialized type name
    /// Struct_VGA_EngineV2.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name = "Struct_VGA_EngineV2")]
    public class Struct_VGA_EngineV2
    {
        [global::System.Runtime.Serialization.DataMember(Name = "SDKIndex")]
        public int SDKIndex { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "VRAM")]
        public int VRAM { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "VRAM_Used")]
        public int VRAM_Used { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Temp_C")]
        public int Temp_C { get; set; }
        /// <summary>
        /// Temp_C and Temp_F are stored separately; nothing here derives one from the other, so
        /// whoever writes this object must fill both.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "Temp_F")]
        public int Temp_F { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "FanCounts")]
        public int FanCounts { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "FanRPMs")]
        public List<int> FanRPMs { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "FanDutys")]
        public List<int> FanDutys { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "Usage")]
        public int Usage { get; set; }

        /// <summary>
        /// ArrExtDataType and ArrExtData are independent lists; nothing here checks that their
        /// lengths match.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(Name = "ExtDataTypes")]
        public List<int> ArrExtDataType { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "ExtDatas")]
        public List<double> ArrExtData { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Cur")]
        public int Clock_Cur { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Base")]
        public int Clock_Base { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Min")]
        public int Clock_Min { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Max")]
        public int Clock_Max { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Offset")]
        public int Clock_Offset { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Set")]
        public int Clock_Set { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Cur")]
        public int MemClock_Cur { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Base")]
        public int MemClock_Base { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Min")]
        public int MemClock_Min { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Max")]
        public int MemClock_Max { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Offset")]
        public int MemClock_Offset { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Set")]
        public int MemClock_Set { get; set; }
    }
    #endregion === CS_VGAEngineV2 ###

    #region === CS_GraphicsSettingData ###
    /// <summary>
    /// Its Clock_Set and MemClock_Set keys are the same as those in Struct_VGA_EngineV2.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class Class_GraphicsSettingData
    {
        [global::System.Runtime.Serialization.DataMember(Name = "iIndex")]
        public int iIndex { get; set; }

        [global::System.Runtime.Serialization.DataMember(Name = "Clock_Set")]
        public int Clock_Set { get; set; }
        [global::System.Runtime.Serialization.DataMember(Name = "MemClock_Set")]
        public int MemClock_Set { get; set; }
    }
    #endregion === CS_GraphicsSettingData ###

    #region === CS_TerminalServer ###
    /// <summary>
    /// All state is static, so the process holds at most one listener socket, one server thread and
    /// one reply callback at a time.
    /// </summary>
    public static class EX_TerminalServer
    {
        #region === Def ###
        /// <summary>
        /// The returned string is encoded as UTF-8 and sent as the whole reply. It is called from
        /// socket callback threads, possibly for several connections at once.
        /// </summary>
        public delegate string Feedback_Data(RequestData_Terminal RequestData);
        #endregion === Def ###

        #region === Var ###
        /// <summary>
        /// Not readonly: Launch_Server reads it on every attempt and Stop uses its current value,
        /// so a change takes effect from the next launch.
        /// </summary>
        internal static int CommunicationPort = 26822;
        private static Thread Thread_Bridge_Server = null;
        private static ThreadStart ThreadStart_Bridge_Server = null;

        private static Socket Socket_Listener = null;
        private static EndPoint EndPoint_Remote = null;

        private static IPAddress IPAddress_Server = null;
        private static IPEndPoint IPEndPoint_Server = null;

        private static Feedback_Data Feedback_Data_Main = null;
        /// <summary>
        /// Reset before each BeginAccept and set by Callback_Accept, so the server thread keeps
        /// only one accept outstanding.
        /// </summary>
        private static ManualResetEvent allDone = new ManualResetEvent(false);
        #endregion === Var ###

        #region === Control ###
        public static void Start(Feedback_Data _Feedback_Data)
        {
            // A null callback returns at once and leaves any running server as it is.
            if (_Feedback_Data == null)
            { return; }

            // Stored before Stop runs, so a connection still being handled by an older server
            // thread replies through the new delegate.
            Feedback_Data_Main = _Feedback_Data;

            // Stop clears the previous thread reference, and the old thread's outer loop ends at
            // its next check.
            Stop();

            ThreadStart_Bridge_Server = new ThreadStart(Launch_Server);
            Thread_Bridge_Server = new Thread(ThreadStart_Bridge_Server);
            Thread_Bridge_Server.Start();
        }
        public static void Stop()
        {
            // Always called, even when no server was started, with false and the same rule name,
            // port and protocol that Launch_Server passes with true.
            C_Network.SetFirewall(false, "PELRAVEL Center - Terminal Server", CommunicationPort, "tcp");

            if (Socket_Listener != null)
            {
                // Closing the listener completes any pending BeginAccept. Its callback sets
                // allDone before EndAccept throws, so the server thread wakes up.
                Socket_Listener.Close();
                Socket_Listener.Dispose();
            }

            if (Thread_Bridge_Server != null)
            { Thread_Bridge_Server.Interrupt(); }

            Socket_Listener = null;
            Thread_Bridge_Server = null;
            ThreadStart_Bridge_Server = null;

            IPAddress_Server = null;
            IPEndPoint_Server = null;
            EndPoint_Remote = null;
        }
        #endregion === Control ###

        #region === CS_Network v8 ###
        private static void Launch_Server()
        {
            try
            {
                int iLoopCounts = 0;

                // Runs only while this thread is still the one recorded in Thread_Bridge_Server,
                // so an older thread left behind by Stop or by a new Start exits on its next pass.
                while (DataCenter.IsRunning && Thread_Bridge_Server == Thread.CurrentThread)
                {
                    try
                    {
                        #region ### FireWall ###
                        C_Network.SetFirewall(true, "PELRAVEL Center - Terminal Server", CommunicationPort, "tcp");
                        #endregion ### FireWall ###

                        #region ### Connection ###
                        // Binding to the loopback address means only processes on this machine can
                        // connect.
                        IPAddress_Server = IPAddress.Parse("127.0.0.1");
                        EndPoint_Remote = new IPEndPoint(IPAddress.Any, 0);
                        IPEndPoint_Server = new IPEndPoint(IPAddress_Server, CommunicationPort);
                        #endregion ### Connection ###

                        #region ### Close PID ###
                        // Every process that owns a TCP entry on CommunicationPort, other than PID
                        // 0, is killed so the Bind below can take the port. A kill that throws,
                        // for example because the process has already exited, is ignored.
                        List<MIB_TCPROW_OWNER_PID> ListenList = EX_Network.GetAllTcpConnections();

                        if (ListenList.Count > 0)
                        {
                            ListenList.RemoveAll(x => x.owningPid == 0);
                            ListenList.RemoveAll(x => x.LocalPort != CommunicationPort);

                            foreach (var item in ListenList)
                            {
                                try
                                {
                                    Process.GetProcessById(item.owningPid).Kill();
                                }
                                catch (Exception)
                                { }
                            }
                        }
                        #endregion ### Close PID ###

                        #region ### CloseWait ###
                        // The condition is never true, so this is a plain 500 ms pause between the
                        // kills and Bind.
                        SpinWait.SpinUntil(() => false, 500);
                        #endregion ### CloseWait ###

                        #region ### Start Listen ###
                        #region ### Create ###
                        // Closes a listener left over from a previous failed pass before it is
                        // replaced.
                        Socket_Listener?.Close();
                        Socket_Listener = new Socket(IPAddress_Server.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                        #endregion ### Create ###

                        #region ### Bind ###
                        Socket_Listener.Bind(IPEndPoint_Server);
                        #endregion ### Bind ###

                        #region ### Listen ###
                        // Up to 20 connections can wait in the backlog while the single posted
                        // accept is being handled.
                        Socket_Listener.Listen(20);
                        #endregion ### Listen ###
                        #endregion ### Start Listen ###

                        C_Log.Print("Server Launch Completed.");

                        #region ### Loop ###
                        while (DataCenter.IsRunning)
                        {
                            // The thread posts one accept and blocks until Callback_Accept
                            // signals, then posts the next one. This loop checks only
                            // DataCenter.IsRunning, so Stop leaves it through an exception, either
                            // from the interrupt or from BeginAccept on the closed socket.
                            allDone.Reset();
                            Socket_Listener.BeginAccept(new AsyncCallback(Callback_Accept), Socket_Listener);
                            allDone.WaitOne();
                        }
                        #endregion ### Loop ###
                    }
                    catch (Exception E_mbug)
                    {
                        C_Log.Print("Server Launch : " + E_mbug.Message);
                    }

                    #region ### CloseWait ###
                    // Reached after a failure or after the inner loop ends; waits 1 s before
                    // counting the pass.
                    SpinWait.SpinUntil(() => false, 1000);
                    #endregion ### CloseWait ###

                    iLoopCounts++;

                    // Gives up when iLoopCounts reaches 31. Each pass waits at least 1 s, so that
                    // is at least 31 s of retries.
                    if (iLoopCounts > 30)
                    {
                        C_Log.Print("ReLaunch Server Fail.");

                        // Stop clears Thread_Bridge_Server, so nothing restarts until Start is
                        // called again.
                        Stop();

                        break;
                    }
                }
            }
            catch (Exception E_mbug)
            {
                C_Log.Print("Server Launch : " + E_mbug.Message);
            }
        }
        private static void Callback_Accept(IAsyncResult ar)
        {
            try
            {
                // Set first, so the server thread posts the next accept even if the rest of this
                // callback throws.
                allDone.Set();

                #region ### Accpet ###
                Socket Socket_Listener = (Socket)ar.AsyncState;
                Socket Handler = Socket_Listener.EndAccept(ar);
                #endregion ### Accpet ###

                #region ### Timeout ###
                Handler.SendTimeout = 3000;
                Handler.ReceiveTimeout = 3000;
                #endregion ### Timeout ###

                #region ### StateObject ###
                StateObject StateObject_Client = new StateObject();

                StateObject_Client.WorkSocket = Handler;
                #endregion ### StateObject ###

                // Each read fills the fixed-size Buffer_L1, and Callback_Read appends each chunk
                // to Buffer_L2.
                Handler.BeginReceive(StateObject_Client.Buffer_L1, 0, DataCenter.BufferSize, SocketFlags.None, new AsyncCallback(Callback_Read), StateObject_Client);
            }
            catch (Exception E_mbug)
            {
                C_Log.Print("Server Accept : " + E_mbug.Message);
            }
        }
        private static void Callback_Read(IAsyncResult ar)
        {
            try
            {
                #region ### StateObject ###
                StateObject StateObject_Client = (StateObject)ar.AsyncState;
                Socket Handler = StateObject_Client.WorkSocket;

                int Index_Current = 0;
                int BytesRead = 0;
                int BytesReadAll = 0;
                #endregion ### StateObject ###

                BytesRead = Handler.EndReceive(ar);

                #region ### Save And Next ###
                // Grows Buffer_L2 by exactly the bytes just received and appends them. For
                // example, with 10 bytes held and 6 read, it becomes 16 long and the new bytes
                // land at offsets 10 to 15.
                Index_Current = StateObject_Client.Buffer_L2.Length;
                Array.Resize(ref StateObject_Client.Buffer_L2, Index_Current + BytesRead);
                Array.Copy(StateObject_Client.Buffer_L1, 0, StateObject_Client.Buffer_L2, Index_Current, BytesRead);

                // A request counts as complete when no more bytes are waiting after a read. If
                // some are waiting, another read is chained on the same state and this call
                // returns.
                if (Handler.Available > 0)
                {
                    Handler.BeginReceive(StateObject_Client.Buffer_L1, 0, DataCenter.BufferSize, SocketFlags.None, new AsyncCallback(Callback_Read), StateObject_Client);
                    return;
                }
                #endregion ### Save And Next ###

                #region ### Read Data ###
                BytesReadAll = StateObject_Client.Buffer_L2.Length;

                // Payloads of 4 bytes or fewer get the fixed error reply without calling the
                // callback. Longer ones are decoded as UTF-8, parsed into RequestData_Terminal by
                // EX_JSON.JSONDeSerializer and answered with the callback's string.
                if (BytesReadAll > 4)
                {
                    #region ### Process ###
                    // The reply replaces Buffer_L1. If parsing or the callback throws, the catch
                    // below logs and closes the socket without sending any reply.
                    StateObject_Client.Buffer_L1 = Encoding.UTF8.GetBytes(Feedback_Data_Main(EX_JSON.JSONDeSerializer<RequestData_Terminal>(Encoding.UTF8.GetString(StateObject_Client.Buffer_L2))));
                    #endregion ### Process ###
                }
                else
                {
                    StateObject_Client.Buffer_L1 = Encoding.UTF8.GetBytes("{\"Status\":\"Error\"}");
                }
                #endregion ### Read Data ###

                #region ### Send Data ###
                // The socket itself is passed as state so Callback_Send can finish the send and
                // close it.
                Handler.BeginSend(StateObject_Client.Buffer_L1, 0, StateObject_Client.Buffer_L1.Length, SocketFlags.None, new AsyncCallback(Callback_Send), Handler);
                #endregion ### Send Data ###
            }
            catch (Exception E_mbug)
            {
                C_Log.Print("Server Read : " + E_mbug.Message);
                ((StateObject)ar.AsyncState).WorkSocket.Close();
            }
        }
        private static void Callback_Send(IAsyncResult ar)
        {
            try
            {
                #region ### Retrieve ###
                Socket Handler = (Socket)ar.AsyncState;
                #endregion ### Retrieve ###

                #region ### End Send ###
                Handler.EndSend(ar);
                #endregion ### End Send ###

                // Each connection carries one request and one reply; the socket is shut down and
                // closed as soon as the send completes.
                Handler.Shutdown(SocketShutdown.Both);
                Handler.Close();
            }
            catch (Exception E_mbug)
            {
                C_Log.Print("Server Send : " + E_mbug.Message);
            }
        }
        #endregion === CS_Network v8 ###
    }
    #endregion === CS_TerminalServer ###

    #region === RequestData_Terminal ###
    /// <summary>
    /// Request body read by the terminal server, with string members under the keys Type and
    /// Content.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute]
    public class RequestData_Terminal
    {
        [global::System.Runtime.Serialization.DataMemberAttribute(Name = "Type")]
        public string Type { get; set; }
        [global::System.Runtime.Serialization.DataMemberAttribute(Name = "Content")]
        public string Content { get; set; }
    }
    #endregion === RequestData_Terminal ###
}
