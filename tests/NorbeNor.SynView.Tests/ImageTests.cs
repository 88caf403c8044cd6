/*
 * Exercises LvipImage and LvipLut on small in-memory images. Make describes, allocates and fills
 * an image from packed bytes, and Read copies the pixels back row by row while skipping line
 * padding, so results can be written as byte arrays. Most operations take a destination image or
 * null; null works in place and can change the source's own size or format. A destination of
 * another size or format is refused unless ReallocateDst is given. The test that sets the throw
 * flag clears it in finally, since no session does that here.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using NorbeNor.SynView;
using Xunit;

namespace NorbeNor.SynView.Tests
{
    public class ImageTests
    {
        // An allocated image holding Pixels (rows packed, as the native side lays them out).
        internal static LvipImage Make(uint Width, uint Height, LvPixelFormat Format, params byte[] Pixels)
        {
            // Initialize only describes the image; AllocateImageData creates the memory that
            // Marshal.Copy fills. The copy ignores LinePitch, so it matches the rows only for
            // unpadded lines, as with LvipImgAttr.None. With no Pixels nothing is copied, and the
            // freshly allocated bytes stay as they are.
            var Image = new LvipImage();
            Assert.Equal(0, Image.Initialize(Width, Height, Format, LvipImgAttr.None));
            Assert.Equal(0, Image.AllocateImageData());
            Marshal.Copy(Pixels, 0, Image.Data, Pixels.Length);
            return Image;
        }

        // The image's pixel bytes, row after row, without line padding.
        internal static byte[] Read(LvipImage Image)
        {
            // Row is the number of meaningful bytes per line, while the source offset steps by
            // LinePitch; e.g. a 5-pixel Mono8 image with pitch 8 copies 5 bytes from offsets 0 and
            // 8.
            int Row = (int)(Image.Width * Image.BytesPerPixel);
            var Bytes = new byte[Row * Image.Height];
            for (int y = 0; y < Image.Height; y++)
            {
                Marshal.Copy(Image.Data + y * (int)Image.LinePitch, Bytes, y * Row, Row);
            }
            return Bytes;
        }

        [Fact]
        public void LifecycleDescribesAllocatesAndFreesThePixelData()
        {
            using (var Image = new LvipImage())
            {
                // BGR8 at 4 x 2 gives 3 bytes per pixel, a 12-byte pitch and 24 bytes of data. No
                // memory exists until AllocateImageData.
                Assert.Equal(0, Image.Initialize(4, 2, LvPixelFormat.BGR8, LvipImgAttr.BottomUp));
                Assert.Equal(new uint[] { 4, 2, 3, 12, 24 }, new[] { Image.Width, Image.Height, Image.BytesPerPixel, Image.LinePitch, Image.ImageDataSize });
                Assert.Equal(LvPixelFormat.BGR8, Image.PixelFormat);
                Assert.Equal(LvipImgAttr.BottomUp, Image.Attributes);
                Assert.Equal(IntPtr.Zero, Image.Data);
                // ImgInfo is the native descriptor: its size, then the width.
                Assert.Equal(new[] { 64, 4 }, new[] { Marshal.ReadInt32(Image.ImgInfo, 0), Marshal.ReadInt32(Image.ImgInfo, 4) });

                Assert.Equal(0, Image.AllocateImageData());
                Assert.NotEqual(IntPtr.Zero, Image.Data);
                Assert.Equal(new byte[24], Read(Image));

                // A new line pitch frees the data; allocating again uses the padded lines.
                Image.LinePitch = 16;
                Assert.Equal(IntPtr.Zero, Image.Data);
                Assert.Equal(0, Image.AllocateImageData());
                Assert.Equal(32u, Image.ImageDataSize);

                Assert.Equal(0, Image.DeallocateImageData());
                Assert.Equal(IntPtr.Zero, Image.Data);

                // Aligned lines are rounded up to 4, 8 and 16 bytes.
                var Pitches = new uint[3];
                var Alignments = new[] { LvipImgAttr.DWordAligned, LvipImgAttr.QWordAligned, LvipImgAttr.SSEAligned };
                for (int i = 0; i < 3; i++)
                {
                    // Re-initializes the same object with 5 bytes per line: 5 rounds up to 8 for
                    // 4- and 8-byte alignment, and to 16 for 16-byte alignment.
                    Assert.Equal(0, Image.Initialize(5, 1, LvPixelFormat.Mono8, Alignments[i]));
                    Pitches[i] = Image.LinePitch;
                }
                Assert.Equal(new uint[] { 8, 8, 16 }, Pitches);
                // Disposed twice with the using: the descriptor and data are freed once.
                Assert.Equal(0, Image.AllocateImageData());
                Image.Dispose();
            }
        }

        [Fact]
        public void FilesLoadBackWithTheSizeFormatAndPixelsSaved()
        {
            // One GUID-based base name serves all three files. Finally deletes them even if an
            // assertion fails, and File.Delete tolerates files that were never written.
            string Name = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string Bmp = Name + ".bmp", Tif = Name + ".tif", Jpg = Name + ".jpg";
            byte[] Colour = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            try
            {
                using (var Bgr = Make(2, 2, LvPixelFormat.BGR8, Colour))
                using (var Deep = Make(2, 1, LvPixelFormat.Mono16, 0x34, 0x12, 0xCD, 0xAB))
                using (var Grey = Make(8, 8, LvPixelFormat.Mono8))
                using (var Loaded = new LvipImage())
                {
                    // BMP keeps BGR8 and the exact bytes. The same Loaded object is reused and
                    // takes on each file's size and format.
                    Assert.Equal(0, Bgr.SaveToBmp(Bmp, LvipOption.None));
                    Assert.Equal(0, Loaded.LoadFromBmp(Bmp, LvipOption.None));
                    Assert.Equal(LvPixelFormat.BGR8, Loaded.PixelFormat);
                    Assert.Equal(Colour, Read(Loaded));

                    // TIFF keeps the 16-bit samples 0x1234 and 0xABCD, held as little-endian
                    // bytes.
                    Assert.Equal(0, Deep.SaveToTiff(Tif, LvipOption.None));
                    Assert.Equal(0, Loaded.LoadFromTiff(Tif, LvipOption.None));
                    Assert.Equal(LvPixelFormat.Mono16, Loaded.PixelFormat);
                    Assert.Equal(new byte[] { 0x34, 0x12, 0xCD, 0xAB }, Read(Loaded));

                    Assert.Equal(0, Grey.FillWithColor(0x808080));
                    // Quality 0 is refused with 1280 while 90 is accepted. JPEG is lossy, so the
                    // 128 grey of 0x808080 is only checked to lie within 126..130.
                    Assert.Equal(1280, Grey.SaveToJpeg(Jpg, 0));
                    Assert.Equal(0, Grey.SaveToJpeg(Jpg, 90));
                    Assert.Equal(0, Loaded.LoadFromJpeg(Jpg, LvipOption.None));
                    Assert.Equal(new uint[] { 8, 8 }, new[] { Loaded.Width, Loaded.Height });
                    Assert.Equal(LvPixelFormat.Mono8, Loaded.PixelFormat);
                    Assert.All(Read(Loaded), Value => Assert.InRange(Value, 126, 130));

                    string Missing = Name + ".missing";
                    // A missing file gives 1282 from each of the three loaders.
                    Assert.Equal(1282, Loaded.LoadFromBmp(Missing, LvipOption.None));
                    Assert.Equal(1282, Loaded.LoadFromTiff(Missing, LvipOption.None));
                    Assert.Equal(1282, Loaded.LoadFromJpeg(Missing, LvipOption.None));
                }
            }
            finally
            {
                File.Delete(Bmp);
                File.Delete(Tif);
                File.Delete(Jpg);
            }
        }

        [Fact]
        public void FillWithColorWritesTheColourInEachFormatsLayout()
        {
            using (var Bgra = Make(1, 1, LvPixelFormat.BGRA8))
            using (var Rgb = Make(1, 1, LvPixelFormat.RGB8))
            using (var Mono = Make(1, 1, LvPixelFormat.Mono8))
            {
                // Packed 0x00RRGGBB; the top byte is ignored and alpha becomes 255.
                Assert.Equal(0, Bgra.FillWithColor(0xFF112233u));
                // 0xFF112233 lands as B 0x33, G 0x22, R 0x11, with alpha 0xFF.
                Assert.Equal(new byte[] { 0x33, 0x22, 0x11, 0xFF }, Read(Bgra));
                // The three-argument form takes red, green and blue, as the RGB8 byte order shows.
                Assert.Equal(0, Rgb.FillWithColor(0x11, 0x22, 0x33));
                Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, Read(Rgb));
                // Grey images get the luminance (77 R + 150 G + 29 B + 128) >> 8.
                Assert.Equal(0, Mono.FillWithColor(200, 100, 50));
                // (77*200 + 150*100 + 29*50 + 128) >> 8 = 31978 >> 8 = 124.
                Assert.Equal(new byte[] { 124 }, Read(Mono));
            }
        }

        [Fact]
        public void CopyAreaCopiesTheRectangleIntoADestinationOrTheImageItself()
        {
            using (var Image = Make(4, 2, LvPixelFormat.Mono8, 0, 1, 2, 3, 4, 5, 6, 7))
            using (var Dst = new LvipImage())
            {
                // Source rows are 0 1 2 3 and 4 5 6 7, so the 2 x 2 area at x=1, y=0 is 1 2 / 5 6.
                Assert.Equal(0, Image.CopyArea(Dst, 1, 0, 2, 2, LvipOption.ReallocateDst));
                Assert.Equal(new uint[] { 2, 2 }, new[] { Dst.Width, Dst.Height });
                Assert.Equal(new byte[] { 1, 2, 5, 6 }, Read(Dst));

                // With null, the image itself shrinks to the area: 2 x 1 at (2, 1) is 6 7.
                Assert.Equal(0, Image.CopyArea(null, 2, 1, 2, 1, LvipOption.None));
                Assert.Equal(new uint[] { 2, 1 }, new[] { Image.Width, Image.Height });
                Assert.Equal(new byte[] { 6, 7 }, Read(Image));

                // The image is now 2 x 1, so a 2-wide area at x=1 overruns it; a negative width is
                // refused as well. Both return 1280.
                Assert.Equal(1280, Image.CopyArea(Dst, 1, 0, 2, 1, LvipOption.ReallocateDst));
                Assert.Equal(1280, Image.CopyArea(Dst, 0, 0, -1, 1, LvipOption.ReallocateDst));
            }
        }

        [Fact]
        public void DeinterlaceAndReverseLinesReorderTheLines()
        {
            using (var Image = Make(1, 4, LvPixelFormat.Mono8, 0, 1, 2, 3))
            using (var Dst = new LvipImage())
            {
                // In place, the even lines come first and then the odd ones: 0 1 2 3 becomes 0 2 1
                // 3. Deinterlacing that into Dst gives 0 1 2 3 again.
                Assert.Equal(0, Image.Deinterlace(null, LvipOption.None));
                Assert.Equal(new byte[] { 0, 2, 1, 3 }, Read(Image));
                Assert.Equal(0, Image.Deinterlace(Dst, LvipOption.ReallocateDst));
                Assert.Equal(new byte[] { 0, 1, 2, 3 }, Read(Dst));

                // Reversing 0 2 1 3 in place gives 3 1 2 0. Reversing that into Dst, already 1 x 4
                // Mono8, needs no ReallocateDst.
                Assert.Equal(0, Image.ReverseLines());
                Assert.Equal(new byte[] { 3, 1, 2, 0 }, Read(Image));
                Assert.Equal(0, Image.ReverseLines(Dst, LvipOption.None));
                Assert.Equal(new byte[] { 0, 2, 1, 3 }, Read(Dst));
            }
        }

        [Fact]
        public void RotateAndMirrorMoveThePixels()
        {
            using (var Image = Make(3, 2, LvPixelFormat.Mono8, 0, 1, 2, 3, 4, 5))
            using (var Dst = new LvipImage())
            {
                // Rows 0 1 2 / 3 4 5 rotated with true give the 2 x 3 rows 3 0 / 4 1 / 5 2, a
                // clockwise turn; false on Dst turns it back.
                Assert.Equal(0, Image.Rotate90(Dst, true, LvipOption.ReallocateDst, null));
                Assert.Equal(new uint[] { 2, 3 }, new[] { Dst.Width, Dst.Height });
                Assert.Equal(new byte[] { 3, 0, 4, 1, 5, 2 }, Read(Dst));
                Assert.Equal(0, Dst.Rotate90(null, false, LvipOption.None, null));
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5 }, Read(Dst));

                // A true third argument flips each row, giving 2 1 0 / 5 4 3. A true second
                // argument reverses the row order, giving 5 4 3 / 2 1 0 in Dst, whose size already
                // matches.
                Assert.Equal(0, Image.Mirror(null, false, true, LvipOption.None, null));
                Assert.Equal(new byte[] { 2, 1, 0, 5, 4, 3 }, Read(Image));
                Assert.Equal(0, Image.Mirror(Dst, true, false, LvipOption.None, null));
                Assert.Equal(new byte[] { 5, 4, 3, 2, 1, 0 }, Read(Dst));

                // Rotates first, then mirrors (mirroring first would give 0 3 / 1 4 / 2 5).
                Assert.Equal(0, Dst.Rotate90AndMirror(Image, true, false, true, LvipOption.ReallocateDst, null));
                Assert.Equal(new uint[] { 2, 3 }, new[] { Image.Width, Image.Height });
                Assert.Equal(new byte[] { 5, 2, 4, 1, 3, 0 }, Read(Image));
            }
        }

        [Fact]
        public void GeometryOnABayerImageGivesTheLayoutItsPixelsEndUpIn()
        {
            // RG layout: R G / G B.
            using (var Image = Make(2, 2, LvPixelFormat.BayerRG8, 10, 20, 30, 40))
            using (var Dst = new LvipImage())
            {
                // Flipping each row of R G / G B gives G R / B G, so the format becomes BayerGR8
                // with bytes 20 10 40 30.
                Assert.Equal(0, Image.Mirror(Dst, false, true, LvipOption.ReallocateDst, null));
                Assert.Equal(LvPixelFormat.BayerGR8, Dst.PixelFormat);
                Assert.Equal(new byte[] { 20, 10, 40, 30 }, Read(Dst));
                // The 1 x 1 area at (1, 1) is the B sample, so the result starts with B and is
                // BayerBG8.
                Assert.Equal(0, Image.CopyArea(Dst, 1, 1, 1, 1, LvipOption.ReallocateDst));
                Assert.Equal(LvPixelFormat.BayerBG8, Dst.PixelFormat);
                Assert.Equal(new byte[] { 40 }, Read(Dst));
            }
        }

        [Fact]
        public void ConvertToPixelFormatConvertsChannelsGreyAndDepth()
        {
            using (var Image = Make(1, 1, LvPixelFormat.BGR8, 50, 100, 200))
            using (var Dst = new LvipImage())
            {
                // BGR8 bytes 50 100 200 mean B 50, G 100, R 200, so the RGB8 bytes are 200 100 50.
                Assert.Equal(0, Image.ConvertToPixelFormat(Dst, LvPixelFormat.RGB8, LvipOption.ReallocateDst));
                Assert.Equal(LvPixelFormat.RGB8, Dst.PixelFormat);
                Assert.Equal(new byte[] { 200, 100, 50 }, Read(Dst));

                // In place, grey is 124, by the same weights as FillWithColor. Converting to
                // Mono16 turns 124 (0x7C) into 0x7C7C, the byte repeated, i.e. 124 * 257.
                Assert.Equal(0, Image.ConvertToPixelFormat(null, LvPixelFormat.Mono8, LvipOption.None));
                Assert.Equal(new byte[] { 124 }, Read(Image));
                Assert.Equal(0, Image.ConvertToPixelFormat(null, LvPixelFormat.Mono16, LvipOption.None));
                Assert.Equal(LvPixelFormat.Mono16, Image.PixelFormat);
                Assert.Equal(new byte[] { 0x7C, 0x7C }, Read(Image));
            }
        }

        [Fact]
        public void ConvertToWinBmpCompatibleFormatConvertsOnlyWhatWindowsCannotShow()
        {
            using (var Rgb = Make(1, 1, LvPixelFormat.RGB8, 200, 100, 50))
            using (var Mono = Make(4, 1, LvPixelFormat.Mono8, 7, 7, 7, 7))
            using (var Conv = new LvipImage())
            {
                bool Needed = false;
                // RGB8 needs conversion and lands in Conv as BGR8, while Mono8 needs none and
                // Needed is set back to false. With null, the RGB8 image converts itself.
                Assert.Equal(0, Rgb.ConvertToWinBmpCompatibleFormat(Conv, LvipOption.ReallocateDst, ref Needed));
                Assert.True(Needed);
                Assert.Equal(LvPixelFormat.BGR8, Conv.PixelFormat);
                Assert.Equal(new byte[] { 50, 100, 200 }, Read(Conv));

                Assert.Equal(0, Mono.ConvertToWinBmpCompatibleFormat(Conv, LvipOption.ReallocateDst, ref Needed));
                Assert.False(Needed);

                Assert.Equal(0, Rgb.ConvertToWinBmpCompatibleFormat(null, LvipOption.None, ref Needed));
                Assert.True(Needed);
                Assert.Equal(LvPixelFormat.BGR8, Rgb.PixelFormat);
                Assert.Equal(new byte[] { 50, 100, 200 }, Read(Rgb));
            }
        }

        [Fact]
        public void BmpInfoCarriesTheImageDescriptionBothWays()
        {
            IntPtr Info = Marshal.AllocHGlobal(1200);
            try
            {
                using (var Image = Make(4, 2, LvPixelFormat.BGR8))
                using (var Copy = new LvipImage())
                {
                    // The header follows the Windows BITMAPINFOHEADER layout: size 40 at offset 0,
                    // width at 4, height at 8 and bit count at 14. The height -2 marks a top-down
                    // image.
                    Assert.Equal(0, Image.CopyToBmpInfo(Info));
                    Assert.Equal(new[] { 40, 4, -2 }, new[] { Marshal.ReadInt32(Info, 0), Marshal.ReadInt32(Info, 4), Marshal.ReadInt32(Info, 8) });
                    Assert.Equal(24, Marshal.ReadInt16(Info, 14));

                    // With BottomUp set, the header read into Copy restores the size, pitch,
                    // format and attribute, but no pixel memory.
                    Image.Attributes = LvipImgAttr.BottomUp;
                    Assert.Equal(0, Image.CopyToBmpInfo(Info));
                    Assert.Equal(0, Copy.CopyFromBmpInfo(Info));
                    Assert.Equal(new uint[] { 4, 2, 12 }, new[] { Copy.Width, Copy.Height, Copy.LinePitch });
                    Assert.Equal(LvPixelFormat.BGR8, Copy.PixelFormat);
                    Assert.Equal(LvipImgAttr.BottomUp, Copy.Attributes);
                    Assert.Equal(IntPtr.Zero, Copy.Data);

                    // RGB8 has no header form here, so CopyToBmpInfo returns 1281.
                    Assert.Equal(0, Image.ConvertToPixelFormat(null, LvPixelFormat.RGB8, LvipOption.None));
                    Assert.Equal(1281, Image.CopyToBmpInfo(Info));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(Info);
            }
        }

        [Fact]
        public void CreateGdiPlusBitmapHoldsTheImagePixels()
        {
            using (var Mono = Make(4, 1, LvPixelFormat.Mono8, 0, 90, 180, 255))
            using (var Rgba = Make(1, 1, LvPixelFormat.RGBA8, 200, 100, 50, 255))
            using (var Bgr = Make(4, 1, LvPixelFormat.BGR8, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12))
            using (var Narrow = Make(5, 2, LvPixelFormat.Mono8, 0, 0, 0, 0, 0, 0, 9, 0, 0, 0))
            using (var BottomUp = new LvipImage())
            using (var Conv = new LvipImage())
            {
                // Each grey byte becomes equal R, G and B in the bitmap.
                using (Bitmap FromMono = Mono.CreateGdiPlusBitmap(null, LvipOption.None))
                {
                    Assert.Equal(new[] { 4, 1 }, new[] { FromMono.Width, FromMono.Height });
                    Assert.Equal(Color.FromArgb(90, 90, 90).ToArgb(), FromMono.GetPixel(1, 0).ToArgb());
                    Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), FromMono.GetPixel(3, 0).ToArgb());
                }
                // RGBA8 is converted into Conv (BGRA8); the image itself keeps its format.
                using (Bitmap FromRgba = Rgba.CreateGdiPlusBitmap(Conv, LvipOption.ReallocateDst))
                {
                    Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), FromRgba.GetPixel(0, 0).ToArgb());
                    Assert.Equal(LvPixelFormat.RGBA8, Rgba.PixelFormat);
                }
                using (Bitmap FromBgr = Bgr.CreateGdiPlusBitmap(null, LvipOption.None))
                {
                    Assert.Equal(Color.FromArgb(3, 2, 1).ToArgb(), FromBgr.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.FromArgb(12, 11, 10).ToArgb(), FromBgr.GetPixel(3, 0).ToArgb());
                }
                // Lines of 5 bytes are converted into Conv with DWORD-aligned lines.
                using (Bitmap FromNarrow = Narrow.CreateGdiPlusBitmap(Conv, LvipOption.ReallocateDst))
                {
                    // 5 bytes round up to a pitch of 8; the 9 is the second pixel of the second
                    // row.
                    Assert.Equal(8u, Conv.LinePitch);
                    Assert.Equal(Color.FromArgb(9, 9, 9).ToArgb(), FromNarrow.GetPixel(1, 1).ToArgb());
                }
                // A BottomUp image's last line in memory is the top of the bitmap, with 24 or 32 bits.
                Assert.Equal(0, BottomUp.Initialize(1, 2, LvPixelFormat.BGR8, LvipImgAttr.BottomUp));
                Assert.Equal(0, BottomUp.AllocateImageData());
                Marshal.Copy(new byte[] { 0, 0, 0, 0, 0, 255 }, 0, BottomUp.Data, 6);
                using (Bitmap FromBottomUp = BottomUp.CreateGdiPlusBitmap(null, LvipOption.None))
                {
                    Assert.Equal(Color.Red.ToArgb(), FromBottomUp.GetPixel(0, 0).ToArgb());
                }
                // The in-place BGRA8 conversion keeps the bottom-up order, so the top pixel is
                // still red.
                Assert.Equal(0, BottomUp.ConvertToPixelFormat(null, LvPixelFormat.BGRA8, LvipOption.None));
                using (Bitmap FromBottomUp = BottomUp.CreateGdiPlusBitmap(null, LvipOption.None))
                {
                    Assert.Equal(Color.Red.ToArgb(), FromBottomUp.GetPixel(0, 0).ToArgb());
                }
            }
        }

        [Fact]
        public void CalcWbFactorsBringRedAndBlueMeansToGreenInThousandths()
        {
            using (var Image = Make(2, 2, LvPixelFormat.BGR8))
            {
                // With red 50, green 100 and blue 200, each factor is the green mean over the
                // channel's mean in thousandths: 100/50 gives 2000 and 100/200 gives 500.
                Assert.Equal(0, Image.FillWithColor(50, 100, 200));
                uint Red = 0, Green = 0, Blue = 0;
                Assert.Equal(0, Image.CalcWbFactors(ref Red, ref Green, ref Blue));
                Assert.Equal(new uint[] { 2000, 1000, 500 }, new[] { Red, Green, Blue });
                // WbCorrectFactors scales them so that the smallest is 1000.
                Assert.Equal(0, Image.CalcWbFactors(ref Red, ref Green, ref Blue, LvipOption.WbCorrectFactors));
                // 500 is scaled by 2 to reach 1000, so red becomes 4000 and green 2000.
                Assert.Equal(new uint[] { 4000, 2000, 1000 }, new[] { Red, Green, Blue });
            }
        }

        [Fact]
        public void ShadingCorrectionSubtractsBlackAndFlattensWhite()
        {
            using (var Image = Make(2, 1, LvPixelFormat.Mono8, 100, 200))
            using (var Black = Make(2, 1, LvPixelFormat.Mono8, 20, 40))
            using (var White = Make(2, 1, LvPixelFormat.Mono8, 120, 240))
            using (var Small = Make(1, 1, LvPixelFormat.Mono8, 0))
            using (var Dst = new LvipImage())
            {
                // (src - black) * mean(white - black) / (white - black)
                Assert.Equal(0, Image.ApplyShadingCorrection(Dst, Black, White, LvipOption.ReallocateDst));
                // White minus black is 100, 200, with a mean of 150: (100-20)*150/100 = 120 and
                // (200-40)*150/200 = 120.
                Assert.Equal(new byte[] { 120, 120 }, Read(Dst));
                // With no black, the image as its own white gives 100*150/100 and 200*150/200,
                // both 150.
                Assert.Equal(0, Image.ApplyShadingCorrection(Dst, null, Image, LvipOption.None));
                Assert.Equal(new byte[] { 150, 150 }, Read(Dst));
                // A 1 x 1 black against a 2 x 1 image is refused with 1284. Black alone, in place,
                // just subtracts, giving 80 and 160.
                Assert.Equal(1284, Image.ApplyShadingCorrection(Dst, Small, null, LvipOption.None));
                Assert.Equal(0, Image.ApplyShadingCorrection(null, Black, null, LvipOption.None));
                Assert.Equal(new byte[] { 80, 160 }, Read(Image));
            }
        }

        [Fact]
        public void BayerDecodersRestoreAFlatColourEncodedToBayer()
        {
            using (var Colour = Make(4, 4, LvPixelFormat.BGR8))
            using (var Bayer = new LvipImage())
            using (var Dst = new LvipImage())
            {
                Assert.Equal(0, Colour.FillWithColor(200, 100, 50));
                // The flat colour R200 G100 B50 encoded as RG gives rows R G R G = 200 100 200 100
                // and G B G B = 100 50 100 50.
                Assert.Equal(0, Colour.BdEncodeToBayer(Bayer, LvPixelFormat.BayerRG8, LvipOption.ReallocateDst));
                Assert.Equal(LvPixelFormat.BayerRG8, Bayer.PixelFormat);
                Assert.Equal(new byte[] { 200, 100, 200, 100, 100, 50, 100, 50, 200, 100, 200, 100, 100, 50, 100, 50 }, Read(Bayer));

                // The expected BGR8 output is 50 100 200 for every pixel, in blue, green, red
                // order.
                var Flat = new byte[48];
                for (int i = 0; i < Flat.Length; i += 3)
                {
                    Flat[i] = 50;
                    Flat[i + 1] = 100;
                    Flat[i + 2] = 200;
                }
                // Each decoder must restore the flat colour exactly. Dst was sized by the first
                // call, so the later calls pass None.
                Assert.Equal(0, Bayer.BdNearestNeighbour(Dst, LvPixelFormat.BGR8, LvipOption.ReallocateDst));
                Assert.Equal(Flat, Read(Dst));
                Assert.Equal(0, Bayer.BdBilinearInterpolation(Dst, LvPixelFormat.BGR8, LvipOption.None, null));
                Assert.Equal(Flat, Read(Dst));
                Assert.Equal(0, Bayer.BdVariableGradients(Dst, LvPixelFormat.BGR8, LvipOption.None));
                Assert.Equal(Flat, Read(Dst));
                Assert.Equal(0, Bayer.BdBilinearColorCorrection(Dst, LvPixelFormat.BGR8, LvipOption.None));
                Assert.Equal(Flat, Read(Dst));
                // Into the image itself.
                Assert.Equal(0, Bayer.BdPixelGrouping(null, LvPixelFormat.BGR8, LvipOption.None));
                Assert.Equal(LvPixelFormat.BGR8, Bayer.PixelFormat);
                Assert.Equal(Flat, Read(Bayer));

                // A BGR8 source given to a decoder and Mono8 as a Bayer target both return 1281.
                Assert.Equal(1281, Colour.BdNearestNeighbour(Dst, LvPixelFormat.BGR8, LvipOption.None));
                Assert.Equal(1281, Colour.BdEncodeToBayer(Dst, LvPixelFormat.Mono8, LvipOption.ReallocateDst));
            }
        }

        [Fact]
        public void BayerMosaicAndGreenShowTheirChannels()
        {
            // RG layout 2x2: R=200, G=100, G=100, B=50.
            using (var Bayer = Make(2, 2, LvPixelFormat.BayerRG8, 200, 100, 100, 50))
            using (var Dst = new LvipImage())
            {
                Assert.Equal(0, Bayer.BdShowMosaic(Dst, LvPixelFormat.BGR8, LvipOption.ReallocateDst));
                // Each sample keeps its own channel with the others zero, in BGR order: R is 0 0
                // 200, each G is 0 100 0, and B is 50 0 0.
                Assert.Equal(new byte[] { 0, 0, 200, 0, 100, 0, 0, 100, 0, 50, 0, 0 }, Read(Dst));
                Assert.Equal(0, Bayer.BdGreenToGreyscale(Dst, LvPixelFormat.Mono8, LvipOption.ReallocateDst));
                // Both green samples are 100, so the greyscale result is 100 everywhere.
                Assert.Equal(new byte[] { 100, 100, 100, 100 }, Read(Dst));
            }
        }

        [Fact]
        public void DestinationMustMatchUnlessReallocateDstIsGiven()
        {
            using (var Unsupported = new LvipImage())
            using (var NoData = new LvipImage())
            using (var Image = Make(2, 1, LvPixelFormat.Mono8, 1, 2))
            using (var Dst = Make(3, 1, LvPixelFormat.Mono8, 9, 9, 9))
            {
                // Initialize refuses Mono10 with 1281. An initialized image without allocated data
                // refuses filling with 1283.
                Assert.Equal(1281, Unsupported.Initialize(4, 2, LvPixelFormat.Mono10, LvipImgAttr.None));
                Assert.Equal(0, NoData.Initialize(4, 2, LvPixelFormat.Mono8, LvipImgAttr.None));
                Assert.Equal(1283, NoData.FillWithColor(0));

                // Dst is 3 x 1, not the 2 x 1 result, so without ReallocateDst the mirror fails
                // with 1284 and Dst keeps 9 9 9. With ReallocateDst, Dst is resized and gets 2 1.
                Assert.Equal(1284, Image.Mirror(Dst, false, true, LvipOption.None, null));
                Assert.Equal(new byte[] { 9, 9, 9 }, Read(Dst));
                Assert.Equal(0, Image.Mirror(Dst, false, true, LvipOption.ReallocateDst, null));
                Assert.Equal(new byte[] { 2, 1 }, Read(Dst));
                // A matching destination is written without ReallocateDst; the source stays.
                Assert.Equal(0, Image.ReverseLines(Dst, LvipOption.None));
                Assert.Equal(new byte[] { 1, 2 }, Read(Dst));
                // Dst is Mono8, so a Mono16 result fails with 1284, and neither Dst's format nor
                // the source changes.
                Assert.Equal(1284, Image.ConvertToPixelFormat(Dst, LvPixelFormat.Mono16, LvipOption.None));
                Assert.Equal(LvPixelFormat.Mono8, Dst.PixelFormat);
                Assert.Equal(new byte[] { 1, 2 }, Read(Image));
            }
        }

        [Fact]
        public void ThrowFlagTurnsAFailingStatusIntoLvException()
        {
            using (var Image = new LvipImage())
            using (var Lut = new LvipLut(LvipLutType.Type8Bit))
            {
                // The flag is set inside try so finally always clears it; the other image tests
                // expect statuses, not exceptions.
                LvLibrary.g_bThrowErrorEnabled = true;
                try
                {
                    var Error = Assert.Throws<LvException>(() => Image.Initialize(4, 2, LvPixelFormat.Mono10, LvipImgAttr.None));
                    Assert.Equal(1281, Error.HResult);
                    // LUT calls follow the same flag, and a successful call still returns 0
                    // without throwing.
                    Error = Assert.Throws<LvException>(() => Lut.Set8BitLutValue(3, 0, 0));
                    Assert.Equal(1280, Error.HResult);
                    Assert.Equal(0, Image.Initialize(4, 2, LvPixelFormat.Mono8, LvipImgAttr.None));
                }
                finally
                {
                    LvLibrary.g_bThrowErrorEnabled = false;
                }
            }
        }
    }
}
