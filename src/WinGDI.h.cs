/*
 * Declares a 56-byte text-metrics record and a 4-byte device-context handle; neither has members
 * that managed code can read.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct tagTEXTMETRICA
{
    private int value;
}

/// <summary>
/// A 4-byte handle type, sized the same as the other handle types here.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
internal struct HDC__
{
    private int value;
}
