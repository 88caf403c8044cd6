/*
 * Declares P/Invoke entry points into a native image-processing library, built around three kinds
 * of object: image descriptors passed as LvipImgInfo pointers, and lookup tables and overlays
 * passed as IntPtr handles. Most calls return an int status code unchanged, and LvipGetStatusMsg
 * turns such a code into text. The class keeps no state, so the caller owns every handle: a value
 * from LvipAllocateLut or LvipCreateOverlay is passed as hLut or hOverlay until LvipFreeLut or
 * LvipDeleteOverlay. Members taking raw pointers are unsafe and need pinned or stack memory for
 * the whole call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


using NorbeNor.SynView;

/// <summary>
/// Only static extern members, so each call goes straight to the native export. The library is
/// resolved by file name on the first call, and a DllNotFoundException is thrown there if it cannot
/// be found. The unsafe members require the project to allow unsafe code.
/// </summary>
class LvImgProcDll
{
	/// <summary>
	/// The StringBuilder is marshaled as an ANSI buffer that the native side writes into, so its
	/// Capacity should be at least MsgBufSize, e.g. new StringBuilder(256) with MsgBufSize 256.
	/// TlStatus has the same int type that the other calls return.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern void LvipGetStatusMsg(int TlStatus, StringBuilder pMsg, UInt64 MsgBufSize);

	/// <summary>
	/// pImgInfo must point at pinned or stack memory, such as the address of a local LvipImgInfo,
	/// because the native side receives a raw pointer and the GC cannot move it during the call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipInitImgInfo( LvipImgInfo* pImgInfo, UInt32 Width, UInt32 Height, UInt32 PixelFormat, UInt32 Attributes );

	/// <summary>
	/// Returns a UInt32 size directly rather than a status code, so there is no status to check
	/// here.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern UInt32 LvipGetImageDataSize( LvipImgInfo* pImgInfo );

	/// <summary>
	/// Pairs with LvipDeallocateImageData below, and both take the same descriptor, so keep that
	/// descriptor reachable until the deallocate call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipAllocateImageData( LvipImgInfo* pImgInfo );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipDeallocateImageData( LvipImgInfo* pImgInfo );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipFillWithColor( LvipImgInfo* pImgInfo, Byte Red, Byte Green, Byte Blue, UInt32 Options );

	/// <summary>
	/// pBmpInfo is untyped, so the marshaler checks no layout; the caller must pass unmanaged or
	/// pinned memory in the form the native side expects.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBmpInfoToImgInfo( IntPtr pBmpInfo, LvipImgInfo* pImgInfo );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipImgInfoToBmpInfo( LvipImgInfo* pImgInfo, IntPtr pBmpInfo );

	/// <summary>
	/// Returns a LUT handle rather than a status. The same IntPtr is the hLut argument of the LUT
	/// calls below and of the transforms that take hLut, and it stays in use until LvipFreeLut.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern IntPtr LvipAllocateLut( UInt32 LutType );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipFreeLut( IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipResetLut( IntPtr hLut );

	/// <summary>
	/// pRed, pGreen and pBlue each need pinned memory such as a fixed Byte array per channel. The
	/// native side reads or writes through the pointers without knowing the array length, so an
	/// array shorter than the table is overrun.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSet8BitLut( IntPtr hLut, Byte* pRed, Byte* pGreen, Byte* pBlue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet8BitLut( IntPtr hLut, Byte* pRed, Byte* pGreen, Byte* pBlue );

	/// <summary>
	/// The 10-bit and 12-bit tables use UInt16 entries because their values exceed a byte: a 10-bit
	/// value can reach 1023 and a 12-bit value 4095, while Byte stops at 255.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSet10BitLut( IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet10BitLut( IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSet12BitLut( IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet12BitLut( IntPtr hLut, UInt16* pRed, UInt16* pGreen, UInt16* pBlue );

	/// <summary>
	/// Sets one entry chosen by LutSelector and Index. Every argument is passed by value, so no
	/// pinning is needed, unlike the Get counterpart that writes through pValue.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipSet8BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, Byte Value );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet8BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, Byte* pValue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipSet10BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, UInt16 Value );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet10BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, UInt16* pValue );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipSet12BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, UInt16 Value );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipGet12BitLutValue( IntPtr hLut, UInt32 LutSelector, UInt32 Index, UInt16* pValue );

	/// <summary>
	/// Gamma is UInt32, while Offset, Gain, Brightness and Contrast below are Int32, so only those
	/// four can carry negative values across the boundary.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipAddGammaToLut( UInt32 Gamma, IntPtr hLut );

	/// <summary>
	/// Takes the three factors by value in the same UInt32 type that LvipCalcWbFactors writes out,
	/// so those outputs can be passed straight in.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipAddWbToLut( UInt32 FactorRed, UInt32 FactorGreen, UInt32 FactorBlue, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipAddOffsetAndGainToLut( Int32 Offset, Int32 Gain, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipAddBrightnessAndContrastToLut( Int32 Brightness, Int32 Contrast, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipApplyLut( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, IntPtr hLut, UInt32 Options );

	/// <summary>
	/// The three factors come back through pointers; addresses of local UInt32 variables need no
	/// fixed statement.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipCalcWbFactors( LvipImgInfo* pSrcImgInfo, UInt32* pFactorRed, UInt32* pFactorGreen, UInt32* pFactorBlue, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipDeinterlace( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 Options );

	/// <summary>
	/// ClockWise and the mirror flags below are Int32 rather than bool, so callers pass numbers and
	/// no bool marshaling applies.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipRotate90( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32 ClockWise, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipMirror( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32 TopBottomMirror, Int32 LeftRightMirror, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipRotate90AndMirror( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32 ClockWise, Int32 TopBottomMirror, Int32 LeftRightMirror, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipReverseLines( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 Options );

	/// <summary>
	/// pLineBuffer is caller-owned memory that the marshaler passes through unchanged; it must stay
	/// valid for the whole call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipReverseLinesFast( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, void* pLineBuffer, UInt32 Options );

	/// <summary>
	/// The destination offsets are signed Int32 while DstWidth and DstHeight are unsigned.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipCopyArea( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32 DstXOffset, Int32 DstYOffset, UInt32 DstWidth, UInt32 DstHeight, UInt32 Options );

	/// <summary>
	/// pFileName is marshaled as a null-terminated ANSI copy because of CharSet.Ansi, so characters
	/// outside the current ANSI code page are replaced and such a path may not resolve.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSaveToTiff( string pFileName, LvipImgInfo* pImgInfo, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipLoadFromTiff( string pFileName, LvipImgInfo* pImgInfo, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSaveToBmp( string pFileName, LvipImgInfo* pImgInfo, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipLoadFromBmp( string pFileName, LvipImgInfo* pImgInfo, UInt32 Options );

	/// <summary>
	/// The JPEG save takes QualityFactor where the other save calls take Options.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSaveToJpeg( string pFileName, LvipImgInfo* pImgInfo, UInt32 QualityFactor );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipLoadFromJpeg( string pFileName, LvipImgInfo* pImgInfo, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipConvertToPixelFormat( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	/// <summary>
	/// piMatrix takes the Int32 matrix that LvipSetSaturationMatrix writes; it must be pinned for
	/// the call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipApplyRgbColorCorrection( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32* piMatrix, UInt32 Options, IntPtr hLut );

	/// <summary>
	/// Writes the matrix through piMatrix into caller memory. LvipSet3x3MatrixSharpening does the
	/// same for LvipApply3x3Convolution.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSetSaturationMatrix( UInt32 SaturationFactor, Int32* piMatrix, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipSet3x3MatrixSharpening( Int32 Factor, Int32* piMatrix, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipApply3x3Convolution( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, Int32* piMatrix, UInt32 Options, IntPtr hLut );

	/// <summary>
	/// Takes four descriptors, the black and white references alongside source and destination, and
	/// each must be pinned for the call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipApplyShadingCorrection( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, LvipImgInfo* pBlackRefImgInfo, LvipImgInfo* pWhiteRefImgInfo, UInt32 Options, IntPtr hLut );

	/// <summary>
	/// The Bd calls all take a DstPixelFormat; only LvipBdNearestNeighbour,
	/// LvipBdBilinearInterpolation and LvipBdVariableGradients also accept hLut.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdShowMosaic( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdGreenToGreyscale( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdNearestNeighbour( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdBilinearInterpolation( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdBilinearColorCorrection( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdVariableGradients( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options, IntPtr hLut );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdPixelGrouping( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipBdEncodeToBayer( LvipImgInfo* pSrcImgInfo, LvipImgInfo* pDstImgInfo, UInt32 DstPixelFormat, UInt32 Options );

	/// <summary>
	/// pConversionNeeded is an Int32 written back through a pointer, so pass the address of a
	/// local.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipConvertToWinBmpCompatibleFormat( LvipImgInfo* pImgInfo, LvipImgInfo* pConvImgInfo, UInt32 Options, Int32* pConversionNeeded );

	/// <summary>
	/// Returns an overlay handle that every overlay call below takes as hOverlay, until
	/// LvipDeleteOverlay.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern IntPtr LvipCreateOverlay( UInt32 Width, UInt32 Height, UInt32 PixelFormat );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipDeleteOverlay( IntPtr hOverlay );

	/// <summary>
	/// The overlay getters return their value directly, not a status code.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern UInt32 LvipGetOverlayWidth( IntPtr hOverlay );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern UInt32 LvipGetOverlayHeight( IntPtr hOverlay );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern UInt32 LvipGetOverlayPixelFormat( IntPtr hOverlay );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipPaintOverlay( IntPtr hOverlay, LvipImgInfo* pDstImgInfo, Int32 XPos, Int32 YPos );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipWipeOverlay( IntPtr hOverlay, UInt32 Color );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipSetOverlayTransparentColor( IntPtr hOverlay, UInt32 Color );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern UInt32 LvipGetOverlayTransparentColor( IntPtr hOverlay );

	/// <summary>
	/// LvipReleaseOverlayDc is keyed by the overlay handle rather than by the IntPtr returned here,
	/// so hOverlay must still be at hand when releasing.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern IntPtr LvipGetOverlayDc( IntPtr hOverlay );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipReleaseOverlayDc( IntPtr hOverlay );

	/// <summary>
	/// The last parameter is a UInt32 named CharSet and is unrelated to the CharSet.Ansi setting,
	/// which still governs how pFont is converted.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipSetOverlayTextParams( IntPtr hOverlay, string pFont, Int32 Size, UInt32 Color, UInt32 OutlineColor, UInt32 Attributes, UInt32 CharSet );

	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipWriteTextToOverlay( IntPtr hOverlay, string pText, Int32 XOffset, Int32 YOffset );

	/// <summary>
	/// pBitmapInfo and pData are both raw pointers, so the header memory and the pixel bytes must
	/// stay valid and pinned for the call.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public unsafe static extern int LvipPutBitmapToOverlay( IntPtr hOverlay, IntPtr pBitmapInfo, byte* pData, Int32 XOffset, Int32 YOffset );

	/// <summary>
	/// Takes the bitmap by file path, so no pinned memory is needed, but the ANSI path conversion
	/// still applies.
	/// </summary>
	[DllImport("sv.imgproc.x64.dll", CharSet = CharSet.Ansi)]
	public static extern int LvipPutBitmapToOverlayFromBmpFile( IntPtr hOverlay, string pFileName, Int32 XOffset, Int32 YOffset );
}
