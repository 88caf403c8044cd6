/*
 * Wraps native image-processing objects. One is a lookup table held by a handle from LvImgProcDll;
 * the other two are matrix holders, each keeping one block of doubles and one block of ints in
 * unmanaged memory. The table methods pass the handle and their arguments to the native library.
 * Like the rest of the library, they return the status code, or throw an LvException for a nonzero
 * code when LvGlobals.g_bThrowErrorEnabled is set. Each type releases its memory in Dispose.
 */
namespace NorbeNor.SynView;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
public partial class LvipLut : IDisposable
{
	/// <summary>
	/// Native table handle from LvipAllocateLut; Dispose sets it back to zero.
	/// </summary>
	internal IntPtr m_hLut;

	public LvipLut(LvipLutType LutType)
	{
		// Every other method passes this handle, so the table can be used only until Dispose
		// clears it.
		m_hLut = LvImgProcDll.LvipAllocateLut((uint)LutType);
	}

	/// <summary>
	/// Frees the table but leaves m_hLut set, unlike Dispose.
	/// </summary>
	private void FreeLut()
	{
		LvImgProcDll.LvipFreeLut(m_hLut);
	}

	public int ResetLut()
	{
		int iReturn = LvImgProcDll.LvipResetLut(m_hLut);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::ResetLut", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int Set8BitLutValue(uint LutSelector, uint Index, byte Value)
	{
		// LutSelector, Index and Value are passed unchanged. The 10- and 12-bit variants take a
		// ushort value instead of a byte.
		int iReturn = LvImgProcDll.LvipSet8BitLutValue(m_hLut, LutSelector, Index, Value);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::Set8BitLutValue", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int Set10BitLutValue(uint LutSelector, uint Index, ushort Value)
	{
		int iReturn = LvImgProcDll.LvipSet10BitLutValue(m_hLut, LutSelector, Index, Value);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::Set10BitLutValue", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int Set12BitLutValue(uint LutSelector, uint Index, ushort Value)
	{
		int iReturn = LvImgProcDll.LvipSet12BitLutValue(m_hLut, LutSelector, Index, Value);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::Set12BitLutValue", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int AddGammaToLut(double Gamma)
	{
		// Gamma is sent in thousandths and truncated toward zero, so 1.5 becomes 1500.
		int iReturn = LvImgProcDll.LvipAddGammaToLut((uint)(Gamma * 1000.0), m_hLut);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::AddGammaToLut", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int AddWbToLut(double FactorRed, double FactorGreen, double FactorBlue)
	{
		// Each factor is scaled the same way; for example, 1.25 becomes 1250.
		int iReturn = LvImgProcDll.LvipAddWbToLut((uint)(FactorRed * 1000.0), (uint)(FactorGreen * 1000.0), (uint)(FactorBlue * 1000.0), m_hLut);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::AddWbToLut", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int AddOffsetAndGainToLut(double Offset, double Gain)
	{
		// Here the scaled values are signed, so a negative offset such as -0.5 is sent as -500.
		int iReturn = LvImgProcDll.LvipAddOffsetAndGainToLut((int)(Offset * 1000.0), (int)(Gain * 1000.0), m_hLut);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::AddOffsetAndGainToLut", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	public int AddBrightnessAndContrastToLut(double Brightness, double Contrast)
	{
		// Brightness and contrast use the same signed thousandths scaling.
		int iReturn = LvImgProcDll.LvipAddBrightnessAndContrastToLut((int)(Brightness * 1000.0), (int)(Contrast * 1000.0), m_hLut);
		if (LvGlobals.g_bThrowErrorEnabled && iReturn != 0)
		{
			string pMessage = string.Format("{0}: {1}", "NorbeNor::SynView::LvipLut::AddBrightnessAndContrastToLut", LvLibrary.GetLastErrorMessage());
			throw new LvException(pMessage, iReturn);
		}
		return iReturn;
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
	{
		// The table is freed only on an explicit Dispose call, and only once.
		if (Disposing && m_hLut != IntPtr.Zero)
		{
			LvImgProcDll.LvipFreeLut(m_hLut);
			m_hLut = IntPtr.Zero;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
public partial class LvipColorCorrectionMatrix : IDisposable
{
	internal unsafe double* m_pdMatrix;

	internal unsafe int* m_piMatrix;

	public unsafe LvipColorCorrectionMatrix()
	{
		// The 72 bytes hold nine doubles and the 36 bytes hold nine ints, one block each.
		m_pdMatrix = (double*)Marshal.AllocHGlobal(72).ToPointer();
		m_piMatrix = (int*)Marshal.AllocHGlobal(36).ToPointer();
	}

	/// <summary>
	/// Frees both blocks but leaves the pointers set, unlike Dispose.
	/// </summary>
	private unsafe void FreeMatrices()
	{
		Marshal.FreeHGlobal(new IntPtr(m_piMatrix));
		Marshal.FreeHGlobal(new IntPtr(m_pdMatrix));
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
	{
		if (Disposing)
		{
			Marshal.FreeHGlobal(new IntPtr(m_piMatrix));
			Marshal.FreeHGlobal(new IntPtr(m_pdMatrix));
			// Cleared, so a second Dispose frees nothing.
			m_piMatrix = null;
			m_pdMatrix = null;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
public partial class LvipConvolutionMatrix : IDisposable
{
	internal unsafe int* m_piMatrix;

	internal unsafe double* m_pdMatrix;

	public unsafe LvipConvolutionMatrix()
	{
		// Uses the same sizes as the color correction matrix: nine doubles and nine ints.
		m_pdMatrix = (double*)Marshal.AllocHGlobal(72).ToPointer();
		m_piMatrix = (int*)Marshal.AllocHGlobal(36).ToPointer();
	}

	/// <summary>
	/// Frees both blocks without clearing the pointers, whereas Dispose clears them.
	/// </summary>
	private unsafe void FreeMatrices()
	{
		Marshal.FreeHGlobal(new IntPtr(m_piMatrix));
		Marshal.FreeHGlobal(new IntPtr(m_pdMatrix));
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
	{
		if (Disposing)
		{
			Marshal.FreeHGlobal(new IntPtr(m_piMatrix));
			Marshal.FreeHGlobal(new IntPtr(m_pdMatrix));
			// Cleared, so a second Dispose frees nothing.
			m_piMatrix = null;
			m_pdMatrix = null;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
