using System;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Thrown for a non-zero native status while the throw flag is on; the status is kept as
    /// HResult.
    /// </summary>
    public class LvException : Exception
    {
        public LvException(string Message, int Status)
            : base(Message)
        {
            HResult = Status;
        }
    }
}
