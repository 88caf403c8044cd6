/*
 * Declares the managed entry points into the native sv.synview.dll library so C# code can call it
 * through platform invoke. Native objects are named by UInt32 handles, and the open calls chain
 * them: a system handle opens an interface, an interface handle opens a device, a device handle
 * opens a stream, and a stream handle opens buffers and renderers, while events open from a system
 * handle. Most calls return an Int32 status and hand results back through pointer or StringBuilder
 * out-parameters, so the pointer forms must be called from an unsafe context.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using NorbeNor.SynView;

/// <summary>
/// Holds only static extern declarations, so it keeps no state of its own. With no EntryPoint set,
/// each method binds to the native export of the same name, and with no CallingConvention set, the
/// platform default applies. The library is located and loaded on the first call, not when the
/// class is touched; if it cannot be found, that first call throws DllNotFoundException.
/// </summary>
internal class SynViewDll
{
    /// <summary>
    /// Every import sets CharSet.Ansi. Each String argument therefore goes in as a null-terminated
    /// string in the system ANSI code page, and each StringBuilder is marshalled as an ANSI
    /// character buffer that is copied back after the call. Characters outside that code page may
    /// not round-trip.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvGetVersion();
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvOpenLibrary();
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvCloseLibrary();
    /// <summary>
    /// Error is an int, the same type as the Int32 status most imports return, so a returned status
    /// can be passed here to get its text. Size should not exceed the StringBuilder's capacity,
    /// because the marshaller sizes the native buffer from that capacity.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern void LvGetErrorMessage(int Error, StringBuilder pMessage, UInt32 Size);
    /// <summary>
    /// Takes no status argument, so the text it fills in comes from state held inside the native
    /// library rather than from anything passed in. The same capacity rule for Size applies.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern void LvGetLastErrorMessage(StringBuilder pMessage, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern void LvLog(String pLogMessage);
    /// <summary>
    /// The result is written through pInfo. The pointer must refer to a stack local or to pinned
    /// memory, because an unpinned managed field could be moved by the garbage collector during the
    /// call.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetLibInfo(UInt32 Info, Int32* pInfo, Int32 Param);
    /// <summary>
    /// The Str and StrSize pair shows a pattern used throughout this class. The StrSize call writes
    /// a length through pSize, and that length can size a StringBuilder before the Str call is made
    /// with the same Info and Param.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetLibInfoStr(UInt32 Info, StringBuilder pInfoStr, UInt32 Size, Int32 Param);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetLibInfoStrSize(UInt32 Info, UInt32* pSize, Int32 Param);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvUpdateSystemList();
    /// <summary>
    /// The count and the per-index id calls below work together. The count bounds the Index values
    /// worth passing to LvGetSystemId and LvGetSystemIdSize.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetNumberOfSystems(UInt32* pNumberOfSystems);
    /// <summary>
    /// Index is unsigned, so a negative managed int cast to it wraps to a very large value instead
    /// of being rejected on the managed side.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetSystemId(UInt32 Index, StringBuilder pSystemId, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetSystemIdSize(UInt32 Index, UInt32* pSize);
    /// <summary>
    /// The system id goes in as an ANSI string, and the new handle comes back through phSystem.
    /// That handle is the root that LvSystemUpdateInterfaceList, LvInterfaceOpen and LvEventOpen
    /// take.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvSystemOpen(String pSystemId, UInt32* phSystem);
    /// <summary>
    /// Close takes the handle by address rather than by value, so the native side receives the
    /// caller's own variable and can write to it. Pass the variable that holds the handle, not a
    /// copy, so any value written back reaches later code.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvSystemClose(UInt32* phSystem);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSystemUpdateInterfaceList(UInt32 hSystem, UInt32 Timeout);
    /// <summary>
    /// Works on the same open hSystem as LvSystemUpdateInterfaceList. The count it writes bounds
    /// the Index passed to LvSystemGetInterfaceId and LvSystemGetInterfaceIdSize.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvSystemGetNumberOfInterfaces(UInt32 hSystem, UInt32* pNumberOfInterfaces);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSystemGetInterfaceId(UInt32 hSystem, UInt32 Index, StringBuilder pInterfaceId, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvSystemGetInterfaceIdSize(UInt32 hSystem, UInt32 Index, UInt32* pSize);
    /// <summary>
    /// FindBy and pFindStr go in, and an interface id comes back in pInterfaceId. That id is
    /// limited by Size and can be passed straight to LvInterfaceOpen.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSystemFindInterface(UInt32 hSystem, UInt32 FindBy, String pFindStr, StringBuilder pInterfaceId, UInt32 Size);
    /// <summary>
    /// Needs an open system handle, and writes the interface handle through phInterface. Closing it
    /// with LvInterfaceClose follows the same by-address rule as LvSystemClose.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvInterfaceOpen(UInt32 hSystem, String pInterfaceId, UInt32* phInterface);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvInterfaceClose(UInt32* phInterface);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvInterfaceUpdateDeviceList(UInt32 hInterface, UInt32 Timeout);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvInterfaceGetNumberOfDevices(UInt32 hInterface, UInt32* pDevices);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvInterfaceGetDeviceId(UInt32 hInterface, UInt32 Index, StringBuilder pDeviceId, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvInterfaceGetDeviceIdSize(UInt32 hInterface, UInt32 Index, UInt32* pSize);
    /// <summary>
    /// Mirrors LvSystemFindInterface one level down: it searches an open interface and returns a
    /// device id usable with LvDeviceOpen.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvInterfaceFindDevice(UInt32 hInterface, UInt32 FindBy, String pFindStr, StringBuilder pDeviceId, UInt32 Size);
    /// <summary>
    /// Unlike the other open calls, this one takes an extra Access value after the out-pointer. Its
    /// argument order therefore differs from LvInterfaceOpen and LvStreamOpen.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceOpen(UInt32 hInterface, String pDeviceId, UInt32* phDevice, UInt32 Access);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceClose(UInt32* phDevice);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceGetNumberOfStreams(UInt32 hDevice, UInt32* pNumberOfStreams);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceGetStreamId(UInt32 hDevice, UInt32 Index, StringBuilder pStreamId, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceGetStreamIdSize(UInt32 hDevice, UInt32 Index, UInt32* pSize);
    /// <summary>
    /// Start, stop, abort and arm share the same shape, a device handle plus an Options value, and
    /// each returns only a status.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceAcquisitionStart(UInt32 hDevice, UInt32 Options);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceAcquisitionStop(UInt32 hDevice, UInt32 Options);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceAcquisitionAbort(UInt32 hDevice, UInt32 Options);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceAcquisitionArm(UInt32 hDevice, UInt32 Options);
    /// <summary>
    /// pLUT is an untyped address with Size passed beside it. The memory must be at least as large
    /// as Size describes and must stay pinned or unmanaged for the whole call.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceSetHwLUT(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceGetHwLUT(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt32 Size);
    /// <summary>
    /// Both the settings id and the file name are marshalled as ANSI, so a path containing
    /// characters outside the system code page may not reach the library intact.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceSaveSettings(UInt32 hDevice, String pId, String pFileName, UInt32 Options);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvDeviceLoadSettings(UInt32 hDevice, String pId, String pFileName, UInt32 Options);
    /// <summary>
    /// The Uni variants take the same selector, pointer and size as LvDeviceSetHwLUT and
    /// LvDeviceGetHwLUT, plus a trailing Options value.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceUniSetLut(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt32 Size, UInt32 Options);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvDeviceUniGetLut(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt32 Size, UInt32 Options);
    /// <summary>
    /// Opens a stream on a device handle. The stream id can come from LvDeviceGetStreamId, and the
    /// handle comes back through phStream.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvStreamOpen(UInt32 hDevice, String pStreamId, UInt32* phStream);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvStreamClose(UInt32* phStream);
    /// <summary>
    /// Writes a buffer handle for a given index of an open stream, so buffer handles can be
    /// obtained here without going through LvBufferOpen.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvStreamGetBufferAt(UInt32 hStream, UInt32 BufferIndex, UInt32* phBuffer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvStreamFlushQueue(UInt32 hStream, UInt32 Operation);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvStreamStart(UInt32 hStream, UInt32 StartFlags, UInt32 ImagesToAcquire);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvStreamStop(UInt32 hStream, UInt32 StopFlags);
    /// <summary>
    /// pDataPointer and pUserPointer are raw IntPtr values, so the marshaller neither pins nor
    /// copies the memory behind them. Memory allocated on the managed heap must stay pinned for as
    /// long as the native side may use it. The new handle is returned through phBuffer.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvBufferOpen(UInt32 hStream, IntPtr pDataPointer, UInt32 DataSize, IntPtr pUserPointer, UInt32 Options, UInt32* phBuffer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvBufferClose(UInt32* phBuffer);
    /// <summary>
    /// Supplies a second memory block by address and size for an already open buffer handle. The
    /// same pinning rule as LvBufferOpen applies.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferAttachProcessBuffer(UInt32 hBuffer, IntPtr pDataPointer, UInt32 DataSize);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferQueue(UInt32 hBuffer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferParseChunkData(UInt32 hBuffer, UInt32 UpdateLayout);
    /// <summary>
    /// The three save calls differ only in their last argument: none for BMP, Quality for JPEG and
    /// Options for TIFF. Every file name is marshalled as ANSI.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferSaveImageToBmpFile(UInt32 hBuffer, String pFileName);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferSaveImageToJpgFile(UInt32 hBuffer, String pFileName, UInt32 Quality);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferSaveImageToTifFile(UInt32 hBuffer, String pFileName, UInt32 Options);
    /// <summary>
    /// LvipImgInfo is passed by pointer, so that struct must be unmanaged and its field layout must
    /// match what the native function writes. A stack local of that type, passed with the
    /// address-of operator, meets the pinning rule.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvBufferGetImgInfo(UInt32 hBuffer, LvipImgInfo* pImgInfo, UInt32 Options);
    /// <summary>
    /// Each of the four rectangle values comes back through its own Int32 pointer, so all four must
    /// be valid addresses.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvBufferGetLastPaintRect(UInt32 hBuffer, Int32* pX, Int32* pY, Int32* pWidth, Int32* pHeight);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvBufferUniCalculateWhiteBalance(UInt32 hBuffer);
    /// <summary>
    /// Events are opened from a system handle rather than from a device or stream handle, and the
    /// event handle comes back through phEvent.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvEventOpen(UInt32 hSystem, UInt32 EventType, UInt32* phEvent);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvEventClose(UInt32* phEvent);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventKill(UInt32 hEvent);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventFlush(UInt32 hEvent);
    /// <summary>
    /// pBuffer is a raw address that the caller allocates, and pins if it is managed memory. The
    /// size travels by address through pSize.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvEventWaitAndGetData(UInt32 hEvent, IntPtr pBuffer, UInt32* pSize, UInt32 Timeout);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvEventWaitAndGetNewBuffer(UInt32 hEvent, UInt32* phBuffer, UInt32 Timeout);
    /// <summary>
    /// Takes both an input block (pInBuffer, InSize) and an output block (pBuffer, pSize), plus a
    /// pType out-value. All raw addresses follow the same allocation and pinning rule as
    /// LvEventWaitAndGetData.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvEventGetDataInfo(UInt32 hEvent, IntPtr pInBuffer, UInt32 InSize, UInt32 Info, IntPtr pBuffer, UInt32* pSize, UInt32* pType, Int32 Param);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventPutData(UInt32 hEvent, IntPtr pBuffer, UInt32 Size);
    /// <summary>
    /// The delegate is marshalled as a native function pointer, but the marshaller does not keep
    /// the delegate alive after this call returns. The caller must hold a reference, for example in
    /// a field, for as long as native code may invoke it; otherwise the garbage collector can
    /// reclaim it and a later callback crashes the process.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventSetCallback(UInt32 hEvent, LvEventCallbackFunct pFunction, IntPtr pUserParam);
    /// <summary>
    /// The same delegate lifetime rule as LvEventSetCallback applies to the new-buffer callback.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventSetCallbackNewBuffer(UInt32 hEvent, LvEventCallbackNewBufferFunct pFunction, IntPtr pUserParam);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventRegisterFeatureForCallback(UInt32 hEvent, UInt32 Feature, IntPtr pFeatureParam, UInt32 Register);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventStartThread(UInt32 hEvent);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvEventStopThread(UInt32 hEvent);
    /// <summary>
    /// Returns a UInt32 directly rather than a status, and takes only the event handle.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvEventCallbackMustExit(UInt32 hEvent);
    /// <summary>
    /// Feature listing works in two steps. The count comes from LvGetNumFeatures, and each Index
    /// below it is then read with LvGetFeatureAt, which also returns a level value through pLevel.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetNumFeatures(UInt32 hModule, UInt32 FeatureGroup, UInt32* pNumItems);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetFeatureAt(UInt32 hModule, UInt32 FeatureGroup, UInt32 Index, UInt32* pItem, UInt32* pLevel);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetFeatureByName(UInt32 hModule, UInt32 FeatureGroup, String pName, UInt32* pItem);
    /// <summary>
    /// The Is* queries return a UInt32 answer directly and have no status out-parameter, so a
    /// failure cannot be told apart from a zero answer through the signature alone.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsImplemented(UInt32 hModule, UInt32 Feature);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsImplementedByName(UInt32 hModule, UInt32 FeatureGroup, String pName);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsImplementedEnumEntry(UInt32 hModule, UInt32 Feature, UInt32 EnumEntry);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsAvailable(UInt32 hModule, UInt32 Feature);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsAvailableByName(UInt32 hModule, UInt32 FeatureGroup, String pName);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsAvailableEnumEntry(UInt32 hModule, UInt32 Feature, UInt32 EnumEntry);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsReadable(UInt32 hModule, UInt32 Feature);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern UInt32 LvIsWritable(UInt32 hModule, UInt32 Feature);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetType(UInt32 hModule, UInt32 Feature, UInt32* pFtrType, UInt32* pFtrGui, UInt32* pFtrGroup);
    /// <summary>
    /// Integers come in three families: the 32-bit calls, the 64-bit calls and the plain LvGetInt
    /// calls. The plain calls also carry Int64 values. Each family has a matching range call that
    /// writes minimum, maximum and increment.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInt32(UInt32 hModule, UInt32 Feature, Int32* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetInt32(UInt32 hModule, UInt32 Feature, Int32 Value);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInt32Range(UInt32 hModule, UInt32 Feature, Int32* pMinValue, Int32* pMaxValue, Int32* pIncrement);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInt64(UInt32 hModule, UInt32 Feature, Int64* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetInt64(UInt32 hModule, UInt32 Feature, Int64 Value);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInt64Range(UInt32 hModule, UInt32 Feature, Int64* pMinValue, Int64* pMaxValue, Int64* pIncrement);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInt(UInt32 hModule, UInt32 Feature, Int64* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetInt(UInt32 hModule, UInt32 Feature, Int64 Value);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetIntRange(UInt32 hModule, UInt32 Feature, Int64* pMinValue, Int64* pMaxValue, Int64* pIncrement);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetFloat(UInt32 hModule, UInt32 Feature, Double* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetFloat(UInt32 hModule, UInt32 Feature, Double Value);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetFloatRange(UInt32 hModule, UInt32 Feature, Double* pMinValue, Double* pMaxValue, Double* pIncrement);
    /// <summary>
    /// Booleans cross the boundary as Int32 rather than C# bool, so read values should be tested
    /// against zero and written values given as 0 or a non-zero Int32.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetBool(UInt32 hModule, UInt32 Feature, Int32* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetBool(UInt32 hModule, UInt32 Feature, Int32 Value);
    /// <summary>
    /// String features use the size-then-read pattern. LvGetStringSize gives the length that can
    /// size the StringBuilder passed here, within the same capacity limit.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetString(UInt32 hModule, UInt32 Feature, StringBuilder pValue, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetStringSize(UInt32 hModule, UInt32 Feature, UInt32* pSize);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetString(UInt32 hModule, UInt32 Feature, String pValue);
    /// <summary>
    /// Reads raw bytes into caller-supplied memory, with LvGetBufferSize reporting the size needed.
    /// Nothing is pinned automatically because pBuffer is an IntPtr.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetBuffer(UInt32 hModule, UInt32 Feature, IntPtr pBuffer, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetBufferSize(UInt32 hModule, UInt32 Feature, UInt32* pSize);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetBuffer(UInt32 hModule, UInt32 Feature, IntPtr pBuffer, UInt32 Size);
    /// <summary>
    /// Writes a pointer value through ppValue, so the caller passes the address of an IntPtr local.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetPtr(UInt32 hModule, UInt32 Feature, IntPtr* ppValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetPtr(UInt32 hModule, UInt32 Feature, IntPtr pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetEnum(UInt32 hModule, UInt32 Feature, UInt32* pValue);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetEnum(UInt32 hModule, UInt32 Feature, UInt32 Value);
    /// <summary>
    /// An enum feature can be read or set as a number or as a symbolic name. The ByStr and ByVal
    /// calls convert between the two and also report an access value through pFtrAccess.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetEnumStr(UInt32 hModule, UInt32 Feature, StringBuilder pSymbolicName, UInt32 SymbolicNameSize);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvSetEnumStr(UInt32 hModule, UInt32 Feature, String pSymbolicName);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetEnumValByStr(UInt32 hModule, UInt32 Feature, String pSymbolicName, UInt32* pValue, UInt32* pFtrAccess);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetEnumStrByVal(UInt32 hModule, UInt32 Feature, UInt32 Value, StringBuilder pSymbolicName, UInt32 SymbolicNameSize, UInt32* pFtrAccess);
    /// <summary>
    /// Runs a command feature with a timeout. LvCmdIsDone then writes a completion value for the
    /// same feature through pIsDone.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvCmdExecute(UInt32 hModule, UInt32 Feature, UInt32 Timeout);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvCmdIsDone(UInt32 hModule, UInt32 Feature, UInt32* pIsDone);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetAccess(UInt32 hModule, UInt32 Feature, UInt32* pFtrAccess);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetVisibility(UInt32 hModule, UInt32 Feature, UInt32* pFtrVisibility);
    /// <summary>
    /// Per-feature information follows the same Info/Str/StrSize arrangement as the library-level
    /// LvGetLibInfo calls, with the extra FtrInfo selector and Param passed through.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInfo(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, Int32* pInfo, Int32 Param);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvGetInfoStr(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, StringBuilder pInfoStr, UInt32 Size, Int32 Param);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvGetInfoStrSize(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, UInt32* pSize, Int32 Param);
    /// <summary>
    /// Registers a managed delegate as a native callback, so the same lifetime rule as
    /// LvEventSetCallback applies. pUserParam and pFeatureParam are raw addresses the marshaller
    /// passes unchanged.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvRegisterFeatureCallback(UInt32 hModule, UInt32 Feature, LvFeatureCallbackFunct pFunction, IntPtr pUserParam, IntPtr pFeatureParam);
    /// <summary>
    /// PollChildren is an Int32 used as a flag rather than a C# bool, so it is passed as 0 or
    /// non-zero.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvStartPollingThread(UInt32 hModule, UInt32 PollingTime, Int32 PollChildren);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvStopPollingThread(UInt32 hModule);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvPoll(UInt32 hModule);
    /// <summary>
    /// Firmware loading spans three calls. The pattern query fills a StringBuilder, LvFwLoad takes
    /// a file path, and LvFwGetLoadStatus reports a byte count and a loading flag, which can be
    /// read repeatedly while a load is running.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvFwGetFilePattern(UInt32 hModule, UInt32 Which, StringBuilder pFilePattern, UInt32 Size);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvFwLoad(UInt32 hModule, UInt32 Which, String pFilePath);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvFwGetLoadStatus(UInt32 hModule, UInt32 Which, UInt32* pCurrentByteCount, UInt32* pIsLoading);
    /// <summary>
    /// A renderer is opened on a stream handle. Start, stop and close then take the renderer handle
    /// by address, while the window and display calls take it by value.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvRendererOpen(UInt32 hStream, UInt32* phRenderer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvRendererStart(UInt32* phRenderer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvRendererStop(UInt32* phRenderer);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvRendererClose(UInt32* phRenderer);
    /// <summary>
    /// hWnd is a native window handle passed as IntPtr. LvRendererGetWindow writes one back through
    /// an IntPtr pointer.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvRendererSetWindow(UInt32 hRenderer, IntPtr hWnd);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public unsafe static extern Int32 LvRendererGetWindow(UInt32 hRenderer, IntPtr* phWnd);
    /// <summary>
    /// Checking and displaying an image take identical arguments, so the same buffer handle and
    /// RenderFlags can be passed to LvRendererCanDisplayImage before LvRendererDisplayImage.
    /// </summary>
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvRendererCanDisplayImage(UInt32 hRenderer, UInt32 hBuffer, UInt32 RenderFlags);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvRendererDisplayImage(UInt32 hRenderer, UInt32 hBuffer, UInt32 RenderFlags);
    [DllImport("sv.synview.dll", CharSet = CharSet.Ansi)]
    public static extern Int32 LvRendererRepaint(UInt32 hRenderer, UInt32 RenderFlags);
}
