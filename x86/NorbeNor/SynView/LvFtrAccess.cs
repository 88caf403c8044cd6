/*
 * Access levels from NotImplemented at 0 up to ReadWrite at 4.
 */
namespace NorbeNor.SynView
{
public enum LvFtrAccess : uint
{
	ReadWrite = 0x4,
	ReadOnly = 0x3,
	WriteOnly = 0x2,
	NotAvailable = 0x1,
	NotImplemented = 0x0,
}
}
