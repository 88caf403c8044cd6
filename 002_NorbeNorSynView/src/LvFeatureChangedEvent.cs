using System;

namespace NorbeNor.SynView
{
    /// <summary>
    /// The native layer reports a feature change by Name, along with two opaque pointers.
    /// </summary>
    internal delegate void LvFeatureCallbackFunct(IntPtr pUserParam, IntPtr pFeatureParam, string Name);

    public delegate void LvFeatureChangedHandler(object Sender, LvFeatureChangedArgs E);

    /// <summary>
    /// The type is fixed to FeatureChange. The other fields are left at their base defaults.
    /// </summary>
    public class LvFeatureChangedArgs : LvEventArgs
    {
        public LvFeatureChangedArgs() : base(LvEventType.FeatureChange)
        {
        }
    }
}
