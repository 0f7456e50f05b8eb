/*
 * Local COM interop declarations for the Windows Task Scheduler library, covering only creating an
 * exec action and setting its program path and arguments. TypeIdentifier marks them as embedded
 * types, so the runtime treats each as equivalent to the type with the same GUID from the
 * library's interop assembly. A caller asks IActionCollection.Create for TASK_ACTION_EXEC, gets
 * back an IAction, and casts it to IExecAction, which goes through COM QueryInterface.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    [TypeIdentifier("E34CB9F1-C7F7-424C-BE29-027DCC09363A", "TaskScheduler._TASK_ACTION_TYPE")]
    public enum _TASK_ACTION_TYPE
    {
        TASK_ACTION_EXEC = 0
    }

    [Guid("BAE54997-48B1-4CBE-9965-D6BE263EBEA4"), TypeIdentifier]
    [ComImport]
    public interface IAction
    {
    }

    [Guid("4C3D624D-FD6B-49A3-B9B7-09CB3CD3F047"), TypeIdentifier]
    [ComImport]
    public interface IExecAction : IAction
    {
        /// <summary>
        /// DispIds identify the members for late-bound dispatch, and the strings cross as BSTR in
        /// both directions.
        /// </summary>
        [DispId(10)]
        string Path
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(11)]
        string Arguments
        {
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    [Guid("02820E19-7B98-4ED2-B2E8-FDCCCEFF619B"), TypeIdentifier]
    [ComImport]
    [DefaultMember("Item")]
    public interface IActionCollection : System.Collections.IEnumerable
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAction Create([In] _TASK_ACTION_TYPE Type);
    }
}
