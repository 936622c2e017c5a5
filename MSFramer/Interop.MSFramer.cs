/*
 * Connects .NET code to a COM document-framer control. FramerControlClass maps each method to a
 * dispatch member of that control by DispId, and _DFramerCtlEvents lists the eight events the
 * control raises back through IDispatch. _DFramerCtlEvents_SinkHelper implements that event
 * interface: each incoming event call checks its matching delegate field and, if one is set,
 * passes the arguments straight on, so handlers are attached by filling those fields. Three events
 * carry a ref bool Cancel that a handler can set to true to stop the pending action.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSFramer
{
    //
    // Summary:
    //     The _DFramerCtlEvents_SinkHelper class is an event sink helper for connecting
    //     event handler delegates to a COM connection point that fires events on the
    //     COM object's event source interface _DFramerCtlEvents. 
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DFramerCtlEvents_SinkHelper : _DFramerCtlEvents
    {
        /// <summary>
        /// Each delegate field starts as null; while a field is null, the matching event is dropped
        /// without error.
        /// </summary>
        public _DFramerCtlEvents_OnSaveCompletedEventHandler m_OnSaveCompletedDelegate;

        public _DFramerCtlEvents_OnPrintPreviewExitEventHandler m_OnPrintPreviewExitDelegate;

        public _DFramerCtlEvents_BeforeDocumentSavedEventHandler m_BeforeDocumentSavedDelegate;

        public _DFramerCtlEvents_BeforeDocumentClosedEventHandler m_BeforeDocumentClosedDelegate;

        public _DFramerCtlEvents_OnActivationChangeEventHandler m_OnActivationChangeDelegate;

        public _DFramerCtlEvents_OnDocumentClosedEventHandler m_OnDocumentClosedDelegate;

        public _DFramerCtlEvents_OnDocumentOpenedEventHandler m_OnDocumentOpenedDelegate;

        public _DFramerCtlEvents_OnFileCommandEventHandler m_OnFileCommandDelegate;

        /// <summary>
        /// The constructor sets this to 0, and none of the sink's own methods read it; because it
        /// is public, other code can store and read a value here.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the three arguments unchanged and in the same order; nothing is returned to the
        /// control.
        /// </summary>
        public void OnSaveCompleted(object Document, string DocName, string FullFileLocation)
        {
            if (m_OnSaveCompletedDelegate != null)
            {
                m_OnSaveCompletedDelegate(Document, DocName, FullFileLocation);
            }
        }

        public void OnPrintPreviewExit()
        {
            if (m_OnPrintPreviewExitDelegate != null)
            {
                m_OnPrintPreviewExitDelegate();
            }
        }

        /// <summary>
        /// Cancel is passed by reference through to the delegate, so a handler that sets it to true
        /// writes true back to the control's variable; with no delegate, Cancel keeps the value the
        /// control passed in.
        /// </summary>
        public void BeforeDocumentSaved(object Document, string Location, ref bool Cancel)
        {
            if (m_BeforeDocumentSavedDelegate != null)
            {
                m_BeforeDocumentSavedDelegate(Document, Location, ref Cancel);
            }
        }

        /// <summary>
        /// Same veto pattern as BeforeDocumentSaved: the control sees whatever value the delegate
        /// leaves in Cancel.
        /// </summary>
        public void BeforeDocumentClosed(object Document, ref bool Cancel)
        {
            if (m_BeforeDocumentClosedDelegate != null)
            {
                m_BeforeDocumentClosedDelegate(Document, ref Cancel);
            }
        }

        public void OnActivationChange(bool fGoingActive)
        {
            if (m_OnActivationChangeDelegate != null)
            {
                m_OnActivationChangeDelegate(fGoingActive);
            }
        }

        public void OnDocumentClosed()
        {
            if (m_OnDocumentClosedDelegate != null)
            {
                m_OnDocumentClosedDelegate();
            }
        }

        public void OnDocumentOpened(string File, object Document)
        {
            if (m_OnDocumentOpenedDelegate != null)
            {
                m_OnDocumentOpenedDelegate(File, Document);
            }
        }

        /// <summary>
        /// Item says which file command was chosen; a handler can set Cancel to true to stop the
        /// control's own handling of it.
        /// </summary>
        public void OnFileCommand(msFileCommandType Item, ref bool Cancel)
        {
            if (m_OnFileCommandDelegate != null)
            {
                m_OnFileCommandDelegate(Item, ref Cancel);
            }
        }

        //
        // Summary:
        //     Initializes a new instance of the MSFramer._DFramerCtlEvents_SinkHelper
        //     class.
        internal _DFramerCtlEvents_SinkHelper()
        {
            // These assignments repeat the defaults the runtime already gives fields, so a fresh
            // sink forwards nothing until a delegate is assigned; the internal constructor lets
            // only this assembly create sinks.
            m_dwCookie = 0;
            m_OnSaveCompletedDelegate = null;
            m_OnPrintPreviewExitDelegate = null;
            m_BeforeDocumentSavedDelegate = null;
            m_BeforeDocumentClosedDelegate = null;
            m_OnActivationChangeDelegate = null;
            m_OnDocumentClosedDelegate = null;
            m_OnDocumentOpenedDelegate = null;
            m_OnFileCommandDelegate = null;
        }
    }
}

namespace MSFramer
{
    /// <summary>
    /// ComImport with this Guid makes the runtime create the COM object from this class id; the
    /// class has no managed bodies. The ComSourceInterfaces string is a null-separated list of
    /// interface names, and here it names only _DFramerCtlEvents as the event source.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("MSFramer._DFramerCtlEvents\0\0")]
    [Guid("C0D12602-9191-440F-B02C-E8BACA8FC22D")]
    public class FramerControlClass : _FramerControl, FramerControl, _DFramerCtlEvents_Event
    {
        /// <summary>
        /// Each DispId picks the dispatch member the call reaches, so changing one sends the call
        /// to a different member of the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65537)]
        public virtual extern void Activate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65539)]
        public virtual extern void CreateNew([In] [MarshalAs(UnmanagedType.BStr)] string ProgIdOrTemplate);

        /// <summary>
        /// Each object parameter is marshaled as a VARIANT, so a caller can pass a string, bool or
        /// number, or leave out the ones marked [Optional].
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65540)]
        public virtual extern void Open([In] [MarshalAs(UnmanagedType.Struct)] object Document, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ProgId, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebUsername, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebPassword);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65541)]
        public virtual extern void Save([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object SaveAsDocument, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object OverwriteExisting, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebUsername, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WebPassword);

        /// <summary>
        /// Hidden from the type library browser; PrintOut is the visible print entry point.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65544)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void _PrintOutOld([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PromptToSelectPrinter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65545)]
        public virtual extern void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65550)]
        public virtual extern void ShowDialog([In] msShowDialogType DlgType);

        /// <summary>
        /// OLECMDID is passed as a plain int. Only vInOutParam is marked [In][Out], so a value the
        /// control writes into it is copied back to the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65554)]
        public virtual extern void ExecOleCommand([In] int OLECMDID, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Options, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object vInParam, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object vInOutParam);

        /// <summary>
        /// All six settings are optional VARIANTs, so a caller can set, for example, only Copies
        /// and let the control decide the rest.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65558)]
        public virtual extern void PrintOut([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PromptUser, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object PrinterName, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Copies, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object FromPage, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ToPage, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object OutputFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65559)]
        public virtual extern void PrintPreview();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65560)]
        public virtual extern void PrintPreviewExit();

        /// <summary>
        /// The format may be given as a clipboard format name or as a format number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [DispId(65564)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetDataObjectContent([In] [MarshalAs(UnmanagedType.Struct)] object ClipFormatNameOrNumber);

        /// <summary>
        /// Takes the same format name-or-number argument as GetDataObjectContent; the content goes
        /// in as a VARIANT named as a byte array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        public virtual extern void SetDataObjectContent([In] [MarshalAs(UnmanagedType.Struct)] object ClipFormatNameOrNumber, [In] [MarshalAs(UnmanagedType.Struct)] object DataByteArray);

        /// <summary>
        /// Each event matches one method of _DFramerCtlEvents by name and signature, and it uses
        /// the same delegate types as the fields of _DFramerCtlEvents_SinkHelper.
        /// </summary>
        public virtual extern event _DFramerCtlEvents_OnFileCommandEventHandler OnFileCommand;

        public virtual extern event _DFramerCtlEvents_OnDocumentOpenedEventHandler OnDocumentOpened;

        public virtual extern event _DFramerCtlEvents_OnDocumentClosedEventHandler OnDocumentClosed;

        public virtual extern event _DFramerCtlEvents_OnActivationChangeEventHandler OnActivationChange;

        public virtual extern event _DFramerCtlEvents_BeforeDocumentClosedEventHandler BeforeDocumentClosed;

        public virtual extern event _DFramerCtlEvents_BeforeDocumentSavedEventHandler BeforeDocumentSaved;

        public virtual extern event _DFramerCtlEvents_OnPrintPreviewExitEventHandler OnPrintPreviewExit;

        public virtual extern event _DFramerCtlEvents_OnSaveCompletedEventHandler OnSaveCompleted;
    }
}

namespace MSFramer
{
    // _DFramerCtlEvents
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("C0D12605-9191-440F-B02C-E8BACA8FC22D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface _DFramerCtlEvents
    {
        /// <summary>
        /// The control raises each event by this DispId, 1 through 8, so renumbering one would send
        /// that event to a different sink method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnFileCommand([In] msFileCommandType Item, [In] [Out] ref bool Cancel);
        /// <summary>
        /// Document arrives as an IDispatch reference, so handlers get it as a late-bound object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnDocumentOpened([In] [MarshalAs(UnmanagedType.BStr)] string File, [In] [MarshalAs(UnmanagedType.IDispatch)] object Document);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void OnDocumentClosed();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void OnActivationChange([In] bool fGoingActive);
        /// <summary>
        /// Cancel is marked [In][Out], so the value a handler leaves in it goes back to the
        /// control, which can then stop the close.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void BeforeDocumentClosed([In] [MarshalAs(UnmanagedType.IDispatch)] object Document, [In] [Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void BeforeDocumentSaved([In] [MarshalAs(UnmanagedType.IDispatch)] object Document, [In] [MarshalAs(UnmanagedType.BStr)] string Location, [In] [Out] ref bool Cancel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void OnPrintPreviewExit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void OnSaveCompleted([In] [MarshalAs(UnmanagedType.IDispatch)] object Document, [In] [MarshalAs(UnmanagedType.BStr)] string DocName, [In] [MarshalAs(UnmanagedType.BStr)] string FullFileLocation);
    }
}
