/*
 * Wraps one native image-info block held in unmanaged memory, which the constructor allocates and
 * Dispose frees along with its pixel data and a line-reversal scratch buffer. Properties read or
 * write the block's fields. Each processing, file and conversion method hands the block to the
 * matching LvImgProcDll function, together with an optional destination image's block, a LUT
 * handle and option flags. Geometry comes from Initialize or other native calls, while pixel
 * memory is a separate step through AllocateImageData or the Data setter. The GDI+ helpers first
 * convert to a Windows-bitmap-compatible layout, then wrap or copy the pixels into a Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace NorbeNor.SynView
{
    public unsafe partial class LvipImage : IDisposable
    {
        /// <summary>
        /// Native info block owned by this instance and passed to every native call this class
        /// makes. Other LvipImage objects read it directly when this image is their destination or
        /// reference image. Dispose frees it and sets it to null.
        /// </summary>
        internal LvipImgInfo* m_pImgInfo;
        /// <summary>
        /// Capacity in bytes of the scratch buffer below; it starts at zero and only ever grows, in
        /// ReverseLines.
        /// </summary>
        internal uint m_dwReverseLineBufferSize;
        /// <summary>
        /// Line-sized scratch memory handed to LvipReverseLinesFast; it is null until the first
        /// ReverseLines call and is freed together with the info block.
        /// </summary>
        internal byte* m_pReverseLineBuffer;

        /// <summary>
        /// Allocates only the info block through the global native allocator; no pixel memory is
        /// allocated here.
        /// </summary>
        public LvipImage()
        {
            // The info block starts with its own size; the other fields and the four data pointers
            // start out zero, so Dispose has no data to free when nothing was ever allocated.
            m_pImgInfo = (LvipImgInfo*)LvGlobals.@new((ulong)sizeof(LvipImgInfo));
            *m_pImgInfo = new LvipImgInfo();
            // Set after the zeroing assignment above, which would otherwise overwrite it with
            // zero.
            m_pImgInfo->StructSize = (uint)sizeof(LvipImgInfo);
            m_dwReverseLineBufferSize = 0;
            m_pReverseLineBuffer = null;
        }

        /// <summary>
        /// Frees the pixel data, then the info block, then the scratch buffer, and clears both
        /// pointers. The pixel data must go first because its native deallocation is given the info
        /// block, which is gone once deleted.
        /// </summary>
        private void ReleaseImageInfo()
        {
            LvImgProcDll.LvipDeallocateImageData(m_pImgInfo);
            LvGlobals.delete(m_pImgInfo);
            if (m_pReverseLineBuffer != null)
            {
                LvGlobals.delete(m_pReverseLineBuffer);
            }
            m_pImgInfo = null;
            m_pReverseLineBuffer = null;
        }

        #region "** Public Methods"

        // Base-functions for LvImgProc and LvImg
        public int Initialize(uint Width, uint Height, LvPixelFormat PixelFormat, LvipImgAttr Attributes)
        {
            int i;

            // The enums travel as their raw unsigned values. The native call writes this image's
            // info block from the four arguments, and the Width, Height, PixelFormat and
            // Attributes properties then read the result back.
            i = LvImgProcDll.LvipInitImgInfo(m_pImgInfo, Width, Height, (uint)PixelFormat, (uint)Attributes);

            // This check recurs in the status-returning wrappers below. With g_bThrowErrorEnabled
            // off, a nonzero code is only returned and the caller has to test it. With it on, the
            // code is kept in an LvException whose message joins the fully qualified method name
            // and LvLibrary.GetLastErrorMessage(). A zero code never throws.
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Initialize", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        /// <summary>
        /// Asked from native code on each read rather than stored, so it reflects the info block's
        /// current contents.
        /// </summary>
        public uint ImageDataSize
        {
            get
            {
                return LvImgProcDll.LvipGetImageDataSize(m_pImgInfo);
            }
        }

        /// <summary>
        /// Raw address of the info block for native calls made outside this class; it stops being
        /// valid once Dispose runs.
        /// </summary>
        public IntPtr ImgInfo
        {
            get
            {
                return (IntPtr)m_pImgInfo;
            }
        }

        /// <summary>
        /// Width, Height, PixelFormat and BytesPerPixel are plain reads of the info block, so they
        /// show whatever Initialize or another native call last wrote there. All four are read-only
        /// from managed code.
        /// </summary>
        public uint Width
        {
            get
            {
                return m_pImgInfo->Width;
            }
        }

        public uint Height
        {
            get
            {
                return m_pImgInfo->Height;
            }
        }

        public LvPixelFormat PixelFormat
        {
            get
            {
                return (LvPixelFormat)m_pImgInfo->PixelFormat;
            }
        }

        /// <summary>
        /// Setting the attributes rewrites the field only and does not reallocate or convert pixel
        /// data.
        /// </summary>
        public LvipImgAttr Attributes
        {
            get
            {
                return (LvipImgAttr)m_pImgInfo->Attributes;
            }
            set
            {
                m_pImgInfo->Attributes = (uint)value;
            }
        }

        public uint BytesPerPixel
        {
            get
            {
                return m_pImgInfo->BytesPerPixel;
            }
        }

        /// <summary>
        /// Line pitch in bytes. When it changes, the pixel data is freed first, because its size was
        /// computed for the old pitch; AllocateImageData has to be called again.
        /// </summary>
        public uint LinePitch
        {
            get
            {
                return m_pImgInfo->LinePitch;
            }
            set
            {
                // Pixel data is freed only when the pitch really changes. For example, setting
                // 1024 on an image whose pitch is already 1024 keeps its data, while setting 1280
                // frees it.
                if (m_pImgInfo->LinePitch != value)
                {
                    LvImgProcDll.LvipDeallocateImageData(m_pImgInfo);
                }
                // Stored after the free, so the native deallocation still sees the old pitch.
                m_pImgInfo->LinePitch = value;
            }
        }

        /// <summary>
        /// The pixel data pointer. A pointer assigned here is later passed to
        /// LvipDeallocateImageData by Dispose, DeallocateImageData or a LinePitch change.
        /// </summary>
        public IntPtr Data
        {
            get
            {
                return m_pImgInfo->pData;
            }
            set
            {
                // Only the pointer is stored; its size is not checked against ImageDataSize or the
                // pitch.
                m_pImgInfo->pData = value;
            }
        }

        public int AllocateImageData()
        {
            int i;

            // Native allocation for this image's block, made after Initialize or whatever else set
            // the geometry; a later LinePitch change frees it again.
            i = LvImgProcDll.LvipAllocateImageData(m_pImgInfo);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::AllocateImageData", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int DeallocateImageData()
        {
            int i;

            // The same native call is also made by Dispose and by a LinePitch change, where its
            // status code is not checked.
            i = LvImgProcDll.LvipDeallocateImageData(m_pImgInfo);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::DeallocateImageData", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int CopyFromBmpInfo(IntPtr pBmpInfo)
        {
            int i;

            // Native code fills this image's info block from the header at pBmpInfo. The argument
            // order is source header first, this block second.
            i = LvImgProcDll.LvipBmpInfoToImgInfo(pBmpInfo, m_pImgInfo);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::CopyFromBmpInfo", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int CopyToBmpInfo(IntPtr pBmpInfo)
        {
            int i;

            // The reverse direction: this block is read and the header at pBmpInfo is written, so
            // the caller must supply a large enough buffer. LvipOverlay.PutBitmap uses a 1200-byte
            // one.
            i = LvImgProcDll.LvipImgInfoToBmpInfo(m_pImgInfo, pBmpInfo);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::CopyToBmpInfo", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int FillWithColor(uint ColorRGB)
        {
            // Unpacks 0xRRGGBB by shifting and truncating: 0x00FF8040 gives Red 0xFF, Green 0x80
            // and Blue 0x40, and the byte casts drop the top byte.
            return this.FillWithColor((byte)(ColorRGB >> 16), (byte)(ColorRGB >> 8), (byte)ColorRGB);
        }

        public int FillWithColor(byte Red, byte Green, byte Blue)
        {
            int i;

            // The trailing option argument is always zero here; this overload exposes no options.
            i = LvImgProcDll.LvipFillWithColor(m_pImgInfo, Red, Green, Blue, 0U);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::FillWithColor", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ApplyLut(LvipLut Lut)
        {
            // Shorthand that passes no destination and no options, so only the LUT varies.
            return this.ApplyLut(null, LvipOption.None, Lut);
        }

        /// <summary>
        /// A null DstImage or Lut is passed to native code as a null pointer or handle. The Options
        /// argument is passed on to the native call.
        /// </summary>
        public int ApplyLut(LvipImage DstImage, LvipOption Options, LvipLut Lut)
        {
            int i;

            i = LvImgProcDll.LvipApplyLut(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (Lut != null ? Lut.m_hLut : IntPtr.Zero), (uint)Options);
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ApplyLut", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int CalcWbFactors(ref uint FactorRed, ref uint FactorGreen, ref uint FactorBlue)
        {
            return this.CalcWbFactors(ref FactorRed, ref FactorGreen, ref FactorBlue, LvipOption.None);
        }

        public int CalcWbFactors(ref uint FactorRed, ref uint FactorGreen, ref uint FactorBlue, LvipOption Options)
        {
            int i;
            // The current ref values are copied to locals whose addresses can be passed without
            // pinning, so native code sees the caller's values and can overwrite them.
            uint Red = FactorRed;
            uint Green = FactorGreen;
            uint Blue = FactorBlue;

            // The factors come back in thousandths, for example 1250 for 1.25.
            i = LvImgProcDll.LvipCalcWbFactors(m_pImgInfo, &Red, &Green, &Blue, (uint)Options);
            // Written back before the error check, so the ref arguments hold whatever native code
            // left even when an LvException is then thrown.
            FactorRed = Red;
            FactorGreen = Green;
            FactorBlue = Blue;

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::CalcWbFactors", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Deinterlace(LvipImage DstImage, LvipOption Options)
        {
            int i;

            // Same shape as most operations here: this image as source, then DstImage's block or
            // null, then the option flags.
            i = LvImgProcDll.LvipDeinterlace(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Deinterlace", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Rotate90(LvipImage DstImage, bool ClockWise, LvipOption Options, LvipLut Lut)
        {
            int i;

            // The boolean becomes 1 or 0 for the native int parameter, and the LUT handle is
            // IntPtr.Zero when Lut is null.
            i = LvImgProcDll.LvipRotate90(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (ClockWise ? 1 : 0), (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Rotate90", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Mirror(LvipImage DstImage, bool TopBottomMirror, bool LeftRightMirror, LvipOption Options, LvipLut Lut)
        {
            int i;

            // The two flags are converted to 1 or 0 independently and passed in top-bottom,
            // left-right order.
            i = LvImgProcDll.LvipMirror(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (TopBottomMirror ? 1 : 0), (LeftRightMirror ? 1 : 0), (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Mirror", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Rotate90AndMirror(LvipImage DstImage, bool ClockWise, bool TopBottomMirror, bool LeftRightMirror, LvipOption Options, LvipLut Lut)
        {
            int i;

            // Combines the arguments of the two previous methods in one native call: rotation
            // direction first, then both mirror flags.
            i = LvImgProcDll.LvipRotate90AndMirror(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (ClockWise ? 1 : 0), (TopBottomMirror ? 1 : 0), (LeftRightMirror ? 1 : 0), (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Rotate90AndMirror", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ReverseLines()
        {
            // Defaults to no destination and no options.
            return this.ReverseLines(null, LvipOption.None);
        }

        /// <summary>
        /// The scratch buffer only grows: it is resized to the current line pitch whenever it is
        /// too small, and is kept and reused when it is already big enough.
        /// </summary>
        public int ReverseLines(LvipImage DstImage, LvipOption Options)
        {
            int i;

            // Sized from this image's pitch, not DstImage's. Example: with the buffer at 0 and a
            // pitch of 3072, 3072 bytes are allocated. A later pitch of 2048 reuses them, while
            // 4096 frees them and allocates 4096.
            if (m_dwReverseLineBufferSize < m_pImgInfo->LinePitch)
            {
                m_dwReverseLineBufferSize = m_pImgInfo->LinePitch;
                if (m_pReverseLineBuffer != null)
                {
                    LvGlobals.delete(m_pReverseLineBuffer);
                }
                // The native call receives only this pointer, with no size, so the growth rule
                // above is what keeps the buffer at least one line pitch long.
                m_pReverseLineBuffer = (byte*)LvGlobals.@new(m_dwReverseLineBufferSize);
            }

            i = LvImgProcDll.LvipReverseLinesFast(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), m_pReverseLineBuffer, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ReverseLines", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int CopyArea(LvipImage DstImage, int DstXOffset, int DstYOffset, int DstWidth, int DstHeight, LvipOption Options)
        {
            int i;

            // Offsets are passed signed, while width and height are converted to unsigned for the
            // native call.
            i = LvImgProcDll.LvipCopyArea(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), DstXOffset, DstYOffset, (uint)DstWidth, (uint)DstHeight, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::CopyArea", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int SaveToTiff(string FileName, LvipOption Options)
        {
            int i;

            // The file name and option flags go straight to native code; the file format is fixed
            // by which save or load method is called.
            i = LvImgProcDll.LvipSaveToTiff(FileName, m_pImgInfo, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::SaveToTiff", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int LoadFromTiff(string FileName, LvipOption Options)
        {
            int i;

            // Loads into this image's own info block; none of the loaders takes a destination
            // image.
            i = LvImgProcDll.LvipLoadFromTiff(FileName, m_pImgInfo, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::LoadFromTiff", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int SaveToBmp(string FileName, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipSaveToBmp(FileName, m_pImgInfo, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::SaveToBmp", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int LoadFromBmp(string FileName, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipLoadFromBmp(FileName, m_pImgInfo, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::LoadFromBmp", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int SaveToJpeg(string FileName, uint QualityFactor)
        {
            int i;

            // The JPEG writer takes a quality factor where the other writers take option flags.
            i = LvImgProcDll.LvipSaveToJpeg(FileName, m_pImgInfo, QualityFactor);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::SaveToJpeg", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int LoadFromJpeg(string FileName, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipLoadFromJpeg(FileName, m_pImgInfo, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::LoadFromJpeg", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ConvertToPixelFormat(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            // DstPixelFormat is the target format; the source format comes from this image's
            // block.
            i = LvImgProcDll.LvipConvertToPixelFormat(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ConvertToPixelFormat", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ApplyRgbColorCorrection(LvipColorCorrectionMatrix Matrix)
        {
            int i;

            // Matrix is dereferenced here, so a null matrix throws NullReferenceException before
            // any native call, unlike the null-checked image and LUT arguments. This overload
            // fixes destination, options and LUT to null, zero and IntPtr.Zero.
            i = LvImgProcDll.LvipApplyRgbColorCorrection(m_pImgInfo, null, Matrix.m_piMatrix, 0U, IntPtr.Zero);
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ApplyRgbColorCorrection", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ApplyRgbColorCorrection(LvipColorCorrectionMatrix Matrix, LvipLut Lut)
        {
            // Goes through the full overload with a null destination and LvipOption.None.
            return this.ApplyRgbColorCorrection(null, Matrix, LvipOption.None, Lut);
        }

        public int ApplyRgbColorCorrection(LvipImage DstImage, LvipColorCorrectionMatrix Matrix, LvipOption Options)
        {
            return this.ApplyRgbColorCorrection(DstImage, Matrix, Options, null);
        }

        public int ApplyRgbColorCorrection(LvipImage DstImage, LvipColorCorrectionMatrix Matrix, LvipOption Options, LvipLut Lut)
        {
            int i;

            // Full form: every optional object is null-checked except Matrix, which is read
            // directly.
            i = LvImgProcDll.LvipApplyRgbColorCorrection(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), Matrix.m_piMatrix, (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ApplyRgbColorCorrection", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Apply3x3Convolution(LvipImage DstImage, LvipConvolutionMatrix Matrix, LvipOption Options)
        {
            return this.Apply3x3Convolution(DstImage, Matrix, Options, null);
        }

        public int Apply3x3Convolution(LvipImage DstImage, LvipConvolutionMatrix Matrix, LvipOption Options, LvipLut Lut)
        {
            int i;

            // The convolution matrix is read the same way, so it too must not be null.
            i = LvImgProcDll.LvipApply3x3Convolution(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), Matrix.m_piMatrix, (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::Apply3x3Convolution", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int ApplyShadingCorrection(LvipImage DstImage, LvipImage BlackRefImage, LvipImage WhiteRefImage, LvipOption Options)
        {
            return this.ApplyShadingCorrection(DstImage, BlackRefImage, WhiteRefImage, Options, null);
        }

        public int ApplyShadingCorrection(LvipImage DstImage, LvipImage BlackRefImage, LvipImage WhiteRefImage, LvipOption Options, LvipLut Lut)
        {
            int i;

            // Both reference images are null-checked like DstImage and passed as their info
            // blocks.
            i = LvImgProcDll.LvipApplyShadingCorrection(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (BlackRefImage != null ? BlackRefImage.m_pImgInfo : null), (WhiteRefImage != null ? WhiteRefImage.m_pImgInfo : null), (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ApplyShadingCorrection", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdShowMosaic(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            // The Bd methods share one layout: source, optional destination, target pixel format
            // and options, with a trailing LUT handle in some of them.
            i = LvImgProcDll.LvipBdShowMosaic(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdShowMosaic", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdGreenToGreyscale(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipBdGreenToGreyscale(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdGreenToGreyscale", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdNearestNeighbour(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            // Overload passing a null LUT.
            return this.BdNearestNeighbour(DstImage, DstPixelFormat, Options, null);
        }

        public int BdNearestNeighbour(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;

            i = LvImgProcDll.LvipBdNearestNeighbour(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdNearestNeighbour", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdBilinearInterpolation(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;

            i = LvImgProcDll.LvipBdBilinearInterpolation(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdBilinearInterpolation", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdBilinearColorCorrection(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipBdBilinearColorCorrection(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);
            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdBilinearColorCorrection", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdVariableGradients(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;

            i = LvImgProcDll.LvipBdVariableGradients(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options, (Lut != null ? Lut.m_hLut : IntPtr.Zero));

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdVariableGradients", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdVariableGradients(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            return this.BdVariableGradients(DstImage, DstPixelFormat, Options, null);
        }

        public int BdPixelGrouping(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipBdPixelGrouping(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdPixelGrouping", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int BdEncodeToBayer(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;

            i = LvImgProcDll.LvipBdEncodeToBayer(m_pImgInfo, (DstImage != null ? DstImage.m_pImgInfo : null), (uint)DstPixelFormat, (uint)Options);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::BdEncodeToBayer", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        #endregion "** Public Methods"

        /// <summary>
        /// Converts into ConvImage when this image's format has no Windows bitmap counterpart (Mono8,
        /// BGR8 and BGRA8 have one) or its lines are not DWORD-aligned; a null ConvImage converts
        /// this image itself.
        /// </summary>
        public int ConvertToWinBmpCompatibleFormat(LvipImage ConvImage, LvipOption Options, ref bool ConversionNeeded)
        {
            int i;
            int Needed = 0;

            // Needed starts at zero, so it reads as no conversion if native code leaves it
            // untouched.
            i = LvImgProcDll.LvipConvertToWinBmpCompatibleFormat(m_pImgInfo, (ConvImage != null ? ConvImage.m_pImgInfo : null), (uint)Options, &Needed);
            // Converted before the error check, so ConversionNeeded is set even when an exception
            // follows.
            ConversionNeeded = (Needed != 0);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipImage::ConvertToWinBmpCompatibleFormat", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        /// <summary>
        /// A Bitmap over the pixel data of this image, or of ConvImage when a conversion was needed:
        /// it shares that memory (but for 24-bit pixels), so it is valid only while the image and
        /// its data live.
        /// </summary>
        public System.Drawing.Bitmap CreateUnsafeGdiPlusBitmap(LvipImage ConvImage, LvipOption Options)
        {
            bool ConversionNeeded = false;
            System.Drawing.Imaging.PixelFormat Format;
            Bitmap Bmp;

            // The status code is not kept here; only ConversionNeeded decides which image gets
            // wrapped.
            this.ConvertToWinBmpCompatibleFormat(ConvImage, Options, ref ConversionNeeded);
            // If a conversion was needed but ConvImage is null, this image was converted itself
            // and is used. If no conversion was needed, this image is wrapped as it is.
            LvipImage Image = (ConversionNeeded && ConvImage != null) ? ConvImage : this;
            // A BottomUp image holds its top line last in memory.
            bool BottomUp = (Image.Attributes & LvipImgAttr.BottomUp) != 0;

            // Pixel size picks the GDI+ format. 4 bytes map to Format32bppRgb, whose fourth byte
            // GDI+ ignores, 3 bytes map to Format24bppRgb, and any other size maps to
            // Format8bppIndexed.
            if (Image.BytesPerPixel == 4)
            {
                Format = System.Drawing.Imaging.PixelFormat.Format32bppRgb;
            }
            else if (Image.BytesPerPixel == 3)
            {
                Format = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            }
            else
            {
                Format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
            }

            if (Format == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                // libgdiplus cannot wrap 24-bit pixel memory (it reads it as 32-bit), so these
                // lines are copied into a bitmap of its own.
                Bmp = new Bitmap((int)Image.Width, (int)Image.Height, Format);
                // The whole bitmap is locked write-only, since every line is overwritten below.
                BitmapData Lines = Bmp.LockBits(new Rectangle(0, 0, (int)Image.Width, (int)Image.Height), ImageLockMode.WriteOnly, Format);
                for (int Line = 0; Line < (int)Image.Height; Line++)
                {
                    int SrcLine = BottomUp ? (int)Image.Height - 1 - Line : Line;
                    // Source lines are LinePitch apart and destination lines Stride apart. Each
                    // copy moves Width*3 bytes, with Stride as the limit. For Width 641 that is
                    // 1923 bytes into a Stride of 1924, since GDI+ rounds strides up to a multiple
                    // of four.
                    Buffer.MemoryCopy((byte*)Image.Data + SrcLine * Image.LinePitch, (byte*)Lines.Scan0 + Line * Lines.Stride, Lines.Stride, Image.Width * 3);
                }
                // Unlocked so the bitmap can be used once returned.
                Bmp.UnlockBits(Lines);
            }
            else if (BottomUp)
            {
                // A negative stride with Scan0 on the last line in memory lets GDI+ step backwards
                // and see the top line first without copying. With Height 480 and pitch 640, Scan0
                // is Data plus 306560.
                Bmp = new Bitmap((int)Image.Width, (int)Image.Height, -(int)Image.LinePitch, Format, Image.Data + ((int)Image.Height - 1) * (int)Image.LinePitch);
            }
            else
            {
                // Top-down data is wrapped as it is: the Bitmap reads the image's own memory,
                // using its pitch as stride.
                Bmp = new Bitmap((int)Image.Width, (int)Image.Height, (int)Image.LinePitch, Format, Image.Data);
            }

            // An 8-bit image is shown through a grey palette.
            if (Format == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                ColorPalette Palette = Bmp.Palette;
                // Entry Index becomes an opaque grey with red, green and blue all equal to Index,
                // so 0 is black and 255 is white.
                for (int Index = 0; Index < 256; Index++)
                {
                    Palette.Entries[Index] = Color.FromArgb(Index, Index, Index);
                }
                // Bitmap.Palette returns a copy, so the edited palette has to be assigned back to
                // take effect.
                Bmp.Palette = Palette;
            }

            return Bmp;
        }

        public System.Drawing.Bitmap CreateGdiPlusBitmap(LvipImage ConvImage, LvipOption Options)
        {
            // Copies into a managed Bitmap through the Bitmap(Image) constructor. The intermediate
            // bitmap returned by CreateUnsafeGdiPlusBitmap is disposed once copied.
            using (Bitmap Unsafe = CreateUnsafeGdiPlusBitmap(ConvImage, Options))
            {
                // The new Bitmap owns its own pixel memory, so, unlike the unsafe one, it stays
                // usable after this image is disposed or its data is freed.
                return new Bitmap(Unsafe);
            }
        }

        #region " Public Dispose (finalize method) "

        /// <summary>
        /// Native memory is freed only on the explicit Dispose path. The pointers are cleared
        /// afterwards, so a second call, or one after ReleaseImageInfo, frees nothing.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            if (Disposing && m_pImgInfo != null)
            {
                // Pixel data is freed while the info block still exists, because its deallocation
                // is given that block.
                LvImgProcDll.LvipDeallocateImageData(m_pImgInfo);
                LvGlobals.delete(m_pImgInfo);
                if (m_pReverseLineBuffer != null)
                {
                    LvGlobals.delete(m_pReverseLineBuffer);
                }
                m_pImgInfo = null;
                m_pReverseLineBuffer = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime to skip finalization of this object, whose native memory the call
            // above has already freed.
            GC.SuppressFinalize(this);
        }

        #endregion // " Public Dispose (finalize method) "
    }
}
