/*
 * Wraps one native buffer handle so managed code can open, queue, parse, save and query it through
 * the SynViewDll entry points. Open reserves a slot in the parent stream's list before the native
 * call, and Close frees that slot after the native close succeeds. Between those two calls, every
 * member passes the stored handle, plus a feature id cast to uint, straight to the native side.
 * The only managed state is the handle, the parent stream and the caller's user pointer, and Open
 * sets all three together.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace NorbeNor.SynView
{
	/// <summary>
	/// Managed view of one native buffer handle. Every wrapper returns the native status as an int,
	/// where 0 means success. When LvGlobals.g_bThrowErrorEnabled is set, a nonzero status throws
	/// LvException instead, carrying the same code and the library's last error text.
	/// </summary>
	public class LvBuffer : LvModule, IDisposable
	{
		/// <summary>
		/// Set only by a successful Open and returned unchanged by GetUserPtr. It stays IntPtr.Zero
		/// for buffers made through the other two constructors.
		/// </summary>
		internal IntPtr m_pUserPointer;

		/// <summary>
		/// Null unless Open succeeded. Close checks it before touching a slot list, so buffers
		/// wrapped from a device handle skip that step.
		/// </summary>
		internal LvStream m_pParentStream;

		public LvBuffer()
		{
		}

		/// <summary>
		/// Wraps a native buffer handle of the device that no stream slot holds.
		/// </summary>
		internal LvBuffer(LvDevice Device, uint hBuffer)
		{
			// Only the handle is stored, and the parent stream stays null. Closing such a buffer
			// therefore frees no stream slot.
			base.m_hModule = hBuffer;
		}

		/// <summary>
		/// Opens a buffer in a free slot of the stream. The slot index goes to the native side as
		/// the buffer's user pointer, because LvEvent.CallbackNewBuffer maps it back to this object;
		/// the caller's pUserPointer is kept here and handed to the event handlers.
		/// </summary>
		internal unsafe static int Open(LvStream Stream, IntPtr pDataPointer, ulong DataSize, IntPtr pUserPointer, uint Options, ref LvBuffer Buffer)
		{
			// The object is created before the native call because its slot index must exist
			// first. That index is what the native side receives as the user pointer.
			LvBuffer NewBuffer = new LvBuffer();
			// For example, if AddBufferToList returns 3, the native buffer is opened with
			// IntPtr(3) as its user pointer, and slot 3 holds NewBuffer.
			int index = Stream.AddBufferToList(NewBuffer);
			// The native call writes the new handle into this stack local through its address. The
			// local stays 0 unless the call fills it.
			uint hBuffer = 0u;
			int result = SynViewDll.LvBufferOpen(Stream.m_hModule, pDataPointer, DataSize, new IntPtr(index), Options, &hBuffer);
			if (result == 0)
			{
				// All three fields and the caller's reference are assigned only on success. On
				// failure, Buffer keeps whatever value the caller passed in.
				NewBuffer.m_hModule = hBuffer;
				NewBuffer.m_pParentStream = Stream;
				NewBuffer.m_pUserPointer = pUserPointer;
				Buffer = NewBuffer;
			}
			else
			{
				// This releases the reserved slot so that a failed open leaves no unopened object
				// in the stream's list.
				Stream.RemoveBufferFromList(index);
			}
			// The throw comes after the slot is released, so the stream's list is already
			// consistent when the exception propagates.
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::Open", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// Closes the buffer and frees its stream slot; on success the reference is cleared.
		/// </summary>
		internal unsafe static int Close(ref LvBuffer Buffer)
		{
			// If Buffer is null, this line throws NullReferenceException before any native call.
			// The handle is copied to a local because the native close takes its address.
			uint hBuffer = Buffer.m_hModule;
			int result = SynViewDll.LvBufferClose(&hBuffer);
			if (result == 0)
			{
				if (Buffer.m_pParentStream != null)
				{
					// The slot is removed by object here, whereas Open's failure path removes it
					// by index.
					Buffer.m_pParentStream.RemoveBufferFromList(Buffer);
				}
				// This writes back whatever the native close left in the local. Other references
				// to the same object then see that value, even though the caller's reference is
				// cleared next.
				Buffer.m_hModule = hBuffer;
				// When the native close fails, the reference, the handle and the slot all stay in
				// place. The caller still holds the buffer and can call Close again.
				Buffer = null;
			}
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::Close", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// Pointer and size go to the native side unchanged, and nothing about them is kept on the
		/// managed side.
		/// </summary>
		public int AttachProcessBuffer(IntPtr pDataPointer, ulong DataSize)
		{
			int result = SynViewDll.LvBufferAttachProcessBuffer(base.m_hModule, pDataPointer, DataSize);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::AttachProcessBuffer", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// No managed field changes, so queueing has no effect on the stream slot or user pointer.
		/// </summary>
		public int Queue()
		{
			int result = SynViewDll.LvBufferQueue(base.m_hModule);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::Queue", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int ParseChunkData([MarshalAs(UnmanagedType.U1)] bool UpdateLayout)
		{
			// The bool is passed as 1u for true and 0u for false.
			int result = SynViewDll.LvBufferParseChunkData(base.m_hModule, UpdateLayout ? 1u : 0u);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::ParseChunkData", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int ParseChunkData()
		{
			// This passes the same 0u that ParseChunkData(false) passes, so the two calls are
			// equivalent.
			int result = SynViewDll.LvBufferParseChunkData(base.m_hModule, 0u);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::ParseChunkData", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SaveImageToBmpFile(string FileName)
		{
			// The native return status is passed through unchanged, and no managed state is
			// updated by saving.
			int result = SynViewDll.LvBufferSaveImageToBmpFile(base.m_hModule, FileName);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SaveImageToBmpFile", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SaveImageToJpgFile(string FileName, uint Quality)
		{
			// Quality goes to the native side as given, without any range check here.
			int result = SynViewDll.LvBufferSaveImageToJpgFile(base.m_hModule, FileName, Quality);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SaveImageToJpgFile", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SaveImageToTifFile(string FileName, uint Options)
		{
			int result = SynViewDll.LvBufferSaveImageToTifFile(base.m_hModule, FileName, Options);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SaveImageToTifFile", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SaveImageToTifFile(string FileName)
		{
			// The options value is fixed at 0u, the same as calling the two-argument overload with
			// 0.
			int result = SynViewDll.LvBufferSaveImageToTifFile(base.m_hModule, FileName, 0u);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SaveImageToTifFile", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// The native side fills the memory at Image.m_pImgInfo, and Image itself is never
		/// reassigned. A null Image throws NullReferenceException before the native call.
		/// </summary>
		public unsafe int GetLvipImage(ref LvipImage Image)
		{
			int result = SynViewDll.LvBufferGetImgInfo(base.m_hModule, Image.m_pImgInfo, 0u);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::GetLvipImage", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int UniCalculateWhiteBalance()
		{
			int result = SynViewDll.LvBufferUniCalculateWhiteBalance(base.m_hModule);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::UniCalculateWhiteBalance", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// This returns the raw native handle, which every wrapper in this class passes as its
		/// first argument.
		/// </summary>
		public uint GetHandle()
		{
			return base.m_hModule;
		}

		public IntPtr GetUserPtr()
		{
			return m_pUserPointer;
		}

		public LvStream GetParentStream()
		{
			return m_pParentStream;
		}

		/// <summary>
		/// Unlike the status wrappers, the Is methods never throw, whatever the throw flag says.
		/// Any nonzero native result becomes true, and zero becomes false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplemented(LvBufferFtr Feature)
		{
			return SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
		{
			return SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailable(LvBufferFtr Feature)
		{
			return SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
		{
			return SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsReadable(LvBufferFtr Feature)
		{
			return SynViewDll.LvIsReadable(m_hModule, (uint)Feature) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsWritable(LvBufferFtr Feature)
		{
			return SynViewDll.LvIsWritable(m_hModule, (uint)Feature) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableEnumEntry(LvBufferFtr Feature, uint EnumEntry)
		{
			return SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedEnumEntry(LvBufferFtr Feature, uint EnumEntry)
		{
			return SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) != 0;
		}

		public int SetBool(LvBufferFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
		{
			// The bool is sent as the int 1 or 0.
			int result = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Value ? 1 : 0);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetBool", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetInt32(LvBufferFtr Feature, int Value)
		{
			int result = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetInt32", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetInt64(LvBufferFtr Feature, long Value)
		{
			int result = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetInt64", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetInt(LvBufferFtr Feature, long Value)
		{
			// SetInt and SetInt64 both take a long but call separate native entry points.
			int result = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetInt", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetFloat(LvBufferFtr Feature, double Value)
		{
			int result = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetFloat", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetString(LvBufferFtr Feature, string Value)
		{
			int result = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetString", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// Size should describe the memory at pBuffer. It is passed through unchanged, with no
		/// managed check against the real allocation.
		/// </summary>
		public int GetBuffer(LvBufferFtr Feature, IntPtr pBuffer, ulong Size)
		{
			int result = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::GetBuffer", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetBuffer(LvBufferFtr Feature, IntPtr pBuffer, ulong Size)
		{
			int result = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetBuffer", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetPtr(LvBufferFtr Feature, IntPtr pValue)
		{
			int result = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetPtr", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetEnum(LvBufferFtr Feature, uint Value)
		{
			int result = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetEnum", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int GetEnumStr(LvBufferFtr Feature, ref string SymbolicName)
		{
			int result;
			// The builder's 2048-character capacity is what the native side is told it may fill.
			StringBuilder stringBuilder = new StringBuilder(2048);
			result = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, stringBuilder, (ulong)stringBuilder.Capacity);
			// SymbolicName is assigned before the status check. The caller's variable is therefore
			// overwritten even when the call fails or throws.
			SymbolicName = stringBuilder.ToString();
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::GetEnumStr", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int SetEnumStr(LvBufferFtr Feature, string SymbolicName)
		{
			int result = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::SetEnumStr", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int GetEnumStrByVal(LvBufferFtr Feature, uint Value, ref string SymbolicName)
		{
			int result;
			StringBuilder stringBuilder = new StringBuilder(2048);
			// The feature's access is not asked for. The output is bounded by the same
			// 2048-character capacity as GetEnumStr.
			result = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, stringBuilder, (ulong)stringBuilder.Capacity, IntPtr.Zero);
			SymbolicName = stringBuilder.ToString();
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::GetEnumStrByVal", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int CmdExecute(LvBufferFtr Feature, uint Timeout)
		{
			// Timeout is passed through unchanged, and the overload below uses 0u.
			int result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::CmdExecute", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int CmdExecute(LvBufferFtr Feature)
		{
			int result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0u);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::CmdExecute", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		public int RegisterFeatureCallback(LvBufferFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
		{
			// When Register is true, the callback delegate inherited from LvModule is passed. When
			// it is false, null is passed in its place with the same user and feature parameters.
			int result = !Register ? SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam) : SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
			if (LvGlobals.g_bThrowErrorEnabled && result != 0)
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvBuffer::RegisterFeatureCallback", LvLibrary.GetLastErrorMessage()), result);
			}
			return result;
		}

		/// <summary>
		/// This override releases nothing, so disposing a buffer does not close its native handle;
		/// only Close does that.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// This runs the dispose path with disposing set to true, which here does nothing.
			Dispose(true);
			// LvBuffer has no finalizer, so this has no effect. It keeps the standard dispose
			// pattern for subclasses that add one.
			GC.SuppressFinalize(this);
		}
	}
}
