/*
 * Wraps one native overlay handle from LvImgProcDll. The constructor creates the overlay, the
 * properties and getters query it, and the remaining methods paint it onto an image, wipe it, set
 * its transparent colour, draw text or put bitmaps into it. Each int-returning method hands back
 * the native status. When LvGlobals.g_bThrowErrorEnabled is set and the status is nonzero, it
 * instead throws LvException carrying the library's last error message. Getters return native
 * values without any status check. Dispose deletes the handle once and zeroes it, so any call made
 * afterwards passes IntPtr.Zero to the native layer.
 */
using System;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
	public class LvipOverlay : IDisposable
	{
		/// <summary>
		/// Native overlay handle, set by the constructor and reset to IntPtr.Zero by Dispose.
		/// </summary>
		internal IntPtr m_hOverlay;

		public LvipOverlay(uint Width, uint Height, LvPixelFormat PixelFormat)
		{
			m_hOverlay = LvImgProcDll.LvipCreateOverlay(Width, Height, (uint)PixelFormat);
		}

		private void DeleteOverlay()
		{
			LvImgProcDll.LvipDeleteOverlay(m_hOverlay);
		}

		public uint Width
		{
			get
			{
				return LvImgProcDll.LvipGetOverlayWidth(m_hOverlay);
			}
		}

		public uint Height
		{
			get
			{
				return LvImgProcDll.LvipGetOverlayHeight(m_hOverlay);
			}
		}

		public LvPixelFormat PixelFormat
		{
			get
			{
				return (LvPixelFormat)LvImgProcDll.LvipGetOverlayPixelFormat(m_hOverlay);
			}
		}

		public unsafe int Paint(LvipImage DstImage, int XPos, int YPos)
		{
			int Result;
			LvipImgInfo* pDstImgInfo;
			// A null DstImage is forwarded as a null image-info pointer rather than rejected here.
			if (DstImage != null)
			{
				pDstImgInfo = DstImage.m_pImgInfo;
			}
			else
			{
				pDstImgInfo = null;
			}
			Result = LvImgProcDll.LvipPaintOverlay(m_hOverlay, pDstImgInfo, XPos, YPos);
			// With throwing disabled, a nonzero Result is returned unchanged and the caller must
			// check it.
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::Paint", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public int Wipe(uint ColorRGB)
		{
			int Result;
			Result = LvImgProcDll.LvipWipeOverlay(m_hOverlay, ColorRGB);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::Wipe", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public int SetTransparentColor(uint ColorRGB)
		{
			int Result;
			Result = LvImgProcDll.LvipSetOverlayTransparentColor(m_hOverlay, ColorRGB);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::SetTransparentColor", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public uint GetTransparentColor()
		{
			return LvImgProcDll.LvipGetOverlayTransparentColor(m_hOverlay);
		}

		public IntPtr GetDc()
		{
			return LvImgProcDll.LvipGetOverlayDc(m_hOverlay);
		}

		public int ReleaseDc()
		{
			int Result;
			Result = LvImgProcDll.LvipReleaseOverlayDc(m_hOverlay);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::ReleaseDc", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public int SetTextParams(string Font, int Size, uint Color, uint OutlineColor, LvipTextAttr Attributes, uint CharSet)
		{
			int Result;
			// The LvipTextAttr flags are cast to their uint value for the native call.
			Result = LvImgProcDll.LvipSetOverlayTextParams(m_hOverlay, Font, Size, Color, OutlineColor, (uint)Attributes, CharSet);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::SetTextParams", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public int WriteText(string Text, int XOffset, int YOffset)
		{
			int Result;
			Result = LvImgProcDll.LvipWriteTextToOverlay(m_hOverlay, Text, XOffset, YOffset);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::WriteText", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public unsafe int PutBitmap(LvipImage Image, int XOffset, int YOffset)
		{
			void* pBitmapInfo;
			LvipImage Img;
			int Result;
			IntPtr ConvertedPixelData;
			IntPtr PixelData;
			bool bImgWasConverted = false;
			// Temporary destination that receives a converted copy only when the source is not
			// already in a compatible format.
			Img = new LvipImage();
			// A null Image fails here with NullReferenceException; bImgWasConverted reports
			// whether Img now holds the pixels to use.
			Image.ConvertToWinBmpCompatibleFormat(Img, LvipOption.ReallocateDst, ref bImgWasConverted);
			// Native buffer from LvGlobals.@new(1200u) that CopyToBmpInfo fills with the bitmap
			// header passed to the overlay call.
			pBitmapInfo = LvGlobals.@new(1200u);
			// Takes the header and pixels from whichever image actually holds usable data: the
			// converted Img or the original Image.
			if (bImgWasConverted)
			{
				Img.CopyToBmpInfo(new IntPtr(pBitmapInfo));
				// The pixel pointer is read from the image-info structure at offset 28, and the
				// same offset is used in the other branch.
				ConvertedPixelData = Marshal.ReadIntPtr((IntPtr)Img.m_pImgInfo, 28);
				Result = LvImgProcDll.LvipPutBitmapToOverlay(m_hOverlay, new IntPtr(pBitmapInfo), (byte*)ConvertedPixelData.ToPointer(), XOffset, YOffset);
			}
			else
			{
				Image.CopyToBmpInfo(new IntPtr(pBitmapInfo));
				PixelData = Marshal.ReadIntPtr((IntPtr)Image.m_pImgInfo, 28);
				Result = LvImgProcDll.LvipPutBitmapToOverlay(m_hOverlay, new IntPtr(pBitmapInfo), (byte*)PixelData.ToPointer(), XOffset, YOffset);
			}
			// The buffer and temporary image are freed before the error check, so they are
			// released even when an exception follows.
			LvGlobals.delete(pBitmapInfo);
			Img.Dispose();
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::PutBitmap", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		public int PutBitmapFromBmpFile(string FileName, int XOffset, int YOffset)
		{
			int Result;
			Result = LvImgProcDll.LvipPutBitmapToOverlayFromBmpFile(m_hOverlay, FileName, XOffset, YOffset);
			if ((LvGlobals.g_bThrowErrorEnabled && Result != 0))
			{
				throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::PutBitmapFromBmpFile", LvLibrary.GetLastErrorMessage()), Result);
			}
			return Result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The zero check makes a second Dispose a no-op; calls with disposing false delete
			// nothing.
			if (disposing && m_hOverlay != IntPtr.Zero)
			{
				LvImgProcDll.LvipDeleteOverlay(m_hOverlay);
				m_hOverlay = IntPtr.Zero;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Tells the garbage collector that no finalizer run is needed for this instance.
			GC.SuppressFinalize(this);
		}
	}
}
