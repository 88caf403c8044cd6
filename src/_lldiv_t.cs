/*
 * Declares a 16-byte C lldiv_t quotient-and-remainder record; neither part is readable from
 * managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[MiscellaneousBits(65)]
[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
internal struct _lldiv_t
{
    private long value;
}
