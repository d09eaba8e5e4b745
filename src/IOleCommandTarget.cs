/*
 * Declares the COM command-target interface, called through its IUnknown vtable. OLECMD entries
 * are passed as an array whose length is given by cCmds. A three-value tree node tag enum sits
 * alongside.
 */
using System;
using System.Runtime.InteropServices;

namespace Welneza
{
    /// <summary>
    /// The methods must stay in this order, since a ComImport interface maps them to vtable slots
    /// by position.
    /// </summary>
    [Guid("b722bccb-4e68-101b-a2bc-00aa00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IOleCommandTarget
    {
        // IOleCommandTarget, method 1
        void QueryStatus([In] ref Guid pguidCmdGroup,
                          [In] uint cCmds,
                          [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] OLECMD[] prgCmds,
                          [In, Out] ref OLECMDTEXT CmdText);

        // IOleCommandTarget, method 2
        void Exec([In] ref Guid pguidCmdGroup,
                   [In] uint nCmdId,
                   [In] uint nCmdExecOpt,
                   [In, Out] ref object pvaIn,
                   [In, Out] ref object pvaOut);
    }


    public enum TreeNodeTagType
    {
        Link,
        Folder,
        Root
    }

    public struct OLECMD
    {
        public uint cmdID;
        public uint cmdf;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OLECMDTEXT
    {
        public uint cmdtextf;
        public uint cwActual;
        public uint cwBuf;
        public char rgwz;
    }
}
