/*
 * Declares an 8-byte native language support type; its single private field leaves no members
 * usable from managed code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace RuntimeSupport;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct LanguageSupport
{
    private long value;
}
