/*
 * Exposes one native acquisition stream as a managed object: each feature, start, stop and flush
 * call forwards m_hModule and the caller's arguments to the matching SynViewDll function and
 * returns its integer status unchanged. Buffers, events and renderers are not built here; the Open
 * and Close wrappers hand this stream to the static Open and Close methods of those types. An
 * index table, m_Buffers, maps small integers to LvBuffer objects so a buffer can be looked up by
 * slot. Slots cleared by either RemoveBufferFromList overload are reused before the table grows.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NorbeNor.SynView
{
	/// <summary>
	/// Wraps one native stream handle. Every status-returning method hands back the native code; it
	/// throws LvException only when LvGlobals.g_bThrowErrorEnabled is set, so with throwing off,
	/// callers must check for a nonzero result themselves.
	/// </summary>
	public class LvStream : LvModule, IDisposable
	{
		/// <summary>
		/// Slot table addressed by the index AddBufferToList returns; a null entry marks a free
		/// slot. It must already hold at least one slot before the first add, because growth
		/// doubles the current length and zero doubled stays zero.
		/// </summary>
		internal LvBuffer[] m_Buffers;

		internal LvDevice m_pParentDevice;

		public int FlushQueue(LvQueueOperation QueueOperation)
		{
			// The enum is cast to uint, so its raw underlying value is what the native side
			// receives.
			int num = SynViewDll.LvStreamFlushQueue(this.m_hModule, (uint)QueueOperation);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					// The message joins the qualified method name with the library's last error
					// text, read right after the failing call, and the native status becomes the
					// exception's code.
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::FlushQueue", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int Start(LvStreamStartFlags StartFlags, uint ImagesToAcquire)
		{
			// ImagesToAcquire is passed through unchanged; any limit or special value is
			// interpreted by the native library.
			int num = SynViewDll.LvStreamStart(this.m_hModule, (uint)StartFlags, ImagesToAcquire);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::Start", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int Start(LvStreamStartFlags StartFlags)
		{
			// When no image count is given, uint.MaxValue is sent, the same value the
			// parameterless overload uses.
			int num = SynViewDll.LvStreamStart(this.m_hModule, (uint)StartFlags, uint.MaxValue);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::Start", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int Start()
		{
			// Sends flags 0 and count uint.MaxValue, so it matches Start((LvStreamStartFlags)0).
			int num = SynViewDll.LvStreamStart(this.m_hModule, 0u, uint.MaxValue);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::Start", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int Stop(LvStreamStopFlags StopFlags)
		{
			int num = SynViewDll.LvStreamStop(this.m_hModule, (uint)StopFlags);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::Stop", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int Stop()
		{
			// Sends flag value 0, so it matches Stop((LvStreamStopFlags)0).
			int num = SynViewDll.LvStreamStop(this.m_hModule, 0u);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::Stop", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		/// <summary>
		/// Returns the raw native handle that every wrapper in this class passes as its first
		/// argument.
		/// </summary>
		public uint GetHandle()
		{
			return this.m_hModule;
		}

		public int OpenBuffer(IntPtr pDataPointer, uint DataSize, IntPtr pUserPointer, uint Options, ref LvBuffer Buffer)
		{
			// This stream is passed as the owner. Both the status and whatever is written to
			// Buffer come from LvBuffer.Open.
			return LvBuffer.Open(this, pDataPointer, DataSize, pUserPointer, Options, ref Buffer);
		}

		public int CloseBuffer(ref LvBuffer Buffer)
		{
			// The stream is not passed here, so closing depends only on the state the buffer
			// object holds.
			return LvBuffer.Close(ref Buffer);
		}

		public int OpenEvent(LvEventType EventType, ref LvEvent Event)
		{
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

		public LvDevice GetParentDevice()
		{
			return this.m_pParentDevice;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplemented(LvStreamFtr Feature)
		{
			// Any nonzero native result counts as true. The U1 return attribute marshals the bool
			// as a single byte when this method is called through interop.
			return SynViewDll.LvIsImplemented(this.m_hModule, (uint)Feature) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
		{
			return SynViewDll.LvIsImplementedByName(this.m_hModule, (uint)FtrGroup, Name) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailable(LvStreamFtr Feature)
		{
			return SynViewDll.LvIsAvailable(this.m_hModule, (uint)Feature) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
		{
			return SynViewDll.LvIsAvailableByName(this.m_hModule, (uint)FtrGroup, Name) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsReadable(LvStreamFtr Feature)
		{
			return SynViewDll.LvIsReadable(this.m_hModule, (uint)Feature) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsWritable(LvStreamFtr Feature)
		{
			return SynViewDll.LvIsWritable(this.m_hModule, (uint)Feature) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsAvailableEnumEntry(LvStreamFtr Feature, uint EnumEntry)
		{
			return SynViewDll.LvIsAvailableEnumEntry(this.m_hModule, (uint)Feature, EnumEntry) != 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsImplementedEnumEntry(LvStreamFtr Feature, uint EnumEntry)
		{
			return SynViewDll.LvIsImplementedEnumEntry(this.m_hModule, (uint)Feature, EnumEntry) != 0u;
		}

		public int SetBool(LvStreamFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
		{
			// The managed bool is turned into 1 or 0 before the native call.
			int num = SynViewDll.LvSetBool(this.m_hModule, (uint)Feature, Value ? 1 : 0);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetBool", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetInt32(LvStreamFtr Feature, int Value)
		{
			int num = SynViewDll.LvSetInt32(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetInt32", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetInt64(LvStreamFtr Feature, long Value)
		{
			int num = SynViewDll.LvSetInt64(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetInt64", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetInt(LvStreamFtr Feature, long Value)
		{
			int num = SynViewDll.LvSetInt(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetInt", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetFloat(LvStreamFtr Feature, double Value)
		{
			int num = SynViewDll.LvSetFloat(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetFloat", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetString(LvStreamFtr Feature, string Value)
		{
			int num = SynViewDll.LvSetString(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetString", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int GetBuffer(LvStreamFtr Feature, IntPtr pBuffer, uint Size)
		{
			// Size is the byte length of the caller-owned memory at pBuffer; the native call
			// receives it together with the pointer.
			int num = SynViewDll.LvGetBuffer(this.m_hModule, (uint)Feature, pBuffer, Size);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::GetBuffer", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetBuffer(LvStreamFtr Feature, IntPtr pBuffer, uint Size)
		{
			int num = SynViewDll.LvSetBuffer(this.m_hModule, (uint)Feature, pBuffer, Size);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetBuffer", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetPtr(LvStreamFtr Feature, IntPtr pValue)
		{
			int num = SynViewDll.LvSetPtr(this.m_hModule, (uint)Feature, pValue);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetPtr", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetEnum(LvStreamFtr Feature, uint Value)
		{
			int num = SynViewDll.LvSetEnum(this.m_hModule, (uint)Feature, Value);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetEnum", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int GetEnumStr(LvStreamFtr Feature, ref string SymbolicName)
		{
			// The builder's capacity of 2048 characters is also passed as the size limit, so the
			// native call is told to write no more than that.
			StringBuilder stringBuilder = new StringBuilder(2048);
			int num = SynViewDll.LvGetEnumStr(this.m_hModule, (uint)Feature, stringBuilder, (uint)stringBuilder.Capacity);
			// SymbolicName is assigned before the status check. If throwing is on, the ref
			// argument is still updated before LvException is raised; if throwing is off, a
			// failing call leaves whatever text the builder holds.
			SymbolicName = stringBuilder.ToString();
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::GetEnumStr", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int SetEnumStr(LvStreamFtr Feature, string SymbolicName)
		{
			int num = SynViewDll.LvSetEnumStr(this.m_hModule, (uint)Feature, SymbolicName);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::SetEnumStr", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int GetEnumStrByVal(LvStreamFtr Feature, uint Value, ref string SymbolicName)
		{
			StringBuilder stringBuilder = new StringBuilder(2048);
			int num = SynViewDll.LvGetEnumStrByVal(this.m_hModule, (uint)Feature, Value, stringBuilder, (uint)stringBuilder.Capacity, 0);
			// As in GetEnumStr, the ref argument is written before any exception can be thrown.
			SymbolicName = stringBuilder.ToString();
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::GetEnumStrByVal", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int CmdExecute(LvStreamFtr Feature, uint Timeout)
		{
			int num = SynViewDll.LvCmdExecute(this.m_hModule, (uint)Feature, Timeout);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::CmdExecute", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int CmdExecute(LvStreamFtr Feature)
		{
			// This overload passes a timeout of 0.
			int num = SynViewDll.LvCmdExecute(this.m_hModule, (uint)Feature, 0u);
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::CmdExecute", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		public int RegisterFeatureCallback(LvStreamFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
		{
			int num;
			if (Register)
			{
				// Registering installs the inherited m_pLvFeatureCallbackFunct for this feature,
				// along with both caller pointers.
				num = SynViewDll.LvRegisterFeatureCallback(this.m_hModule, (uint)Feature, this.m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
			}
			else
			{
				// Unregistering sends null in the callback slot for the same feature and still
				// passes both pointers through.
				num = SynViewDll.LvRegisterFeatureCallback(this.m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
			}
			checked
			{
				if (LvGlobals.g_bThrowErrorEnabled && num != 0)
				{
					throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvStream::RegisterFeatureCallback", LvLibrary.GetLastErrorMessage()), num);
				}
				return num;
			}
		}

		/// <summary>
		/// Places pBuffer in the first null slot and returns that index. Example: with four slots
		/// all filled, the table is resized to 8, slots 4 to 7 are empty, pBuffer goes into slot 4,
		/// and 4 is returned.
		/// </summary>
		internal int AddBufferToList(LvBuffer pBuffer)
		{
			checked
			{
				// The local variable refers to the same array as the field until the resize, so
				// writes in the scan land in m_Buffers.
				LvBuffer[] buffers = this.m_Buffers;
				int length = buffers.Length;
				for (int i = 0; i < length; i++)
				{
					if (buffers[i] == null)
					{
						buffers[i] = pBuffer;
						return i;
					}
				}
				// Doubling runs inside checked, so a length too large to double raises
				// OverflowException instead of wrapping.
				int newLength = length << 1;
				Array.Resize<LvBuffer>(ref this.m_Buffers, newLength);
				for (int j = length; j < newLength; j++)
				{
					this.m_Buffers[j] = null;
				}
				// The first new slot is the old length, so the index returned stays valid for
				// GetBufferFromList.
				this.m_Buffers[length] = pBuffer;
				return length;
			}
		}

		/// <summary>
		/// Negative or out-of-range indices are ignored silently, and clearing an already empty
		/// slot has no effect.
		/// </summary>
		internal void RemoveBufferFromList(int Index)
		{
			if (Index >= 0)
			{
				LvBuffer[] buffers = this.m_Buffers;
				if (Index < buffers.Length)
				{
					buffers[Index] = null;
				}
			}
		}

		/// <summary>
		/// Scans from index 0 and clears only the first slot that matches. If the same buffer was
		/// added twice, its later slot stays filled.
		/// </summary>
		internal void RemoveBufferFromList(LvBuffer pBuffer)
		{
			LvBuffer[] buffers = this.m_Buffers;
			int length = buffers.Length;
			for (int i = 0; i < length; i++)
			{
				if (buffers[i] == pBuffer)
				{
					buffers[i] = null;
					return;
				}
			}
		}

		/// <summary>
		/// Returns null both for an index out of range and for an empty slot, so callers cannot
		/// tell these two cases apart.
		/// </summary>
		internal LvBuffer GetBufferFromList(int Index)
		{
			if (Index >= 0)
			{
				LvBuffer[] buffers = this.m_Buffers;
				if (Index < buffers.Length)
				{
					return buffers[Index];
				}
			}
			return null;
		}

		/// <summary>
		/// Overridable hook called by Dispose; in this class it releases nothing, neither the
		/// handle nor the buffer table.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Stops the runtime from running a finalizer for this object after an explicit
			// Dispose.
			GC.SuppressFinalize(this);
		}
	}
}
