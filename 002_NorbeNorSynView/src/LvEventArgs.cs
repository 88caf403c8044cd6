using System;

namespace NorbeNor.SynView
{
    /// <summary>
    /// This is the native event callback shape, where Size is the byte count behind pBuffer.
    /// </summary>
    internal delegate void LvEventCallbackFunct(IntPtr pBuffer, uint Size, IntPtr pUserParam);

    public delegate void LvEventHandler(object Sender, LvEventArgs E);


    /// <summary>
    /// These are the arguments for generic events. Buffer stays null and NumItems stays zero until
    /// Init runs.
    /// </summary>
    public class LvEventArgs : EventArgs
    {
        LvEventType m_Type;
        int m_NumItems;
        byte[] m_Buffer;

        public int NumItems
        {
            get { return m_NumItems; }
        }

        public byte[] Buffer
        {
            get { return m_Buffer; }
        }

        public LvEventType Type
        {
            get { return m_Type; }
        }

        /// <summary>
        /// With no argument, the type defaults to NewBuffer.
        /// </summary>
        public LvEventArgs(LvEventType Type = LvEventType.NewBuffer)
        {
            m_Type = Type;
        }

        /// <summary>
        /// Dev, pBuffer and Size are not read here. The result is always one item with a one-byte
        /// buffer.
        /// </summary>
        internal void Init(LvDevice Dev, IntPtr pBuffer, uint Size)
        {
            m_NumItems = 1;
            m_Buffer = new byte[1];
        }

    }
}
