/*
 * Exercises the image library's LUT, colour correction matrix, convolution matrix and overlay
 * wrappers on tiny images. Each test builds images with Make from listed pixel bytes, runs an
 * operation and compares the raw bytes that Read returns against values worked out by hand. The
 * calls return 0 on success, and the tests pin down specific nonzero codes for the failures they
 * provoke: 1280 for out-of-range arguments, 1281 for rejected pixel formats, 1282 for a missing
 * file and 1285 for releasing an absent device context.
 */
using System;
using System.IO;
using NorbeNor.SynView;
using Xunit;
using static NorbeNor.SynView.Tests.ImageTests;

namespace NorbeNor.SynView.Tests
{
    public class LutMatrixOverlayTests
    {
        [Fact]
        public void LutOfEveryTypeReadsBackWhatWasSetAtEachDepth()
        {
            // Runs the same checks for every member of LvipLutType, so all LUT types must keep
            // separate 8-, 10- and 12-bit tables.
            foreach (LvipLutType Type in Enum.GetValues(typeof(LvipLutType)))
            {
                using (var Lut = new LvipLut(Type))
                {
                    // Array lengths match the index range of each depth (256, 1024, 4096); a null
                    // argument to a getter skips that channel.
                    byte[] R8 = new byte[256], G8 = new byte[256];
                    ushort[] R10 = new ushort[1024], G10 = new ushort[1024], R12 = new ushort[4096], B12 = new ushort[4096];
                    // Channel 0 is red, 1 is green and 2 is blue, as the read-back below shows:
                    // red 8-bit entry 10 becomes 99, green 10-bit entry 1000 becomes 5 and blue
                    // 12-bit entry 4095 becomes 7.
                    Assert.Equal(0, Lut.Set8BitLutValue(0, 10, 99));
                    Assert.Equal(0, Lut.Set10BitLutValue(1, 1000, 5));
                    Assert.Equal(0, Lut.Set12BitLutValue(2, 4095, 7));
                    Assert.Equal(0, Lut.Get8BitLut(R8, G8, null));
                    Assert.Equal(0, Lut.Get10BitLut(R10, G10, null));
                    Assert.Equal(0, Lut.Get12BitLut(R12, null, B12));
                    // Each setter changes one channel of its own depth only.
                    Assert.Equal(new[] { 99, 10, 5, 1000, 40, 7, 4000 }, new int[] { R8[10], G8[10], G10[1000], R10[1000], R10[40], B12[4095], R12[4000] });

                    // ResetLut restores the identity, so red entry 10 goes from 99 back to 10.
                    Assert.Equal(0, Lut.ResetLut());
                    Assert.Equal(0, Lut.Get8BitLut(R8, null, null));
                    Assert.Equal(10, R8[10]);

                    // Each call is one past the top of its range (channel 3, 8-bit index 256,
                    // 10-bit value 1024, 12-bit index 4096) and is rejected with 1280.
                    Assert.Equal(1280, Lut.Set8BitLutValue(3, 0, 0));
                    Assert.Equal(1280, Lut.Set8BitLutValue(0, 256, 0));
                    Assert.Equal(1280, Lut.Set10BitLutValue(0, 0, 1024));
                    Assert.Equal(1280, Lut.Set12BitLutValue(0, 4096, 0));
                }
            }
        }

