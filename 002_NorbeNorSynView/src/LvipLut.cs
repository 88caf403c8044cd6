using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Owns one native LUT handle, allocated in the constructor and freed by Dispose. The table is
    /// only freed when Dispose is called.
    /// </summary>
    public class LvipLut : IDisposable
    {
        internal IntPtr m_hLut;

        public LvipLut(LvipLutType LutType)
        {
            IntPtr hLut;

            // The handle is stored without checking it. If allocation fails, every later call
            // passes that value to the native library.
            hLut = LvImgProcDll.LvipAllocateLut((uint)LutType);

            m_hLut = hLut;
        }

        public int ResetLut()
        {
            int iReturn;

            iReturn = LvImgProcDll.LvipResetLut(m_hLut);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::ResetLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Copies the 256-entry red, green and blue tables into the caller's arrays. A null array
        /// skips that channel. A non-null array shorter than 256 throws IndexOutOfRangeException,
        /// and the native buffers are then not freed.
        /// </summary>
        unsafe public int Get8BitLut(Byte[] Red, Byte[] Green, Byte[] Blue)
        {
            int iReturn;
            int iIndex;
            byte* pBufferRed;
            byte* pBufferGreen;
            byte* pBufferBlue;

            // The native call fills temporary unmanaged buffers of 256 bytes per channel, so it
            // never writes into managed memory.
            pBufferRed = (byte*)Module1.@new(256);
            pBufferGreen = (byte*)Module1.@new(256);
            pBufferBlue = (byte*)Module1.@new(256);

            iReturn = LvImgProcDll.LvipGet8BitLut(m_hLut, pBufferRed, pBufferGreen, pBufferBlue);

            // The copy runs even when the native call failed, so the caller may receive undefined
            // bytes together with a non-zero result.
            if (Red != null)
            {
                for (iIndex = 0; iIndex < 256; iIndex++)
                {
                    Red[iIndex] = pBufferRed[iIndex];
                }
            }

            if (Green != null)
            {
                for (iIndex = 0; iIndex < 256; iIndex++)
                {
                    Green[iIndex] = pBufferGreen[iIndex];
                }
            }

            if (Blue != null)
            {
                for (iIndex = 0; iIndex < 256; iIndex++)
                {
                    Blue[iIndex] = pBufferBlue[iIndex];
                }
            }

            Module1.delete(pBufferRed);
            Module1.delete(pBufferGreen);
            Module1.delete(pBufferBlue);

            // The error check comes after the copy and the frees, so a throw here does not leak
            // the temporary buffers.
            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get8BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Same steps as Get8BitLut, but with 1024 entries of 2 bytes each, so the arrays need at
        /// least 1024 elements.
        /// </summary>
        unsafe public int Get10BitLut(UInt16[] Red, UInt16[] Green, UInt16[] Blue)
        {
            int iReturn;
            int iIndex;
            ushort* pBufferRed;
            ushort* pBufferGreen;
            ushort* pBufferBlue;

            // 1024 * 2 = 2048 bytes per channel, which is one ushort per 10-bit input level.
            pBufferRed = (ushort*)Module1.@new(1024 * 2);
            pBufferGreen = (ushort*)Module1.@new(1024 * 2);
            pBufferBlue = (ushort*)Module1.@new(1024 * 2);

            iReturn = LvImgProcDll.LvipGet10BitLut(m_hLut, pBufferRed, pBufferGreen, pBufferBlue);

            if (Red != null)
            {
                for (iIndex = 0; iIndex < 1024; iIndex++)
                {
                    Red[iIndex] = pBufferRed[iIndex];
                }
            }

            if (Green != null)
            {
                for (iIndex = 0; iIndex < 1024; iIndex++)
                {
                    Green[iIndex] = pBufferGreen[iIndex];
                }
            }

            if (Blue != null)
            {
                for (iIndex = 0; iIndex < 1024; iIndex++)
                {
                    Blue[iIndex] = pBufferBlue[iIndex];
                }
            }

            Module1.delete(pBufferRed);
            Module1.delete(pBufferGreen);
            Module1.delete(pBufferBlue);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get10BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// 12-bit variant: 4096 entries, and each channel buffer is 4096 * 2 = 8192 bytes.
        /// </summary>
        unsafe public int Get12BitLut(UInt16[] Red, UInt16[] Green, UInt16[] Blue)
        {
            int iReturn;
            int iIndex;
            ushort* pBufferRed;
            ushort* pBufferGreen;
            ushort* pBufferBlue;

            pBufferRed = (ushort*)Module1.@new(4096 * 2);
            pBufferGreen = (ushort*)Module1.@new(4096 * 2);
            pBufferBlue = (ushort*)Module1.@new(4096 * 2);

            iReturn = LvImgProcDll.LvipGet12BitLut(m_hLut, pBufferRed, pBufferGreen, pBufferBlue);

            if (Red != null)
            {
                for (iIndex = 0; iIndex < 4096; iIndex++)
                {
                    Red[iIndex] = pBufferRed[iIndex];
                }
            }

            if (Green != null)
            {
                for (iIndex = 0; iIndex < 4096; iIndex++)
                {
                    Green[iIndex] = pBufferGreen[iIndex];
                }
            }

            if (Blue != null)
            {
                for (iIndex = 0; iIndex < 4096; iIndex++)
                {
                    Blue[iIndex] = pBufferBlue[iIndex];
                }
            }

            Module1.delete(pBufferRed);
            Module1.delete(pBufferGreen);
            Module1.delete(pBufferBlue);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get12BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// LutSelector and Index are forwarded unchecked; range checks are left to the native side.
        /// </summary>
        public int Set8BitLutValue(uint LutSelector, uint Index, Byte Value)
        {
            int iReturn;

            iReturn = LvImgProcDll.LvipSet8BitLutValue(m_hLut, LutSelector, Index, Value);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Set8BitLutValue" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int Set10BitLutValue(uint LutSelector, uint Index, UInt16 Value)
        {
            int iReturn;

            iReturn = LvImgProcDll.LvipSet10BitLutValue(m_hLut, LutSelector, Index, Value);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Set10BitLutValue" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int Set12BitLutValue(uint LutSelector, uint Index, UInt16 Value)
        {
            int iReturn;

            iReturn = LvImgProcDll.LvipSet12BitLutValue(m_hLut, LutSelector, Index, Value);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Set12BitLutValue" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int AddGammaToLut(double Gamma)
        {
            int iReturn;

            // Gamma is passed in thousandths and truncated, for example 2.2 becomes 2200 and
            // 0.4567 becomes 456. A negative value has no defined result in the unsigned cast.
            iReturn = LvImgProcDll.LvipAddGammaToLut((uint)(Gamma * 1000), m_hLut);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::AddGammaToLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int AddWbToLut(double FactorRed, double FactorGreen, double FactorBlue)
        {
            int iReturn;

            // Each factor is scaled by 1000 and truncated, for example 1.25 becomes 1250. The cast
            // is unsigned, so negative factors are not meaningful.
            iReturn = LvImgProcDll.LvipAddWbToLut((uint)(FactorRed * 1000), (uint)(FactorGreen * 1000), (uint)(FactorBlue * 1000), m_hLut);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::AddWbToLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int AddOffsetAndGainToLut(double Offset, double Gain)
        {
            int iReturn;

            // A signed cast is used here, so a negative offset or gain is preserved, for example
            // -0.5 becomes -500.
            iReturn = LvImgProcDll.LvipAddOffsetAndGainToLut((int)(Offset * 1000), (int)(Gain * 1000), m_hLut);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::AddOffsetAndGainToLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int AddBrightnessAndContrastToLut(double Brightness, double Contrast)
        {
            int iReturn;

            // Both values are passed in signed thousandths, for example a contrast of 1.5 becomes
            // 1500.
            iReturn = LvImgProcDll.LvipAddBrightnessAndContrastToLut((int)(Brightness * 1000), (int)(Contrast * 1000), m_hLut);

            if ((Module1.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::AddBrightnessAndContrastToLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// The native LUT is freed only on an explicit Dispose. There is no finalizer, and m_hLut
        /// is not cleared afterwards, so a second Dispose passes the same handle again.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean IsDisposing)
        {
            if (IsDisposing == true)
            {
                LvImgProcDll.LvipFreeLut(m_hLut);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
