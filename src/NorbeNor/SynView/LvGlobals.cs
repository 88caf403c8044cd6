namespace NorbeNor.SynView
{
    /// <summary>
    /// The throw flag under the name the renderer and the image-processing helper classes use.
    /// </summary>
    internal static class LvGlobals
    {
        internal static bool g_bThrowErrorEnabled
        {
            get { return Module1.g_bThrowErrorEnabled; }
        }
    }
}
