/*
 * Two chunk gain selectors, analog and digital, with consecutive explicit codes.
 */
namespace NorbeNor.SynView;

public enum LvChunkGainSelector : uint
{
    AnalogAll = 1345585152u,
    DigitalAll = 1345585153u
}
