/*
 * Scan types as uint codes sharing one high word, 0x5001.
 */
namespace NorbeNor.SynView
{
public enum LvDeviceScanType : uint
{
	Linescan = 0x50010001,
	Areascan = 0x50010000,
}
}
