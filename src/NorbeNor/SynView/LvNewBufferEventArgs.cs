/*
 * Arguments for a new-buffer event: Init runs the base setup, then wraps the buffer handle in an
 * LvBuffer bound to the event's device.
 */
using System;

namespace NorbeNor.SynView
{
    public class LvNewBufferEventArgs : LvEventArgs
    {
        LvBuffer m_Buffer;

        public LvNewBufferEventArgs() : base(LvEventType.NewBuffer)
        {
        }

        /// <summary>
        /// Hides rather than overrides the base Buffer, so a reference typed as LvEventArgs still
        /// returns the byte array.
        /// </summary>
        new public LvBuffer Buffer
        {
            get { return m_Buffer; }
            internal set { m_Buffer = value; }
        }

        /// <summary>
        /// The user pointer the buffer was opened with.
        /// </summary>
        public IntPtr pUserPointer { get; internal set; }

        internal void Init(LvEvent Event, uint hBuffer)
        {
            base.Init(Event.Device, IntPtr.Zero, 0);
            m_Buffer = new LvBuffer(Event.Device, hBuffer);
        }
    }
}
