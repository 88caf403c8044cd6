/*
 * Declares, via P/Invoke, the managed entry points into the native sv.synview.x64.dll library,
 * with no logic of its own: every method is a static extern whose body lives in the DLL. Each open
 * call takes its parent's handle and writes a new UInt32 handle through a pointer: system, then
 * interface, then device, then stream, with buffers and renderers opened from a stream. Each close
 * call takes its handle by address rather than by value. Text comes back through caller-sized
 * StringBuilder buffers paired with a UInt64 size, and many lookups have a companion that reports
 * that size through a UInt64*. Numeric outputs use raw pointers, so most callers need an unsafe
 * context and the address of a local or a fixed buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace NorbeNor.SynView
{
#pragma warning disable 0169


	/// <summary>
	/// Holds no instance state and, having no access modifier, is internal, so these bindings are
	/// reachable only inside this assembly. The DLL is located and loaded on the first call to any
	/// of these methods, not when the class is first touched. A missing library therefore surfaces
	/// as an exception at that first call. A 32-bit process cannot load this x64 build at all.
	/// </summary>
	class SynViewDll
	{
		//-------------------------------------------------
		// Library Methods
		//-------------------------------------------------
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvGetVersion();
		
		/// <summary>
		/// Every attribute leaves CallingConvention and ExactSpelling at their defaults. With
		/// CharSet.Ansi, the runtime looks up each export by the method name and, failing that, by
		/// the name with an A suffix.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvOpenLibrary();
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvCloseLibrary();
		
		/// <summary>
		/// Returns void, so it reports nothing about its own outcome. The marshaler passes pMessage
		/// as a writable ANSI buffer whose length comes from the StringBuilder's capacity. Size
		/// should not exceed that capacity; for example, new StringBuilder(256) goes with a Size of
		/// 256.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern void LvGetErrorMessage(Int32 Error, StringBuilder pMessage, UInt64 Size);
		
		/// <summary>
		/// Uses the same buffer contract as LvGetErrorMessage, but takes no error code argument.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern void LvGetLastErrorMessage(StringBuilder pMessage, UInt64 Size);
		
		/// <summary>
		/// The message is converted to ANSI on the way in, so characters outside the system code
		/// page are best-fit mapped or replaced.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern void LvLog(String pLogMessage);
		
		/// <summary>
		/// Writes a single Int32 through pInfo, so the caller passes the address of a local from an
		/// unsafe block. Info and Param are forwarded as given.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetLibInfo(UInt32 Info, Int32* pInfo, Int32 Param);
		
		/// <summary>
		/// Pairs with LvGetLibInfoStrSize below. Given the same Info and Param, the UInt64 that
		/// call reports can serve as both the StringBuilder capacity and the Size here.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetLibInfoStr(UInt32 Info, StringBuilder pInfoStr, UInt64 Size, Int32 Param);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetLibInfoStrSize(UInt32 Info, UInt64* pSize, Int32 Param);
		
		/// <summary>
		/// LvGetNumberOfSystems writes a count through a UInt32*, and the Index taken by
		/// LvGetSystemId and LvGetSystemIdSize is an index below that count. For example, a count
		/// of 2 allows indexes 0 and 1.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvUpdateSystemList();
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetNumberOfSystems(UInt32* pNumberOfSystems);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetSystemId(UInt32 Index, StringBuilder pSystemId, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetSystemIdSize(UInt32 Index, UInt64* pSize);
		
		/// <summary>
		/// The ID goes in as an ANSI string, and the new handle comes back through phSystem. That
		/// UInt32 is then the hSystem argument of the interface calls and of LvEventOpen.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvSystemOpen(String pSystemId, UInt32* phSystem);
		
		/// <summary>
		/// Takes the handle's address so the native side can write to the caller's variable. Pass
		/// the variable that actually holds the handle, not a copy, if that write is to be seen.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvSystemClose(UInt32* phSystem);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSystemUpdateInterfaceList(UInt32 hSystem, UInt32 Timeout);
		
		/// <summary>
		/// Same count-then-index pattern as the system list, one level down and scoped by hSystem.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvSystemGetNumberOfInterfaces(UInt32 hSystem, UInt32* pNumberOfInterfaces);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSystemGetInterfaceId(UInt32 hSystem, UInt32 Index, StringBuilder pInterfaceId, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvSystemGetInterfaceIdSize(UInt32 hSystem, UInt32 Index, UInt64* pSize);
		
		/// <summary>
		/// FindBy and pFindStr are forwarded as given. The resulting ID is written into
		/// pInterfaceId, whose capacity should be at least Size.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSystemFindInterface(UInt32 hSystem, UInt32 FindBy, String pFindStr, StringBuilder pInterfaceId, UInt64 Size);
		
		/// <summary>
		/// Needs a handle from LvSystemOpen plus an interface ID, such as one from
		/// LvSystemGetInterfaceId or LvSystemFindInterface. It writes the interface handle through
		/// phInterface.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvInterfaceOpen(UInt32 hSystem, String pInterfaceId, UInt32* phInterface);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvInterfaceClose(UInt32* phInterface);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvInterfaceUpdateDeviceList(UInt32 hInterface, UInt32 Timeout);
		
		/// <summary>
		/// The devices under an interface follow the same count-then-index enumeration, with an ID
		/// and an ID-size call per index.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvInterfaceGetNumberOfDevices(UInt32 hInterface, UInt32* pDevices);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvInterfaceGetDeviceId(UInt32 hInterface, UInt32 Index, StringBuilder pDeviceId, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvInterfaceGetDeviceIdSize(UInt32 hInterface, UInt32 Index, UInt64* pSize);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvInterfaceFindDevice(UInt32 hInterface, UInt32 FindBy, String pFindStr, StringBuilder pDeviceId, UInt64 Size);
		
		/// <summary>
		/// Third step down the chain: it takes an interface handle and a device ID, writes the
		/// device handle through phDevice, and forwards Access as given.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceOpen(UInt32 hInterface, String pDeviceId, UInt32* phDevice, UInt32 Access);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceClose(UInt32* phDevice);
		
		/// <summary>
		/// The streams of a device are enumerated the same way, yielding IDs for LvStreamOpen.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceGetNumberOfStreams(UInt32 hDevice, UInt32* pNumberOfStreams);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceGetStreamId(UInt32 hDevice, UInt32 Index, StringBuilder pStreamId, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceGetStreamIdSize(UInt32 hDevice, UInt32 Index, UInt64* pSize);
		
		/// <summary>
		/// The four acquisition calls share one shape, a device handle plus Options, and differ
		/// only in the entry point they bind to.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceAcquisitionStart(UInt32 hDevice, UInt32 Options);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceAcquisitionStop(UInt32 hDevice, UInt32 Options);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceAcquisitionAbort(UInt32 hDevice, UInt32 Options);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceAcquisitionArm(UInt32 hDevice, UInt32 Options);
		
		/// <summary>
		/// pLUT is an untyped pointer, so no marshaling or length check takes place and Size is the
		/// only length the native side receives. A caller typically pins a managed array with
		/// fixed, and that pointer is valid only inside the fixed block.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceSetHwLUT(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceGetHwLUT(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt64 Size);
		
		/// <summary>
		/// Both the ID and the file name are converted to ANSI, so a path containing characters
		/// outside the code page may not reach the native side intact.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceSaveSettings(UInt32 hDevice, String pId, String pFileName, UInt32 Options);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvDeviceLoadSettings(UInt32 hDevice, String pId, String pFileName, UInt32 Options);
		
		/// <summary>
		/// Same raw-pointer contract as LvDeviceSetHwLUT, with an extra Options value forwarded as
		/// given.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceUniSetLut(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt64 Size, UInt32 Options);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvDeviceUniGetLut(UInt32 hDevice, UInt32 Selector, void* pLUT, UInt64 Size, UInt32 Options);
		
		/// <summary>
		/// Takes a device handle and a stream ID. The stream handle written to phStream is the
		/// first argument of LvStreamGetBufferAt, LvStreamStart, LvBufferOpen and LvRendererOpen.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvStreamOpen(UInt32 hDevice, String pStreamId, UInt32* phStream);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvStreamClose(UInt32* phStream);
		
		/// <summary>
		/// Writes a buffer handle through phBuffer for the given BufferIndex of the stream.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvStreamGetBufferAt(UInt32 hStream, UInt32 BufferIndex, UInt32* phBuffer);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvStreamFlushQueue(UInt32 hStream, UInt32 Operation);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvStreamStart(UInt32 hStream, UInt32 StartFlags, UInt32 ImagesToAcquire);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvStreamStop(UInt32 hStream, UInt32 StopFlags);
		
		/// <summary>
		/// pDataPointer and pUserPointer are raw IntPtr values, so the marshaler neither copies nor
		/// pins what they point to. Memory handed over here has to stay fixed and alive for as long
		/// as the native side may use it, for example memory from Marshal.AllocHGlobal rather than
		/// an unpinned managed array.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvBufferOpen(UInt32 hStream, IntPtr pDataPointer, UInt64 DataSize, IntPtr pUserPointer, UInt32 Options, UInt32* phBuffer);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvBufferClose(UInt32* phBuffer);
		
		/// <summary>
		/// Follows the same memory rule as LvBufferOpen: DataSize is the only length passed, and
		/// the IntPtr target is not pinned by the marshaler.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferAttachProcessBuffer(UInt32 hBuffer, IntPtr pDataPointer, UInt64 DataSize);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferQueue(UInt32 hBuffer);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferParseChunkData(UInt32 hBuffer, UInt32 UpdateLayout);
		
		/// <summary>
		/// The three save calls differ only in their last argument: none for BMP, Quality for JPG,
		/// Options for TIF. All of them pass the file name as ANSI.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferSaveImageToBmpFile(UInt32 hBuffer, String pFileName);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferSaveImageToJpgFile(UInt32 hBuffer, String pFileName, UInt32 Quality);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferSaveImageToTifFile(UInt32 hBuffer, String pFileName, UInt32 Options);
		
		/// <summary>
		/// A pointer to LvipImgInfo is legal in C# only because it is an unmanaged struct. The
		/// native side fills it at the caller's address, so its field layout has to match the
		/// native one.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvBufferGetImgInfo(UInt32 hBuffer, LvipImgInfo* pImgInfo, UInt32 Options);
		
		/// <summary>
		/// Four separate Int32 outputs. The caller supplies four addresses, one for each of the
		/// position and size values.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvBufferGetLastPaintRect(UInt32 hBuffer, Int32* pX, Int32* pY, Int32* pWidth, Int32* pHeight);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvBufferUniCalculateWhiteBalance(UInt32 hBuffer);
		
		/// <summary>
		/// Opens an event from a handle passed as hSystem and writes the event handle through
		/// phEvent.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvEventOpen(UInt32 hSystem, UInt32 EventType, UInt32* phEvent);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvEventClose(UInt32* phEvent);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventKill(UInt32 hEvent);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventFlush(UInt32 hEvent);
		
		/// <summary>
		/// pSize is passed by address, so the native side can read it, write it, or both. C# treats
		/// a local as definitely assigned once its address is taken, so if the value is read as an
		/// input, the caller must set it explicitly.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvEventWaitAndGetData(UInt32 hEvent, IntPtr pBuffer, UInt64* pSize, UInt32 Timeout);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvEventWaitAndGetNewBuffer(UInt32 hEvent, UInt32* phBuffer, UInt32 Timeout);
		
		/// <summary>
		/// InSize is passed by value as the length of pInBuffer, while pSize and pType are outputs
		/// by address. Param is forwarded as given.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvEventGetDataInfo(UInt32 hEvent, IntPtr pInBuffer, UInt64 InSize, UInt32 Info, IntPtr pBuffer, UInt64* pSize, UInt32* pType, Int32 Param);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventPutData(UInt32 hEvent, IntPtr pBuffer, UInt64 Size);
		
		/// <summary>
		/// The delegate is marshaled to a native function pointer that stays valid only while the
		/// delegate object is alive. The garbage collector does not know the native side holds it,
		/// so the caller must keep a reference, for example in a field, for as long as the callback
		/// can fire.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventSetCallback(UInt32 hEvent, LvEventCallbackFunct pFunction, IntPtr pUserParam);
		
		/// <summary>
		/// Has the same delegate lifetime rule as LvEventSetCallback, for the new-buffer callback
		/// type.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventSetCallbackNewBuffer(UInt32 hEvent, LvEventCallbackNewBufferFunct pFunction, IntPtr pUserParam);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventRegisterFeatureForCallback(UInt32 hEvent, UInt32 Feature, IntPtr pFeatureParam, UInt32 Register);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventStartThread(UInt32 hEvent);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvEventStopThread(UInt32 hEvent);
		
		/// <summary>
		/// Returns a raw UInt32 with no conversion, unlike the Int32 returned by most calls in this
		/// class.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvEventCallbackMustExit(UInt32 hEvent);
		
		/// <summary>
		/// Feature enumeration uses the same count-then-index pattern: LvGetNumFeatures gives the
		/// count for a FeatureGroup, and LvGetFeatureAt maps each index to a feature item and a
		/// level.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetNumFeatures(UInt32 hModule, UInt32 FeatureGroup, UInt32* pNumItems);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetFeatureAt(UInt32 hModule, UInt32 FeatureGroup, UInt32 Index, UInt32* pItem, UInt32* pLevel);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetFeatureByName(UInt32 hModule, UInt32 FeatureGroup, String pName, UInt32* pItem);
		
		/// <summary>
		/// These checks return a raw UInt32 rather than bool, so no bool marshaling applies and
		/// callers test the value themselves.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsImplemented(UInt32 hModule, UInt32 Feature);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsImplementedByName(UInt32 hModule, UInt32 FeatureGroup, String pName);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsImplementedEnumEntry(UInt32 hModule, UInt32 Feature, UInt32 EnumEntry);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsAvailable(UInt32 hModule, UInt32 Feature);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsAvailableByName(UInt32 hModule, UInt32 FeatureGroup, String pName);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsAvailableEnumEntry(UInt32 hModule, UInt32 Feature, UInt32 EnumEntry);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsReadable(UInt32 hModule, UInt32 Feature);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern UInt32 LvIsWritable(UInt32 hModule, UInt32 Feature);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetType(UInt32 hModule, UInt32 Feature, UInt32* pFtrType, UInt32* pFtrGui, UInt32* pFtrGroup);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInt32(UInt32 hModule, UInt32 Feature, Int32* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetInt32(UInt32 hModule, UInt32 Feature, Int32 Value);
		
		/// <summary>
		/// The range calls write minimum, maximum and increment through three separate pointers, so
		/// three addresses are required.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInt32Range(UInt32 hModule, UInt32 Feature, Int32* pMinValue, Int32* pMaxValue, Int32* pIncrement);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInt64(UInt32 hModule, UInt32 Feature, Int64* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetInt64(UInt32 hModule, UInt32 Feature, Int64 Value);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInt64Range(UInt32 hModule, UInt32 Feature, Int64* pMinValue, Int64* pMaxValue, Int64* pIncrement);
		
		/// <summary>
		/// Uses the same Int64 types as the LvGetInt64 and LvSetInt64 pair above, but binds to a
		/// different export.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInt(UInt32 hModule, UInt32 Feature, Int64* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetInt(UInt32 hModule, UInt32 Feature, Int64 Value);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetIntRange(UInt32 hModule, UInt32 Feature, Int64* pMinValue, Int64* pMaxValue, Int64* pIncrement);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetFloat(UInt32 hModule, UInt32 Feature, Double* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetFloat(UInt32 hModule, UInt32 Feature, Double Value);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetFloatRange(UInt32 hModule, UInt32 Feature, Double* pMinValue, Double* pMaxValue, Double* pIncrement);
		
		/// <summary>
		/// Booleans cross as Int32 in both directions, so nothing depends on how the marshaler
		/// would map a C# bool.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetBool(UInt32 hModule, UInt32 Feature, Int32* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetBool(UInt32 hModule, UInt32 Feature, Int32 Value);
		
		/// <summary>
		/// Pairs with LvGetStringSize: the reported size can set both the StringBuilder capacity
		/// and Size.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetString(UInt32 hModule, UInt32 Feature, StringBuilder pValue, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetStringSize(UInt32 hModule, UInt32 Feature, UInt64* pSize);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetString(UInt32 hModule, UInt32 Feature, String pValue);

        /// <summary>
        /// Takes an IntPtr, so it needs no unsafe context. LvGetBufferSize below reports the length
        /// to allocate, and that memory must be pinned or unmanaged.
        /// </summary>
        [DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
        public static extern Int32 LvGetBuffer(UInt32 hModule, UInt32 Feature, IntPtr pBuffer, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetBufferSize(UInt32 hModule, UInt32 Feature, UInt64* pSize);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetBuffer(UInt32 hModule, UInt32 Feature, IntPtr pBuffer, UInt64 Size);
		
		/// <summary>
		/// ppValue receives a pointer value, so the caller passes the address of an IntPtr local.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetPtr(UInt32 hModule, UInt32 Feature, IntPtr* ppValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetPtr(UInt32 hModule, UInt32 Feature, IntPtr pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetEnum(UInt32 hModule, UInt32 Feature, UInt32* pValue);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetEnum(UInt32 hModule, UInt32 Feature, UInt32 Value);
		
		/// <summary>
		/// SymbolicNameSize plays the role of Size in the other string calls and should match the
		/// StringBuilder capacity.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetEnumStr(UInt32 hModule, UInt32 Feature, StringBuilder pSymbolicName, UInt64 SymbolicNameSize);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvSetEnumStr(UInt32 hModule, UInt32 Feature, String pSymbolicName);
		
		/// <summary>
		/// Converts a name to a value and also writes an access value. Both outputs require
		/// addresses.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetEnumValByStr(UInt32 hModule, UInt32 Feature, String pSymbolicName, UInt32* pValue, UInt32* pFtrAccess);
		
		/// <summary>
		/// The access output here is an IntPtr rather than a UInt32*, so this call can be made
		/// without unsafe code. A caller who wants the value passes the address of a pinned or
		/// unmanaged UInt32.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetEnumStrByVal(UInt32 hModule, UInt32 Feature, UInt32 Value, StringBuilder pSymbolicName, UInt64 SymbolicNameSize, IntPtr pFtrAccess);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvCmdExecute(UInt32 hModule, UInt32 Feature, UInt32 Timeout);
		
		/// <summary>
		/// Writes the completion flag through pIsDone after a command started with LvCmdExecute.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvCmdIsDone(UInt32 hModule, UInt32 Feature, UInt32* pIsDone);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetAccess(UInt32 hModule, UInt32 Feature, UInt32* pFtrAccess);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetVisibility(UInt32 hModule, UInt32 Feature, UInt32* pFtrVisibility);
		
		/// <summary>
		/// The info calls form an Int32, string and string-size triple, keyed by Feature, FtrInfo
		/// and Param in the same way as the library-level LvGetLibInfo family.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInfo(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, Int32* pInfo, Int32 Param);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvGetInfoStr(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, StringBuilder pInfoStr, UInt64 Size, Int32 Param);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvGetInfoStrSize(UInt32 hModule, UInt32 Feature, UInt32 FtrInfo, UInt64* pSize, Int32 Param);
        
		/// <summary>
		/// Has the same delegate lifetime rule as the event callbacks: the LvFeatureCallbackFunct
		/// instance must stay referenced while it is registered.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
        public static extern Int32 LvRegisterFeatureCallback(UInt32 hModule, UInt32 Feature, LvFeatureCallbackFunct pFunction, IntPtr pUserParam, IntPtr pFeatureParam);
        		
		/// <summary>
		/// PollChildren is passed as an Int32, not a bool, like the other flag arguments in this
		/// class.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvStartPollingThread(UInt32 hModule, UInt32 PollingTime, Int32 PollChildren);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvStopPollingThread(UInt32 hModule);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvPoll(UInt32 hModule);
		
		/// <summary>
		/// The firmware calls share hModule and Which. The pattern comes back in a StringBuilder,
		/// the load takes an ANSI path, and the status is written through two UInt32 pointers.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvFwGetFilePattern(UInt32 hModule, UInt32 Which, StringBuilder pFilePattern, UInt64 Size);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvFwLoad(UInt32 hModule, UInt32 Which, String pFilePath);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvFwGetLoadStatus(UInt32 hModule, UInt32 Which, UInt32* pCurrentByteCount, UInt32* pIsLoading);
		
		/// <summary>
		/// Opens a renderer from a stream handle and writes the renderer handle through phRenderer.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvRendererOpen(UInt32 hStream, UInt32* phRenderer);
		
		/// <summary>
		/// Start and Stop take the renderer handle by address, as the close call does, whereas the
		/// window and display calls take it by value. Pass the variable itself here.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvRendererStart(UInt32* phRenderer);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvRendererStop(UInt32* phRenderer);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvRendererClose(UInt32* phRenderer);
		
		/// <summary>
		/// hWnd is an IntPtr, so a native window handle passes through without conversion.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvRendererSetWindow(UInt32 hRenderer, IntPtr hWnd);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern unsafe Int32 LvRendererGetWindow(UInt32 hRenderer, IntPtr* phWnd);
		
		/// <summary>
		/// Both calls take a renderer handle and a buffer handle, such as one from
		/// LvStreamGetBufferAt or LvEventWaitAndGetNewBuffer, with RenderFlags forwarded as given.
		/// </summary>
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvRendererCanDisplayImage(UInt32 hRenderer, UInt32 hBuffer, UInt32 RenderFlags);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvRendererDisplayImage(UInt32 hRenderer, UInt32 hBuffer, UInt32 RenderFlags);
		
		[DllImport("sv.synview.x64.dll", CharSet = CharSet.Ansi)]
		public static extern Int32 LvRendererRepaint(UInt32 hRenderer, UInt32 RenderFlags);
	}
#pragma warning restore 0169
}
