/*
 * Notification switch with Off and On codes; zero, the default, matches neither member.
 */
namespace NorbeNor.SynView
{
    public enum LvEventNotification : uint
    {
        Off = 0x50360000,
        On = 0x50360001,
    }
}
