using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Native image descriptor in the 64-bit layout: seven 32-bit fields, then four pointers with
    /// the pixel data first (64 bytes). The stand-ins in stubs/include/lvip.h declare the same.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LvipImgInfo
    {
        internal uint StructSize;
        internal uint Width;
        internal uint Height;
        internal uint PixelFormat;
        internal uint Attributes;
        internal uint BytesPerPixel;
        internal uint LinePitch;
        internal IntPtr pData;
        internal IntPtr pDataR;
        internal IntPtr pDataG;
        internal IntPtr pDataB;
    }
}
