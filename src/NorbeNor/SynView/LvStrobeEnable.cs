/*
 * Codes enabling the strobe on no LED cluster, on all of them, or on one.
 */
namespace NorbeNor.SynView
{
	public enum LvStrobeEnable : uint
	{
		LEDCluster2 = 0x50580003,
		LEDCluster1 = 0x50580002,
		AllClusters = 0x50580001,
		Off = 0x50580000,
	}
}
