using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Same dual layout as the colour matrix: doubles for callers, and Int32 values in thousandths
    /// for the native library.
    /// </summary>
    unsafe public partial class LvipConvolutionMatrix : IDisposable
    {
        public int Set3x3Sharpening(double Factor, [MarshalAs(UnmanagedType.U1)] Boolean Full)
        {
            int iReturn;
            uint uiIndex;

            // Factor is passed in hundredths, for example 0.8 becomes 80. Full is converted to 0
            // or 1 for the native flag.
            iReturn = LvImgProcDll.LvipSet3x3MatrixSharpening((int)(Factor * 100), m_piMatrix, Full ? 1u : 0u);

            Double* pdElement;
            Int32* piElement;

            pdElement = m_pdMatrix;
            piElement = m_piMatrix;

            // The native result comes back in thousandths, the scale SetMatrixValue also writes.
            for (uiIndex = (3 * 3); uiIndex > 0; uiIndex--)
            {
                pdElement[0] = ((double)(piElement[0])) / 1000;

                pdElement++;

                piElement++;
            }

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipConvolutionMatrix::Set3x3Sharpening" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public double GetMatrixValue(int i, int j)
        {
            if ((((uint)i) <= 2) && (((uint)j) <= 2))
            {
                return m_pdMatrix[i * 3 + j];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Stores Value, and (int)(Value * 1000) in the integer copy, so 1.5 is stored as 1500.
        /// Out-of-range indices are ignored.
        /// </summary>
        public void SetMatrixValue(int i, int j, double Value)
        {
            if ((((uint)i) <= 2) && (((uint)j) <= 2))
            {
                m_pdMatrix[i * 3 + j] = Value;
                m_piMatrix[i * 3 + j] = (int)(Value * 1000);
            }
        }
    }
}
