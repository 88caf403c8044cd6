/*
 * Two boot settings; Legacy's code is one above PureGEV's, although Legacy is declared first.
 */
namespace NorbeNor.SynView;

public enum LvBootSwitch : uint
{
    Legacy = 1343946753u,
    PureGEV = 1343946752u
}
