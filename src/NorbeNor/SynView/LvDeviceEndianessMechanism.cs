/*
 * Two endianness mechanisms; Standard's code is one above Legacy's.
 */
namespace NorbeNor.SynView;

public enum LvDeviceEndianessMechanism : uint
{
    Legacy = 1347682304u,
    Standard = 1347682305u
}
