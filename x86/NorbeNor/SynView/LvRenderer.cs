/*
 * Wraps a native renderer module, addressed by the inherited handle m_hModule, so that a window
 * can be attached and LvBuffer images checked, drawn and repainted. Renderer features can also be
 * queried, set, read and executed by LvRendererFtr id. Each method forwards to one SynViewDll call
 * and passes its integer status back. When LvGlobals.g_bThrowErrorEnabled is true, a nonzero
 * status is raised instead as LvException, carrying the method's qualified name and
 * LvLibrary.GetLastErrorMessage(). The Is... queries have no such check and turn a nonzero native
 * result into true.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Inherits the module handle and the feature callback delegate from its base, and every call
    /// below goes through that handle.
    /// </summary>
    public class LvRenderer : LvModule, IDisposable
    {
        /// <summary>
        /// Internal so other types in the assembly can assign it. Nothing in this class writes it,
        /// and GetParentStream returns it as is, null if never assigned.
        /// </summary>
        internal LvStream m_pParentStream;

        /// <summary>
        /// Passes hWnd unchanged to the native renderer of this module, together with the module
        /// handle.
        /// </summary>
        public int SetWindow(IntPtr hWnd)
        {
            int iReturn;

            iReturn = SynViewDll.LvRendererSetWindow(m_hModule, hWnd);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetWindow" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Same as the two-argument overload with RenderFlags 0. Buffer must not be null: its
        /// m_hModule is read first, so a null Buffer throws NullReferenceException before any
        /// native call.
        /// </summary>
        public int CanDisplayImage(LvBuffer Buffer)
        {
            int iReturn;
            uint hBuffer;

            hBuffer = Buffer.m_hModule;

            iReturn = SynViewDll.LvRendererCanDisplayImage(m_hModule, hBuffer, 0);

            // With throwing enabled this method either returns 0 or throws, so the caller then
            // learns the outcome through try/catch rather than the return value.
            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::CanDisplayImage" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// RenderFlags goes unchanged to the native check. The answer is the status rather than a
        /// Boolean, with 0 as the non-error result.
        /// </summary>
        public int CanDisplayImage(LvBuffer Buffer, uint RenderFlags)
        {
            int iReturn;
            uint hBuffer;

            hBuffer = Buffer.m_hModule;

            iReturn = SynViewDll.LvRendererCanDisplayImage(m_hModule, hBuffer, RenderFlags);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::CanDisplayImage" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Draws the native buffer behind Buffer with flags 0. As with CanDisplayImage, a null
        /// Buffer fails before the native call.
        /// </summary>
        public int DisplayImage(LvBuffer Buffer)
        {
            int iReturn;
            uint hBuffer;

            hBuffer = Buffer.m_hModule;

            iReturn = SynViewDll.LvRendererDisplayImage(m_hModule, hBuffer, 0);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::DisplayImage" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// The flags go straight to the native display call. Only Buffer's handle crosses over, not
        /// the LvBuffer object itself.
        /// </summary>
        public int DisplayImage(LvBuffer Buffer, uint RenderFlags)
        {
            int iReturn;
            uint hBuffer;

            hBuffer = Buffer.m_hModule;

            iReturn = SynViewDll.LvRendererDisplayImage(m_hModule, hBuffer, RenderFlags);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::DisplayImage" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Repaint with flags 0. Unlike DisplayImage it takes no buffer, only the module handle and
        /// the flags.
        /// </summary>
        public int Repaint()
        {
            int iReturn;

            iReturn = SynViewDll.LvRendererRepaint(m_hModule, 0);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::Repaint" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int Repaint(uint RenderFlags)
        {
            int iReturn;

            iReturn = SynViewDll.LvRendererRepaint(m_hModule, RenderFlags);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::Repaint" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Returns the raw native handle, the same value that every native call in this class
        /// receives.
        /// </summary>
        public uint GetHandle()
        {
            return m_hModule;
        }

        public LvStream GetParentStream()
        {
            return m_pParentStream;
        }

        /// <summary>
        /// The native result is tested only against zero, so any nonzero value, not just 1, gives
        /// true. These feature queries have no LvException check, unlike the setters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsImplemented(LvRendererFtr Feature)
        {
            if (SynViewDll.LvIsImplemented(m_hModule, (uint)Feature) == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Looks the feature up by FtrGroup and Name instead of an LvRendererFtr id, and hands Name
        /// to the native call as given.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsImplementedByName(LvFtrGroup FtrGroup, String Name)
        {
            if (SynViewDll.LvIsImplementedByName(m_hModule, (uint)FtrGroup, Name) == 0)
                return false;
            else
                return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsAvailable(LvRendererFtr Feature)
        {
            if (SynViewDll.LvIsAvailable(m_hModule, (uint)Feature) == 0)
                return false;
            else
                return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsAvailableByName(LvFtrGroup FtrGroup, String Name)
        {
            if (SynViewDll.LvIsAvailableByName(m_hModule, (uint)FtrGroup, Name) == 0)
                return false;
            else
                return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsReadable(LvRendererFtr Feature)
        {
            if (SynViewDll.LvIsReadable(m_hModule, (uint)Feature) == 0)
                return false;
            else
                return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsWritable(LvRendererFtr Feature)
        {
            if (SynViewDll.LvIsWritable(m_hModule, (uint)Feature) == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Checks one entry, EnumEntry, of an enumeration feature rather than the feature itself;
        /// any nonzero native result means true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsAvailableEnumEntry(LvRendererFtr Feature, uint EnumEntry)
        {
            if (SynViewDll.LvIsAvailableEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0)
                return false;
            else
                return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean IsImplementedEnumEntry(LvRendererFtr Feature, uint EnumEntry)
        {
            if (SynViewDll.LvIsImplementedEnumEntry(m_hModule, (uint)Feature, EnumEntry) == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// The Boolean is turned into the integer 0 or 1 before the native call, so the native side
        /// only ever sees one of those two values.
        /// </summary>
        public int SetBool(LvRendererFtr Feature, [MarshalAs(UnmanagedType.U1)] Boolean Value)
        {
            int iReturn;
            int iTmpValue;

            if (!Value) iTmpValue = 0; else iTmpValue = 1;

            iReturn = SynViewDll.LvSetBool(m_hModule, (uint)Feature, iTmpValue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetBool" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// SetInt32, SetInt64 and SetInt each call their own native entry point. SetInt also takes
        /// an Int64, so the choice between SetInt64 and SetInt is made by the entry point wanted,
        /// not by the width of Value.
        /// </summary>
        public int SetInt32(LvRendererFtr Feature, Int32 Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetInt32(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetInt32" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int SetInt64(LvRendererFtr Feature, Int64 Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetInt64(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetInt64" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int SetInt(LvRendererFtr Feature, Int64 Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetInt(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetInt" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int SetFloat(LvRendererFtr Feature, double Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetFloat(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetFloat" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int SetString(LvRendererFtr Feature, String Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetString(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetString" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Copies native feature data into memory the caller owns at pBuffer. Size is passed along
        /// and must not exceed the space pBuffer points to.
        /// </summary>
        public int GetBuffer(LvRendererFtr Feature, IntPtr pBuffer, uint Size)
        {
            int iReturn;

            iReturn = SynViewDll.LvGetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::GetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Hands pBuffer and Size to the native setter; the memory stays owned by the caller.
        /// </summary>
        public int SetBuffer(LvRendererFtr Feature, IntPtr pBuffer, uint Size)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetBuffer(m_hModule, (uint)Feature, pBuffer, Size);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetBuffer" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Only the pointer value is passed; nothing it points to is copied or pinned here.
        /// </summary>
        public int SetPtr(LvRendererFtr Feature, IntPtr pValue)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetPtr(m_hModule, (uint)Feature, pValue);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetPtr" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Sets an enumeration feature by its numeric entry, while SetEnumStr does the same by
        /// symbolic name.
        /// </summary>
        public int SetEnum(LvRendererFtr Feature, uint Value)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetEnum(m_hModule, (uint)Feature, Value);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetEnum" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int GetEnumStr(LvRendererFtr Feature, ref String SymbolicName)
        {
            int iReturn;
            // The builder's Capacity, 2048, is passed as the size, so the native call is told how
            // much room there is.
            StringBuilder sbSymbolicName = new StringBuilder(2048);

            iReturn = SynViewDll.LvGetEnumStr(m_hModule, (uint)Feature, sbSymbolicName, (uint)sbSymbolicName.Capacity);

            // SymbolicName is assigned before the error check, so on failure the ref argument is
            // still overwritten with whatever the builder holds.
            SymbolicName = sbSymbolicName.ToString();

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::GetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int SetEnumStr(LvRendererFtr Feature, String SymbolicName)
        {
            int iReturn;

            iReturn = SynViewDll.LvSetEnumStr(m_hModule, (uint)Feature, SymbolicName);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::SetEnumStr" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int GetEnumStrByVal(LvRendererFtr Feature, uint Value, ref String SymbolicName)
        {
            int iReturn;
            StringBuilder sbSymbolicName = new StringBuilder(2048);

            // Looks up the name for Value rather than for the feature's current entry. It uses the
            // same 2048-character buffer and the same overwrite-before-throw order as GetEnumStr.
            iReturn = SynViewDll.LvGetEnumStrByVal(m_hModule, (uint)Feature, Value, sbSymbolicName, (uint)sbSymbolicName.Capacity, 0);

            SymbolicName = sbSymbolicName.ToString();

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::GetEnumStrByVal" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Timeout is passed unchanged to the native execute call, while the one-argument overload
        /// passes 0.
        /// </summary>
        public int CmdExecute(LvRendererFtr Feature, uint Timeout)
        {
            int iReturn;

            iReturn = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, Timeout);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        public int CmdExecute(LvRendererFtr Feature)
        {
            int iReturn;

            iReturn = SynViewDll.LvCmdExecute(m_hModule, (uint)Feature, 0);

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::CmdExecute" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Registering passes this module's m_pLvFeatureCallbackFunct delegate, and unregistering
        /// passes null with the same Feature and parameters. The delegate field comes from the
        /// base, so the callback it wraps is not chosen here.
        /// </summary>
        public int RegisterFeatureCallback(LvRendererFtr Feature, [MarshalAs(UnmanagedType.U1)] Boolean Register, IntPtr pUserParam, IntPtr pFeatureParam)
        {
            int iReturn;

            if (Register == true)
            {
                iReturn = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, m_pLvFeatureCallbackFunct, pUserParam, pFeatureParam);
            }
            else
            {
                iReturn = SynViewDll.LvRegisterFeatureCallback(m_hModule, (uint)Feature, null, pUserParam, pFeatureParam);
            }

            if ((LvGlobals.g_bThrowErrorEnabled == true) && (iReturn != 0))
            {
                throw new LvException("NorbeNor::SynView::LvRenderer::RegisterFeatureCallback" + ": " + LvLibrary.GetLastErrorMessage(), iReturn);
            }

            return iReturn;
        }

        /// <summary>
        /// Has no body here. Dispose() calls it with true, and a derived class can override it to
        /// release what it holds.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean IsDisposing)
        {
        }

        /// <summary>
        /// Calls Dispose(true), then GC.SuppressFinalize so the garbage collector skips any
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
