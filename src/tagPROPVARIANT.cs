/*
 * Declares a 24-byte native property variant. It nests a union type and a content type of the same
 * size, and none of the three exposes fields to managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct tagPROPVARIANT
{
    private long value;

    /// <summary>
    /// The union uses explicit layout, which lets fields overlap, and it spans the full 24 bytes of
    /// the outer type.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [DebugInfoInPDB]
    [MiscellaneousBits(66)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct PropVariantUnion
    {
        [MiscellaneousBits(65)]
        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [DebugInfoInPDB]
        internal struct PropVariantContent
        {
            private long value;
        }
    }
}
