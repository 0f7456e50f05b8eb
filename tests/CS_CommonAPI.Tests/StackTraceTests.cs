/*
 * Captures console output while EX_StackTrace.Trace runs and expects one line per frame, numbered
 * from 0 and naming assembly, type and method joined by ">>", with Trace itself first and the
 * calling test next.
 */
using System;
using System.IO;
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class StackTraceTests
    {
        [Fact]
        public void TraceWritesCallingFramesToConsole()
        {
            // The original writer is restored in finally so that a throwing Trace cannot leave
            // later tests writing into this buffer.
            TextWriter Original = Console.Out;
            StringWriter Output = new StringWriter();
            Console.SetOut(Output);
            try
            {
                EX_StackTrace.Trace();
            }
            finally
            {
                Console.SetOut(Original);
            }

            string[] Lines = Output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("0 >> CS_CommonAPI.dll", Lines[0]);
            Assert.Contains(">> CS_CommonAPI.EX_StackTrace >> Trace >>", Lines[0]);
            Assert.Contains(">> CS_CommonAPI.Tests.StackTraceTests >> TraceWritesCallingFramesToConsole >>", Lines[1]);
        }
    }
}
