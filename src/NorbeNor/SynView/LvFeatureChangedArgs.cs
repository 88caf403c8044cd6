using System;

namespace NorbeNor.SynView
{
    /// <summary>
    /// The type is fixed to FeatureChange. The native layer reports a change by Name, along with
    /// two opaque pointers.
    /// </summary>
    public class LvFeatureChangedArgs : LvEventArgs
    {
        public LvFeatureChangedArgs() : base(LvEventType.FeatureChange)
        {
        }

        public IntPtr pFeatureParam { get; internal set; }

        public string Name { get; internal set; }
    }
}
