/*
 * Checks that the colour correction matrix keeps each value as a double and, in m_piMatrix, as
 * thousandths at index row * 3 + column, and that out-of-range indices change nothing.
 */
using NorbeNor.SynView;
using Xunit;

namespace NorbeNor.SynView.Tests
{
    public class MatrixTests
    {
        [Fact]
        public unsafe void ColorCorrectionMatrixKeepsValuesInRangeAndThousandthsForTheNativeSide()
        {
            using (var Matrix = new LvipColorCorrectionMatrix())
            {
                Matrix.SetMatrixValue(1, 2, 0.25);
                Assert.Equal(0.25, Matrix.GetMatrixValue(1, 2));
                // Row 1, column 2 is flat index 1 * 3 + 2 = 5, and 0.25 * 1000 = 250.
                Assert.Equal(250, Matrix.m_piMatrix[1 * 3 + 2]);

                // Indices outside 0..2 are ignored on write and read back as 0.
                Matrix.SetMatrixValue(3, 0, 9.0);
                Matrix.SetMatrixValue(-1, 0, 9.0);
                Assert.Equal(0.0, Matrix.GetMatrixValue(3, 0));
                Assert.Equal(0.0, Matrix.GetMatrixValue(0, -1));
                Assert.Equal(0.25, Matrix.GetMatrixValue(1, 2));
            }
        }
    }
}
