/*
 * Public event-handler shape that pairs a sender object with LvEventArgs in the usual .NET style.
 */
namespace NorbeNor.SynView
{
    using System.Security.Permissions;

    public delegate void LvEventHandler(object Sender, LvEventArgs E);
}
