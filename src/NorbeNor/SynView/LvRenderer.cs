/*
 * Wraps a native renderer handle that draws buffers of an LvStream into a window. Open asks
 * SynViewDll for a handle bound to a stream and builds the wrapper. The display, repaint and
 * feature methods then pass that handle, kept in m_hModule, to the native library, and Close
 * releases it and clears the caller's reference. Each method that returns an int gives back the
 * native status code, where zero is success. When LvGlobals.g_bThrowErrorEnabled is set, a nonzero
 * code is turned into an LvException instead. The Is* queries return a bool and throw nothing
 * here.
 */
namespace NorbeNor.SynView;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
public class LvRenderer : LvModule, IDisposable
{
	/// <summary>
	/// The stream this renderer was opened on; Open sets it and GetParentStream returns it.
	/// </summary>
	internal LvStream m_pParentStream;

	/// <summary>
	/// Opens the renderer of a stream and creates its object.
	/// </summary>
	internal unsafe static int Open(LvStream Stream, ref LvRenderer Renderer)
	{
		// Starts at 0 and is filled by the native call through its address; it is read only when
		// the call returns zero.
		uint hRenderer = 0u;
		int result = SynViewDll.LvRendererOpen(Stream.m_hModule, &hRenderer);
		// On a nonzero code no wrapper is created, and the caller's Renderer keeps whatever it
		// held before.
		if (result == 0)
		{
			Renderer = new LvRenderer();
			Renderer.m_hModule = hRenderer;
			Renderer.m_pParentStream = Stream;
		}
		// The message joins this method's qualified name with LvLibrary's last error text, fetched
		// right after the failing call. When throwing is off, the caller must check the returned
		// code itself, since nothing else reports the failure.
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::Open", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// Closes the renderer; on success the reference is cleared.
	/// </summary>
	internal unsafe static int Close(ref LvRenderer Renderer)
	{
		// A local copy of the handle is passed by address so the native close can change it. The
		// changed value is stored back into the object only on success.
		uint hRenderer = Renderer.m_hModule;
		int result = SynViewDll.LvRendererClose(&hRenderer);
		if (result == 0)
		{
			Renderer.m_hModule = hRenderer;
			// Only the caller's reference is nulled. Other references to the same object still
			// reach it, with the handle value written back just above.
			Renderer = null;
		}
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::Close", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// hWnd is passed to the native renderer unchanged as the window to draw into.
	/// </summary>
	public int SetWindow(IntPtr hWnd)
	{
		int result = SynViewDll.LvRendererSetWindow(m_hModule, hWnd);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetWindow", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// Passes 0 as the render flags and otherwise matches the two-argument overload. With throwing
	/// enabled, any nonzero answer arrives as an LvException rather than as a return value.
	/// </summary>
	public int CanDisplayImage(LvBuffer Buffer)
	{
		int result;
		result = SynViewDll.LvRendererCanDisplayImage(m_hModule, Buffer.m_hModule, 0u);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::CanDisplayImage", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int CanDisplayImage(LvBuffer Buffer, uint RenderFlags)
	{
		int result;
		result = SynViewDll.LvRendererCanDisplayImage(m_hModule, Buffer.m_hModule, RenderFlags);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::CanDisplayImage", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// The buffer is identified to the native call only by its m_hModule handle, with render flags
	/// 0.
	/// </summary>
	public int DisplayImage(LvBuffer Buffer)
	{
		int result;
		result = SynViewDll.LvRendererDisplayImage(m_hModule, Buffer.m_hModule, 0u);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::DisplayImage", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int DisplayImage(LvBuffer Buffer, uint RenderFlags)
	{
		int result;
		result = SynViewDll.LvRendererDisplayImage(m_hModule, Buffer.m_hModule, RenderFlags);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::DisplayImage", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// Only the renderer handle and flags 0 are passed; no buffer is given.
	/// </summary>
	public int Repaint()
	{
		int result = SynViewDll.LvRendererRepaint(m_hModule, 0u);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::Repaint", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int Repaint(uint RenderFlags)
	{
		int result = SynViewDll.LvRendererRepaint(m_hModule, RenderFlags);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::Repaint", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// Returns the raw native handle. After a successful Close, it holds whatever value the native
	/// close wrote back.
	/// </summary>
	public uint GetHandle()
	{
		return m_hModule;
	}

	public LvStream GetParentStream()
	{
		return m_pParentStream;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsImplemented(LvRendererFtr Feature)
	{
		int result;
		// Any nonzero native answer becomes 1 and then true, and zero becomes false; a native 5,
		// for example, gives true. A failing query is not turned into an exception, unlike the
		// int-returning methods.
		if (SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsImplementedByName(LvFtrGroup FtrGroup, string Name)
	{
		int result;
		// Names the feature by group and string instead of by LvRendererFtr; the result is mapped
		// to a bool the same way.
		if (SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsAvailable(LvRendererFtr Feature)
	{
		int result;
		if (SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsAvailableByName(LvFtrGroup FtrGroup, string Name)
	{
		int result;
		if (SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsReadable(LvRendererFtr Feature)
	{
		int result;
		if (SynViewDll.LvIsReadable(m_hModule, (uint)Feature) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsWritable(LvRendererFtr Feature)
	{
		int result;
		if (SynViewDll.LvIsWritable(m_hModule, (uint)Feature) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsAvailableEnumEntry(LvRendererFtr Feature, uint EnumEntry)
	{
		int result;
		// EnumEntry is passed as given, together with the feature's uint value.
		if (SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsImplementedEnumEntry(LvRendererFtr Feature, uint EnumEntry)
	{
		int result;
		if (SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	public int SetBool(LvRendererFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Value)
	{
		// The bool is sent as 1 for true and 0 for false.
		int result = SynViewDll.LvSetBool(m_hModule, (uint)Feature, Value ? 1 : 0);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetBool", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetInt32(LvRendererFtr Feature, int Value)
	{
		int result = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetInt32", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetInt64(LvRendererFtr Feature, long Value)
	{
		int result = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetInt64", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetInt(LvRendererFtr Feature, long Value)
	{
		// Takes a long like SetInt64 but calls the separate native LvSetInt entry point.
		int result = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetInt", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetFloat(LvRendererFtr Feature, double Value)
	{
		int result = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetFloat", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetString(LvRendererFtr Feature, string Value)
	{
		int result = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetString", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int GetBuffer(LvRendererFtr Feature, IntPtr pBuffer, ulong Size)
	{
		// Size tells the native call how much room pBuffer offers for the feature's data.
		int result = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::GetBuffer", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetBuffer(LvRendererFtr Feature, IntPtr pBuffer, ulong Size)
	{
		int result = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetBuffer", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetPtr(LvRendererFtr Feature, IntPtr pValue)
	{
		// The pointer itself is the value handed to the feature.
		int result = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetPtr", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetEnum(LvRendererFtr Feature, uint Value)
	{
		// Sets the entry by its numeric value; SetEnumStr does the same by symbolic name.
		int result = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetEnum", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int GetEnumStr(LvRendererFtr Feature, ref string SymbolicName)
	{
		int result;
		// The builder's Capacity, 2048, is passed as the size limit for the returned name.
		StringBuilder stringBuilder = new StringBuilder(2048);
		result = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, stringBuilder, (ulong)stringBuilder.Capacity);
		// Assigned before the error check, so SymbolicName is overwritten even when the call fails
		// and an exception follows.
		SymbolicName = stringBuilder.ToString();
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::GetEnumStr", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int SetEnumStr(LvRendererFtr Feature, string SymbolicName)
	{
		int result = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::SetEnumStr", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int GetEnumStrByVal(LvRendererFtr Feature, uint Value, ref string SymbolicName)
	{
		int result;
		StringBuilder stringBuilder = new StringBuilder(2048);
		// The feature's access, the final argument, is not asked for.
		result = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, stringBuilder, (ulong)stringBuilder.Capacity, IntPtr.Zero);
		// As in GetEnumStr, the out string is set before any failure is reported.
		SymbolicName = stringBuilder.ToString();
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::GetEnumStrByVal", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int CmdExecute(LvRendererFtr Feature, uint Timeout)
	{
		// Timeout is passed through unchanged; the one-argument overload sends 0.
		int result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::CmdExecute", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int CmdExecute(LvRendererFtr Feature)
	{
		int result = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0u);
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::CmdExecute", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	public int RegisterFeatureCallback(LvRendererFtr Feature, [MarshalAs(UnmanagedType.U1)] bool Register, IntPtr pUserParam, IntPtr pFeatureParam)
	{
		int result;
		// Registering hands the module's feature callback to the native side, and unregistering
		// passes null for the same feature. In both cases pUserParam and pFeatureParam are passed
		// through.
		if (Register)
		{
			result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
		}
		else
		{
			result = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
		}
		if (LvGlobals.g_bThrowErrorEnabled && result != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvRenderer::RegisterFeatureCallback", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, result);
		}
		return result;
	}

	/// <summary>
	/// Has an empty body, so disposing releases no native resource.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// The native renderer is not closed here; only Close releases its handle.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
