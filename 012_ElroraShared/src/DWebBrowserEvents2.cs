/*
 * Declares a COM event interface, identified by its Guid, that reports a browser control's status
 * text, progress, command state, downloads, title and property changes, pending navigations and
 * the secure lock icon. The interface is dispatch-only, so calls arrive through IDispatch by
 * DispId. Each DispId, not the order of the methods, must match the event source.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Elrora.Shared
{
    [ComImport()]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    internal interface DWebBrowserEvents2
    {
        [DispId(102)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void StatusTextChange([In] [MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(108)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ProgressChange([In] int Progress, [In] int ProgressMax);
        [DispId(105)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CommandStateChange([In] int Command, [In] bool Enable);
        [DispId(106)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DownloadBegin();
        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DownloadComplete();
        [DispId(113)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TitleChange([In] [MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(112)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PropertyChange([In] [MarshalAs(UnmanagedType.BStr)] string szProperty);
        /// <summary>
        /// URL, Flags, TargetFrameName, PostData and Headers arrive as VARIANTs by reference.
        /// Cancel is in/out, so a value the sink writes to it is passed back to the caller.
        /// </summary>
        [DispId(250)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeNavigate2([In] [MarshalAs(UnmanagedType.IDispatch)]object pDisp, [In] [MarshalAs(UnmanagedType.Struct)]ref object URL, [In] [MarshalAs(UnmanagedType.Struct)]ref object Flags, [In] [MarshalAs(UnmanagedType.Struct)]ref object TargetFrameName, [In] [MarshalAs(UnmanagedType.Struct)]ref object PostData, [In] [MarshalAs(UnmanagedType.Struct)]ref object Headers, [In][Out] ref bool Cancel);
        [DispId(269)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetSecureLockIcon([In] int SecureLockIcon);
    }
}
