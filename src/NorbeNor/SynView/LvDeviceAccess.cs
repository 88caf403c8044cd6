/*
 * Access levels coded 0 to 4; Unknown is zero and therefore the default.
 */
namespace NorbeNor.SynView;

public enum LvDeviceAccess : uint
{
    Unknown = 0u,
    None = 1u,
    ReadOnly = 2u,
    Control = 3u,
    Exclusive = 4u
}
