/*
 * Three codes for reaching a lens target: directly, from plus or from minus.
 */
namespace NorbeNor.SynView
{
	public enum LvLensControlTargetApproach : uint
	{
		FromMinus = 0x502C0002,
		FromPlus = 0x502C0001,
		Direct = 0x502C0000,
	}
}
