/*
 * Access levels 0 to 4; WriteOnly sits below ReadOnly, so numeric order does not rank readability.
 */
namespace NorbeNor.SynView
{
    public enum LvFtrAccess : uint
    {
        NotImplemented = 0,
        NotAvailable = 1,
        WriteOnly = 2,
        ReadOnly = 3,
        ReadWrite = 4,
    }
}
