using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// The assembly's globals: the throw flag every wrapper reads, the log id of the library's log
    /// lines, and the native memory that the image classes allocate and free.
    /// </summary>
    internal static unsafe class LvGlobals
    {
        /// <summary>
        /// When set, a non-zero native status is thrown as LvException. LvLibrary switches this same
        /// value.
        /// </summary>
        internal static bool g_bThrowErrorEnabled;

        /// <summary>
        /// Log id registered by LvLibrary.OpenLibrary; 0 until then.
        /// </summary>
        internal static uint g_dwLogId;

        internal static void* @new(ulong Size)
        {
            return Marshal.AllocHGlobal((IntPtr)(long)Size).ToPointer();
        }

        internal static void delete(void* pMemory)
        {
            Marshal.FreeHGlobal((IntPtr)pMemory);
        }
    }
}
