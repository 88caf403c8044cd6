/*
 * Defines one counter mode only; the enum default, zero, matches no named member.
 */
namespace NorbeNor.SynView;

public enum LvCounterMode : uint
{
    Autoreset = 1343422464u
}
