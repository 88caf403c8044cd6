/*
 * LvDevice wraps one native device handle, m_hModule, and forwards acquisition control, settings
 * files, lookup-table transfer, firmware loading, stream and event opening, and feature access to
 * SynViewDll entry points. Most wrappers pass the handle and their arguments straight through and
 * then apply the same status check driven by the process-wide LvGlobals.g_bThrowErrorEnabled flag.
 * The array-based UniSetLut overloads copy managed data into a temporary unmanaged block, check
 * its size first, and free the block once the native call returns. The feature predicates turn a
 * native integer into a bool and never throw, while the setters and getters report status like the
 * acquisition calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
public partial class LvDevice : LvModule, IDisposable    
{
    public int AcquisitionStart(uint Options)
    {
        // The handle and Options go to the native call unchanged; this wrapper does no state
        // checks of its own, so whether a start is allowed at this moment is decided entirely by
        // the native side.
        int dwRetVal = SynViewDll.LvDeviceAcquisitionStart(m_hModule, Options);

        // Returns the native status whenever throwing is off. When LvGlobals.g_bThrowErrorEnabled is
        // set, any status other than LVSTATUS_OK becomes an LvException that carries that code.
        // The parameterless overloads follow the same rule and pass 0 for Options.
        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            // The message is the qualified method name plus the library's last error text, read
            // only after the failing call, so it describes that call's failure.
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStart", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int AcquisitionStart()
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionStart(m_hModule, 0);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStart", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Stop follows the same pattern as Start: a native call on m_hModule with Options forwarded
    /// unchanged, then the shared status check.
    /// </summary>
    public int AcquisitionStop(uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionStop(m_hModule, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStop", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int AcquisitionStop()
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionStop(m_hModule, 0);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStop", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Abort has a separate native entry point from Stop; both wrappers behave the same on the
    /// managed side.
    /// </summary>
    public int AcquisitionAbort(uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionAbort(m_hModule, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionAbort", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int AcquisitionAbort()
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionAbort(m_hModule, 0);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionAbort", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Arm forwards to its own native entry point with the same handle and status handling as the
    /// other acquisition calls.
    /// </summary>
    public int AcquisitionArm(uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionArm(m_hModule, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionArm", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int AcquisitionArm()
    {
        int dwRetVal = SynViewDll.LvDeviceAcquisitionArm(m_hModule, 0);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionArm", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Id and FileName are marshalled as strings without checks here, so empty or null values reach
    /// the native call as given.
    /// </summary>
    public int SaveSettings(string Id,string FileName,uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceSaveSettings(m_hModule, Id, FileName, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SaveSettings", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Mirrors SaveSettings with the same three arguments, sent to the load entry point.
    /// </summary>
    public int LoadSettings(string Id, string FileName, uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceLoadSettings(m_hModule, Id, FileName, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::LoadSettings", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Accepts only tables of exactly 1024 or 4096 16-bit entries and passes the native call a byte
    /// count of Size * 2. For example, Size 1024 allocates and reports 2048 bytes. Any other Size
    /// skips the native call and goes to the rejection path after the switch.
    /// </summary>
    public unsafe int UniSetLut(LvLUTSelector Selector, UInt16[] UInt16Array, uint Size, uint Options)
    {
        switch (Size)
        {
            case 1024:
            case 4096:
                // The unmanaged block holds Size entries of two bytes each. The copy loop indexes
                // UInt16Array up to Size - 1, so a non-null array must have at least Size elements
                // or indexing throws.
                UInt16* pLUT = (UInt16*)Marshal.AllocHGlobal((int)(Size * 2)).ToPointer();
                // When UInt16Array is null, pData stays null. The native call then gets a null
                // pointer, but it still gets the full Size * 2 byte count.
                UInt16* pData = null;
                if (UInt16Array != null)
                {
                    for (int i = 0; i < Size; i++)
                    {
                        *(pLUT + i) = UInt16Array[i];
                    }
                    pData = pLUT;
                }

                int buffer = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pData, Size * 2, Options);

                // The block is freed before the status check, so a thrown LvException does not
                // skip the release. The pointer must not be used after this point.
                Marshal.FreeHGlobal((IntPtr)pLUT);

                if (LvGlobals.g_bThrowErrorEnabled && buffer != (int)LvStatus.LVSTATUS_OK)
                {
                    throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), buffer);
                }

                return buffer;
        }

        // Rejection path for sizes other than 1024 and 4096. It logs the rejected Size as
        // LVSTATUS_PARAMETER_INVALID to log id g_dwLogId and then throws or returns 1280.
        string FunctionStr = String.Format("{0} - LVSTATUS_PARAMETER_INVALID - Size={1}", "NorbeNor::SynView::LvDevice::UniSetLut", Size);
        LvLogger.lvlog_WriteString(LvGlobals.g_dwLogId, 2, "", FunctionStr);

        if (LvGlobals.g_bThrowErrorEnabled)
        {
            // No native call was made on this path, so the appended last-error text is whatever
            // the library recorded before, not a report about this call.
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), 1280);
        }

        return 1280;
    }

    /// <summary>
    /// Forwards with Options 0 and keeps the same 1024/4096 size rule.
    /// </summary>
    public int UniSetLut(LvLUTSelector Selector, UInt16[] UInt16Array, uint Size)
    {
        return UniSetLut(Selector, UInt16Array, Size, 0);
    }

    /// <summary>
    /// The 8-bit table form accepts only Size 256. The size check comes before any allocation, so a
    /// wrong size never allocates unmanaged memory.
    /// </summary>
    public unsafe int UniSetLut(LvLUTSelector Selector, Byte[] ByteArray, uint Size, uint Options)
    {
        if (Size != 256)
        {
            string FunctionStr = String.Format("{0} - LVSTATUS_PARAMETER_INVALID - Size={1}", "NorbeNor::SynView::LvDevice::UniSetLut", Size);
            LvLogger.lvlog_WriteString(LvGlobals.g_dwLogId, 2, "", FunctionStr);
            
            if (LvGlobals.g_bThrowErrorEnabled)
            {
                throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), 1280);
            }

            return 1280;
        }
        else
        {
            // Always allocates and copies exactly 256 bytes, and passes 256 as the byte count
            // whatever the array's length. A null ByteArray sends a null pointer, the same as the
            // 16-bit form.
            Byte* pLUT = (Byte*)Marshal.AllocHGlobal(256).ToPointer();
            Byte* pData = null;
            if (ByteArray != null)
            {
                for (int i = 0; i < 256; i++)
                {
                    *(pLUT + i) = ByteArray[i];
                }
                pData = pLUT;
            }

            int buffer = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pData, 256, Options);

            // Freed right after the native call and before the status check, in the same order as
            // the 16-bit overload.
            Marshal.FreeHGlobal((IntPtr)pLUT);

            if (LvGlobals.g_bThrowErrorEnabled && buffer != (int)LvStatus.LVSTATUS_OK)
            {
                throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), buffer);
            }

            return buffer;
        }
    }

    public int UniSetLut(LvLUTSelector Selector, Byte[] ByteArray, uint Size)
    {
        return UniSetLut(Selector, ByteArray, Size, 0);
    }

    /// <summary>
    /// Forwards to the raw-pointer form with Options 0.
    /// </summary>
    public int UniSetLut(LvLUTSelector Selector, IntPtr pLUT, uint Size)
    {
        return UniSetLut(Selector, pLUT, Size, 0);
    }

    /// <summary>
    /// Raw-pointer form with no size check and no copy. Size goes to the native call unchanged as
    /// the byte count, and the caller keeps ownership of the memory at pLUT.
    /// </summary>
    public unsafe int UniSetLut(LvLUTSelector Selector, IntPtr pLUT, uint Size, uint Options)
    {        
        int dwRetVal = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pLUT.ToPointer(), Size, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// These three-argument overloads only add Options 0 and defer to the four-argument forms.
    /// </summary>
    public int UniGetLut(LvLUTSelector Selector, UInt16[] UInt16Array, uint Size)
    {
        return UniGetLut(Selector, UInt16Array, Size, 0);
    }

    public int UniGetLut(LvLUTSelector Selector, Byte[] ByteArray, uint Size)
    {
        return UniGetLut(Selector, ByteArray, Size, 0);
    }

    public int UniGetLut(LvLUTSelector Selector, IntPtr pLUT, uint Size)
    {
        return UniGetLut(Selector, pLUT, Size, 0);
    }

    /// <summary>
    /// The native call reads the table into the caller's memory at pLUT, with Size passed as given.
    /// No allocation or bounds check is done here.
    /// </summary>
    public unsafe int UniGetLut(LvLUTSelector Selector, IntPtr pLUT, uint Size, uint Options)
    {
        int dwRetVal = SynViewDll.LvDeviceUniGetLut(m_hModule, (uint)Selector, pLUT.ToPointer(), Size, Options);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniGetLut", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// The native call writes into a 1024-character StringBuilder, and its capacity is passed as
    /// the limit.
    /// </summary>
    public int FwGetFilePattern(uint Which,ref string FilePattern)
    {
        int dwRetVal;

        StringBuilder StringBuilderObject = new StringBuilder(1024);

        dwRetVal = SynViewDll.LvFwGetFilePattern(m_hModule, Which, StringBuilderObject, (uint)StringBuilderObject.Capacity);

        // FilePattern is assigned before the status check, so the ref string is overwritten even
        // when the call fails and then throws or returns an error.
        FilePattern = StringBuilderObject.ToString();

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::FwGetFilePattern", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// FilePath is handed to the native loader unchanged, with Which selecting the target as in
    /// FwGetFilePattern.
    /// </summary>
    public int FwLoad(uint Which, string FilePath)
    {
        int dwRetVal = SynViewDll.LvFwLoad(m_hModule, Which, FilePath);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::FwLoad", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }
}

public partial class LvDevice
{
    /// <summary>
    /// Opening a stream is delegated to LvStream.Open with this device as the owner. The result
    /// comes back through the ref parameter and the status as the return value.
    /// </summary>
    public int OpenStream(String StreamId, ref LvStream Stream)
    {
        return LvStream.Open(this, StreamId, ref Stream);
    }

    /// <summary>
    /// Closing is delegated to LvStream.Close, which receives the ref so it can change the caller's
    /// variable.
    /// </summary>
    public int CloseStream(ref LvStream Stream)
    {
        return LvStream.Close(ref Stream);
    }

    /// <summary>
    /// Event objects follow the same delegation pattern as streams, keyed by EventType instead of a
    /// string id.
    /// </summary>
    public int OpenEvent(LvEventType EventType, ref LvEvent Event)
    {
        return LvEvent.Open(this, EventType, ref Event);
    }

    public int CloseEvent(ref LvEvent Event)
    {
        return LvEvent.Close(ref Event);
    }
}

public partial class LvDevice
{
    /// <summary>
    /// Kept internal so code elsewhere in the assembly can set it. GetParentInterface returns it as
    /// stored, so it can be null if never assigned.
    /// </summary>
    internal LvInterface m_pParentInterface;

    /// <summary>
    /// Exposes the raw native handle, which every wrapper in this class passes as its first native
    /// argument.
    /// </summary>
    public uint GetHandle()
    {
        return m_hModule;
    }

    public LvInterface GetParentInterface()
    {
        return m_pParentInterface;
    }

/* feature access */


    public bool IsImplemented(LvDeviceFtr Feature)
    {
        // Any nonzero native result maps to true. These predicates do not look at
        // g_bThrowErrorEnabled and never throw, so a failing query just reads as false.
        return (SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) == 0 ? false : true);
    }

    public bool IsImplementedByName(LvFtrGroup FtrGroup, String Name)
    {
        return (SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) == 0 ? false : true);
    }

    public bool IsAvailable(LvDeviceFtr Feature)
    {
        return (SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) == 0 ? false : true);
    }

    public bool IsAvailableByName(LvFtrGroup FtrGroup, String Name)
    {
        return (SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) == 0 ? false : true);
    }

    public bool IsReadable(LvDeviceFtr Feature)
    {
        return (SynViewDll.LvIsReadable(m_hModule, (uint)Feature) == 0 ? false : true);
    }

    public bool IsWritable(LvDeviceFtr Feature)
    {
        return (SynViewDll.LvIsWritable(m_hModule, (uint)Feature) == 0 ? false : true);
    }

    /// <summary>
    /// The enum-entry checks take an extra EnumEntry value and use the same nonzero-is-true
    /// mapping.
    /// </summary>
    public bool IsAvailableEnumEntry(LvDeviceFtr Feature, uint EnumEntry)
    {
        return (SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0 ? false : true);
    }

    public bool IsImplementedEnumEntry(LvDeviceFtr Feature, uint EnumEntry)
    {
        return (SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0 ? false : true);
    }

    public int SetBool(LvDeviceFtr Feature, bool Value)
    {
        // The bool is sent to the native call as 1 or 0.
        int dwRetVal = SynViewDll.LvSetBool(m_hModule, (uint)Feature, (Value ? 1 : 0));

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)            
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetBool", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetInt32(LvDeviceFtr Feature, int Value)
    {
        int dwRetVal = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt32", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// SetInt64 and SetInt both take a long but call different native entry points. The value is
    /// passed without range checks.
    /// </summary>
    public int SetInt64(LvDeviceFtr Feature, long Value)
    {
        int dwRetVal = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt64", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetInt(LvDeviceFtr Feature, long Value)
    {
        int dwRetVal = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetFloat(LvDeviceFtr Feature, double Value)
    {
        int dwRetVal = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetFloat", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetString(LvDeviceFtr Feature, String Value)
    {
        int dwRetVal = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetString", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// pBuffer and Size are passed through unchanged. The int returned is the native status, not a
    /// byte count.
    /// </summary>
    public int GetBuffer(LvDeviceFtr Feature, IntPtr pBuffer, uint Size)
    {
        int buffer = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

        if (LvGlobals.g_bThrowErrorEnabled && buffer != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetBuffer", LvLibrary.GetLastErrorMessage()), buffer);
        }

        return buffer;
    }

    /// <summary>
    /// Mirrors GetBuffer in the write direction, with the same pass-through of pointer and size.
    /// </summary>
    public int SetBuffer(LvDeviceFtr Feature, IntPtr pBuffer, uint Size)
    {
        int buffer = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

        if (LvGlobals.g_bThrowErrorEnabled && buffer != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetBuffer", LvLibrary.GetLastErrorMessage()), buffer);
        }

        return buffer;
    }

    /// <summary>
    /// Only the pointer value is forwarded. Nothing here reads or copies the memory it refers to.
    /// </summary>
    public int SetPtr(LvDeviceFtr Feature, IntPtr pValue)
    {
        int dwRetVal = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetPtr", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetEnum(LvDeviceFtr Feature, uint Value)
    {
        int dwRetVal = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetEnum", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// The native call gets a 2048-character StringBuilder. SymbolicName is assigned before the
    /// status check, so it is overwritten on failure too.
    /// </summary>
    public int GetEnumStr(LvDeviceFtr Feature, ref String SymbolicName)
    {
        int dwRetVal;
        StringBuilder StringBuilderObject = new StringBuilder(2048);

        dwRetVal = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, StringBuilderObject, (uint)StringBuilderObject.Capacity);
        SymbolicName = StringBuilderObject.ToString();        

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetEnumStr", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int SetEnumStr(LvDeviceFtr Feature, String SymbolicName)
    {
        int dwRetVal = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetEnumStr", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Looks up the name for a given Value rather than the current one. It passes a fixed 0 as the
    /// final native argument, and no overload exposes that argument.
    /// </summary>
    public unsafe int GetEnumStrByVal(LvDeviceFtr Feature, uint Value, ref String SymbolicName)
    {
        int dwRetVal;
        StringBuilder StringBuilderObject = new StringBuilder(2048);

        dwRetVal = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, StringBuilderObject, (uint)StringBuilderObject.Capacity, 0);
        SymbolicName = StringBuilderObject.ToString();

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetEnumStrByVal", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Timeout goes to the native call unchanged. The one-argument overload passes 0.
    /// </summary>
    public int CmdExecute(LvDeviceFtr Feature, uint Timeout)
    {
        int dwRetVal = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::CmdExecute", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    public int CmdExecute(LvDeviceFtr Feature)
    {
        int dwRetVal = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0);

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::CmdExecute", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }

    /// <summary>
    /// Register true installs this object's m_pLvFeatureCallbackFunct for the feature, and false
    /// passes null in its place. Both branches forward the same pUserParam and pFeatureParam.
    /// </summary>
    public int RegisterFeatureCallback(LvDeviceFtr Feature,bool Register,IntPtr pUserParam,IntPtr pFeatureParam)
    {
        int dwRetVal;

        if (Register == true)
        {
            dwRetVal = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
        }
        else
        {
            dwRetVal = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
        }

        if (LvGlobals.g_bThrowErrorEnabled && dwRetVal != (int)LvStatus.LVSTATUS_OK)
        {
            throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::RegisterFeatureCallback", LvLibrary.GetLastErrorMessage()), dwRetVal);
        }

        return dwRetVal;
    }
}

public partial class LvDevice
{
    /// <summary>
    /// The body is empty in this class, so disposing releases nothing here. Any cleanup has to come
    /// from an override.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Calls Dispose(true) and then suppresses finalization, the usual IDisposable sequence. The
    /// native handle is not closed by this code.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
}
