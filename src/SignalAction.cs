/*
 * Declares an 8-byte native signal action type that managed code can hold but cannot read.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct SignalAction
{
    private long value;
}
