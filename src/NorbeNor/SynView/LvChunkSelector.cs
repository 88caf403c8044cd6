/*
 * Chunk selectors with consecutive explicit codes running from OffsetX to LvVirtFrmLength, with no
 * gaps.
 */
namespace NorbeNor.SynView;

public enum LvChunkSelector : uint
{
    OffsetX = 1345519616u,
    OffsetY = 1345519617u,
    LinePitch = 1345519621u,
    FrameID = 1345519622u,
    Timestamp = 1345519623u,
    /// <summary>
    /// PixelFormat, Width and Height are declared after Timestamp, but their codes sit between
    /// OffsetY and LinePitch.
    /// </summary>
    PixelFormat = 1345519620u,
    Width = 1345519618u,
    Height = 1345519619u,
    ExposureTime = 1345519624u,
    Gain = 1345519625u,
    LineStatusAll = 1345519626u,
    BlackLevel = 1345519627u,
    LvExternalADCValue = 1345519628u,
    LvSmartAppString = 1345519629u,
    LvSmartAppInt = 1345519630u,
    LvSmartAppUint = 1345519631u,
    LvSmartAppRegister = 1345519632u,
    LvTriggerDelayed = 1345519633u,
    LvStrobeDropped = 1345519634u,
    LvFrameAbort = 1345519635u,
    LvTriggerDropped = 1345519636u,
    LvTriggerError = 1345519637u,
    LvEncoderPosition = 1345519638u,
    LvEncoderRotation = 1345519639u,
    LvVirtFrmTriggerAbort = 1345519640u,
    LvVirtFrmTriggerDrop = 1345519641u,
    LvVirtFrmTriggerDelay = 1345519642u,
    LvVirtFrmFirst = 1345519643u,
    LvVirtFrmLength = 1345519644u
}