        [Fact]
        public void LutAddFunctionsComposeTheirCurvesFromFactorsInThousandths()
        {
            using (var Lut = new LvipLut(LvipLutType.Type8Bit))
            {
                byte[] R = new byte[256], G = new byte[256], B = new byte[256];
                ushort[] G12 = new ushort[4096];

                // out = in ^ (1 / Gamma) on 0..1, in every depth's table.
                Assert.Equal(0, Lut.AddGammaToLut(2.2));
                Assert.Equal(0, Lut.Get8BitLut(null, G, null));
                Assert.Equal(0, Lut.Get12BitLut(null, G12, null));
                // 64/255 is about 0.251, and 0.251^(1/2.2) is about 0.534, giving 136 of 255; in
                // the 12-bit table 1024/4095 maps to about 0.533 of 4095, which is 2181.
                Assert.Equal(136, G[64]);
                Assert.Equal(2181, G12[1024]);
                // A gamma of 0 is rejected with 1280.
                Assert.Equal(1280, Lut.AddGammaToLut(0));

                Assert.Equal(0, Lut.ResetLut());
                // Factors multiply red, green and blue: entry 100 gives 200, 100 and 50, and red
                // entry 200 would be 400, so it is clipped to 255.
                Assert.Equal(0, Lut.AddWbToLut(2.0, 1.0, 0.5));
                Assert.Equal(0, Lut.Get8BitLut(R, G, B));
                Assert.Equal(new[] { 200, 100, 50, 255 }, new int[] { R[100], G[100], B[100], R[200] });
                // A second curve applies to the table as it is: here it halves the doubled red.
                Assert.Equal(0, Lut.AddOffsetAndGainToLut(0.0, 0.5));
                Assert.Equal(0, Lut.Get8BitLut(R, null, null));
                Assert.Equal(100, R[100]);

                // out = in * Gain + Offset.
                Assert.Equal(0, Lut.ResetLut());
                // The offset is on the 0..1 scale, so 0.2 adds 51: entry 0 gives 51, and entry 100
                // gives 50 + 51 = 101.
                Assert.Equal(0, Lut.AddOffsetAndGainToLut(0.2, 0.5));
                Assert.Equal(0, Lut.Get8BitLut(R, null, null));
                Assert.Equal(new[] { 51, 101 }, new int[] { R[0], R[100] });

                // out = (in - 0.5) * Contrast + 0.5 + Brightness.
                Assert.Equal(0, Lut.ResetLut());
                // Entry 51 is 0.2, so (0.2 - 0.5) * 2 + 0.6 = 0; entry 153 is 0.6, so 0.1 * 2 +
                // 0.6 = 0.8, which is 204.
                Assert.Equal(0, Lut.AddBrightnessAndContrastToLut(0.1, 2.0));
                Assert.Equal(0, Lut.Get8BitLut(null, null, B));
                Assert.Equal(new[] { 0, 204 }, new int[] { B[51], B[153] });
            }
        }

        [Fact]
        public void ApplyLutUsesTheTableOfTheLutsOwnDepthAndGreenForGrey()
        {
            using (var Lut8 = new LvipLut(LvipLutType.Type8Bit))
            using (var Lut10 = new LvipLut(LvipLutType.Type10Bit))
            using (var Uni = new LvipLut(LvipLutType.Uni))
            using (var Mono = Make(2, 1, LvPixelFormat.Mono8, 10, 20))
            using (var Bgr = Make(1, 1, LvPixelFormat.BGR8, 20, 20, 20))
            using (var Deep = Make(1, 1, LvPixelFormat.Mono16, 0xFF, 0xFF))
            using (var Dst = Make(2, 1, LvPixelFormat.Mono8))
            {
                // Only green entry 10 and red entry 20 change; a Mono8 pixel goes through the
                // green table, so pixel 10 becomes 200 while pixel 20 stays 20.
                Assert.Equal(0, Lut8.Set8BitLutValue(1, 10, 200));
                Assert.Equal(0, Lut8.Set8BitLutValue(0, 20, 30));
                Assert.Equal(0, Mono.ApplyLut(Dst, LvipOption.None, Lut8));
                Assert.Equal(new byte[] { 200, 20 }, Read(Dst));
                // With a separate destination the source keeps its bytes.
                Assert.Equal(new byte[] { 10, 20 }, Read(Mono));
                // Options reach the native call: ReallocateDst fills a fresh destination.
                using (var Fresh = new LvipImage())
                {
                    Assert.Equal(0, Mono.ApplyLut(Fresh, LvipOption.ReallocateDst, Lut8));
                    Assert.Equal(new byte[] { 200, 20 }, Read(Fresh));
                }
                // The single-argument overload works in place; BGR8 stores red last, so only the
                // third byte goes from 20 to 30 through red entry 20.
                Assert.Equal(0, Bgr.ApplyLut(Lut8));
                Assert.Equal(new byte[] { 20, 20, 30 }, Read(Bgr));

                // 8-bit pixel 10 is 10-bit index 40; the 10-bit LUT ignores its 8-bit table.
                Assert.Equal(0, Lut10.Set10BitLutValue(1, 40, 1023));
                Assert.Equal(0, Lut10.Set8BitLutValue(1, 10, 0));
                Assert.Equal(0, Mono.ApplyLut(Lut10));
                Assert.Equal(new byte[] { 255, 20 }, Read(Mono));

                // A Uni LUT maps Mono16 through its 12-bit table.
                Assert.Equal(0, Uni.Set12BitLutValue(1, 4095, 0));
                Assert.Equal(0, Deep.ApplyLut(Uni));
                Assert.Equal(new byte[] { 0, 0 }, Read(Deep));
            }
        }

