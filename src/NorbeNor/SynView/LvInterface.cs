#region Using Directives
using System;
using System.Runtime.InteropServices;
using System.Text;
#endregion

namespace NorbeNor
{
	namespace SynView
	{
		#region Member Functions
		public partial class LvInterface : LvModule, IDisposable
		{
			/// <summary>
			/// The system object that opened this interface; it is returned by GetParentSystem.
			/// </summary>
			internal LvSystem			m_pParentSystem;
			
			#region Interface Information
			
			/// <summary>Updates the devices connected on the interface.</summary>
			/// <param name="Timeout">Discovery timeout in ms.</param>
			public int UpdateDeviceList(uint Timeout)
			{
				int i_nRes = SynViewDll.LvInterfaceUpdateDeviceList(m_hModule, Timeout);
				// An exception is raised only when the library-wide flag is set; otherwise the
				// native code is returned and the caller must check it. GetLastErrorMessage is
				// read right after the failing call, so no other native call may be placed in
				// between.
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::UpdateDeviceList", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				
				return i_nRes;
			}

			/// <summary>Updates the devices connected on the interface.</summary>
			public int UpdateDeviceList()
			{
				// This overload is the same as UpdateDeviceList(0); keep both bodies in step if
				// the error handling changes.
				int i_nRes = SynViewDll.LvInterfaceUpdateDeviceList(m_hModule, 0);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::UpdateDeviceList", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				
				return i_nRes;
			}

			/// <summary>Returns the ID of the device found by means of FindMethod and the search argument FindArgument.</summary>
			/// <param name="FindBy">Method to be used for the device search.</param>
			/// <param name="FindStr">Can contain a term depending from the search method.</param>
			/// <param name="DeviceId">The device identifier.</param>
			public int FindDevice(LvFindBy FindBy, string FindStr, ref string DeviceId)
			{
				int i_nRes;
				
				// The buffer capacity of 2048 is passed as the size limit, so no device ID
				// returned here can exceed what that buffer holds.
				System.Text.StringBuilder i_cDeviceId = new StringBuilder(2048);
				
				// FindBy is cast to its underlying uint for the native call; how FindStr is
				// interpreted depends on that method.
				i_nRes = SynViewDll.LvInterfaceFindDevice(m_hModule, (uint)FindBy, FindStr, i_cDeviceId, (ulong)i_cDeviceId.Capacity);
				
				// The ref string is assigned before the error check, so the caller's DeviceId is
				// overwritten even when the call fails or an exception is thrown afterwards.
				DeviceId = i_cDeviceId.ToString();
				
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::FindDevice", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}
			
			/// <summary>Returns the handle of an interface.</summary>
			public uint GetHandle()
			{
				// This is the native handle that every call in this class passes as its first
				// argument.
				return m_hModule;
			}

			/// <summary>Opens a device and creates a handle to it.</summary>
			/// <param name="DeviceId">Device ID of the device to be opened.</param>
			/// <param name="Device">The opened device.</param>
			/// <param name="DeviceAccess">Access type to device.</param>
			public int OpenDevice(string DeviceId, ref LvDevice Device, LvDeviceAccess DeviceAccess)
			{
				// The device is opened through LvDevice.Open with this interface as its owner, and
				// that call's result code is returned unchanged.
				return LvDevice.Open(this, DeviceId, ref Device, DeviceAccess);
			}
			
			/// <summary>Opens a device and creates a handle to it.</summary>
			/// <param name="DeviceId">Device ID of the device to be opened.</param>
			/// <param name="Device">The opened device.</param>
			public int OpenDevice(string DeviceId, ref LvDevice Device)
			{
				// This overload leaves the choice of access type to the LvDevice.Open overload it
				// calls.
				return LvDevice.Open(this, DeviceId, ref Device);
			}

			/// <summary>Closes a device and releases its resources.</summary>
			/// <param name="Device">The device to close.</param>
			public int CloseDevice(ref LvDevice Device)
			{
				// Device is passed by ref so LvDevice.Close can update the caller's reference.
				return LvDevice.Close(ref Device);
			}
			#endregion
			
			/// <summary>Opens an interface of the system and creates its object.</summary>
			/// <param name="System">The system that opens the interface.</param>
			/// <param name="InterfaceId">Interface ID of the interface to be opened.</param>
			/// <param name="Interface">Receives the opened interface.</param>
			internal static unsafe int Open(LvSystem System, string InterfaceId, ref LvInterface Interface)
			{
				uint i_hInterface = 0;
				int i_nRes = SynViewDll.LvInterfaceOpen(System.m_hModule, InterfaceId, &i_hInterface);
				if(i_nRes == LvStatus.LVSTATUS_OK)
				{
					Interface = new LvInterface();
					Interface.m_hModule = i_hInterface;
					Interface.m_pParentSystem = System;
				}
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::Open", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Closes an interface; on success the reference is cleared.</summary>
			/// <param name="Interface">The interface to close.</param>
			internal static unsafe int Close(ref LvInterface Interface)
			{
				uint i_hInterface = Interface.m_hModule;
				int i_nRes = SynViewDll.LvInterfaceClose(&i_hInterface);
				if(i_nRes == LvStatus.LVSTATUS_OK)
				{
					Interface.m_hModule = i_hInterface;
					Interface = null;
				}
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::Close", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Returns the system object that originally opened this interface object.</summary>
			public LvSystem GetParentSystem()
			{
				return m_pParentSystem;
			}

			#region Interface Features
			
			/// <summary>Returns whether a feature is implemented.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsImplemented(LvInterfaceFtr Feature)
			{
				// Any nonzero native result counts as true. These query methods never throw, even
				// when exceptions are enabled, so a failure simply reads as false.
				return ((SynViewDll.LvIsImplemented(m_hModule, (uint)Feature)) != 0);
			}

			/// <summary>Returns whether a feature is implemented.</summary>
			/// <param name="FtrGroup">Feature group.</param>
			/// <param name="Name">Feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
			{
				return ((SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name)) != 0);
			}

			/// <summary>Returns whether a feature is available.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsAvailable(LvInterfaceFtr Feature)
			{
				return ((SynViewDll.LvIsAvailable(m_hModule, (uint)Feature)) != 0);
			}

			/// <summary>Returns whether a feature is available.</summary>
			/// <param name="FtrGroup">Feature group.</param>
			/// <param name="Name">Feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
			{
				return ((SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name)) != 0);
			}

			/// <summary>Returns whether a feature is readable.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsReadable(LvInterfaceFtr Feature)
			{
				return ((SynViewDll.LvIsReadable(m_hModule, (uint)Feature)) != 0);
			}

			/// <summary>Returns whether a feature is writable.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsWritable(LvInterfaceFtr Feature)
			{
				return ((SynViewDll.LvIsWritable(m_hModule, (uint)Feature)) != 0);
			}

			/// <summary>Returns whether an enumeration entry of a feature is available. This is always false if the feature itself is not available. If the feature is not an enumeration or the feature is not available then false is returned.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsAvailableEnumEntry(LvInterfaceFtr Feature, uint EnumEntry)
			{
				// The enum entry is passed as its raw numeric value; no check ties it to Feature
				// on this side.
				return ((SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry)) != 0);
			}

