/*
 * Declares an 8-byte native runtime host interface type; it has no members that managed code can
 * use.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICLRRuntimeHost
{
    private long value;
}
