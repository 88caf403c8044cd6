/*
 * Declares a 16-byte native exception-pointers record; its single private field exposes nothing to
 * managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct _EXCEPTION_POINTERS
{
    private long value;
}
