/*
 * Wraps a native module handle and forwards feature queries, typed setters, enum-name lookups,
 * commands, callback registration and polling to SynViewDll, always passing m_hModule as the
 * handle. Every method returning an Int32 status handles it the same way: the native status is
 * returned unchanged, and when LvGlobals.g_bThrowErrorEnabled is true a nonzero status becomes an
 * LvException carrying the qualified method name and LvLibrary.GetLastErrorMessage(). The Is...
 * queries only map a nonzero native result to true and never throw. Native feature callbacks all
 * enter through one stored delegate, which fills a shared args object and raises OnFeatureChanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace NorbeNor.SynView
{
    // 基础Node类，是Lv各模块操作基类
    public abstract class LvModule
    {
        /// <summary>
        /// One args object is reused for every callback. CallbackFeatureChanged overwrites its
        /// three fields each time, so a handler that keeps the reference will later see the values
        /// from a newer callback.
        /// </summary>
        internal LvFeatureChangedArgs m_pFeatureChangedArgs;
        /// <summary>
        /// Held in a field so the delegate handed to native code by RegisterFeatureCallback stays
        /// reachable as long as this object does. A delegate kept nowhere else could be
        /// garbage-collected while the native side still calls it.
        /// </summary>
        internal LvFeatureCallbackFunct m_pLvFeatureCallbackFunct;
        /// <summary>
        /// Native handle used as the first argument of every SynViewDll call here. It is 0 until an
        /// open, such as LvSystem.Open, assigns the handle returned by the native library.
        /// </summary>
        internal UInt32 m_hModule;
        protected LvModule()
        {
            m_pFeatureChangedArgs = new LvFeatureChangedArgs();
            // Bound to this instance, so native callbacks registered through any module reach that
            // module's own OnFeatureChanged subscribers.
            m_pLvFeatureCallbackFunct = new LvFeatureCallbackFunct(CallbackFeatureChanged);
            m_hModule = 0;
        }
        /// <summary>
        /// Target of native feature callbacks. It copies the user pointer, the feature pointer and
        /// the feature name into the shared args, then raises OnFeatureChanged with this module as
        /// the sender.
        /// </summary>
        internal void CallbackFeatureChanged(IntPtr pUserParam, IntPtr pFeatureParam, string Name)
        {
            m_pFeatureChangedArgs.pUserParam = pUserParam;
            m_pFeatureChangedArgs.pFeatureParam = pFeatureParam;
            m_pFeatureChangedArgs.Name = Name;
            // The event is copied to a local first, so a handler removed on another thread between
            // the null test and the call cannot cause a null invocation.
            LvFeatureChangedHandler Handler = OnFeatureChanged;
            if (Handler != null)
                Handler(this, m_pFeatureChangedArgs);
        }

        // Checks if a feature is implemented
        protected bool IsImplemented(UInt32 Feature)
        {
            // Nonzero means true. Like the other Is... queries below, this neither looks at
            // g_bThrowErrorEnabled nor throws.
            return SynViewDll.LvIsImplemented(m_hModule, Feature) != 0;
        }
        protected bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
        {
            // The feature group is passed as its raw UInt32 value together with the feature's
            // name, instead of a numeric feature id.
            return SynViewDll.LvIsImplementedByName(m_hModule, (UInt32)FtrGroup, Name) != 0;
        }
        protected bool IsAvailable(UInt32 Feature)
        {
            return SynViewDll.LvIsAvailable(m_hModule, Feature) != 0;
        }
        protected bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
        {
            return SynViewDll.LvIsAvailableByName(m_hModule, (UInt32)FtrGroup, Name) != 0;
        }
        protected bool IsReadable(UInt32 Feature)
        {
            return SynViewDll.LvIsReadable(m_hModule, Feature) != 0;
        }
        protected bool IsWritable(UInt32 Feature)
        {
            return SynViewDll.LvIsWritable(m_hModule, Feature) != 0;
        }
        protected bool IsAvailableEnumEntry(UInt32 Feature, UInt32 EnumEntry)
        {
            return SynViewDll.LvIsAvailableEnumEntry(m_hModule, Feature, EnumEntry) != 0;
        }
        protected bool IsImplementedEnumEntry(UInt32 Feature, UInt32 EnumEntry)
        {
            return SynViewDll.LvIsImplementedEnumEntry(m_hModule, Feature, EnumEntry) != 0;
        }
        protected Int32 SetBool(UInt32 Feature, bool Value)
        {
            Int32 Result;
            // The native side takes an int flag: true becomes 1 and false becomes 0.
            Result = SynViewDll.LvSetBool(m_hModule, Feature, Value ? 1 : 0);
            // This rule is shared by every status-returning wrapper: a nonzero status means
            // failure. It throws only while g_bThrowErrorEnabled is true; otherwise the caller
            // must check the returned value.
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetBool" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetInt32(UInt32 Feature, Int32 Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetInt32(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetInt32" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetInt64(UInt32 Feature, long Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetInt64(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetInt64" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetInt(UInt32 Feature, long Value)
        {
            Int32 Result;
            // Goes to LvSetInt rather than LvSetInt32 or LvSetInt64, but takes the same 64-bit
            // long as SetInt64.
            Result = SynViewDll.LvSetInt(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetInt" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetFloat(UInt32 Feature, double Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetFloat(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetFloat" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetString(UInt32 Feature, string Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetString(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetString" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 GetBuffer(UInt32 Feature, IntPtr pBuffer, UInt64 Size)
        {
            Int32 Result;
            // Size is passed through as given, as the byte size of the caller-owned memory at
            // pBuffer.
            Result = SynViewDll.LvGetBuffer(m_hModule, Feature, pBuffer, Size);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::GetBuffer" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetBuffer(UInt32 Feature, IntPtr pBuffer, UInt64 Size)
        {
            Int32 Result;
            Result = SynViewDll.LvSetBuffer(m_hModule, Feature, pBuffer, Size);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetBuffer" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetPtr(UInt32 Feature, IntPtr pValue)
        {
            Int32 Result;
            Result = SynViewDll.LvSetPtr(m_hModule, Feature, pValue);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetPtr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetEnum(UInt32 Feature, UInt32 Value)
        {
            Int32 Result;
            Result = SynViewDll.LvSetEnum(m_hModule, Feature, Value);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetEnum" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 GetEnumStr(UInt32 Feature, ref string SymbolicName)
        {
            Int32 Result;
            // Fixed 2048-character buffer, and its capacity, 2048, is the size the native call is
            // told it may fill.
            StringBuilder Value = new StringBuilder(2048);
            Result = SynViewDll.LvGetEnumStr(m_hModule, Feature, Value, (UInt64)Value.Capacity);
            // Assigned before the error check, so the caller's ref string is overwritten with the
            // buffer's contents even when the call fails and an exception follows.
            SymbolicName = Value.ToString();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::GetEnumStr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 SetEnumStr(UInt32 Feature, string SymbolicName)
        {
            Int32 Result;
            Result = SynViewDll.LvSetEnumStr(m_hModule, Feature, SymbolicName);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::SetEnumStr" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 GetEnumStrByVal(UInt32 Feature, UInt32 Value, ref string SymbolicName)
        {
            Int32 Result;
            StringBuilder SymbolicName_ = new StringBuilder(2048);
            // The feature's access, the last native argument, is not asked for.
            Result = SynViewDll.LvGetEnumStrByVal(m_hModule, Feature, Value, SymbolicName_, (UInt64)SymbolicName_.Capacity, IntPtr.Zero);
            SymbolicName = SymbolicName_.ToString();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::GetEnumStrByVal" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 CmdExecute(UInt32 Feature, UInt32 Timeout)
        {
            Int32 Result;
            Result = SynViewDll.LvCmdExecute(m_hModule, Feature, Timeout);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 CmdExecute(UInt32 Feature)
        {
            Int32 Result;
            // Without a timeout argument, 0 is passed.
            Result = SynViewDll.LvCmdExecute(m_hModule, Feature, 0u);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        protected Int32 RegisterFeatureCallback(UInt32 Feature, bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
        {
            Int32 Result;
            // Registering passes the stored delegate. Unregistering passes null as the callback,
            // with the same feature and parameter pointers.
            if (Register == true)
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
            else
                Result = SynViewDll.LvRegisterFeatureCallback(m_hModule, Feature, null, pUserParam, pFeatureParam);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::RegisterFeatureCallback" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        /// <summary>
        /// Raised from CallbackFeatureChanged for every feature whose callback was registered
        /// through this module's stored delegate.
        /// </summary>
        public event LvFeatureChangedHandler OnFeatureChanged;
        public Int32 StartPollingThread(UInt32 PollingTime, bool PollChildren)
        {
            Int32 Result;
            // PollChildren becomes the native flag 1 or 0; the one-argument overload below always
            // passes 0.
            Result = SynViewDll.LvStartPollingThread(m_hModule, PollingTime, (PollChildren == true) ? 1 : 0);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::StartPollingThread" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 StartPollingThread(UInt32 PollingTime)
        {
            Int32 Result;
            Result = SynViewDll.LvStartPollingThread(m_hModule, PollingTime, 0);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::StartPollingThread" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 StopPollingThread()
        {
            Int32 Result;
            Result = SynViewDll.LvStopPollingThread(m_hModule);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::StopPollingThread" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
        public Int32 Poll()
        {
            Int32 Result;
            // Takes only the handle; no interval or child flag is passed, unlike
            // StartPollingThread.
            Result = SynViewDll.LvPoll(m_hModule);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvModule::Poll" + ": " + LvLibrary.GetLastErrorMessage()), Result);
            return Result;
        }
    }
}
