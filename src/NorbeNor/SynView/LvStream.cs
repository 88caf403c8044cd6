/*
 * Wraps one stream handle opened on a device and forwards each call to the native library through
 * SynViewDll, passing the handle kept in m_hModule. The static Open creates the object, stores the
 * parent device and gives it an eight-slot buffer table. Start and Stop control acquisition, and
 * the feature getters and setters act on the same handle. OpenBuffer, OpenEvent and OpenRenderer
 * hand this stream to those classes' own Open methods. Status-returning calls share one rule: zero
 * is success, and a nonzero code is returned, or thrown as an LvException with the last error
 * message when LvGlobals.g_bThrowErrorEnabled is set.
 */
using System;
using System.Drawing;
using System.Text;

namespace NorbeNor.SynView
{
    public class LvStream : LvModule, IDisposable
    {
        /// <summary>
        /// Slot table of buffers tied to this stream. Empty slots hold null and entries are never
        /// shifted, so an index stays valid for its buffer until that slot is cleared.
        /// AddBufferToList doubles the table when every slot is taken.
        /// </summary>
        internal LvBuffer[] m_Buffers;

        /// <summary>
        /// Device passed to Open; GetParentDevice returns it.
        /// </summary>
        internal LvDevice m_pParentDevice;

        public int FlushQueue(LvQueueOperation QueueOperation)
        {
            // The operation enum is cast to its unsigned value for the native call.
            int Result = SynViewDll.LvStreamFlushQueue(m_hModule, (uint)QueueOperation);

            // With throwing disabled, a nonzero status is only returned, so callers must check the
            // result themselves.
            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::FlushQueue" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public int Start(LvStreamStartFlags StartFlags, uint ImagesToAcquire)
        {
            // Flags and image count are forwarded as given.
            int Result = SynViewDll.LvStreamStart(m_hModule, (uint)StartFlags, ImagesToAcquire);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Start" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public int Start(LvStreamStartFlags StartFlags)
        {
            // With no image count given, uint.MaxValue is passed for it; Start() below also passes
            // zero flags.
            int Result = SynViewDll.LvStreamStart(m_hModule, (uint)StartFlags, uint.MaxValue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Start" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public int Start()
        {
            int Result = SynViewDll.LvStreamStart(m_hModule, 0u, uint.MaxValue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Start" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public int Stop(LvStreamStopFlags StopFlags)
        {
            int Result = SynViewDll.LvStreamStop(m_hModule, (uint)StopFlags);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Stop" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public int Stop()
        {
            // Passes 0 as the flags value, the same call Stop(flags) makes with a cast enum.
            int Result = SynViewDll.LvStreamStop(m_hModule, 0u);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Stop" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public uint GetHandle()
        {
            // Returns the native handle that Open stored, for direct use with native functions.
            return m_hModule;
        }

        public int OpenBuffer(IntPtr pDataPointer, ulong DataSize, IntPtr pUserPointer, uint Options, ref LvBuffer Buffer)
        {
            // Passes this stream as owner; the created buffer comes back through the ref
            // parameter, and the status code is returned unchanged.
            return LvBuffer.Open(this, pDataPointer, DataSize, pUserPointer, Options, ref Buffer);
        }

        public int CloseBuffer(ref LvBuffer Buffer)
        {
            return LvBuffer.Close(ref Buffer);
        }

        public int OpenEvent(LvEventType EventType, ref LvEvent Event)
        {
            // Events and renderers follow the same pattern as buffers: the static Open of that
            // class receives this stream and fills the ref argument.
            return LvEvent.Open(this, EventType, ref Event);
        }

        public int CloseEvent(ref LvEvent Event)
        {
            return LvEvent.Close(ref Event);
        }

        public int OpenRenderer(ref LvRenderer Renderer)
        {
            return LvRenderer.Open(this, ref Renderer);
        }

        public int CloseRenderer(ref LvRenderer Renderer)
        {
            return LvRenderer.Close(ref Renderer);
        }

        /// <summary>
        /// Opens a stream of the device and creates its object with free buffer slots, because
        /// AddBufferToList needs at least one.
        /// </summary>
        internal static unsafe int Open(LvDevice Device, string StreamId, ref LvStream Stream)
        {
            // hStream receives the new handle through its address. Stream is built only when the
            // call succeeds, so on failure the caller's ref variable keeps its prior value.
            uint hStream = 0;
            int Result = SynViewDll.LvStreamOpen(Device.m_hModule, StreamId, &hStream);

            if (Result == 0)
            {
                Stream = new LvStream();
                Stream.m_hModule = hStream;
                Stream.m_pParentDevice = Device;
                // The first eight buffers take slots 0 to 7 without any resize.
                Stream.m_Buffers = new LvBuffer[8];
            }

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Open" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        /// <summary>
        /// Closes the stream; on success the reference is cleared.
        /// </summary>
        internal static unsafe int Close(ref LvStream Stream)
        {
            // The handle is copied to a local so its address can be passed. The native call may
            // write a new value into it, which is copied back only on success. On failure the
            // object and its handle are left as they were.
            uint hStream = Stream.m_hModule;
            int Result = SynViewDll.LvStreamClose(&hStream);

            if (Result == 0)
            {
                Stream.m_hModule = hStream;
                Stream = null;
            }

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::Close" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return Result;
        }

        public LvDevice GetParentDevice()
        {
            return m_pParentDevice;
        }

        public bool IsImplemented(LvStreamFtr Feature)
        {
            // Query methods turn any nonzero native result into true and never throw, whatever
            // g_bThrowErrorEnabled says.
            return ((SynViewDll.LvIsImplemented(m_hModule, (uint)Feature)) != 0);
        }

        public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
        {
            return ((SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name)) != 0);
        }

        public bool IsAvailable(LvStreamFtr Feature)
        {
            return ((SynViewDll.LvIsAvailable(m_hModule, (uint)Feature)) != 0);
        }

        public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
        {
            return ((SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name)) != 0);
        }

        public bool IsReadable(LvStreamFtr Feature)
        {
            return ((SynViewDll.LvIsReadable(m_hModule, (uint)Feature)) != 0);
        }

        public bool IsWritable(LvStreamFtr Feature)
        {
            return ((SynViewDll.LvIsWritable(m_hModule, (uint)Feature)) != 0);
        }

        public bool IsAvailableEnumEntry(LvStreamFtr Feature, uint EnumEntry)
        {
            return ((SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry)) != 0);
        }

        public bool IsImplementedEnumEntry(LvStreamFtr Feature, uint EnumEntry)
        {
            return ((SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry)) != 0);
        }

        public int SetBool(LvStreamFtr Feature, bool Value)
        {
            int Result;
            // The native side takes an int, so true becomes 1 and false becomes 0.
            Result = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Value ? 1 : 0);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetBool" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetInt32(LvStreamFtr Feature, int Value)
        {
            int Result = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetInt32" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetInt64(LvStreamFtr Feature, long Value)
        {
            int Result = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetInt64" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetInt(LvStreamFtr Feature, long Value)
        {
            int Result = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetInt" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetFloat(LvStreamFtr Feature, double Value)
        {
            int Result = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetFloat" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetString(LvStreamFtr Feature, string Value)
        {
            int Result = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetString" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int GetBuffer(LvStreamFtr Feature, IntPtr pBuffer, ulong Size)
        {
            // pBuffer must point to at least Size bytes; Size is forwarded without any check here.
            int Result = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::GetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetBuffer(LvStreamFtr Feature, IntPtr pBuffer, ulong Size)
        {
            int Result = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetPtr(LvStreamFtr Feature, IntPtr pValue)
        {
            int Result = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetPtr" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetEnum(LvStreamFtr Feature, uint Value)
        {
            int Result = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetEnum" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int GetEnumStr(LvStreamFtr Feature, ref string SymbolicName)
        {
            int Result;
            // A 2048-character builder receives the name, and its capacity is passed as the size
            // the native call may write.
            StringBuilder sbSymbolicName = new StringBuilder(2048);

            Result = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, sbSymbolicName, (ulong)sbSymbolicName.Capacity);

            // SymbolicName is assigned before the status check, so it is set even when the call
            // fails and the method then throws or returns the error.
            SymbolicName = sbSymbolicName.ToString();

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::GetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int SetEnumStr(LvStreamFtr Feature, string SymbolicName)
        {
            // Takes the symbolic name directly as a string, with no buffer sizing.
            int Result = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::SetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int GetEnumStrByVal(LvStreamFtr Feature, uint Value, ref string SymbolicName)
        {
            int Result;
            StringBuilder sbSymbolicName = new StringBuilder(2048);

            // Same 2048-character pattern as GetEnumStr, but looks up the name for Value rather
            // than the current setting; the last argument is passed as IntPtr.Zero.
            Result = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, sbSymbolicName, (ulong)sbSymbolicName.Capacity, IntPtr.Zero);

            SymbolicName = sbSymbolicName.ToString();

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::GetEnumStrByVal" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int CmdExecute(LvStreamFtr Feature, uint Timeout)
        {
            int Result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int CmdExecute(LvStreamFtr Feature)
        {
            // Without a timeout argument, the command runs with a timeout of 0.
            int Result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        public int RegisterFeatureCallback(LvStreamFtr Feature, bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
        {
            int Result;

            if (Register == true)
            {
                // Registering passes the delegate held in m_pLvFeatureCallbackFunct. Unregistering
                // passes null with the same user and feature parameters.
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
            }
            else
            {
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
            }


            if ((LvGlobals.g_bThrowErrorEnabled == true) && (Result != 0))
            {
                throw new LvException("NorbeNor::SynView::LvStream::RegisterFeatureCallback" + ": " + LvLibrary.GetLastErrorMessage(), Result);
            }

            return (Result);
        }

        internal int AddBufferToList(LvBuffer pBuffer)
        {
            int OrigCount;
            int NewCount;

            // First fit: the lowest null slot is reused before the table grows. Example: if slots
            // 0 to 7 were filled and slot 3 was cleared later, the buffer lands at 3 and 3 is
            // returned. RemoveBufferFromList(int) and GetBufferFromList take that index.
            OrigCount = m_Buffers.Length;

            for (int Index = 0; Index < OrigCount; Index++)
            {
                if (m_Buffers[Index] == null)
                {
                    m_Buffers[Index] = pBuffer;
                    return Index;
                }
            }

            // With every slot taken, the table doubles, for example from 8 to 16. The buffer takes
            // the first new slot, so 8 is returned, and older entries keep their indices.
            NewCount = OrigCount * 2;
            Array.Resize(ref m_Buffers, NewCount);

            for (int i = OrigCount; i < NewCount; i++)
            {
                m_Buffers[i] = null;
            }

            m_Buffers[OrigCount] = pBuffer;

            return OrigCount;
        }

        internal void RemoveBufferFromList(int Index)
        {
            // Negative indices and indices past the end are ignored. A valid slot is set to null
            // without shifting the others.
            if (Index >= 0)
            {
                if (Index < m_Buffers.Length)
                {
                    m_Buffers[Index] = null;
                }
            }
        }

        internal void RemoveBufferFromList(LvBuffer pBuffer)
        {
            int Count = m_Buffers.Length;

            for (int Index = 0; Index < Count; Index++)
            {
                // Matching is by reference identity, not Equals. Only the first matching slot is
                // cleared, and a buffer that is not in the table leaves it unchanged.
                if (object.ReferenceEquals(m_Buffers[Index], pBuffer))
                {
                    m_Buffers[Index] = null;
                    return;
                }
            }
        }

        internal LvBuffer GetBufferFromList(int Index)
        {
            // Returns null both for an out-of-range index and for an empty slot, so callers cannot
            // tell the two apart from the result.
            if (Index >= 0)
            {
                if (Index < m_Buffers.Length)
                {
                    return m_Buffers[Index];
                }
            }

            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // Calls the virtual overload with true, then tells the garbage collector not to run a
            // finalizer for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
