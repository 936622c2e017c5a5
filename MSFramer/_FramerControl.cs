/*
 * Describes the framer control's methods and events to .NET, so that AxFramerControl and other
 * callers can call the control through COM interop. _FramerControl lists the methods and how each
 * argument is marshalled. FramerControl adds the events of _DFramerCtlEvents_Event to those
 * methods. The two enums are the types passed by OnFileCommand and ShowDialog. InternalCall on
 * each method means the runtime carries out the call, and the interface has no managed body.
 * Object parameters marked UnmanagedType.Struct travel as VARIANTs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSFramer
{
    // _FramerControl: the control's dispatch interface. Calls go through IDispatch by the DispIds
    // below, the same as FramerControlClass's.
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("C0D12603-9191-440F-B02C-E8BACA8FC22D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface _FramerControl
    {
        /// <summary>
        /// The control finds members by DispId, so their order here can change freely. A changed
        /// DispId would send the call to a different member of the control, or to none.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65537)]
        void Activate();

        /// <summary>
        /// The string is marshalled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65539)]
        void CreateNew([In] [MarshalAs(UnmanagedType.BStr)] string ProgIdOrTemplate);

        /// <summary>
        /// Document is required; callers may leave out the four Optional arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65540)]
        void Open([In] [MarshalAs(UnmanagedType.Struct)] object Document, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ProgId, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebUsername, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebPassword);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65541)]
        void Save([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object SaveAsDocument, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object OverwriteExisting, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebUsername, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebPassword);

        /// <summary>
        /// FHidden keeps the member out of type-library browsers, but it keeps its DispId and can
        /// still be called, as AxFramerControl._PrintOutOld does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65544)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void _PrintOutOld([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PromptToSelectPrinter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65545)]
        void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65550)]
        void ShowDialog([In] msShowDialogType DlgType);

        /// <summary>
        /// vInParam is declared ref but marked In only, while vInOutParam is marked In and Out;
        /// only vInOutParam is declared to carry a value back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65554)]
        void ExecOleCommand([In] int OLECMDID, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Options, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object vInParam, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object vInOutParam);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65558)]
        void PrintOut([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PromptUser, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PrinterName, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Copies, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object FromPage, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ToPage, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object OutputFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65559)]
        void PrintPreview();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65560)]
        void PrintPreviewExit();

        /// <summary>
        /// FNonBrowsable hides the member from property browsers. The control decides the type of
        /// the returned VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(65564)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDataObjectContent([In] [MarshalAs(UnmanagedType.Struct)] object ClipFormatNameOrNumber);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        void SetDataObjectContent([In] [MarshalAs(UnmanagedType.Struct)] object ClipFormatNameOrNumber, [In] [MarshalAs(UnmanagedType.Struct)] object DataByteArray);
    }

    // FramerControl: the coclass interface; `new FramerControl()` creates FramerControlClass.
    [Guid("C0D12603-9191-440F-B02C-E8BACA8FC22D")]
    [CoClass(typeof(FramerControlClass))]
    [ComImport]
    public interface FramerControl : _FramerControl, _DFramerCtlEvents_Event
    {
    }

    // The values come from the control's type library; the project's code names none of them.
    public enum msFileCommandType
    {
    }

    /// <summary>
    /// The enum has no named members, so callers cast integers, as the tests do with
    /// (msFileCommandType)3, and the value goes to the control unchanged.
    /// </summary>
    public enum msShowDialogType
    {
    }
}
