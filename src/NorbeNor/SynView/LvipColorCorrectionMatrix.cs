/*
 * Keeps a 3x3 colour correction matrix in two parallel nine-element arrays, doubles for callers
 * and Int32 thousandths for the native library. Both arrays are filled either from a native
 * saturation preset or by single-element writes.
 */
using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    unsafe public partial class LvipColorCorrectionMatrix : IDisposable
    {
        public int SetSaturation(double Saturation)
        {
            int iReturn;
            uint uiIndex;

            // Saturation is scaled to hundredths and truncated, so 1.5 is passed as 150.
            iReturn = LvImgProcDll.LvipSetSaturationMatrix((uint)(Saturation * 100), m_piMatrix, 0);

            Double* pdElement;
            Int32* piElement;

            pdElement = m_pdMatrix;
            piElement = m_piMatrix;

            // The native call writes the integer array, and each of the nine elements is then
            // divided by 1000, so 1250 becomes 1.25. This refresh runs even when the call failed,
            // before any throw.
            for (uiIndex = (3 * 3); uiIndex > 0; uiIndex--)
            {
                pdElement[0] = ((double)(piElement[0])) / 1000;

                pdElement++;

                piElement++;
            }

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvipColorCorrectionMatrix::SetSaturation" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public double GetMatrixValue(int i, int j)
        {
            // Casting to uint turns a negative index into a large value, so one test rejects both
            // ends. Element (1,2) is index 5, and an out-of-range read gives 0.
            if ((((uint)i) <= 2) && (((uint)j) <= 2))
            {
                return m_pdMatrix[i * 3 + j];
            }
            else
            {
                return 0;
            }
        }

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
