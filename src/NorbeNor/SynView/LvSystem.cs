/*
 * Represents one opened native system. The static Open gets a handle from LvSystemOpen and stores
 * it in a new LvSystem, and the static Close releases it and clears the caller's reference. With a
 * handle in place, an instance can refresh and search the interface list and open interfaces and
 * events with itself as the parent. It can also query and set system features through public
 * LvSystemFtr-typed methods that call the same native functions as the protected LvModule
 * wrappers, with the same return-or-throw rule. Dispose does no native work.
 */
using System;
using System.Text;
using System.Threading;

namespace NorbeNor.SynView
{
    public class LvSystem : LvModule, IDisposable
    {
        /// <summary>
        /// Refreshes this system's interface list through the native call, passing Timeout as
        /// given.
        /// </summary>
        public Int32 UpdateInterfaceList(UInt32 Timeout)
        {
            int Result;
            Result = SynViewDll.LvSystemUpdateInterfaceList(m_hModule, Timeout);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::UpdateInterfaceList" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// uint.MaxValue is passed as the timeout when none is given.
        /// </summary>
        public Int32 UpdateInterfaceList()
        {
            int Result;
            Result = SynViewDll.LvSystemUpdateInterfaceList(m_hModule, uint.MaxValue);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::UpdateInterfaceList" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// FindBy selects how FindStr is matched and is passed as its raw uint value. The found
        /// interface id comes back through a 2048-character buffer.
        /// </summary>
        public Int32 FindInterface(LvFindBy FindBy, string FindStr, ref string InterfaceId)
        {
            int Result;
            System.Text.StringBuilder InterfaceId_ = new System.Text.StringBuilder(2048);
            Result = SynViewDll.LvSystemFindInterface(m_hModule, (uint)FindBy, FindStr, InterfaceId_, (UInt64)InterfaceId_.Capacity);
            // Assigned before the error check, so InterfaceId is overwritten even when the call
            // fails. On success it is a string that can be passed to OpenInterface.
            InterfaceId = InterfaceId_.ToString();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::FindInterface" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// Leaves the handle at the base default of 0. Only Open gives an instance a native handle.
        /// </summary>
        public LvSystem()
            : base()
        {
        }
        /// <summary>
        /// Opens the system named by SystemId (the empty id opens the one system); the native
        /// library must have been opened by LvLibrary.OpenLibrary.
        /// </summary>
        public static unsafe Int32 Open(string SystemId, ref LvSystem System)
        {
            int Result;
            // The native open writes the new handle through a pointer to this stack local, which
            // is why the method is unsafe.
            UInt32 hSystem = 0;
            Result = SynViewDll.LvSystemOpen(SystemId, &hSystem);
            // A new object is created only on success. On failure, the caller's System reference
            // is left exactly as it was.
            if (Result == 0)
            {
                System = new LvSystem();
                System.m_hModule = hSystem;
            }
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::Open" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// Closes the system's handle; on success the ref parameter is cleared.
        /// </summary>
        public static unsafe Int32 Close(ref LvSystem System)
        {
            int Result;
            // System must not be null, because reading its handle here would throw
            // NullReferenceException before any native call.
            UInt32 hSystem = System.m_hModule;
            // The native close receives the address of a local copy of the handle, so anything it
            // writes there lands in the copy.
            Result = SynViewDll.LvSystemClose(&hSystem);
            if (Result == 0)
            {
                // The value the native close left in the copy is stored back before the caller's
                // variable is set to null. Other references to the same object keep that stored
                // value.
                System.m_hModule = hSystem;
                System = null;
            }
            // On failure, System keeps its object and handle unchanged, so Close can be called on
            // it again.
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::Close" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }

        #region LvSystem
        /// <summary>
        /// Returns the raw native handle, which is 0 for an instance not filled in by Open.
        /// </summary>
        public UInt32 GetHandle()
        {
            return m_hModule;
        }
        public Int32 OpenInterface(string InterfaceId, ref LvInterface Interface)
        {
            // Passes this system as the parent; how the ref Interface is filled is up to
            // LvInterface.Open.
            return LvInterface.Open(this, InterfaceId, ref Interface);
        }
        public Int32 CloseInterface(ref LvInterface Interface)
        {
            // Does not use this system instance at all; it only forwards to LvInterface.Close.
            return LvInterface.Close(ref Interface);
        }
        public Int32 OpenEvent(LvEventType EventType, ref LvEvent Event)
        {
            // Passes this system as the parent of the new event; closing, below, also ignores this
            // instance.
            return LvEvent.Open(this, EventType, ref Event);
        }
        public Int32 CloseEvent(ref LvEvent Event)
        {
            return LvEvent.Close(ref Event);
        }
        public bool IsImplemented(LvSystemFtr Feature)
        {
            // This is the public counterpart of the protected base query, taking an LvSystemFtr
            // that is cast to uint. A nonzero native result is true, and no exception is thrown.
            return SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) != 0;
        }
        public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
        {
            // Has the same parameters as the protected base method but is public, so callers
            // outside the class can query features by name.
            return SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) != 0;
        }
        public bool IsAvailable(LvSystemFtr Feature)
        {
            return SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) != 0;
        }
        public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
        {
            return SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) != 0;
        }
        public bool IsReadable(LvSystemFtr Feature)
        {
            return SynViewDll.LvIsReadable(m_hModule, (uint)Feature) != 0;
        }
        public bool IsWritable(LvSystemFtr Feature)
        {
            return SynViewDll.LvIsWritable(m_hModule, (uint)Feature) != 0;
        }
        public bool IsAvailableEnumEntry(LvSystemFtr Feature, uint EnumEntry)
        {
            // Both enum-entry checks pass the entry value as given, with only the feature cast to
            // uint.
            return SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) != 0;
        }
        public bool IsImplementedEnumEntry(LvSystemFtr Feature, uint EnumEntry)
        {
            return SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) != 0;
        }
        public Int32 SetBool(LvSystemFtr Feature, bool Value)
        {
            Int32 Result;
            // From here on each method mirrors its LvModule counterpart with the feature cast to
            // uint, and exception messages name LvSystem instead. Here true is passed as 1 and
            // false as 0.
            Result = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Value ? 1 : 0);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetBool" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetInt32(LvSystemFtr Feature, Int32 Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetInt32" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetInt64(LvSystemFtr Feature, long Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetInt64" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetInt(LvSystemFtr Feature, long Value)
        {
            Int32 Result;
            // Calls LvSetInt, which is a different native entry from LvSetInt32 and LvSetInt64.
            Result = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetInt" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetFloat(LvSystemFtr Feature, double Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetFloat" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetString(LvSystemFtr Feature, string Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetString" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 GetBuffer(LvSystemFtr Feature, IntPtr pBuffer, UInt64 Size)
        {
            Int32 Result;
            // Size is passed through as the byte size of the caller-owned memory at pBuffer.
            Result = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::GetBuffer" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetBuffer(LvSystemFtr Feature, IntPtr pBuffer, UInt64 Size)
        {
            Int32 Result;
            Result = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetBuffer" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetPtr(LvSystemFtr Feature, IntPtr pValue)
        {
            Int32 Result;
            Result = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetPtr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetEnum(LvSystemFtr Feature, UInt32 Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetEnum" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 GetEnumStr(LvSystemFtr Feature, ref string SymbolicName)
        {
            Int32 Result;
            System.Text.StringBuilder Value = new StringBuilder(2048);
            // Uses a 2048-character buffer whose capacity is the size passed to the native call.
            Result = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, Value, (UInt64)Value.Capacity);
            // SymbolicName is set before the error check, so a failed call still overwrites the
            // caller's string.
            SymbolicName = Value.ToString();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::GetEnumStr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 SetEnumStr(LvSystemFtr Feature, string SymbolicName)
        {
            Int32 Result;
            Result = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::SetEnumStr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// The feature's access is not asked for, as in the base class.
        /// </summary>
        public Int32 GetEnumStrByVal(LvSystemFtr Feature, UInt32 Value, ref string SymbolicName)
        {
            Int32 Result;
            System.Text.StringBuilder SymbolicName_ = new StringBuilder(2048);
            // The native function fills the buffer with the symbolic name for the numeric Value,
            // reverse of SetEnumStr.
            Result = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, SymbolicName_, (UInt64)SymbolicName_.Capacity, IntPtr.Zero);
            SymbolicName = SymbolicName_.ToString();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::GetEnumStrByVal" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 CmdExecute(LvSystemFtr Feature, UInt32 Timeout)
        {
            Int32 Result;
            Result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 CmdExecute(LvSystemFtr Feature)
        {
            Int32 Result;
            // Without a timeout argument, 0 is passed.
            Result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0u);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 RegisterFeatureCallback(LvSystemFtr Feature, bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
        {
            Int32 Result;
            if (Register == true)
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
            else
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvSystem::RegisterFeatureCallback" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        #endregion
        #region IDisposable Members
        // 不需要类似 finalize 的东西， 因
        // 为底层实现不依赖系统功能和资源
        public void Dispose()
        {
            // Calls the virtual Dispose(bool) with true and then suppresses finalization. No
            // native handle is released here, so Close is still needed to free it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Empty in this class, so disposing an LvSystem itself frees nothing. A derived class can
        /// override this to release its own resources when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
