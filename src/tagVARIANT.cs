/*
 * Declares a 24-byte native variant nested four levels deep: a union, its content, an inner value
 * union, and a record value. None of these types exposes fields to managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
internal struct tagVARIANT
{
    private long value;

    /// <summary>
    /// The union and its content both span 24 bytes, which matches the outer variant exactly.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [MiscellaneousBits(66)]
    [DebugInfoInPDB]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct VariantUnion
    {
        [MiscellaneousBits(65)]
        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [DebugInfoInPDB]
        internal struct VariantContent
        {
            private long value;

            /// <summary>
            /// The inner value union and its record value each take 16 bytes, so they fit inside
            /// the 24-byte content.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 16)]
            [NativeCppClass]
            [MiscellaneousBits(66)]
            [DebugInfoInPDB]
            internal struct ValueUnion
            {
                [NativeCppClass]
                [MiscellaneousBits(65)]
                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [DebugInfoInPDB]
                internal struct RecordValue
                {
                    private long value;
                }
            }
        }
    }
}
