/*
 * Internal feature callback shape that takes user and feature pointers plus a Name string.
 */
namespace NorbeNor.SynView
{
    using System;
    using System.Security.Permissions;

    internal delegate void LvFeatureCallbackFunct(IntPtr pUserParam, IntPtr pFeatureParam, string Name);
}