			/// <summary>Returns whether an enumeration entry of a feature is implemented. If the feature is not an enumeration or the feature is not implemented then false is returned.</summary>
			/// <param name="Feature">Interface feature.</param>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool IsImplementedEnumEntry(LvInterfaceFtr Feature, uint EnumEntry)
			{
				return ((SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry)) != 0);
			}
			
			/// <summary>Sets a new value to a feature of the type 'Boolean'.</summary>
			public int SetBool(LvInterfaceFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
			{
				// The native setter takes an int, so the flag is mapped to exactly 0 or 1.
				int i_nRes = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Value ? 1 : 0);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetBool", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value to a feature of the type 'Int32'.</summary>
			public int SetInt32(LvInterfaceFtr Feature, int Value)
			{
				int i_nRes = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetInt32", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}
			
			/// <summary>Sets a new value to a feature of the type 'Int64'.</summary>
			public int SetInt64(LvInterfaceFtr Feature, long Value)
			{
				int i_nRes = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetInt64", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value to a feature of the type 'Int'.</summary>
			public int SetInt(LvInterfaceFtr Feature, long Value)
			{
				int i_nRes = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetInt", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}
			
			/// <summary>Sets a new value to a feature of the type 'Float'.</summary>
			public int SetFloat(LvInterfaceFtr Feature, double Value)
			{
				int i_nRes = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetFloat", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value to a feature of the type 'String'.</summary>
			public int SetString(LvInterfaceFtr Feature, string Value)
			{
				int i_nRes = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetString", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Gets the current value of a feature of the type 'RAW'.</summary>
			public int GetBuffer(LvInterfaceFtr Feature, IntPtr pBuffer, ulong Size)
			{
				// pBuffer must point to at least Size writable bytes; the native call fills it in
				// place and the wrapper does no bounds checking.
				int i_nRes = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::GetBuffer", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value of a feature of the type 'RAW'.</summary>
			public int SetBuffer(LvInterfaceFtr Feature, IntPtr pBuffer, ulong Size)
			{
				// pBuffer must point to at least Size readable bytes; only the pointer and size
				// cross the boundary.
				int i_nRes = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetBuffer", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value of a feature of the type 'Pointer'.</summary>
			public int SetPtr(LvInterfaceFtr Feature, IntPtr pValue)
			{
				// The pointer value itself is stored as the feature value; nothing it points to is
				// copied here.
				int i_nRes = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetPtr", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Sets a new value of a feature of the type 'Enum' by a numeric value.</summary>
			public int SetEnum(LvInterfaceFtr Feature, uint Value)
			{
				// The numeric enum value is sent as is; use SetEnumStr to set the value by its
				// symbolic name.
				int i_nRes = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetEnum", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Gets the current symbolic value of a feature of the type 'Enum'.</summary>
			public int GetEnumStr(LvInterfaceFtr Feature, ref string SymbolicName)
			{
				int i_nRes = 0;

				System.Text.StringBuilder i_cSymbolicName = new StringBuilder(2048);
				
				i_nRes = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, i_cSymbolicName, (ulong)i_cSymbolicName.Capacity);
				
				// SymbolicName is overwritten before the error check, so the caller's value is
				// replaced even on failure.
				SymbolicName = i_cSymbolicName.ToString();
				
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::GetEnumStr", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				
				return i_nRes;
			}

			/// <summary>Sets a new value of a feature of the type 'Enum' by the symbolic name.</summary>
			public int SetEnumStr(LvInterfaceFtr Feature, string SymbolicName)
			{
				int i_nRes = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::SetEnumStr", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Returns the symbolic value of a numeric value of a feature of the type 'Enum'.</summary>
			public int GetEnumStrByVal(LvInterfaceFtr Feature, uint Value, ref string SymbolicName)
			{
				int i_nRes = 0;
				
				System.Text.StringBuilder i_cSymbolicName = new StringBuilder(2048);
				// Capacity is passed as the buffer size so the native side is bounded by the
				// 2048 characters allocated above.
				i_nRes = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, i_cSymbolicName, (ulong)i_cSymbolicName.Capacity, IntPtr.Zero);
				
				// As in GetEnumStr, the output is assigned before the error check and is therefore
				// replaced even when the call fails.
				SymbolicName = i_cSymbolicName.ToString();
				
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::GetEnumStrByVal", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				
				return i_nRes;
			}

			/// <summary>Executes a command feature of the type 'Command'.</summary>
			/// <param name="Feature">The feature of the type command.</param>
			/// <param name="Timeout">Timeout in ms. If value is 0 command is executed unsynchronously.</param>
			public int CmdExecute(LvInterfaceFtr Feature, uint Timeout)
			{
				// With a Timeout of 0 the command is executed unsynchronously, per the parameter
				// documentation; a nonzero value is passed through as milliseconds.
				int i_nRes = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::CmdExecute", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Executes a command feature of the type 'Command'.</summary>
			/// <param name="Feature">The feature of the type command.</param>
			public int CmdExecute(LvInterfaceFtr Feature)
			{
				// This overload is the same as CmdExecute(Feature, 0), which the parameter
				// documentation above describes as unsynchronous execution.
				int i_nRes = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0);
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::CmdExecute", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				return i_nRes;
			}

			/// <summary>Registers or unregisters a callback function for the feature</summary>
			/// <param name="Register">TRUE to register callback, FALSE to unregister callback.</param>
			/// <param name="pFeatureParam">Pointer to a feature specific parameter, e.g. in case of registering callbacks to stream data you can specify on which stream the callback should be registered. To avoid ambiguity for features having only one parameter Nullptr or the name of the value has to be passed. For the example above the full feaure identifier of the format "LvStream/RegisterCallback" is expected.</param>
			public int RegisterFeatureCallback(LvInterfaceFtr Feature,
											   [MarshalAs(UnmanagedType.U1)]
											   bool Register,
											   IntPtr pUserParam,
											   IntPtr pFeatureParam)
			{
				int i_nRes = 0;
				
				if(Register == true)
				{
					// Every registration hands the native side the same member delegate,
					// m_pLvFeatureCallbackFunct. Which registration fired is told apart by
					// Feature, pUserParam and pFeatureParam.
					i_nRes = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
				}
				else
				{
					// Passing a null delegate instead of the member callback is what turns this
					// into an unregistration; the user and feature parameters still go through
					// unchanged.
					i_nRes = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
				}
				
				if(LvGlobals.g_bThrowErrorEnabled && (i_nRes != LvStatus.LVSTATUS_OK))
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvInterface::RegisterFeatureCallback", LvLibrary.GetLastErrorMessage()), i_nRes);
				}
				
				return i_nRes;
			}
			#endregion

			/// <summary>Releases the resources held by the interface object.</summary>
			/// <param name="disposing">True when called from Dispose.</param>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
			}

			/// <summary>Releases the resources held by the interface object.</summary>
			public void Dispose()
			{
				Dispose(true);
				// Finalization is suppressed only after Dispose(true) has returned.
				GC.SuppressFinalize(this);
			}
		}
		#endregion
	}
}
