using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class TerminalServerTests
    {
        /// <summary>
        /// Writes the UTF-8 request and reads until the server closes the connection, so the reply
        /// is everything sent back; refused connections are retried every 100 ms while the listener
        /// starts, and after 20 seconds the SocketException escapes.
        /// </summary>
        static string Send(string Request)
        {
            Stopwatch Waited = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    using (TcpClient Client = new TcpClient("127.0.0.1", 26822))
                    {
                        NetworkStream Stream = Client.GetStream();
                        byte[] Data = Encoding.UTF8.GetBytes(Request);
                        Stream.Write(Data, 0, Data.Length);
                        using (StreamReader Reader = new StreamReader(Stream, Encoding.UTF8))
                            return Reader.ReadToEnd();
                    }
                }
                catch (SocketException) when (Waited.Elapsed < TimeSpan.FromSeconds(20))
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void ServerAnswersEachRequestWithTheHandlersString()
        {
            EX_TerminalServer.Start(Request => Request.Type + ":" + Request.Content);
            try
            {
                Assert.Equal("Echo:hello", Send("{\"Type\":\"Echo\",\"Content\":\"hello\"}"));
                Assert.Equal("Version:CS_CommonAPI", Send("{\"Type\":\"Version\",\"Content\":\"CS_CommonAPI\"}"));
                // Text that is not a JSON request gets {"Status":"Error"} instead of the handler's
                // reply.
                Assert.Equal("{\"Status\":\"Error\"}", Send("abc"));

                EX_TerminalServer.Start(Request => "");
                EX_TerminalServer.Stop();
                // Stop is given three seconds before the port must refuse connections.
                Thread.Sleep(3000);
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 26822).Dispose());
            }
            finally
            {
                // Runs whether or not an assertion failed, so the server is told to stop in every
                // case.
                DataCenter.IsRunning = false;
                EX_TerminalServer.Stop();
            }
        }
    }
}
