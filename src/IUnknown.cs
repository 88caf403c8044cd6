/*
 * Declares an 8-byte native COM interface type; its single private field exposes nothing to
 * managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct IUnknown
{
    private long value;
}
