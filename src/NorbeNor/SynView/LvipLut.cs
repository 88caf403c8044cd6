/*
 * Copies the red, green and blue tables of the native lookup table m_hLut into managed arrays at
 * three depths: 256 byte entries, or 1024 or 4096 UInt16 entries. Each method has one native call
 * fill three temporary buffers, copies each table into whichever caller arrays are not null, and
 * releases the buffers. Only then does it raise LvException, when throwing is enabled and the call
 * returned nonzero.
 */
using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Reads the tables of the native LUT back; the handle is allocated and freed in the other part
    /// of the class.
    /// </summary>
    public partial class LvipLut : IDisposable
    {
        unsafe public int Get8BitLut(Byte[] Red, Byte[] Green, Byte[] Blue)
        {
            int iReturn;
            int iIndex;
            byte* pBufferRed;
            byte* pBufferGreen;
            byte* pBufferBlue;

            // Each channel gets its own 256-byte scratch buffer, one byte for each of the 256
            // input values of an 8-bit table.
            pBufferRed = (byte*)LvGlobals.@new(256);
            pBufferGreen = (byte*)LvGlobals.@new(256);
            pBufferBlue = (byte*)LvGlobals.@new(256);

            iReturn = LvImgProcDll.LvipGet8BitLut(m_hLut, pBufferRed, pBufferGreen, pBufferBlue);

            // A null array skips that channel, so a caller can read one channel alone. A non-null
            // array must hold at least 256 entries, or the indexer throws
            // IndexOutOfRangeException.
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

            // The channels are copied even when the native call failed. With throwing disabled,
            // the arrays are therefore filled regardless, and only the return value tells the
            // caller.
            LvGlobals.delete(pBufferRed);
            LvGlobals.delete(pBufferGreen);
            LvGlobals.delete(pBufferBlue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get8BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        unsafe public int Get10BitLut(UInt16[] Red, UInt16[] Green, UInt16[] Blue)
        {
            int iReturn;
            int iIndex;
            ushort* pBufferRed;
            ushort* pBufferGreen;
            ushort* pBufferBlue;

            // The size is in bytes: 1024 entries of two bytes each give 2048 bytes per channel.
            pBufferRed = (ushort*)LvGlobals.@new(1024 * 2);
            pBufferGreen = (ushort*)LvGlobals.@new(1024 * 2);
            pBufferBlue = (ushort*)LvGlobals.@new(1024 * 2);

            iReturn = LvImgProcDll.LvipGet10BitLut(m_hLut, pBufferRed, pBufferGreen, pBufferBlue);

            // Each non-null array must hold at least 1024 entries; null skips that channel.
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

            LvGlobals.delete(pBufferRed);
            LvGlobals.delete(pBufferGreen);
            LvGlobals.delete(pBufferBlue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get10BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        unsafe public int Get12BitLut(UInt16[] Red, UInt16[] Green, UInt16[] Blue)
        {
            int iReturn;
            int iIndex;
            ushort* pBufferRed;
            ushort* pBufferGreen;
            ushort* pBufferBlue;

            // A 12-bit table has 4096 entries, one per input value from 0 to 4095, so each channel
            // needs 8192 bytes.
            pBufferRed = (ushort*)LvGlobals.@new(4096 * 2);
            pBufferGreen = (ushort*)LvGlobals.@new(4096 * 2);
            pBufferBlue = (ushort*)LvGlobals.@new(4096 * 2);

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

            LvGlobals.delete(pBufferRed);
            LvGlobals.delete(pBufferGreen);
            LvGlobals.delete(pBufferBlue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipLut::Get12BitLut" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }
    }
}
