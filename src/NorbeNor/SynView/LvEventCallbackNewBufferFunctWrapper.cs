/*
 * Internal new-buffer callback shape passing hBuffer as a uint, plus a user pointer and a user
 * parameter.
 */
namespace NorbeNor.SynView
{
    using System;

    internal delegate void LvEventCallbackNewBufferFunct(uint hBuffer, IntPtr pUserPointer, IntPtr pUserParam);
}
