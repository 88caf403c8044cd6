/*
 * Twelve consecutive codes: the nine Gain entries come first, in declaration order, followed by
 * Offset0 through Offset2.
 */
namespace NorbeNor.SynView;

public enum LvColorTransformationValueSelector : uint
{
    Gain00 = 1344471040u,
    Gain01 = 1344471041u,
    Gain02 = 1344471042u,
    Gain10 = 1344471043u,
    Gain11 = 1344471044u,
    Gain12 = 1344471045u,
    Gain20 = 1344471046u,
    Gain21 = 1344471047u,
    Gain22 = 1344471048u,
    Offset0 = 1344471049u,
    Offset1 = 1344471050u,
    Offset2 = 1344471051u
}
