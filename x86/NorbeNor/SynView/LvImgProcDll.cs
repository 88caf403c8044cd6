/*
 * Declares static P/Invoke entry points into the native sv.imgproc.dll for image buffers, lookup
 * tables, geometric and colour processing, file input/output and overlays, with no managed logic
 * of its own. Image data travels as pointers to LvipImgInfo structures that the caller keeps on
 * the stack or pinned. Lookup tables and overlays travel as opaque IntPtr handles, returned by an
 * allocate or create call and passed back to the later calls. Every entry uses CharSet.Ansi and
 * the default DllImport calling convention, so the native exports must match that convention, and
 * the pointer-taking members need an unsafe context.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

// Wrapper class for image processing DLL.

namespace NorbeNor.SynView
{
    /// <summary>
    /// Wrapper class for image processing DLL.
    /// </summary>
    internal class LvImgProcDll
    {
        #region Class METHODS

        /// <summary>
        /// The native side writes into pMsg. With CharSet.Ansi the marshaler passes a
        /// narrow-character buffer sized from the StringBuilder's capacity, so create the builder
        /// with a capacity of at least MsgBufSize or the native write can run past it. TlStatus has
        /// the same int type that the int-returning entries below give back.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public static extern void LvipGetStatusMsg(int TlStatus, StringBuilder pMsg, uint MsgBufSize);

        //
        // Image structure related methods (basic functions) 
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipInitImgInfo(LvipImgInfo* pImgInfo, uint Width, uint Height, uint PixelFormat, uint Attributes);

        /// <summary>
        /// The size comes back as a 32-bit unsigned value, so this signature cannot report a size
        /// above uint.MaxValue.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern uint LvipGetImageDataSize(LvipImgInfo* pImgInfo);

        /// <summary>
        /// LvipImgInfo is a plain unmanaged struct, so the garbage collector does not track
        /// anything the native call attaches to it; pair this call with LvipDeallocateImageData on
        /// the same struct.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipAllocateImageData(LvipImgInfo* pImgInfo);

        /// <summary>
        /// Pass the same struct address used for the allocation: a local can be passed as its
        /// address, while a field of a heap object needs a fixed block.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipDeallocateImageData(LvipImgInfo* pImgInfo);

        /// <summary>
        /// Red, Green and Blue marshal as single bytes, so each is limited to 0 to 255. Options
        /// passes through unchanged as a 32-bit word.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipFillWithColor(LvipImgInfo* pImgInfo, byte Red, byte Green, byte Blue, uint Options);

        //
        // Image info related methods  
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBmpInfoToImgInfo(IntPtr pBmpInfo, LvipImgInfo* pImgInfo);


        /// <summary>
        /// pBmpInfo is a raw IntPtr, so no layout is marshaled for it; the caller owns that memory
        /// and must keep it allocated for the call.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipImgInfoToBmpInfo(LvipImgInfo* pImgInfo, IntPtr pBmpInfo);

        //
        // LUT related methods  
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern IntPtr LvipAllocateLut(uint LutType);

        /// <summary>
        /// hLut is the IntPtr from LvipAllocateLut. It is not wrapped in a SafeHandle, so a handle
        /// that is dropped without this call is never released, and a second call with the same
        /// handle passes a stale value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipFreeLut(IntPtr hLut);

        /// <summary>
        /// Takes only the handle; the table stays allocated and is still freed with LvipFreeLut.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipResetLut(IntPtr hLut);

        /// <summary>
        /// Each of the three pointers must address memory that stays pinned for the call, such as a
        /// fixed byte array. No length travels with them, so each array must be at least as long as
        /// the native table expects.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet8BitLut(IntPtr hLut, byte* pRed, byte* pGreen, byte* pBlue);

        /// <summary>
        /// Same pointer rules as the setter, but the native side writes through them, so they must
        /// address writable buffers.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet8BitLut(IntPtr hLut, byte* pRed, byte* pGreen, byte* pBlue);

        /// <summary>
        /// 10-bit entries do not fit in a byte, so they travel as UInt16; otherwise the pointer
        /// rules match LvipSet8BitLut.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet10BitLut(IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue);

        /// <summary>
        /// Writable UInt16 buffers, pinned for the duration of the call.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet10BitLut(IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue);

        /// <summary>
        /// Same UInt16 layout as the 10-bit setter.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet12BitLut(IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue);

        /// <summary>
        /// Fills three caller-owned UInt16 buffers.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet12BitLut(IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue);

        /// <summary>
        /// Sets one entry instead of a whole table. LutSelector and Index pass through as uint with
        /// no range check on the managed side.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet8BitLutValue(IntPtr hLut, uint LutSelector, uint Index, byte Value);

        /// <summary>
        /// The entry comes back through pValue, so pass the address of a local byte; the int return
        /// is separate from that value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet8BitLutValue(IntPtr hLut, uint LutSelector, uint Index, byte* pValue);

        /// <summary>
        /// Value is a UInt16, so values above 255 are representable here.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet10BitLutValue(IntPtr hLut, uint LutSelector, uint Index, UInt16 Value);

        /// <summary>
        /// Pass the address of a UInt16 local to receive the entry.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet10BitLutValue(IntPtr hLut, uint LutSelector, uint Index, UInt16* pValue);

        /// <summary>
        /// Same shape as the 10-bit single-entry setter.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet12BitLutValue(IntPtr hLut, uint LutSelector, uint Index, UInt16 Value);

        /// <summary>
        /// Result arrives through pValue, not the return value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipGet12BitLutValue(IntPtr hLut, uint LutSelector, uint Index, UInt16* pValue);


        /// <summary>
        /// The handle is the last parameter here, unlike the Set and Get calls where it comes
        /// first. Gamma is an unsigned integer, not a floating-point value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipAddGammaToLut(uint Gamma, IntPtr hLut);

        /// <summary>
        /// The three factors have the same uint type that LvipCalcWbFactors writes out.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipAddWbToLut(uint FactorRed, uint FactorGreen, uint FactorBlue, IntPtr hLut);

        /// <summary>
        /// Offset and Gain are signed, so negative values can be passed.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipAddOffsetAndGainToLut(int Offset, int Gain, IntPtr hLut);

        /// <summary>
        /// Brightness and Contrast are signed ints, so negative values can be passed.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipAddBrightnessAndContrastToLut(int Brightness, int Contrast, IntPtr hLut);


        //
        // Image processing methods  
        //              

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipApplyLut(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, IntPtr hLut, uint Options);

        /// <summary>
        /// The factors come back through the three uint pointers. Their type matches the FactorRed,
        /// FactorGreen and FactorBlue inputs of LvipAddWbToLut, so the results can be passed
        /// straight to that call.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipCalcWbFactors(LvipImgInfo* pSrcImgInfo, uint* pFactorRed, uint* pFactorGreen, uint* pFactorBlue, uint Options);

        /// <summary>
        /// Source and destination are separate struct pointers.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipDeinterlace(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint Options);

        /// <summary>
        /// ClockWise is an int rather than a bool, so no bool marshaling is involved. hLut is an
        /// extra LUT handle passed alongside the transform.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipRotate90(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int ClockWise, uint Options, IntPtr hLut);

        /// <summary>
        /// TopBottomMirror and LeftRightMirror are independent int arguments.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipMirror(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int TopBottomMirror, int LeftRightMirror, uint Options, IntPtr hLut);

        /// <summary>
        /// Combines the rotation argument and both mirror arguments in one call, with the same int
        /// types as LvipRotate90 and LvipMirror.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipRotate90AndMirror(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int ClockWise, int TopBottomMirror, int LeftRightMirror, uint Options, IntPtr hLut);

        /// <summary>
        /// Takes no scratch buffer, unlike LvipReverseLinesFast.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipReverseLines(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint Options);

        /// <summary>
        /// pLineBuffer is an untyped pointer to caller-supplied scratch memory; the signature
        /// carries no size for it.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipReverseLinesFast(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, void* pLineBuffer, uint Options);

        /// <summary>
        /// The destination offsets are signed, while the width and height are unsigned.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipCopyArea(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int DstXOffset, int DstYOffset, uint DstWidth, uint DstHeight, uint Options);

        //
        // File INPUT/OUTPUT
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSaveToTiff(string pFileName, LvipImgInfo* pImgInfo, uint Options);

        /// <summary>
        /// pFileName is marshaled as a null-terminated ANSI string, so characters outside the
        /// system code page can be altered by best-fit mapping before the native side sees the
        /// name.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipLoadFromTiff(string pFileName, LvipImgInfo* pImgInfo, uint Options);

        /// <summary>
        /// Same ANSI file-name marshaling as the TIFF calls.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSaveToBmp(string pFileName, LvipImgInfo* pImgInfo, uint Options);

        /// <summary>
        /// The struct is filled through the pointer.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipLoadFromBmp(string pFileName, LvipImgInfo* pImgInfo, uint Options);

        /// <summary>
        /// The third argument is a quality factor instead of an Options word, unlike the other save
        /// calls.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSaveToJpeg(string pFileName, LvipImgInfo* pImgInfo, uint QualityFactor);

        /// <summary>
        /// Receives the image through the struct pointer.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipLoadFromJpeg(string pFileName, LvipImgInfo* pImgInfo, uint Options);

        //
        // Image Operation: Non color extended methods
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipConvertToPixelFormat(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        //
        // Image Operation: Color extended methods
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipApplyRgbColorCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int* piMatrix, uint Options, IntPtr hLut);

        /// <summary>
        /// The matrix is written through piMatrix, which has the same int* type that
        /// LvipApplyRgbColorCorrection and LvipApply3x3Convolution take as input.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSetSaturationMatrix(uint SaturationFactor, int* piMatrix, uint Options);

        /// <summary>
        /// Factor is signed, unlike SaturationFactor.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSet3x3MatrixSharpening(int Factor, int* piMatrix, uint Options);

        /// <summary>
        /// piMatrix must stay pinned for the call; no length is passed with it.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipApply3x3Convolution(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, int* piMatrix, uint Options, IntPtr hLut);

        /// <summary>
        /// Takes four image pointers: a black and a white reference image alongside the source and
        /// destination.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipApplyShadingCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, LvipImgInfo* pBlackRefImgInfo, LvipImgInfo* pWhiteRefImgInfo, uint Options, IntPtr hLut);


        /// <summary>
        /// Each Bd call names the destination pixel format explicitly.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdShowMosaic(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        /// <summary>
        /// Takes no LUT handle.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdGreenToGreyscale(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        /// <summary>
        /// Also takes a LUT handle after Options.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdNearestNeighbour(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options, IntPtr hLut);

        /// <summary>
        /// Same argument order as LvipBdNearestNeighbour.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdBilinearInterpolation(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options, IntPtr hLut);

        /// <summary>
        /// Takes no LUT handle.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdBilinearColorCorrection(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        /// <summary>
        /// Same argument order as the other Bd calls that take a LUT handle.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdVariableGradients(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options, IntPtr hLut);

        /// <summary>
        /// Takes no LUT handle.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdPixelGrouping(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        /// <summary>
        /// Same argument order as the other Bd calls, with no LUT handle.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipBdEncodeToBayer(LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, uint DstPixelFormat, uint Options);

        //
        // Helper
        //

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipConvertToWinBmpCompatibleFormat(LvipImgInfo* pImgInfo, LvipImgInfo* pConvImgInfo, uint Options, int* pConversionNeeded);

        //
        // Overlay related methods  
        //    

        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern IntPtr LvipCreateOverlay(uint Width, uint Height, uint PixelFormat);

        /// <summary>
        /// Releases the handle from LvipCreateOverlay. Like the LUT handle, it is a bare IntPtr
        /// with no finalizer.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipDeleteOverlay(IntPtr hOverlay);
        
        /// <summary>
        /// This and the next two getters return the value directly as uint, so they give back no
        /// int status.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern uint LvipGetOverlayWidth(IntPtr hOverlay);
        
        /// <summary>
        /// Returns the height directly, with no status code.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern uint LvipGetOverlayHeight(IntPtr hOverlay);

        /// <summary>
        /// The result is the same uint type that LvipCreateOverlay takes.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern uint LvipGetOverlayPixelFormat(IntPtr hOverlay);

        /// <summary>
        /// XPos and YPos are signed, so negative positions can be passed.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipPaintOverlay(IntPtr hOverlay, LvipImgInfo* pDstImgInfo, int XPos, int YPos);
        
        /// <summary>
        /// Color is one 32-bit uint value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipWipeOverlay(IntPtr hOverlay, uint Color);
        
        /// <summary>
        /// Same uint colour type as LvipWipeOverlay.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSetOverlayTransparentColor(IntPtr hOverlay, uint Color);
        
        /// <summary>
        /// Returns the colour directly rather than through a pointer.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern uint LvipGetOverlayTransparentColor(IntPtr hOverlay);

        /// <summary>
        /// Returns an IntPtr that is not a SafeHandle. The matching release call takes the overlay
        /// handle, not this returned value.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern IntPtr LvipGetOverlayDc(IntPtr hOverlay);

        /// <summary>
        /// Takes the overlay handle, not the value that LvipGetOverlayDc returned.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipReleaseOverlayDc(IntPtr hOverlay);

        /// <summary>
        /// pFont is marshaled as ANSI. The CharSet argument is a plain uint passed to native code
        /// and is separate from the CharSet.Ansi setting on the attribute.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipSetOverlayTextParams(IntPtr hOverlay, string pFont, int Size, uint Color, uint OutlineColor, uint Attributes, uint CharSet);
        
        /// <summary>
        /// pText is marshaled as an ANSI string.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipWriteTextToOverlay(IntPtr hOverlay, string pText, int XOffset, int YOffset);

        /// <summary>
        /// pBitmapInfo and pData are separate caller-owned pointers, and both must stay valid for
        /// the call.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipPutBitmapToOverlay(IntPtr hOverlay, IntPtr pBitmapInfo, byte* pData, int XOffset, int YOffset);

        /// <summary>
        /// Uses the same ANSI file-name marshaling as the file input/output calls.
        /// </summary>
        [DllImport("sv.imgproc.dll", CharSet = CharSet.Ansi)]
        public unsafe static extern int LvipPutBitmapToOverlayFromBmpFile(IntPtr hOverlay, string pFileName, int XOffset, int YOffset);

        #endregion
    }



}
