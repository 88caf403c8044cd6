/*
 * Internal callback shape taking a raw buffer pointer, its ulong Size and a user parameter
 * pointer.
 */
namespace NorbeNor.SynView
{
    using System;

    internal delegate void LvEventCallbackFunct(IntPtr pBuffer, ulong Size, IntPtr pUserParam);
}
