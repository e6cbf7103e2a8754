using System;
using System.Runtime.InteropServices;

namespace Elrora.Shared
{
    internal static class SafeNativeMethods
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibraryExW(string fileName, IntPtr file, uint flags);

        [DllImport("kernel32", SetLastError = true)]
        public static extern int FreeLibrary(IntPtr module);
    }
}