        [Fact]
        public void ColorCorrectionMatrixMixesChannelsThroughApplyRgbColorCorrection()
        {
            using (var Matrix = new LvipColorCorrectionMatrix())
            using (var Image = Make(1, 1, LvPixelFormat.BGR8, 50, 100, 200))
            using (var Mono = Make(1, 1, LvPixelFormat.Mono8, 0))
            using (var Dst = new LvipImage())
            {
                // Saturation 1 gives the identity; i % 4 == 0 picks the diagonal indices 0, 4 and
                // 8.
                Assert.Equal(0, Matrix.SetSaturation(1.0));
                for (int i = 0; i < 9; i++)
                {
                    Assert.Equal(i % 4 == 0 ? 1.0 : 0.0, Matrix.GetMatrixValue(i / 3, i % 3));
                }
                // Saturation 0: every output is the luminance.
                Assert.Equal(0, Matrix.SetSaturation(0.0));
                // Row 2 holds the luminance weights 0.299, 0.587 and 0.114; for the pixel R 200, G
                // 100, B 50 that gives 59.8 + 58.7 + 5.7, about 124.
                Assert.Equal(new[] { 0.299, 0.587, 0.114 }, new[] { Matrix.GetMatrixValue(2, 0), Matrix.GetMatrixValue(2, 1), Matrix.GetMatrixValue(2, 2) });
                Assert.Equal(0, Image.ApplyRgbColorCorrection(Dst, Matrix, LvipOption.ReallocateDst));
                Assert.Equal(new byte[] { 124, 124, 124 }, Read(Dst));

                // Rows give output R, G, B from input R, G, B: red and blue swapped.
                for (int i = 0; i < 9; i++)
                {
                    // Indices 2, 4 and 6 set entries (0,2), (1,1) and (2,0), so output red comes
                    // from input blue and the reverse, turning bytes 50, 100, 200 into 200, 100,
                    // 50.
                    Matrix.SetMatrixValue(i / 3, i % 3, i == 2 || i == 4 || i == 6 ? 1.0 : 0.0);
                }
                Assert.Equal(0, Image.ApplyRgbColorCorrection(Matrix));
                Assert.Equal(new byte[] { 200, 100, 50 }, Read(Image));
                // A Mono8 image has no colour channels to mix and is rejected with 1281.
                Assert.Equal(1281, Mono.ApplyRgbColorCorrection(Matrix));
                // Disposed twice with the using below: the buffers are freed once.
                Matrix.Dispose();
            }
        }

