/*
 * Keeps a heap-allocated image description block and runs image operations by handing that block
 * to LvImgProcDll functions as the source image. Optional managed arguments are turned into native
 * values: a null destination image becomes a null block pointer, and a null LUT becomes
 * IntPtr.Zero. Each operation returns the LvImgProcDll status code. When
 * LvGlobals.g_bThrowErrorEnabled is set, a nonzero code is thrown instead, as an LvException
 * carrying LvLibrary.GetLastErrorMessage() and the code. Properties read and write block fields at
 * fixed byte offsets, so they must agree with the layout the constructor writes. The block lives
 * until Dispose(true), which also frees the scratch buffer that ReverseLines grows on demand.
 */
namespace NorbeNor.SynView
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    public unsafe partial class LvipImage : IDisposable
    {
        /// <summary>
        /// Capacity in bytes of m_pReverseLineBuffer. Only ReverseLines changes it, and only
        /// upward; 0 means no buffer has been allocated yet.
        /// </summary>
        internal uint m_dwReverseLineBufferSize;
        /// <summary>
        /// Block owned by this instance and freed in Dispose. It is internal so that other
        /// LvipImage instances can pass it as a destination or reference image. Every member except
        /// Dispose dereferences it without a null check, so those members require an instance that
        /// has not been disposed.
        /// </summary>
        internal LvipImgInfo* m_pImgInfo;
        /// <summary>
        /// Scratch buffer handed to LvipReverseLinesFast. It stays null until the first
        /// ReverseLines call and is reallocated only when a larger line pitch is seen.
        /// </summary>
        internal byte* m_pReverseLineBuffer;

        /// <summary>
        /// Starts with every int field at zero and every pointer slot at IntPtr.Zero. Width,
        /// Height, LinePitch and Attributes read 0 and Data reads IntPtr.Zero until something
        /// writes the block.
        /// </summary>
        public LvipImage()
        {
            // The info block is 0x2c (44) bytes: the first int holds its own size, then six ints
            // at offsets 4..0x18 and four pointer-sized slots at 0x1c..0x28. The layout assumes
            // 4-byte pointers, so the slot at 40 ends exactly at 44 only in a 32-bit process.
            void* pImgInfo = LvGlobals.@new(0x2cu);
            this.m_pImgInfo = (LvipImgInfo*) pImgInfo;
            *((int*) pImgInfo) = 0x2c;
            *((int*) (((byte*) pImgInfo) + 4)) = 0;
            *((int*) (((byte*) pImgInfo) + 8)) = 0;
            *((int*) (((byte*) pImgInfo) + 12)) = 0;
            *((int*) (((byte*) pImgInfo) + 0x10)) = 0;
            *((int*) (((byte*) pImgInfo) + 20)) = 0;
            *((int*) (((byte*) pImgInfo) + 0x18)) = 0;
            *((IntPtr*) (((byte*) this.m_pImgInfo) + 0x1c)) = IntPtr.Zero;
            *((IntPtr*) (((byte*) this.m_pImgInfo) + 0x20)) = IntPtr.Zero;
            *((IntPtr*) (((byte*) this.m_pImgInfo) + 0x24)) = IntPtr.Zero;
            *((IntPtr*) (((byte*) this.m_pImgInfo) + 40)) = IntPtr.Zero;
            // No scratch buffer yet; ReverseLines allocates one sized to the line pitch it finds.
            this.m_dwReverseLineBufferSize = 0;
            this.m_pReverseLineBuffer = null;
        }

        /// <summary>
        /// When disposing is false nothing is released. The block and scratch buffer are freed only
        /// on the disposing path, which the public Dispose takes.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing && this.m_pImgInfo != null)
            {
                // Must run before the block is deleted, because it receives the block pointer,
                // which would dangle after delete.
                LvImgProcDll.LvipDeallocateImageData(this.m_pImgInfo);
                LvGlobals.delete(this.m_pImgInfo);
                // The buffer is null if ReverseLines was never called, so it is freed only when it
                // exists.
                if (this.m_pReverseLineBuffer != null)
                {
                    LvGlobals.delete(this.m_pReverseLineBuffer);
                }
                // Cleared, so a second Dispose frees nothing.
                this.m_pImgInfo = null;
                this.m_pReverseLineBuffer = null;
            }
        }

        /// <summary>
        /// Single-image form: passes a null destination, LvipOption.None and the given LUT.
        /// </summary>
        public int ApplyLut(LvipLut Lut)
        {
            return this.ApplyLut(null, LvipOption.None, Lut);
        }

        /// <summary>
        /// Converts each optional argument independently. Lut null gives IntPtr.Zero, and DstImage
        /// null gives a null block pointer; then the status is returned or thrown.
        /// </summary>
        public int ApplyLut(LvipImage DstImage, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            // Native argument order is source block, destination block, LUT handle, then options
            // as uint.
            i = LvImgProcDll.LvipApplyLut(this.m_pImgInfo, ptr2, ptr, (uint) Options);
            // 0 is the only status that is never thrown. With the global flag off, every failure
            // comes back as a nonzero return value that the caller must check.
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ApplyLut: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Matrix is dereferenced for m_piMatrix without a check, so a null Matrix raises
        /// NullReferenceException before any native call.
        /// </summary>
        public int ApplyRgbColorCorrection(LvipColorCorrectionMatrix Matrix)
        {
            // Fixed values for the omitted arguments: null destination, options 0, and IntPtr.Zero
            // as the LUT handle.
            int i = LvImgProcDll.LvipApplyRgbColorCorrection(this.m_pImgInfo, null, Matrix.m_piMatrix, 0, IntPtr.Zero);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ApplyRgbColorCorrection: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Uses a null destination and LvipOption.None, and passes the LUT through.
        /// </summary>
        public int ApplyRgbColorCorrection(LvipColorCorrectionMatrix Matrix, LvipLut Lut)
        {
            return this.ApplyRgbColorCorrection(null, Matrix, LvipOption.None, Lut);
        }

        /// <summary>
        /// Same as the full overload with no LUT, which becomes IntPtr.Zero.
        /// </summary>
        public int ApplyRgbColorCorrection(LvipImage DstImage, LvipColorCorrectionMatrix Matrix, LvipOption Options)
        {
            return this.ApplyRgbColorCorrection(DstImage, Matrix, Options, null);
        }

        public int ApplyRgbColorCorrection(LvipImage DstImage, LvipColorCorrectionMatrix Matrix, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            // Native order here is source, destination, matrix, options, then LUT last, unlike
            // LvipApplyLut, which takes the LUT before the options.
            i = LvImgProcDll.LvipApplyRgbColorCorrection(this.m_pImgInfo, ptr2, Matrix.m_piMatrix, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ApplyRgbColorCorrection: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Forwards with no LUT; the LUT handle becomes IntPtr.Zero.
        /// </summary>
        public int ApplyShadingCorrection(LvipImage DstImage, LvipImage BlackRefImage, LvipImage WhiteRefImage, LvipOption Options)
        {
            return this.ApplyShadingCorrection(DstImage, BlackRefImage, WhiteRefImage, Options, null);
        }

        /// <summary>
        /// Each of the three image arguments may be null and is passed as a null block pointer in
        /// that case.
        /// </summary>
        public int ApplyShadingCorrection(LvipImage DstImage, LvipImage BlackRefImage, LvipImage WhiteRefImage, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            LvipImgInfo* ptr3;
            LvipImgInfo* ptr4;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            // The locals are filled in the reverse of the parameter order: ptr2 is the white
            // reference, ptr3 the black reference and ptr4 the destination.
            if (WhiteRefImage != null)
            {
                ptr2 = WhiteRefImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            if (BlackRefImage != null)
            {
                ptr3 = BlackRefImage.m_pImgInfo;
            }
            else
            {
                ptr3 = null;
            }
            if (DstImage != null)
            {
                ptr4 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr4 = null;
            }
            // Native order is source, destination (ptr4), black reference (ptr3), white reference
            // (ptr2), options, LUT. Swapping ptr2 and ptr3 here would exchange the black and white
            // references.
            i = LvImgProcDll.LvipApplyShadingCorrection(this.m_pImgInfo, ptr4, ptr3, ptr2, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ApplyShadingCorrection: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Forwards with no LUT, which becomes IntPtr.Zero.
        /// </summary>
        public int Apply3x3Convolution(LvipImage DstImage, LvipConvolutionMatrix Matrix, LvipOption Options)
        {
            return this.Apply3x3Convolution(DstImage, Matrix, Options, null);
        }

        /// <summary>
        /// A null Matrix throws NullReferenceException at the m_piMatrix read, before the native
        /// call.
        /// </summary>
        public int Apply3x3Convolution(LvipImage DstImage, LvipConvolutionMatrix Matrix, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            i = LvImgProcDll.LvipApply3x3Convolution(this.m_pImgInfo, ptr2, Matrix.m_piMatrix, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Apply3x3Convolution: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Takes no LUT: only the source, the optional destination and the options reach
        /// LvipDeinterlace.
        /// </summary>
        public int Deinterlace(LvipImage DstImage, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipDeinterlace(this.m_pImgInfo, ptr, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Deinterlace: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Forwards with LvipOption.None. The three factors are passed by ref so the overload can
        /// write them back into the caller's variables.
        /// </summary>
        public int CalcWbFactors(ref uint FactorRed, ref uint FactorGreen, ref uint FactorBlue)
        {
            return this.CalcWbFactors(ref FactorRed, ref FactorGreen, ref FactorBlue, LvipOption.None);
        }

        /// <summary>
        /// The direction flags are independent, so both may be set in a single call.
        /// </summary>
        public int Mirror(LvipImage DstImage, [MarshalAs(UnmanagedType.U1)] bool TopBottomMirror, [MarshalAs(UnmanagedType.U1)] bool LeftRightMirror, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            // Each bool is converted to int 1 or 0 for the native call. For example,
            // TopBottomMirror true and LeftRightMirror false pass 1 and 0.
            i = LvImgProcDll.LvipMirror(this.m_pImgInfo, ptr2, TopBottomMirror ? 1 : 0, LeftRightMirror ? 1 : 0, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Mirror: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// A single flag chooses the turn direction; the LUT and destination are optional as in the
        /// other operations.
        /// </summary>
        public int Rotate90(LvipImage DstImage, [MarshalAs(UnmanagedType.U1)] bool ClockWise, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            // ClockWise becomes 1 or 0 for the native call.
            i = LvImgProcDll.LvipRotate90(this.m_pImgInfo, ptr2, ClockWise ? 1 : 0, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Rotate90: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Combines the rotation flag and both mirror flags in one native call rather than calling
        /// Rotate90 and then Mirror.
        /// </summary>
        public int Rotate90AndMirror(LvipImage DstImage, [MarshalAs(UnmanagedType.U1)] bool ClockWise, [MarshalAs(UnmanagedType.U1)] bool TopBottomMirror, [MarshalAs(UnmanagedType.U1)] bool LeftRightMirror, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            // All three flags become 1 or 0, passed in the order ClockWise, TopBottomMirror,
            // LeftRightMirror.
            i = LvImgProcDll.LvipRotate90AndMirror(this.m_pImgInfo, ptr2, ClockWise ? 1 : 0, TopBottomMirror ? 1 : 0, LeftRightMirror ? 1 : 0, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Rotate90AndMirror: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Sizes the scratch buffer from the source block's line pitch, not the destination's. For
        /// example, a first call at pitch 3840 allocates 3840 bytes, a later call at pitch 2048
        /// reuses that buffer, and a call at pitch 5120 frees it and allocates 5120 bytes.
        /// </summary>
        public int ReverseLines(LvipImage DstImage, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            // Reads the field at offset 0x18, the same one LinePitch exposes.
            uint num2 = (uint) *((int*) (((byte*) this.m_pImgInfo) + 0x18));
            if (this.m_dwReverseLineBufferSize < num2)
            {
                // Records the new capacity before allocating, so later calls compare against the
                // larger size.
                this.m_dwReverseLineBufferSize = num2;
                // The old buffer is freed, not copied, because the operation needs only scratch
                // space and keeps nothing in it between calls.
                if (this.m_pReverseLineBuffer != null)
                {
                    LvGlobals.delete(this.m_pReverseLineBuffer);
                }
                this.m_pReverseLineBuffer = (byte*) LvGlobals.@new(this.m_dwReverseLineBufferSize);
            }
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            // The buffer is passed on every call, already large enough for at least one source
            // line of the current pitch.
            i = LvImgProcDll.LvipReverseLinesFast(this.m_pImgInfo, ptr, this.m_pReverseLineBuffer, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ReverseLines: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Passes a null destination and LvipOption.None.
        /// </summary>
        public int ReverseLines()
        {
            return this.ReverseLines(null, LvipOption.None);
        }

        /// <summary>
        /// DstWidth and DstHeight are cast to uint while the offsets stay signed. A negative width
        /// such as -1 therefore reaches the native call as 4294967295.
        /// </summary>
        public int CopyArea(LvipImage DstImage, int DstXOffset, int DstYOffset, int DstWidth, int DstHeight, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipCopyArea(this.m_pImgInfo, ptr, DstXOffset, DstYOffset, (uint) DstWidth, (uint) DstHeight, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::CopyArea: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// The Bd methods below share one pattern: source block, optional destination block, and
        /// the target pixel format cast to uint, followed by options, plus a LUT where the
        /// signature has one.
        /// </summary>
        public int BdShowMosaic(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            // The pixel format enum value is passed as its raw uint value.
            i = LvImgProcDll.LvipBdShowMosaic(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdShowMosaic: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same argument pattern as BdShowMosaic, with no LUT.
        /// </summary>
        public int BdGreenToGreyscale(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipBdGreenToGreyscale(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdGreenToGreyscale: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Forwards with no LUT, which becomes IntPtr.Zero.
        /// </summary>
        public int BdNearestNeighbour(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            return this.BdNearestNeighbour(DstImage, DstPixelFormat, Options, null);
        }

        /// <summary>
        /// The LUT handle comes last, after the options, as in the other Bd methods that take a
        /// LUT.
        /// </summary>
        public int BdNearestNeighbour(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            i = LvImgProcDll.LvipBdNearestNeighbour(this.m_pImgInfo, ptr2, (uint) DstPixelFormat, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdNearestNeighbour: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// The LUT is optional here, but no overload without a LUT is provided, so callers pass
        /// null explicitly.
        /// </summary>
        public int BdBilinearInterpolation(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            i = LvImgProcDll.LvipBdBilinearInterpolation(this.m_pImgInfo, ptr2, (uint) DstPixelFormat, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdBilinearInterpolation: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Takes no LUT; only the destination, the format and the options are forwarded.
        /// </summary>
        public int BdBilinearColorCorrection(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipBdBilinearColorCorrection(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdBilinearColorCorrection: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// A null Lut is passed to LvipBdVariableGradients as IntPtr.Zero.
        /// </summary>
        public int BdVariableGradients(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options, LvipLut Lut)
        {
            int i;
            IntPtr ptr;
            LvipImgInfo* ptr2;
            if (Lut != null)
            {
                ptr = Lut.m_hLut;
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            if (DstImage != null)
            {
                ptr2 = DstImage.m_pImgInfo;
            }
            else
            {
                ptr2 = null;
            }
            i = LvImgProcDll.LvipBdVariableGradients(this.m_pImgInfo, ptr2, (uint) DstPixelFormat, (uint) Options, ptr);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdVariableGradients: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Forwards with no LUT, which becomes IntPtr.Zero.
        /// </summary>
        public int BdVariableGradients(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            return this.BdVariableGradients(DstImage, DstPixelFormat, Options, null);
        }

        /// <summary>
        /// Same argument pattern as BdShowMosaic.
        /// </summary>
        public int BdPixelGrouping(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipBdPixelGrouping(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdPixelGrouping: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same argument pattern as BdShowMosaic; DstPixelFormat is forwarded as its uint value.
        /// </summary>
        public int BdEncodeToBayer(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipBdEncodeToBayer(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::BdEncodeToBayer: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// The unsafe bitmap is copied into a new GDI+ Bitmap, so the returned bitmap does not
        /// share memory with this image or ConvImage. The intermediate bitmap is disposed once copied.
        /// </summary>
        public Bitmap CreateGdiPlusBitmap(LvipImage ConvImage, LvipOption Options)
        {
            using (Bitmap Unsafe = this.CreateUnsafeGdiPlusBitmap(ConvImage, Options))
            {
                return new Bitmap(Unsafe);
            }
        }

        /// <summary>
        /// Releases the native memory now and calls GC.SuppressFinalize, so the object is taken off
        /// the finalization queue.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The block is the only argument, so the result depends only on what the block currently
        /// holds.
        /// </summary>
        public int AllocateImageData()
        {
            int i = LvImgProcDll.LvipAllocateImageData(this.m_pImgInfo);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::AllocateImageData: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// pBmpInfo is passed through unchanged, and this class never frees it. The call reads from
        /// pBmpInfo and writes into this image's block.
        /// </summary>
        public int CopyFromBmpInfo(IntPtr pBmpInfo)
        {
            int i = LvImgProcDll.LvipBmpInfoToImgInfo(pBmpInfo, this.m_pImgInfo);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::CopyFromBmpInfo: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Reverse direction of CopyFromBmpInfo: this image's block is the source and pBmpInfo is
        /// the target.
        /// </summary>
        public int CopyToBmpInfo(IntPtr pBmpInfo)
        {
            int i = LvImgProcDll.LvipImgInfoToBmpInfo(this.m_pImgInfo, pBmpInfo);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::CopyToBmpInfo: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// The block itself stays allocated and usable. Dispose later calls LvipDeallocateImageData
        /// on it again.
        /// </summary>
        public int DeallocateImageData()
        {
            int i = LvImgProcDll.LvipDeallocateImageData(this.m_pImgInfo);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::DeallocateImageData: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Unpacks 0xRRGGBB. For example, 0x00FF8040 gives Red 0xFF, Green 0x80 and Blue 0x40; the
        /// top byte is ignored.
        /// </summary>
        public int FillWithColor(uint ColorRGB)
        {
            return this.FillWithColor((byte) (ColorRGB >> 0x10), (byte) (ColorRGB >> 8), (byte) ColorRGB);
        }

        public int FillWithColor(byte Red, byte Green, byte Blue)
        {
            // The fifth argument is always 0 here; no overload exposes it.
            int i = LvImgProcDll.LvipFillWithColor(this.m_pImgInfo, Red, Green, Blue, 0);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::FillWithColor: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// The file name is passed as a managed string, and the block passed in is this image's
        /// own.
        /// </summary>
        public int LoadFromBmp(string FileName, LvipOption Options)
        {
            int i = LvImgProcDll.LvipLoadFromBmp(FileName, this.m_pImgInfo, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::LoadFromBmp: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same shape as LoadFromBmp, using LvipLoadFromJpeg.
        /// </summary>
        public int LoadFromJpeg(string FileName, LvipOption Options)
        {
            int i = LvImgProcDll.LvipLoadFromJpeg(FileName, this.m_pImgInfo, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::LoadFromJpeg: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same shape as LoadFromBmp, using LvipLoadFromTiff.
        /// </summary>
        public int LoadFromTiff(string FileName, LvipOption Options)
        {
            int i = LvImgProcDll.LvipLoadFromTiff(FileName, this.m_pImgInfo, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::LoadFromTiff: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Width, Height, the pixel format and the attributes all reach LvipInitImgInfo as uint
        /// values, together with this image's block.
        /// </summary>
        public int Initialize(uint Width, uint Height, LvPixelFormat PixelFormat, LvipImgAttr Attributes)
        {
            int i = LvImgProcDll.LvipInitImgInfo(this.m_pImgInfo, Width, Height, (uint) PixelFormat, (uint) Attributes);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::Initialize: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same shape as the load methods, with this image's block as the source.
        /// </summary>
        public int SaveToBmp(string FileName, LvipOption Options)
        {
            int i = LvImgProcDll.LvipSaveToBmp(FileName, this.m_pImgInfo, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::SaveToBmp: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Takes no options. QualityFactor is forwarded without a range check here.
        /// </summary>
        public int SaveToJpeg(string FileName, uint QualityFactor)
        {
            int i = LvImgProcDll.LvipSaveToJpeg(FileName, this.m_pImgInfo, QualityFactor);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::SaveToJpeg: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same shape as SaveToBmp, using LvipSaveToTiff.
        /// </summary>
        public int SaveToTiff(string FileName, LvipOption Options)
        {
            int i = LvImgProcDll.LvipSaveToTiff(FileName, this.m_pImgInfo, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::SaveToTiff: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Same argument pattern as the Bd methods: optional destination, target format as uint,
        /// then options.
        /// </summary>
        public int ConvertToPixelFormat(LvipImage DstImage, LvPixelFormat DstPixelFormat, LvipOption Options)
        {
            int i;
            LvipImgInfo* ptr;
            if (DstImage != null)
            {
                ptr = DstImage.m_pImgInfo;
            }
            else
            {
                ptr = null;
            }
            i = LvImgProcDll.LvipConvertToPixelFormat(this.m_pImgInfo, ptr, (uint) DstPixelFormat, (uint) Options);
            if (LvGlobals.g_bThrowErrorEnabled && (i != 0))
            {
                throw new LvException($"NorbeNor::SynView::LvipImage::ConvertToPixelFormat: {LvLibrary.GetLastErrorMessage()}", i);
            }
            return i;
        }

        /// <summary>
        /// Stored as an int at offset 0x10 and converted through uint in both directions. The
        /// setter writes the block directly, with no LvImgProcDll call.
        /// </summary>
        public LvipImgAttr Attributes
        {
            get
            {
                return (LvipImgAttr) (uint) *((int*) (((byte*) this.m_pImgInfo) + 0x10));
            }
            set
            {
                *((int*) (((byte*) this.m_pImgInfo) + 0x10)) = (int) (uint) value;
            }
        }

        /// <summary>
        /// Read-only view of the int at offset 20.
        /// </summary>
        public uint BytesPerPixel
        {
            get
            {
                return (uint) *((int*) (((byte*) this.m_pImgInfo) + 20));
            }
        }

        /// <summary>
        /// The setter replaces the pointer slot at 0x1c without freeing what it held. Later
        /// DeallocateImageData and Dispose calls pass the block, now holding the new pointer, to
        /// LvipDeallocateImageData.
        /// </summary>
        public IntPtr Data
        {
            get
            {
                return *((IntPtr*) (((byte*) this.m_pImgInfo) + 0x1c));
            }
            set
            {
                *((IntPtr*) (((byte*) this.m_pImgInfo) + 0x1c)) = value;
            }
        }

        /// <summary>
        /// Exposes the raw block address. After Dispose it reads IntPtr.Zero, because m_pImgInfo is
        /// set to null.
        /// </summary>
        public IntPtr ImgInfo
        {
            get
            {
                return (IntPtr) this.m_pImgInfo;
            }
        }

        /// <summary>
        /// Computed by LvipGetImageDataSize on every read rather than stored in the block.
        /// </summary>
        public uint ImageDataSize
        {
            get
            {
                return LvImgProcDll.LvipGetImageDataSize(this.m_pImgInfo);
            }
        }

        /// <summary>
        /// Read-only view of the int at offset 4.
        /// </summary>
        public uint Width
        {
            get
            {
                return (uint) *((int*) (((byte*) this.m_pImgInfo) + 4));
            }
        }

        /// <summary>
        /// Read-only view of the int at offset 8.
        /// </summary>
        public uint Height
        {
            get
            {
                return (uint) *((int*) (((byte*) this.m_pImgInfo) + 8));
            }
        }

        /// <summary>
        /// Backs the field at 0x18, which ReverseLines also uses to size its scratch buffer.
        /// </summary>
        public uint LinePitch
        {
            get
            {
                return (uint) *((int*) (((byte*) this.m_pImgInfo) + 0x18));
            }
            set
            {
                // Image data is deallocated only when the value actually changes. Setting 4096
                // over 4096 keeps the data, while setting 4352 over 4096 deallocates it before the
                // new pitch is stored. The status from this call is neither checked nor thrown.
                if (*((int*) (((byte*) this.m_pImgInfo) + 0x18)) != (int) value)
                {
                    LvImgProcDll.LvipDeallocateImageData(this.m_pImgInfo);
                }
                *((int*) (((byte*) this.m_pImgInfo) + 0x18)) = (int) value;
            }
        }

        /// <summary>
        /// Read-only view of the int at offset 12, cast through uint to the enum.
        /// </summary>
        public LvPixelFormat PixelFormat
        {
            get
            {
                return (LvPixelFormat) (uint) *((int*) (((byte*) this.m_pImgInfo) + 12));
            }
        }
    }
}
