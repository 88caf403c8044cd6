/*
 * Carries one event's data from the native layer: its type, fixed at construction, and the raw
 * pointer, size and user pointer, which only this assembly can set. NumItems and Buffer read 0 and
 * null until Init runs.
 */
using System;

namespace NorbeNor.SynView
{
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
        /// The event's data as the native callback passed it: valid only during the handler.
        /// </summary>
        public IntPtr pBuffer { get; internal set; }

        public UInt64 Size { get; internal set; }

        public IntPtr pUserParam { get; internal set; }

        /// <summary>
        /// Defaults to NewBuffer; subclasses pass their own type here.
        /// </summary>
        public LvEventArgs(LvEventType Type = LvEventType.NewBuffer)
        {
            m_Type = Type;
        }

        internal void Init(LvDevice Dev, IntPtr pBuffer, uint Size)
        {
            m_NumItems = 1;
            m_Buffer = new byte[1];
        }

    }
}
