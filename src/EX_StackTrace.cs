/*
 * Writes the current call stack, up to ten frames, to the console and to C_Log.Print, one line per
 * frame with module, assembly path, declaring type, method and source file.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;

namespace CS_CommonAPI
{
    public static class EX_StackTrace
    {
        public static void Trace()
        {
            // With no arguments this captures the current thread's stack here, so frame 0 is Trace
            // itself, not its caller.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();

            // 여러 단계의 호출자 정보를 가져옵니다.
            StackFrame[] frames = stackTrace.GetFrames();

            // A single frame means only Trace is on the stack, so there is no caller to report.
            if (frames != null && frames.Length > 1)
            {
                // 상위 10개의 호출자 정보를 출력합니다.
                for (int i = 0; i < 10 && i < frames.Length; i++)
                {
                    var frame = frames[i];

                    MethodBase callingMethod = frame.GetMethod();
                    string moduleName = callingMethod.Module.Name; // 모듈(실행 파일) 이름
                    string moduleLocation = callingMethod.Module.Assembly.Location; // 모듈(실행 파일) 위치

                    string methodName = callingMethod.Name;
                    string callerClassName = callingMethod.DeclaringType.FullName;  // 네임스페이스+클래스 이름
                    string callerMethodName = callingMethod.Name;                   // 메서드 이름
                    string callerFilePath = frame.GetFileName();                    // 파일 경로(디버그 모드에서만 동작함)

                    Console.WriteLine($"{i} >> {moduleName} >> {moduleLocation} >> {methodName} >> {callerClassName} >> {callerMethodName} >> {callerFilePath}");
                    C_Log.Print($"{i} >> {moduleName} >> {moduleLocation} >> {methodName} >> {callerClassName} >> {callerMethodName} >> {callerFilePath}");
                }
            }
            else
            {
                Console.WriteLine("Unable to determine caller information.");
                C_Log.Print("Unable to determine caller information.");
            }
        }
    }
}
