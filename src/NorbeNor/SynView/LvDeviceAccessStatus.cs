/*
 * Access states coded 0 to 6; zero, the default value, means Unknown.
 */
namespace NorbeNor.SynView;

public enum LvDeviceAccessStatus : uint
{
    Unknown = 0u,
    ReadWrite = 1u,
    ReadOnly = 2u,
    NoAccess = 3u,
    Busy = 4u,
    OpenReadWrite = 5u,
    OpenReadOnly = 6u
}
