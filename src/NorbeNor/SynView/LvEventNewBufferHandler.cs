/*
 * Same sender-plus-args shape as LvEventHandler, but it carries LvNewBufferEventArgs.
 */
namespace NorbeNor.SynView
{
    using System.Security.Permissions;

    public delegate void LvEventNewBufferHandler(object Sender, LvNewBufferEventArgs E);
}
