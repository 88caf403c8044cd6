/*
 * Three acquisition modes with explicit consecutive codes, so reordering members keeps their
 * values.
 */
namespace NorbeNor.SynView;

public enum LvAcquisitionMode : uint
{
    SingleFrame = 1342504960u,
    MultiFrame = 1342504961u,
    Continuous = 1342504962u
}
