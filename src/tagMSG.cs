/*
 * Declares a 48-byte native window message record; its single private field exposes nothing to
 * managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 48)]
[DebugInfoInPDB]
internal struct tagMSG
{
    private long value;
}
