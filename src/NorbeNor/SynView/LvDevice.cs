using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
	/// <summary>
	/// <para>Device class for all communication with a Device.</para>
	/// </summary>
	public partial class LvDevice : NorbeNor.SynView.LvModule, System.IDisposable
	{
		#region Functions

		/// <summary>
		/// <para>Starts the acquisition with the given options.</para>
		/// </summary>
		public int AcquisitionStart(uint Options)
		{
			int nRet = SynViewDll.LvDeviceAcquisitionStart(m_hModule, Options);
			// Failure is reported only by the status code unless the global throw switch is on.
			// With the switch off, callers must compare the returned value with LVSTATUS_OK
			// themselves. With it on, any status other than LVSTATUS_OK throws, and the message
			// pairs this method's name with the library's last error text.
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStart", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Starts the acquisition.</para>
		/// </summary>
		public int AcquisitionStart()
		{
			// This overload always passes 0 as the options value, so it behaves like
			// AcquisitionStart(0).
			int nRet = SynViewDll.LvDeviceAcquisitionStart(m_hModule, 0x0);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStart", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Stops the acquisition with the given options.</para>
		/// </summary>
		public int AcquisitionStop(uint Options)
		{
			int nRet = SynViewDll.LvDeviceAcquisitionStop(m_hModule, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStop", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Stops the acquisition.</para>
		/// </summary>
		public int AcquisitionStop()
		{
			// Same as AcquisitionStop(0), and it follows the same throw rule.
			int nRet = SynViewDll.LvDeviceAcquisitionStop(m_hModule, 0x0);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionStop", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Aborts the acquisition with the given options.</para>
		/// </summary>
		public int AcquisitionAbort(uint Options)
		{
			int nRet = SynViewDll.LvDeviceAcquisitionAbort(m_hModule, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionAbort", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Aborts the acquisition.</para>
		/// </summary>
		public int AcquisitionAbort()
		{
			// Same as AcquisitionAbort(0).
			int nRet = SynViewDll.LvDeviceAcquisitionAbort(m_hModule, 0x0);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionAbort", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Arms the acquisition with the given options.</para>
		/// </summary>
		public int AcquisitionArm(uint Options)
		{
			int nRet = SynViewDll.LvDeviceAcquisitionArm(m_hModule, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionArm", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Arms the acquisition.</para>
		/// </summary>
		public int AcquisitionArm()
		{
			// Same as AcquisitionArm(0).
			int nRet = SynViewDll.LvDeviceAcquisitionArm(m_hModule, 0x0);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::AcquisitionArm", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Stores the device settings to the given file.</para>
		/// </summary>
		public int SaveSettings(string Id, string FileName, uint Options)
		{
			// Id and FileName are forwarded as given. The path is resolved by the native library,
			// so relative names depend on the process's current directory.
			int nRet = SynViewDll.LvDeviceSaveSettings(m_hModule, Id, FileName, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SaveSettings", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Loads the device settings from the given file.</para>
		/// </summary>
		public int LoadSettings(string Id, string FileName, uint Options)
		{
			// Loading applies settings to the device through the native library. On failure, part
			// of the settings may already have been applied.
			int nRet = SynViewDll.LvDeviceLoadSettings(m_hModule, Id, FileName, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::LoadSettings", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Uploads a user defined LUT to the device driver with 16-bit unsigned integer data type.</para>
		/// </summary>
		public int UniSetLut(NorbeNor.SynView.LvLUTSelector Selector, UInt16[] UInt16Array, ulong Size)
		{
			// This forwards to the four-argument overload with Options set to 0.
			return UniSetLut(Selector, UInt16Array, Size, 0x0);
		}

		/// <summary>
		/// <para>Uploads a user defined LUT to the device driver represented by byte array.</para>
		/// </summary>
		public int UniSetLut(NorbeNor.SynView.LvLUTSelector Selector, byte[] ByteArray, ulong Size)
		{
			return UniSetLut(Selector, ByteArray, Size, 0x0);
		}

		/// <summary>
		/// <para>Uploads a user defined LUT to the device driver from the given memory pointer.</para>
		/// </summary>
		public int UniSetLut(NorbeNor.SynView.LvLUTSelector Selector, System.IntPtr pLUT, ulong Size)
		{
			return UniSetLut(Selector, pLUT, Size, 0x0);
		}

		/// <summary>
		/// <para>Uploads a user defined LUT of 1024 or 4096 16-bit entries; another Size is logged and rejected with 1280.</para>
		/// </summary>
		public unsafe int UniSetLut(LvLUTSelector Selector, UInt16[] UInt16Array, ulong Size, uint Options)
		{
			switch (Size)
			{
				case 1024:
				case 4096:
					// Allocated as Size * 2 bytes because each entry is a 16-bit value, so 1024
					// entries take 2048 bytes and 4096 entries take 8192 bytes. Only these two sizes
					// get here; any other Size falls through to the invalid-parameter path below.
					UInt16* pLUT = (UInt16*)Marshal.AllocHGlobal((int)(Size * 2)).ToPointer();
					// pData stays null when no array is given, so the native call gets a null pointer
					// and no table data, while the unmanaged block is still allocated and later freed.
					UInt16* pData = null;
					if (UInt16Array != null)
					{
						// The loop reads exactly Size elements, so UInt16Array must hold at least Size
						// entries, or the indexer throws an IndexOutOfRangeException before the native
						// call is made.
						for (int i = 0; i < (int)Size; i++)
						{
							*(pLUT + i) = UInt16Array[i];
						}
						pData = pLUT;
					}

					// The length passed is in bytes (Size * 2), not in entries, unlike the IntPtr
					// overload, which passes Size through unchanged.
					int nRet = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pData, Size * 2, Options);

					// Freed right after the call and before the status check, so the block is released
					// whether or not an exception is thrown next. The native side must not keep this
					// pointer past the call.
					Marshal.FreeHGlobal((IntPtr)pLUT);

					if (LvGlobals.g_bThrowErrorEnabled && nRet != LvStatus.LVSTATUS_OK)
					{
						throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), nRet);
					}

					return nRet;
			}

			// Reached for any Size other than 1024 or 4096. The failure is written to the log before
			// it is returned or thrown.
			string FunctionStr = String.Format("{0} - LVSTATUS_PARAMETER_INVALID - Size={1}", "NorbeNor::SynView::LvDevice::UniSetLut", Size);
			LvLogger.lvlog_WriteString(LvGlobals.g_dwLogId, 2, "", FunctionStr);

			if (LvGlobals.g_bThrowErrorEnabled)
			{
				// 1280 is the status code used here for a rejected Size. It is returned or thrown
				// without calling into the device, so the message text comes from whatever error the
				// library last recorded.
				throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), 1280);
			}

			return 1280;
		}

		/// <summary>
		/// <para>Uploads a user defined LUT of 256 byte entries; another Size is logged and rejected with 1280.</para>
		/// </summary>
		public unsafe int UniSetLut(LvLUTSelector Selector, Byte[] ByteArray, ulong Size, uint Options)
		{
			// The byte overload accepts only 256 entries, one byte each, so the length in bytes and
			// the entry count are the same.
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
				Byte* pLUT = (Byte*)Marshal.AllocHGlobal(256).ToPointer();
				Byte* pData = null;
				if (ByteArray != null)
				{
					// ByteArray must hold at least 256 entries, or the indexer throws before the
					// native call.
					for (int i = 0; i < 256; i++)
					{
						*(pLUT + i) = ByteArray[i];
					}
					pData = pLUT;
				}

				int nRet = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pData, 256, Options);

				// The buffer is freed before any throw, just as in the 16-bit overload.
				Marshal.FreeHGlobal((IntPtr)pLUT);

				if (LvGlobals.g_bThrowErrorEnabled && nRet != LvStatus.LVSTATUS_OK)
				{
					throw new LvException(String.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", LvLibrary.GetLastErrorMessage()), nRet);
				}

				return nRet;
			}
		}

		/// <summary>
		/// <para>Uploads a user defined LUT to the device driver from the given memory pointer.</para>
		/// </summary>
		public unsafe int UniSetLut(NorbeNor.SynView.LvLUTSelector Selector, System.IntPtr pLUT, ulong Size, uint Options)
		{
			// The pointer is handed to the native call as a raw address. The memory behind pLUT
			// must stay valid, and must not be moved by the garbage collector, until this call
			// returns, and it must cover the Size passed. The library cannot detect a wrong Size.
			int nRet = SynViewDll.LvDeviceUniSetLut(m_hModule, (uint)Selector, pLUT.ToPointer(), Size, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniSetLut", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory with 16-bit unsigned integer data type.</para>
		/// </summary>
		public int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, UInt16[] UInt16Array, ulong Size)
		{
			// This forwards to the four-argument read overload with Options set to 0.
			return UniGetLut(Selector, UInt16Array, Size, 0x0);
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory to the given byte array.</para>
		/// </summary>
		public int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, byte[] ByteArray, ulong Size)
		{
			return UniGetLut(Selector, ByteArray, Size, 0x0);
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory to the given memory pointer.</para>
		/// </summary>
		public int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, System.IntPtr pLUT, ulong Size)
		{
			return UniGetLut(Selector, pLUT, Size, 0x0);
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory into an array of Size 16-bit entries.</para>
		/// </summary>
		public unsafe int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, UInt16[] UInt16Array, ulong Size, uint Options)
		{
			// Read into unmanaged memory of Size * 2 bytes, then copied into the array, which must
			// hold at least Size entries.
			UInt16* pLUT = (UInt16*)Marshal.AllocHGlobal((int)(Size * 2)).ToPointer();
			int nRet = SynViewDll.LvDeviceUniGetLut(m_hModule, (uint)Selector, pLUT, Size * 2, Options);
			if (nRet == NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				for (int i = 0; i < (int)Size; i++)
				{
					UInt16Array[i] = *(pLUT + i);
				}
			}
			Marshal.FreeHGlobal((IntPtr)pLUT);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniGetLut", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory into an array of Size bytes.</para>
		/// </summary>
		public unsafe int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, byte[] ByteArray, ulong Size, uint Options)
		{
			Byte* pLUT = (Byte*)Marshal.AllocHGlobal((int)Size).ToPointer();
			int nRet = SynViewDll.LvDeviceUniGetLut(m_hModule, (uint)Selector, pLUT, Size, Options);
			if (nRet == NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				for (int i = 0; i < (int)Size; i++)
				{
					ByteArray[i] = *(pLUT + i);
				}
			}
			Marshal.FreeHGlobal((IntPtr)pLUT);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniGetLut", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Upload the LUT from camera memory to the given memory pointer.</para>
		/// </summary>
		public unsafe int UniGetLut(NorbeNor.SynView.LvLUTSelector Selector, System.IntPtr pLUT, ulong Size, uint Options)
		{
			// The native call writes the table into the memory at pLUT, so that memory must be
			// writable, stay fixed during the call and cover Size. Otherwise the native side
			// writes outside the caller's block.
			int nRet = SynViewDll.LvDeviceUniGetLut(m_hModule, (uint)Selector, pLUT.ToPointer(), Size, Options);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::UniGetLut", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Returns the file path that is used to retrieve the camera firmware (new or current).</para>
		/// </summary>
		public int FwGetFilePattern(uint Which, ref string FilePattern)
		{
			int nRet = 0;
			// The native side receives the builder's capacity as its size limit. Raising or
			// lowering 1024 here changes the longest path that can be returned.
			System.Text.StringBuilder FilePatternTmp = new System.Text.StringBuilder(1024);
			// The capacity is passed as ulong to match the native size parameter, so the limit sent
			// is 1024.
			nRet = SynViewDll.LvFwGetFilePattern(m_hModule, Which, FilePatternTmp, (ulong)FilePatternTmp.Capacity);
			// The out string is assigned before the status check. FilePattern therefore changes
			// even when the call fails, whether the failure is only returned or also thrown, and
			// on failure it may be empty or hold partial text.
			FilePattern = FilePatternTmp.ToString();
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::FwGetFilePattern", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Uploads the desired firmware file automatically to the camera.</para>
		/// </summary>
		public int FwLoad(uint Which, string FilePath)
		{
			// Which and FilePath go to the native loader unchanged. Any status other than LVSTATUS_OK
			// follows the same throw rule as the other calls.
			int nRet = SynViewDll.LvFwLoad(m_hModule, Which, FilePath);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::FwLoad", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Creates a stream for a device with the given stream identifier.</para>
		/// </summary>
		public int OpenStream(string StreamId, ref NorbeNor.SynView.LvStream Stream)
		{
			// Opening and its error handling are left to LvStream.Open. This method adds no check
			// of its own and returns that status.
			return NorbeNor.SynView.LvStream.Open(this, StreamId, ref Stream);
		}

		/// <summary>
		/// <para>Closes an open stream.</para>
		/// </summary>
		public int CloseStream(ref NorbeNor.SynView.LvStream Stream)
		{
			// The ref argument lets LvStream.Close update the caller's variable directly.
			return NorbeNor.SynView.LvStream.Close(ref Stream);
		}

		/// <summary>
		/// <para>Creates an event for an open device.</para>
		/// </summary>
		public int OpenEvent(NorbeNor.SynView.LvEventType EventType, ref NorbeNor.SynView.LvEvent Event)
		{
			// Event creation and its error reporting are done in LvEvent.Open, with this device
			// passed as the owner.
			return NorbeNor.SynView.LvEvent.Open(this, EventType, ref Event);
		}

		/// <summary>
		/// <para>Closes an open event.</para>
		/// </summary>
		public int CloseEvent(ref NorbeNor.SynView.LvEvent Event)
		{
			return NorbeNor.SynView.LvEvent.Close(ref Event);
		}

		/// <summary>
		/// <para>Opens a device of the interface with the given access and creates its object.</para>
		/// </summary>
		internal static unsafe int Open(NorbeNor.SynView.LvInterface Interface, string DeviceId, ref NorbeNor.SynView.LvDevice Device, NorbeNor.SynView.LvDeviceAccess DeviceAccess)
		{
			UInt32 hDevice = 0;
			int nRet = SynViewDll.LvDeviceOpen(Interface.m_hModule, DeviceId, &hDevice, (uint)DeviceAccess);
			if (nRet == NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				Device = new NorbeNor.SynView.LvDevice();
				Device.m_hModule = hDevice;
				Device.m_pParentInterface = Interface;
			}
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::Open", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Opens a device with exclusive access.</para>
		/// </summary>
		internal static int Open(NorbeNor.SynView.LvInterface Interface, string DeviceId, ref NorbeNor.SynView.LvDevice Device)
		{
			return Open(Interface, DeviceId, ref Device, NorbeNor.SynView.LvDeviceAccess.Exclusive);
		}

		/// <summary>
		/// <para>Closes a device; on success the reference is cleared.</para>
		/// </summary>
		internal static unsafe int Close(ref NorbeNor.SynView.LvDevice Device)
		{
			UInt32 hDevice = Device.m_hModule;
			int nRet = SynViewDll.LvDeviceClose(&hDevice);
			if (nRet == NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				Device.m_hModule = hDevice;
				Device = null;
			}
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::Close", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Returns the handle of this device.</para>
		/// </summary>
		public UInt32 GetHandle()
		{
			// This returns the raw native handle. It remains meaningful only while this device
			// stays open.
			return m_hModule;
		}

		/// <summary>
		/// <para>Returns the parent interface of this module.</para>
		/// </summary>
		public NorbeNor.SynView.LvInterface GetParentInterface()
		{
			// This returns the field as set when the device was opened, and it may be null if it
			// was never assigned.
			return m_pParentInterface;
		}

		/// <summary>
		/// <para>Checks whether a feature is implemented in this module.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplemented(NorbeNor.SynView.LvDeviceFtr Feature)
		{
			Int32 lboolTmp = 0;
			// Any nonzero result from the native query counts as true and only zero counts as
			// false. Values such as 2 or -1 therefore also report the feature as implemented.
			if (SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			// Convert.ToBoolean on the 0 or 1 set above gives false or true. This method never
			// throws on a native failure, even with the throw switch on, because no status code is
			// returned here.
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks whether a feature is implemented in this module using its name.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedByName(NorbeNor.SynView.LvFtrGroup FtrGroup, string Name)
		{
			Int32 lboolTmp = 0;
			// The group and name are forwarded unchanged. A name the library does not know yields
			// zero from the native call, which this method reports as false rather than as an
			// error.
			if (SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks whether a feature is available in this module.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailable(NorbeNor.SynView.LvDeviceFtr Feature)
		{
			Int32 lboolTmp = 0;
			// Availability can change at run time, unlike whether a feature is implemented. A true
			// result reflects the device state only at the moment of the call.
			if (SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks whether a feature is available in this module using its name.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableByName(NorbeNor.SynView.LvFtrGroup FtrGroup, string Name)
		{
			Int32 lboolTmp = 0;
			if (SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks the read access of a feature.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsReadable(NorbeNor.SynView.LvDeviceFtr Feature)
		{
			Int32 lboolTmp = 0;
			// As with the other queries, only zero means not readable. No error status is produced
			// or thrown.
			if (SynViewDll.LvIsReadable(m_hModule, (uint)Feature) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks the write access of a feature.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsWritable(NorbeNor.SynView.LvDeviceFtr Feature)
		{
			Int32 lboolTmp = 0;
			if (SynViewDll.LvIsWritable(m_hModule, (uint)Feature) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks whether an enumeration feature entry is available in this module.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableEnumEntry(NorbeNor.SynView.LvDeviceFtr Feature, UInt32 EnumEntry)
		{
			Int32 lboolTmp = 0;
			// EnumEntry is passed as a raw unsigned value. An entry the feature does not know
			// results in false, not in an exception.
			if (SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Checks whether an enum feature entry is implemented in this module.</para>
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedEnumEntry(NorbeNor.SynView.LvDeviceFtr Feature, UInt32 EnumEntry)
		{
			Int32 lboolTmp = 0;
			if (SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0x0)
			{
				lboolTmp = 0;
			} else {
				lboolTmp = 1;
			}
			return Convert.ToBoolean(lboolTmp);
		}

		/// <summary>
		/// <para>Sets the value of the device feature with a Boolean value.</para>
		/// </summary>
		public int SetBool(NorbeNor.SynView.LvDeviceFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
		{
			// Convert.ToInt32 turns the bool into exactly 1 or 0 before it crosses to native code.
			int nRet = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Convert.ToInt32(Value));
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetBool", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with 32-bit integer value.</para>
		/// </summary>
		public int SetInt32(NorbeNor.SynView.LvDeviceFtr Feature, Int32 Value)
		{
			int nRet = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt32", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with 64-bit integer value.</para>
		/// </summary>
		public int SetInt64(NorbeNor.SynView.LvDeviceFtr Feature, Int64 Value)
		{
			int nRet = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt64", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with 32-bit or 64-bit integer value depends on the feature data type.</para>
		/// </summary>
		public int SetInt(NorbeNor.SynView.LvDeviceFtr Feature, Int64 Value)
		{
			// The native side picks the 32-bit or 64-bit form from the feature's type. A value
			// beyond the 32-bit range sent to a 32-bit feature is judged by the library, not by
			// this wrapper.
			int nRet = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetInt", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with 32-bit or 64-bit floating-point value depends on the feature data type.</para>
		/// </summary>
		public int SetFloat(NorbeNor.SynView.LvDeviceFtr Feature, double Value)
		{
			int nRet = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetFloat", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with string value.</para>
		/// </summary>
		public int SetString(NorbeNor.SynView.LvDeviceFtr Feature, string Value)
		{
			int nRet = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetString", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Retrieves the value of the device feature.</para>
		/// </summary>
		public int GetBuffer(NorbeNor.SynView.LvDeviceFtr Feature, System.IntPtr pBuffer, ulong Size)
		{
			// pBuffer is passed straight to native code, which fills it. The caller owns that
			// memory and must size it to at least Size.
			int nRet = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetBuffer", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with given data buffer.</para>
		/// </summary>
		public int SetBuffer(NorbeNor.SynView.LvDeviceFtr Feature, System.IntPtr pBuffer, ulong Size)
		{
			// The buffer is read by the native call. The caller keeps ownership and must keep the
			// memory valid until the call returns.
			int nRet = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetBuffer", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with a void pointer.</para>
		/// </summary>
		public int SetPtr(NorbeNor.SynView.LvDeviceFtr Feature, System.IntPtr pValue)
		{
			// Only the pointer value is stored by the native side. Whatever it points to must
			// outlive any use the library makes of it.
			int nRet = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetPtr", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with enumeration value.</para>
		/// </summary>
		public int SetEnum(NorbeNor.SynView.LvDeviceFtr Feature, UInt32 Value)
		{
			int nRet = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetEnum", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Returns the symbolic name for the current enumeration features value in this module.</para>
		/// </summary>
		public int GetEnumStr(NorbeNor.SynView.LvDeviceFtr Feature, ref string SymbolicName)
		{
			int nRet = 0;
			// The 2048 capacity is the largest symbolic name this call can return. The same limit
			// is used in GetEnumStrByVal, so the two stay consistent only if both are changed
			// together.
			System.Text.StringBuilder SymbolicNameTmp = new System.Text.StringBuilder(2048);
			nRet = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, SymbolicNameTmp, (ulong)SymbolicNameTmp.Capacity);
			// As in FwGetFilePattern, SymbolicName is overwritten before the status is checked, so
			// a failed lookup still replaces the caller's string.
			SymbolicName = SymbolicNameTmp.ToString();
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetEnumStr", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Sets the value of the device feature with a symbolic name.</para>
		/// </summary>
		public int SetEnumStr(NorbeNor.SynView.LvDeviceFtr Feature, string SymbolicName)
		{
			int nRet = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::SetEnumStr", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Returns the symbolic name for the given enumeration features value in this module.</para>
		/// </summary>
		public int GetEnumStrByVal(NorbeNor.SynView.LvDeviceFtr Feature, uint Value, ref string SymbolicName)
		{
			int nRet = 0;
			System.Text.StringBuilder SymbolicNameTmp = new System.Text.StringBuilder(2048);
			// The feature's access, the last native parameter, is not asked for here.
			nRet = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, SymbolicNameTmp, (ulong)SymbolicNameTmp.Capacity, IntPtr.Zero);
			SymbolicName = SymbolicNameTmp.ToString();
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::GetEnumStrByVal", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Executes a command feature.</para>
		/// </summary>
		public int CmdExecute(NorbeNor.SynView.LvDeviceFtr Feature, UInt32 Timeout)
		{
			// Timeout is forwarded unchanged to the native command call.
			int nRet = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::CmdExecute", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Executes a command feature.</para>
		/// </summary>
		public int CmdExecute(NorbeNor.SynView.LvDeviceFtr Feature)
		{
			// This overload always passes a timeout of 0 to the native call.
			int nRet = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0x0);
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::CmdExecute", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>Registers or unregisters the feature callback function for the given feature.</para>
		/// </summary>
		public int RegisterFeatureCallback(NorbeNor.SynView.LvDeviceFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Register, System.IntPtr pUserParam, System.IntPtr pFeatureParam)
		{
			int nRet;
			if (Register)
			{
				// Registration passes the stored delegate m_pLvFeatureCallbackFunct. That delegate
				// must stay referenced by this object for as long as the registration is active,
				// or native code would call into a collected delegate.
				nRet = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
			} else {
				// Passing null instead of the delegate removes the callback for this feature. The
				// same user and feature parameters are still forwarded.
				nRet = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
			}
			if (LvGlobals.g_bThrowErrorEnabled && nRet != NorbeNor.SynView.LvStatus.LVSTATUS_OK)
			{
				string strMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvDevice::RegisterFeatureCallback", NorbeNor.SynView.LvLibrary.GetLastErrorMessage());
				throw new NorbeNor.SynView.LvException(strMessage, nRet);
			}
			return nRet;
		}

		/// <summary>
		/// <para>The interface this device was opened from.</para>
		/// </summary>
		internal NorbeNor.SynView.LvInterface m_pParentInterface;

		#endregion

		#region IDisposable Support
		
		/// <summary>
		/// <para>Internal destroy method.</para>
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// Dispose(true) runs first, then finalization is suppressed. Disposing the object
			// therefore skips its finalizer.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion
	
	}
}
