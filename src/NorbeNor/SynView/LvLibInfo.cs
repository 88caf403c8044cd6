/*
 * Small uint keys for library information items: install, config and data paths, the ini file and
 * the build date.
 */
namespace NorbeNor.SynView
{
	public enum LvLibInfo : uint
	{
		BuildDate = 0x0A,
		IniFile   = 0x05,
		InstPath  = 0x04,
		CfgPath   = 0x03,
		UserDataPath = 0x02,
		AppDataPath  = 0x01,
		BinPath      = 0x00
	}
}
