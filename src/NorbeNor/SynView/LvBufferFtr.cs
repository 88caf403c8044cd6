/*
 * Buffer feature codes in two blocks. Most members run upward from Base, with each code one above
 * the previous one. The six Uni and Process members make up a second, lower block.
 */
namespace NorbeNor.SynView;

public enum LvBufferFtr : uint
{
    Base = 26214400u,
    UserPtr = 26214402u,
    TimeStamp = 26214403u,
    NewData = 26214404u,
    IsQueued = 26214405u,
    IsAcquiring = 26214406u,
    IsIncomplete = 26214407u,
    TlType = 26214408u,
    SizeFilled = 26214409u,
    XOffset = 26214412u,
    YOffset = 26214413u,
    XPadding = 26214414u,
    YPadding = 26214415u,
    FrameId = 26214416u,
    ImagePresent = 26214417u,
    ImageOffset = 26214418u,
    PayloadType = 26214419u,
    PixelFormatNameSpace = 26214421u,
    DeliveredImageHeight = 26214422u,
    DeliveredChunkPayloadSize = 26214423u,
    ChunkLayoutId = 26214424u,
    FileName = 26214425u,
    /// <summary>
    /// Width, Height, PixelFormat and Size are declared out of numeric order, but their values fill
    /// the gaps in Base's block.
    /// </summary>
    Width = 26214410u,
    Height = 26214411u,
    PixelFormat = 26214420u,
    Size = 26214401u,
    UniImageOffset = 9437189u,
    ExecProcess = 9437188u,
    ProcessSize = 9437187u,
    ProcessBase = 9437186u,
    UniSize = 9437185u,
    UniBase = 9437184u
}