        [Fact]
        public void ConvolutionMatrixWeighsTheNeighbourhoodAsLaidOut()
        {
            using (var Kernel = new LvipConvolutionMatrix())
            using (var Image = Make(3, 3, LvPixelFormat.Mono8, 100, 100, 100, 100, 140, 100, 100, 100, 100))
            using (var Row = Make(3, 1, LvPixelFormat.Mono8, 10, 20, 30))
            using (var Bayer = Make(2, 2, LvPixelFormat.BayerRG8, 0, 0, 0, 0))
            using (var Dst = new LvipImage())
            {
                // With corners included, the eight neighbours weigh -0.125 each and the centre 2,
                // which sums to 1; without corners, four edge neighbours weigh -0.25 each.
                Assert.Equal(0, Kernel.Set3x3Sharpening(1.0, true));
                Assert.Equal(new[] { -0.125, 2.0 }, new[] { Kernel.GetMatrixValue(0, 0), Kernel.GetMatrixValue(1, 1) });
                Assert.Equal(0, Kernel.Set3x3Sharpening(1.0, false));
                Assert.Equal(new[] { 0.0, -0.25, 2.0 }, new[] { Kernel.GetMatrixValue(0, 0), Kernel.GetMatrixValue(0, 1), Kernel.GetMatrixValue(1, 1) });
                // The centre gives 140 * 2 - 0.25 * 400 = 180; the top-middle pixel gives 200 -
                // 0.25 * (100 + 100 + 140 + 100) = 90, so the row above the edge is read as 100, a
                // copy of the border.
                Assert.Equal(0, Image.Apply3x3Convolution(Dst, Kernel, LvipOption.ReallocateDst));
                byte[] Sharpened = { 100, 90, 100, 90, 180, 90, 100, 90, 100 };
                Assert.Equal(Sharpened, Read(Dst));

                for (int i = 0; i < 9; i++)
                {
                    Kernel.SetMatrixValue(i / 3, i % 3, i == 4 ? 1.0 : 0.0);
                }
                // An identity kernel with a null destination filters Dst in place and leaves it
                // unchanged.
                Assert.Equal(0, Dst.Apply3x3Convolution(null, Kernel, LvipOption.None));
                Assert.Equal(Sharpened, Read(Dst));

                // Only the left neighbour (row 1, column 0) weighs: each pixel takes it.
                Kernel.SetMatrixValue(1, 1, 0.0);
                Kernel.SetMatrixValue(1, 0, 1.0);
                Assert.Equal(0, Row.Apply3x3Convolution(null, Kernel, LvipOption.None));
                Assert.Equal(new byte[] { 10, 10, 20 }, Read(Row));
                // A Bayer image is rejected with 1281.
                Assert.Equal(1281, Bayer.Apply3x3Convolution(Dst, Kernel, LvipOption.ReallocateDst));
                Kernel.Dispose();
            }
        }

        [Fact]
        public void OverlayTextIsPaintedInTheSetColour()
        {
            using (var Overlay = new LvipOverlay(40, 20, LvPixelFormat.BGR8))
            using (var Image = Make(40, 20, LvPixelFormat.BGR8))
            {
                Assert.Equal(new uint[] { 40, 20 }, new[] { Overlay.Width, Overlay.Height });
                Assert.Equal(LvPixelFormat.BGR8, Overlay.PixelFormat);
                // Colours are 0xRRGGBB: 0x000080 fills BGR8 bytes 128, 0, 0, and the text colour
                // 0xFF0000 gives bytes 0, 0, 255.
                Assert.Equal(0, Image.FillWithColor(0x000080));
                Assert.Equal(0, Overlay.SetTextParams("Arial", 16, 0xFF0000, 0, LvipTextAttr.None, 0));
                Assert.Equal(0, Overlay.WriteText("H", 2, 2));
                Assert.Equal(0, Overlay.Paint(Image, 0, 0));

                byte[] Pixels = Read(Image);
                int Red = 0;
                // Every pixel must be either the background or pure red, so painted text has no
                // blended edge pixels.
                for (int i = 0; i < Pixels.Length; i += 3)
                {
                    if (Pixels[i] == 128)
                    {
                        Assert.Equal(new byte[] { 128, 0, 0 }, new[] { Pixels[i], Pixels[i + 1], Pixels[i + 2] });
                        continue;
                    }
                    Assert.Equal(new byte[] { 0, 0, 255 }, new[] { Pixels[i], Pixels[i + 1], Pixels[i + 2] });
                    // i / 3 is the pixel index; % 40 gives its column and / 40 its row, and both
                    // must be at least the text offset of 2.
                    Assert.True(i / 3 % 40 >= 2 && i / 3 / 40 >= 2, "text left of or above its offset");
                    Red++;
                }
                // The bounds only check that some text was drawn and that it does not fill the
                // image.
                Assert.InRange(Red, 10, 200);
            }
        }

