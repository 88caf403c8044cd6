/*
 * Connection states with consecutive codes. Closed's code is one below Busy's, although Busy is
 * declared first.
 */
namespace NorbeNor.SynView;

public enum LvCCLinkStatus : uint
{
    Unknown = 1345978624u,
    Open = 1345978625u,
    Busy = 1345978627u,
    Closed = 1345978626u,
    Connected = 1345978628u,
    ReConnected = 1345978629u,
    DisConnected = 1345978630u,
    Interrupted = 1345978631u,
    Lost = 1345978632u,
    LostControl = 1345978633u
}
