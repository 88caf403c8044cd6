/*
 * Wraps one native SynView event handle, opened on a system, a device or a stream, and forwards
 * its operations to SynViewDll. The three public-facing Open overloads record which parent the
 * event belongs to and share one private Open that gets the native handle. Most wrappers return
 * the native status code, and they throw LvException with the last error message instead when
 * LvGlobals.g_bThrowErrorEnabled is set. The native side calls back into Callback and
 * CallbackNewBuffer through the delegates made in the constructor, and these raise OnEvent or
 * OnEventNewBuffer. Buffer handles are mapped back to the parent stream's LvBuffer objects: by
 * handle in WaitAndGetNewBuffer and by user-pointer index in CallbackNewBuffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NorbeNor.SynView
{
    public partial class LvEvent : LvModule, IDisposable
    {
        #region fields...

        /// <summary>
        /// Set only by the LvSystem overload of Open and stays null otherwise. GetParentSystem just
        /// returns it.
        /// </summary>
        internal LvSystem m_pParentSystem;
        /// <summary>
        /// Set only by the LvDevice overload. For a stream event it stays null, so the Device
        /// property reads the device from the stream instead.
        /// </summary>
        internal LvDevice m_pParentDevice;
        /// <summary>
        /// Set only by the LvStream overload. WaitAndGetNewBuffer and CallbackNewBuffer look for
        /// LvBuffer objects in its m_Buffers only when this is non-null.
        /// </summary>
        internal LvStream m_pParentStream;
        /// <summary>
        /// Created by the private Open once the event type is known, then reused by every Callback
        /// call. Handlers always get the same object with its fields overwritten.
        /// </summary>
        internal LvEventArgs m_pEventArgs;
        /// <summary>
        /// A single instance is reused for each CallbackNewBuffer call, so a handler that keeps it
        /// after returning will see values from later calls.
        /// </summary>
        internal LvNewBufferEventArgs m_pNewBufferEventArgs;
        internal LvEventCallbackFunct m_pEventCallbackFunct;
        internal LvEventCallbackNewBufferFunct m_pEventCallbackNewBufferFunct;

        #endregion

        /// <summary>
        /// The callback delegates live in fields as long as this event, because the native side
        /// keeps calling them.
        /// </summary>
        public LvEvent()
        {
            // SetCallback and SetCallbackNewBuffer pass these stored delegates to the native side
            // rather than creating new ones on each call.
            m_pEventCallbackFunct = new LvEventCallbackFunct(Callback);
            m_pEventCallbackNewBufferFunct = new LvEventCallbackNewBufferFunct(CallbackNewBuffer);
            m_pNewBufferEventArgs = new LvNewBufferEventArgs();
        }

        /// <summary>
        /// The device of the event, or of the stream it was opened on.
        /// </summary>
        internal LvDevice Device
        {
            // Example: for an event opened on stream S of device D, m_pParentDevice is null and
            // this returns D through S.
            get { return (m_pParentStream != null) ? m_pParentStream.m_pParentDevice : m_pParentDevice; }
        }

        /// <summary>
        /// The new object remembers the system. Its native handle is then opened against the
        /// system's module handle, so the event is bound to that level.
        /// </summary>
        internal static int Open(LvSystem System, LvEventType EventType, ref LvEvent Event)
        {
            LvEvent NewEvent = new LvEvent();
            NewEvent.m_pParentSystem = System;
            return Open(NewEvent, System.m_hModule, EventType, ref Event);
        }

        /// <summary>
        /// Same as the system overload, but the parent and the module handle come from the device.
        /// </summary>
        internal static int Open(LvDevice Device, LvEventType EventType, ref LvEvent Event)
        {
            LvEvent NewEvent = new LvEvent();
            NewEvent.m_pParentDevice = Device;
            return Open(NewEvent, Device.m_hModule, EventType, ref Event);
        }

        /// <summary>
        /// A stream parent is what lets the buffer methods below map handles back to the stream's
        /// own LvBuffer objects.
        /// </summary>
        internal static int Open(LvStream Stream, LvEventType EventType, ref LvEvent Event)
        {
            LvEvent NewEvent = new LvEvent();
            NewEvent.m_pParentStream = Stream;
            return Open(NewEvent, Stream.m_hModule, EventType, ref Event);
        }

        /// <summary>
        /// Opens the native event on the parent's module and hands NewEvent to the caller.
        /// </summary>
        private static unsafe int Open(LvEvent NewEvent, UInt32 hModule, LvEventType EventType, ref LvEvent Event)
        {
            // Passed by address so the native open can write the new handle into it.
            UInt32 hEvent = 0;
            int retVal = SynViewDll.LvEventOpen(hModule, (UInt32)EventType, &hEvent);

            // The caller's reference changes only on success. On failure Event keeps what it held
            // and NewEvent is dropped without a native handle.
            if (retVal == LvStatus.LVSTATUS_OK)
            {
                NewEvent.m_hModule = hEvent;
                NewEvent.m_pEventArgs = new LvEventArgs(EventType);
                Event = NewEvent;
            }

            // With throwing enabled, a failure raises here and the status is never returned. With
            // it disabled, the caller must test the returned code itself.
            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::Open" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        /// <summary>
        /// Closes the event; on success the reference is cleared.
        /// </summary>
        internal static unsafe int Close(ref LvEvent Event)
        {
            // Copied to a local because the native close takes the handle by address. The value it
            // leaves there is stored back before the reference is cleared.
            UInt32 hEvent = Event.m_hModule;
            int retVal = SynViewDll.LvEventClose(&hEvent);

            if (retVal == LvStatus.LVSTATUS_OK)
            {
                Event.m_hModule = hEvent;
                // Only the caller's variable becomes null. Any other reference to the same LvEvent
                // still points at the object.
                Event = null;
            }

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::Close" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        #region events...

        /// <summary>
        /// Raised only from Callback, so subscribers hear nothing until SetCallback(true, ...) has
        /// handed the delegate to the native side.
        /// </summary>
        public event LvEventHandler OnEvent;

        /// <summary>
        /// Raised only from CallbackNewBuffer, after SetCallbackNewBuffer(true, ...) has registered
        /// that delegate.
        /// </summary>
        public event LvEventNewBufferHandler OnEventNewBuffer;

        #endregion

        #region methods...

        /// <summary>
        /// Forwards this event's handle to the native kill call. Failure is reported by status or
        /// by LvException, depending on g_bThrowErrorEnabled, as in the other wrappers.
        /// </summary>
        public int Kill()
        {
            int retVal = SynViewDll.LvEventKill(m_hModule);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::Kill" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int Flush()
        {
            // Forwards to the native flush for this handle. Nothing is changed on the managed
            // side.
            int retVal = SynViewDll.LvEventFlush(m_hModule);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::Flush" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int WaitAndGetNewBuffer(ref LvBuffer Buffer)
        {
            // uint.MaxValue is used as the timeout, in the same millisecond unit as the overload
            // below.
            return WaitAndGetNewBuffer(ref Buffer, uint.MaxValue);
        }

        /// <summary>
        /// Waits up to Timeout ms for the next filled buffer and returns the stream's LvBuffer that
        /// holds its handle.
        /// </summary>
        public unsafe int WaitAndGetNewBuffer(ref LvBuffer Buffer, uint Timeout)
        {
            UInt32 hBuffer = 0;
            int retVal = SynViewDll.LvEventWaitAndGetNewBuffer(m_hModule, &hBuffer, Timeout);

            if (retVal == LvStatus.LVSTATUS_OK)
            {
                // Cleared first, so the null test after the search can tell whether a stream
                // buffer matched.
                Buffer = null;
                if (m_pParentStream != null)
                {
                    // Linear scan over every stream buffer, skipping null slots. The loop does not
                    // break, so if two slots held the same handle, the later one would be
                    // returned.
                    foreach (LvBuffer StreamBuffer in m_pParentStream.m_Buffers)
                    {
                        if (StreamBuffer != null && StreamBuffer.m_hModule == hBuffer)
                        {
                            Buffer = StreamBuffer;
                        }
                    }
                }
                if (Buffer == null)
                {
                    // Used when the event has no stream parent or the handle is not in m_Buffers.
                    // A new LvBuffer is built on the event's Device on every such call, so
                    // repeated waits give distinct objects for one handle.
                    Buffer = new LvBuffer(Device, hBuffer);
                }
            }

            // On failure Buffer is left as the caller passed it, since it is only assigned inside
            // the success branch.
            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::WaitAndGetNewBuffer" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int PutData(IntPtr pBuffer, UInt64 Size)
        {
            // The pointer and byte count reach the native call unchanged. No managed copy or size
            // check is made.
            int retVal = SynViewDll.LvEventPutData(m_hModule, pBuffer, Size);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::PutData" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetCallback([In, MarshalAs(UnmanagedType.U1)] bool Set, IntPtr pUserParam)
        {
            int retVal;

            // true passes the delegate field created in the constructor. false passes null in its
            // place. pUserParam is forwarded either way.
            if (Set == true)
            {
                retVal = SynViewDll.LvEventSetCallback(m_hModule, m_pEventCallbackFunct, pUserParam);
            }
            else
            {
                retVal = SynViewDll.LvEventSetCallback(m_hModule, null, pUserParam);
            }

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetCallback" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetCallbackNewBuffer([In, MarshalAs(UnmanagedType.U1)] bool Set, IntPtr pUserParam)
        {
            int retVal;

            // Same pattern as SetCallback, using the new-buffer delegate that leads to
            // CallbackNewBuffer.
            if (Set == true)
            {
                retVal = SynViewDll.LvEventSetCallbackNewBuffer(m_hModule, m_pEventCallbackNewBufferFunct, pUserParam);
            }
            else
            {
                retVal = SynViewDll.LvEventSetCallbackNewBuffer(m_hModule, null, pUserParam);
            }

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetCallbackNewBuffer" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int StartThread()
        {
            // Forwards to the native start-thread call for this handle. It reports status like the
            // other wrappers.
            int retVal = SynViewDll.LvEventStartThread(m_hModule);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::StartThread" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int StopThread()
        {
            // Counterpart of StartThread, forwarding to the native stop-thread call for this
            // handle.
            int retVal = SynViewDll.LvEventStopThread(m_hModule);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::StopThread" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CallbackMustExit()
        {
            // The native result is an integer, and any nonzero value becomes true. Unlike the
            // setters, this never throws.
            return SynViewDll.LvEventCallbackMustExit(m_hModule) != 0;
        }

        public UInt32 GetHandle()
        {
            // The raw native handle. After a successful Close it holds whatever value LvEventClose
            // wrote back.
            return m_hModule;
        }

        public LvSystem GetParentSystem()
        {
            return m_pParentSystem;
        }

        public LvDevice GetParentDevice()
        {
            return m_pParentDevice;
        }

        public LvStream GetParentStream()
        {
            return m_pParentStream;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsImplemented(LvEventFtr Feature)
        {
            // These query helpers never consult g_bThrowErrorEnabled. Each reduces the native
            // integer result to nonzero-means-true.
            return SynViewDll.LvIsImplemented(m_hModule, (UInt32)Feature) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
        {
            // The name is matched inside the given feature group, in place of the LvEventFtr id.
            return SynViewDll.LvIsImplementedByName(m_hModule, (UInt32)FtrGroup, Name) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailable(LvEventFtr Feature)
        {
            return SynViewDll.LvIsAvailable(m_hModule, (UInt32)Feature) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
        {
            return SynViewDll.LvIsAvailableByName(m_hModule, (UInt32)FtrGroup, Name) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsReadable(LvEventFtr Feature)
        {
            return SynViewDll.LvIsReadable(m_hModule, (UInt32)Feature) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsWritable(LvEventFtr Feature)
        {
            return SynViewDll.LvIsWritable(m_hModule, (UInt32)Feature) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAvailableEnumEntry(LvEventFtr Feature, UInt32 EnumEntry)
        {
            // EnumEntry is the numeric enum value, the same kind of value SetEnum writes.
            return SynViewDll.LvIsAvailableEnumEntry(m_hModule, (UInt32)Feature, EnumEntry) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsImplementedEnumEntry(LvEventFtr Feature, UInt32 EnumEntry)
        {
            return SynViewDll.LvIsImplementedEnumEntry(m_hModule, (UInt32)Feature, EnumEntry) != 0;
        }

        public int SetBool(LvEventFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
        {
            // The bool is sent to the native setter as 1 for true and 0 for false.
            int retVal = SynViewDll.LvSetBool(m_hModule, (UInt32)Feature, ((Value == false) ? 0 : 1));

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetBool" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetInt32(LvEventFtr Feature, Int32 Value)
        {
            int retVal = SynViewDll.LvSetInt32(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetInt32" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetInt64(LvEventFtr Feature, Int64 Value)
        {
            int retVal = SynViewDll.LvSetInt64(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetInt64" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetInt(LvEventFtr Feature, Int64 Value)
        {
            // Takes Int64 like SetInt64 but goes through a different native entry point, LvSetInt.
            int retVal = SynViewDll.LvSetInt(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetInt" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetFloat(LvEventFtr Feature, double Value)
        {
            int retVal = SynViewDll.LvSetFloat(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetFloat" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetString(LvEventFtr Feature, string Value)
        {
            // The string is marshalled by the SynViewDll declaration. This wrapper does no length
            // or null check.
            int retVal = SynViewDll.LvSetString(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetString" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int GetBuffer(LvEventFtr Feature, IntPtr pBuffer, UInt64 Size)
        {
            // The caller owns the memory at pBuffer, and Size is passed unchanged as its limit.
            int retVal = SynViewDll.LvGetBuffer(m_hModule, (UInt32)Feature, pBuffer, Size);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::GetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetBuffer(LvEventFtr Feature, IntPtr pBuffer, UInt64 Size)
        {
            int retVal = SynViewDll.LvSetBuffer(m_hModule, (UInt32)Feature, pBuffer, Size);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetPtr(LvEventFtr Feature, IntPtr pValue)
        {
            int retVal = SynViewDll.LvSetPtr(m_hModule, (UInt32)Feature, pValue);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetPtr" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetEnum(LvEventFtr Feature, UInt32 Value)
        {
            int retVal = SynViewDll.LvSetEnum(m_hModule, (UInt32)Feature, Value);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetEnum" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int GetEnumStr(LvEventFtr Feature, ref string SymbolicName)
        {
            int retVal;

            // A fixed 2048-character buffer, whose Capacity is passed as the size limit. A longer
            // name cannot be returned whole.
            StringBuilder _SymbolicName = new StringBuilder(2048);

            retVal = SynViewDll.LvGetEnumStr(m_hModule, (UInt32)Feature, _SymbolicName, (UInt64)_SymbolicName.Capacity);

            // Assigned before the status check, so on failure SymbolicName still receives the
            // buffer's contents, possibly empty, before any throw.
            SymbolicName = _SymbolicName.ToString();

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::GetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int SetEnumStr(LvEventFtr Feature, string SymbolicName)
        {
            int retVal = SynViewDll.LvSetEnumStr(m_hModule, (UInt32)Feature, SymbolicName);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::SetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int GetEnumStrByVal(LvEventFtr Feature, UInt32 Value, ref string SymbolicName)
        {
            int retVal;

            StringBuilder _SymbolicName = new StringBuilder(2048);

            // The feature's access is not asked for. Only the 2048-character capacity bounds
            // the result.
            retVal = SynViewDll.LvGetEnumStrByVal(m_hModule, (UInt32)Feature, Value, _SymbolicName, (UInt64)_SymbolicName.Capacity, IntPtr.Zero);

            // As in GetEnumStr, the out string is set even when the call failed.
            SymbolicName = _SymbolicName.ToString();

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::GetEnumStrByVal" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int CmdExecute(LvEventFtr Feature, UInt32 Timeout)
        {
            // Timeout is passed through unchanged to the native command call.
            int retVal = SynViewDll.LvCmdExecute(m_hModule, (UInt32)Feature, Timeout);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int CmdExecute(LvEventFtr Feature)
        {
            // This overload always passes a timeout of 0.
            int retVal = SynViewDll.LvCmdExecute(m_hModule, (UInt32)Feature, 0);

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        public int RegisterFeatureCallback(LvEventFtr Feature, [In, MarshalAs(UnmanagedType.U1)] bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
        {
            int retVal;

            // true passes the m_pLvFeatureCallbackFunct delegate and false passes null. pUserParam
            // and pFeatureParam are forwarded in both cases.
            if (Register == true)
            {
                retVal = SynViewDll.LvRegisterFeatureCallback(m_hModule, (UInt32)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
            }
            else
            {
                retVal = SynViewDll.LvRegisterFeatureCallback(m_hModule, (UInt32)Feature, null, pUserParam, pFeatureParam);
            }

            if (LvGlobals.g_bThrowErrorEnabled == true && retVal != LvStatus.LVSTATUS_OK)
            {
                throw new LvException("NorbeNor::SynView::LvEvent::RegisterFeatureCallback" + ": " + LvLibrary.GetLastErrorMessage(), retVal);
            }

            return retVal;
        }

        #endregion

        #region callbacks...
        internal void Callback(IntPtr pBuffer, UInt64 Size, IntPtr pUserParam)
        {   
            //Initialize EventArgs
            m_pEventArgs.pBuffer = pBuffer;
            // Fields are overwritten in place on the shared args object. A handler can rely on
            // them only while it runs.
            m_pEventArgs.Size = Size;
            m_pEventArgs.pUserParam = pUserParam;

            // The event is copied to a local before the null test, so an unsubscribe on another
            // thread cannot make the delegate null between the test and the call.
            LvEventHandler Handler = OnEvent;
            if (Handler != null)
            {
                Handler(this, m_pEventArgs);
            }
        }

        internal void CallbackNewBuffer(UInt32 hBuffer, IntPtr pUserPointer, IntPtr pUserParam)
        {
            //Initialize NewBufferEventArgs
            LvBuffer Buffer;
            
            // For events without a stream parent, Buffer and pUserPointer are never assigned here
            // and keep the values the args object was created with.
            if (m_pParentStream != null)
            {
                LvStream streamParent = m_pParentStream;

                // The user pointer is read as an index into m_Buffers, so 3 selects m_Buffers[3].
                // IntPtr.ToInt32 throws OverflowException for a 64-bit value outside the int
                // range.
                int index = pUserPointer.ToInt32();

                // An index out of range, such as -1 or m_Buffers.Length, gives a null Buffer
                // instead of an exception.
                if (index >= 0 && index < streamParent.m_Buffers.Length)
                {
                    Buffer = streamParent.m_Buffers[index];
                }
                else
                {
                    Buffer = null;
                }

                m_pNewBufferEventArgs.Buffer = Buffer;
                // With no matching buffer, the user pointer is reported as IntPtr.Zero rather than
                // the raw value received.
                m_pNewBufferEventArgs.pUserPointer = (Buffer != null) ? Buffer.m_pUserPointer : IntPtr.Zero;
            }

            // Set for every call, whatever the parent, since this value comes straight from the
            // native side.
            m_pNewBufferEventArgs.pUserParam = pUserParam;

            LvEventNewBufferHandler Handler = OnEventNewBuffer;
            if (Handler != null)
            {
                Handler(this, m_pNewBufferEventArgs);
            }
        }
        #endregion

        #region methods implementing IDisposable
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Calls the virtual overload with true, so a derived class can add its own cleanup
            // there.
            Dispose(true);
            // LvEvent has no finalizer, so this only keeps the standard dispose pattern.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
