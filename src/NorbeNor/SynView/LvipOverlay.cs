/*
 * Wraps one native overlay handle, which the constructor creates from a size and pixel format and
 * Dispose deletes. The size and format properties query native code on each read. The drawing
 * methods (text, bitmaps, transparent color, device context) forward to LvImgProcDll with the
 * handle and return the status code, or throw LvException when the global throw flag is set. Paint
 * hands the overlay and a destination image with a position to native code. PutBitmap first
 * converts an image to a Windows-bitmap-compatible format in a temporary image, then passes its
 * header and pixels on.
 */
using System;

namespace NorbeNor.SynView
{
    public unsafe class LvipOverlay : IDisposable
    {
        /// <summary>
        /// Native handle from LvipCreateOverlay; Dispose resets it to IntPtr.Zero and tests for
        /// that value before deleting.
        /// </summary>
        internal IntPtr m_hOverlay;

        public LvipOverlay(uint Width, uint Height, LvPixelFormat PixelFormat)
        {
            // The returned handle is stored unchecked; construction yields no status code or
            // exception.
            m_hOverlay = LvImgProcDll.LvipCreateOverlay(Width, Height, (uint)PixelFormat);
        }

        private void ReleaseOverlay()
        {
            LvImgProcDll.LvipDeleteOverlay(m_hOverlay);
        }

        #region "** Public methods **"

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

        public int Paint(LvipImage DstImage, int XPos, int YPos)
        {
            int i;

            // A null DstImage is passed as a null info block; the position is signed.
            i = LvImgProcDll.LvipPaintOverlay(m_hOverlay, (DstImage != null ? DstImage.m_pImgInfo : null), XPos, YPos);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::Paint", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int Wipe(uint ColorRGB)
        {
            int i;

            // ColorRGB is passed through as is; no byte unpacking happens here, unlike
            // LvipImage.FillWithColor.
            i = LvImgProcDll.LvipWipeOverlay(m_hOverlay, ColorRGB);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::Wipe", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int SetTransparentColor(uint ColorRGB)
        {
            int i;

            i = LvImgProcDll.LvipSetOverlayTransparentColor(m_hOverlay, ColorRGB);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::SetTransparentColor", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        /// <summary>
        /// Returns the native value directly, with no status check.
        /// </summary>
        public uint GetTransparentColor()
        {
            return LvImgProcDll.LvipGetOverlayTransparentColor(m_hOverlay);
        }

        /// <summary>
        /// Also returns the native value unchecked; ReleaseDc is the status-checked counterpart.
        /// </summary>
        public IntPtr GetDc()
        {
            return LvImgProcDll.LvipGetOverlayDc(m_hOverlay);
        }

        public int ReleaseDc()
        {
            int i;

            i = LvImgProcDll.LvipReleaseOverlayDc(m_hOverlay);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::ReleaseDc", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int SetTextParams(string Font, int Size, uint Color, uint OutlineColor, LvipTextAttr Attributes, uint CharSet)
        {
            int i;

            // Attributes travels as a raw uint; Font, Size, the two colors and CharSet pass
            // through unchanged.
            i = LvImgProcDll.LvipSetOverlayTextParams(m_hOverlay, Font, Size, Color, OutlineColor, (uint)Attributes, CharSet);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::SetTextParams", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int WriteText(string Text, int XOffset, int YOffset)
        {
            int i;

            i = LvImgProcDll.LvipWriteTextToOverlay(m_hOverlay, Text, XOffset, YOffset);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::WriteText", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int PutBitmap(LvipImage Image, int XOffset, int YOffset)
        {
            int i;
            bool bImgWasConverted = false;
            // Temporary destination for the conversion. With LvipOption.ReallocateDst, native code
            // may size its data to fit. It is disposed once the native drawing call returns.
            LvipImage Img = new LvipImage();

            Image.ConvertToWinBmpCompatibleFormat(Img, LvipOption.ReallocateDst, ref bImgWasConverted);
            // The converted copy is used only when a conversion was needed; otherwise the caller's
            // image is read directly.
            LvipImage Source = bImgWasConverted ? Img : Image;

            // Fixed 1200-byte native buffer that receives the bitmap header from CopyToBmpInfo.
            void* pBitmapInfo = LvGlobals.@new(1200u);
            Source.CopyToBmpInfo(new IntPtr(pBitmapInfo));
            // The pixel pointer is read straight from the chosen image's info block and passed
            // next to the header.
            i = LvImgProcDll.LvipPutBitmapToOverlay(m_hOverlay, new IntPtr(pBitmapInfo), (byte*)Source.m_pImgInfo->pData, XOffset, YOffset);

            // The header buffer and Img are freed before the error check, so a thrown LvException
            // does not leak them.
            LvGlobals.delete(pBitmapInfo);
            Img.Dispose();

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::PutBitmap", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        public int PutBitmapFromBmpFile(string FileName, int XOffset, int YOffset)
        {
            int i;

            // Unlike PutBitmap, this involves no managed conversion or header buffer; the file
            // name goes straight to native code.
            i = LvImgProcDll.LvipPutBitmapToOverlayFromBmpFile(m_hOverlay, FileName, XOffset, YOffset);

            if (LvGlobals.g_bThrowErrorEnabled && i != 0)
            {
                throw new LvException(string.Format("{0}: {1}", "NorbeNor::SynView::LvipOverlay::PutBitmapFromBmpFile", LvLibrary.GetLastErrorMessage()), i);
            }

            return i;
        }

        #endregion "** Public methods **"

        #region " Public Dispose (finalize method) "

        protected virtual void Dispose(bool Disposing)
        {
            if (Disposing && m_hOverlay != IntPtr.Zero)
            {
                // The handle is deleted only on explicit Dispose, and it is reset, so disposing
                // twice deletes nothing again.
                LvImgProcDll.LvipDeleteOverlay(m_hOverlay);
                m_hOverlay = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Skips finalization, since the call above has already deleted the handle.
            GC.SuppressFinalize(this);
        }

        #endregion // " Public Dispose (finalize method) "
    }
}