        [Fact]
        public void OverlayPaintsAtAPositionAllButItsTransparentColour()
        {
            using (var Overlay = new LvipOverlay(2, 1, LvPixelFormat.BGR8))
            using (var Image = Make(4, 3, LvPixelFormat.BGR8))
            {
                Assert.Equal(0, Image.FillWithColor(0x000080));
                byte[] Expected = Read(Image);
                // A fresh overlay is black, and black is its transparent colour.
                Assert.Equal(0u, Overlay.GetTransparentColor());
                // Painting a fresh overlay leaves the image unchanged, because all of its pixels
                // match its transparent colour.
                Assert.Equal(0, Overlay.Paint(Image, 1, 1));
                Assert.Equal(Expected, Read(Image));

                Assert.Equal(0, Overlay.Wipe(0x00FF00));
                Assert.Equal(0, Overlay.Paint(Image, 1, 1));
                // Position (1,1) in a 4-wide image is pixel 5, which is byte 15, and the next
                // pixel starts at byte 18; green clears blue and sets the middle byte.
                Expected[15] = Expected[18] = 0;
                Expected[16] = Expected[19] = 255;
                Assert.Equal(Expected, Read(Image));

                Assert.Equal(0, Overlay.SetTransparentColor(0x00FF00));
                Assert.Equal(0x00FF00u, Overlay.GetTransparentColor());
                // Once green is transparent the whole overlay is skipped, even at a new position.
                Assert.Equal(0, Overlay.Paint(Image, 0, 0));
                Assert.Equal(Expected, Read(Image));

                // No transparent colour: black paints too (clipped at the image's edge).
                Assert.Equal(0, Overlay.SetTransparentColor((uint)LvipColor.None));
                Assert.Equal(0, Overlay.Wipe(0));
                // Pixel (3,2) is pixel 11, byte 33, so its blue byte goes from 128 to 0; the
                // overlay's second pixel falls past the right edge and is dropped.
                Assert.Equal(0, Overlay.Paint(Image, 3, 2));
                Expected[33] = 0;
                Assert.Equal(Expected, Read(Image));
            }
        }

        [Fact]
        public void OverlayPutBitmapCopiesImagesAndBmpFiles()
        {
            // A unique temporary path is used, and the finally block deletes it even if an
            // assertion fails.
            string Bmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            try
            {
                using (var Overlay = new LvipOverlay(4, 2, LvPixelFormat.BGR8))
                using (var Picture = Make(2, 1, LvPixelFormat.RGB8, 200, 100, 50, 10, 20, 30))
                using (var Grey = Make(2, 1, LvPixelFormat.Mono8, 77, 77))
                using (var Image = Make(4, 2, LvPixelFormat.BGR8))
                {
                    Assert.Equal(0, Grey.SaveToBmp(Bmp, LvipOption.None));
                    // Transparency is turned off so that unwritten black overlay pixels paint as
                    // well.
                    Assert.Equal(0, Overlay.SetTransparentColor((uint)LvipColor.None));
                    // RGB8 bytes 200, 100, 50 are stored in the overlay's BGR8 order as 50, 100,
                    // 200 at pixel 1, and the second pixel is reversed the same way at pixel 2.
                    Assert.Equal(0, Overlay.PutBitmap(Picture, 1, 0));
                    // The grey BMP lands at pixels 6 and 7 (bytes 18 to 23), with 77 repeated in
                    // all three channels.
                    Assert.Equal(0, Overlay.PutBitmapFromBmpFile(Bmp, 2, 1));
                    // A missing file returns 1282 and writes nothing.
                    Assert.Equal(1282, Overlay.PutBitmapFromBmpFile(Bmp + ".missing", 0, 0));
                    Assert.Equal(0, Overlay.Paint(Image, 0, 0));
                    Assert.Equal(new byte[] { 0, 0, 0, 50, 100, 200, 30, 20, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 77, 77, 77, 77, 77, 77 }, Read(Image));
                }
            }
            finally
            {
                File.Delete(Bmp);
            }
        }

        [Fact]
        public void OverlayHasNoDeviceContext()
        {
            using (var Overlay = new LvipOverlay(2, 2, LvPixelFormat.Mono8))
            {
                // This overlay has no device context to return, and releasing one it never handed
                // out gives 1285.
                Assert.Equal(IntPtr.Zero, Overlay.GetDc());
                Assert.Equal(1285, Overlay.ReleaseDc());
            }
        }
    }
}
