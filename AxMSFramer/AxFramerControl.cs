/*
 * Hosts the framer ActiveX control in Windows Forms and passes calls one way and events the other.
 * AxHost calls AttachInterfaces, which stores the control's dispatch interface in ocx, and
 * CreateSink, which advises an AxFramerControlEventMulticaster on the control's _DFramerCtlEvents
 * connection point. CreateSink reads ocx, so it depends on AttachInterfaces having run first.
 * DetachSink disconnects that connection again. Every public method goes through RequireOcx, so a
 * call made while ocx is unset throws instead of reaching a null object. The multicaster calls the
 * internal Raise methods, which fire this class's .NET events for the form's handlers.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxMSFramer
{
    /// <summary>
    /// Windows Forms host of the framer ActiveX control (FramerControlClass). Methods forward to
    /// the control; its events come back through AxFramerControlEventMulticaster.
    /// </summary>
    [AxHost.Clsid("{C0D12602-9191-440F-B02C-E8BACA8FC22D}")]
    public class AxFramerControl : AxHost
    {
        /// <summary>
        /// Null until AttachInterfaces runs; RequireOcx checks it on every forwarded call.
        /// </summary>
        private MSFramer._FramerControl ocx;

        /// <summary>
        /// Created in CreateSink with this wrapper as its target; it is the object the connection
        /// point calls for each control event.
        /// </summary>
        private AxFramerControlEventMulticaster eventMulticaster;

        /// <summary>
        /// Set in CreateSink and used by DetachSink to disconnect, so DetachSink relies on
        /// CreateSink having run.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// The same class id as the Clsid attribute, without braces; AxHost creates the control
        /// from it.
        /// </summary>
        public AxFramerControl() : base("C0D12602-9191-440F-B02C-E8BACA8FC22D")
        {
        }

        public event _DFramerCtlEvents_OnSaveCompletedEventHandler OnSaveCompleted;

        public event EventHandler OnPrintPreviewExit;

        public event _DFramerCtlEvents_BeforeDocumentSavedEventHandler BeforeDocumentSaved;

        public event _DFramerCtlEvents_BeforeDocumentClosedEventHandler BeforeDocumentClosed;

        public event _DFramerCtlEvents_OnActivationChangeEventHandler OnActivationChange;

        public event EventHandler OnDocumentClosed;

        public event _DFramerCtlEvents_OnDocumentOpenedEventHandler OnDocumentOpened;

        public event _DFramerCtlEvents_OnFileCommandEventHandler OnFileCommand;

        /// <summary>
        /// Shared guard for every forwarding method: returns ocx, or throws
        /// InvalidActiveXStateException with the caller's name and MethodInvoke as the kind. For
        /// example, calling Open on a wrapper whose control was never created throws with "Open".
        /// </summary>
        private MSFramer._FramerControl RequireOcx(string method)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException(method, AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx;
        }

        public virtual void Activate()
        {
            RequireOcx("Activate").Activate();
        }

        public virtual void CreateNew(string progIdOrTemplate)
        {
            RequireOcx("CreateNew").CreateNew(progIdOrTemplate);
        }

        /// <summary>
        /// Callers may leave the optional arguments out, as Open("a.docx") does in the tests, and
        /// each one goes to the control as it stands.
        /// </summary>
        public virtual void Open(object document, [Optional] object readOnly, [Optional] object progId, [Optional] object webUsername, [Optional] object webPassword)
        {
            RequireOcx("Open").Open(document, readOnly, progId, webUsername, webPassword);
        }

        public virtual void Save([Optional] object saveAsDocument, [Optional] object overwriteExisting, [Optional] object webUsername, [Optional] object webPassword)
        {
            RequireOcx("Save").Save(saveAsDocument, overwriteExisting, webUsername, webPassword);
        }

        public virtual void _PrintOutOld([Optional] object promptToSelectPrinter)
        {
            RequireOcx("_PrintOutOld")._PrintOutOld(promptToSelectPrinter);
        }

        public virtual void Close()
        {
            RequireOcx("Close").Close();
        }

        public virtual void ShowDialog(MSFramer.msShowDialogType dlgType)
        {
            RequireOcx("ShowDialog").ShowDialog(dlgType);
        }

        /// <summary>
        /// Both references are handed straight to the interface call, so the caller sees whatever
        /// that call leaves in them.
        /// </summary>
        public virtual void ExecOleCommand(int oLECMDID, [Optional] object options, ref object vInParam, ref object vInOutParam)
        {
            RequireOcx("ExecOleCommand").ExecOleCommand(oLECMDID, options, ref vInParam, ref vInOutParam);
        }

        public virtual void PrintOut([Optional] object promptUser, [Optional] object printerName, [Optional] object copies, [Optional] object fromPage, [Optional] object toPage, [Optional] object outputFile)
        {
            RequireOcx("PrintOut").PrintOut(promptUser, printerName, copies, fromPage, toPage, outputFile);
        }

        public virtual void PrintPreview()
        {
            RequireOcx("PrintPreview").PrintPreview();
        }

        public virtual void PrintPreviewExit()
        {
            RequireOcx("PrintPreviewExit").PrintPreviewExit();
        }

        /// <summary>
        /// The format and the returned content travel as VARIANTs, so their types are whatever the
        /// control accepts or hands back.
        /// </summary>
        public virtual object GetDataObjectContent(object clipFormatNameOrNumber)
        {
            return RequireOcx("GetDataObjectContent").GetDataObjectContent(clipFormatNameOrNumber);
        }

        public virtual void SetDataObjectContent(object clipFormatNameOrNumber, object dataByteArray)
        {
            RequireOcx("SetDataObjectContent").SetDataObjectContent(clipFormatNameOrNumber, dataByteArray);
        }

        protected override void CreateSink()
        {
            eventMulticaster = new AxFramerControlEventMulticaster(this);
            cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(MSFramer._DFramerCtlEvents));
        }

        protected override void DetachSink()
        {
            cookie.Disconnect();
        }

        protected override void AttachInterfaces()
        {
            // Every forwarding method later uses this cast interface.
            ocx = (MSFramer._FramerControl)GetOcx();
        }

        /// <summary>
        /// Called by the multicaster; ?. reads the event field once, so with no handler attached
        /// nothing runs and nothing throws.
        /// </summary>
        internal void RaiseOnOnSaveCompleted(object sender, _DFramerCtlEvents_OnSaveCompletedEvent e)
        {
            OnSaveCompleted?.Invoke(sender, e);
        }

        internal void RaiseOnOnPrintPreviewExit(object sender, EventArgs e)
        {
            OnPrintPreviewExit?.Invoke(sender, e);
        }

        /// <summary>
        /// Handlers may set cancel on e; the tests show that the multicaster copies that value back
        /// to the control's ref argument after this returns.
        /// </summary>
        internal void RaiseOnBeforeDocumentSaved(object sender, _DFramerCtlEvents_BeforeDocumentSavedEvent e)
        {
            BeforeDocumentSaved?.Invoke(sender, e);
        }

        internal void RaiseOnBeforeDocumentClosed(object sender, _DFramerCtlEvents_BeforeDocumentClosedEvent e)
        {
            BeforeDocumentClosed?.Invoke(sender, e);
        }

        internal void RaiseOnOnActivationChange(object sender, _DFramerCtlEvents_OnActivationChangeEvent e)
        {
            OnActivationChange?.Invoke(sender, e);
        }

        internal void RaiseOnOnDocumentClosed(object sender, EventArgs e)
        {
            OnDocumentClosed?.Invoke(sender, e);
        }

        internal void RaiseOnOnDocumentOpened(object sender, _DFramerCtlEvents_OnDocumentOpenedEvent e)
        {
            OnDocumentOpened?.Invoke(sender, e);
        }

        internal void RaiseOnOnFileCommand(object sender, _DFramerCtlEvents_OnFileCommandEvent e)
        {
            OnFileCommand?.Invoke(sender, e);
        }
    }
}
