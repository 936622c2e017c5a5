/*
 * Receives each callback of the control's _DFramerCtlEvents interface, packs its arguments into an
 * event-argument object and hands it to the matching Raise method on the owning AxFramerControl,
 * with that control as sender. Callbacks that carry a ref cancel flag copy the value back after
 * the handlers run, so a handler's decision reaches the control.
 */
using System;
using System.Windows.Forms;
using AxHost = System.Windows.Forms.AxHost;
using Microsoft.Win32;

namespace AxMSFramer
{
	/// <summary>
	/// Wrapper class which relay any ActiveX events fired.
	/// </summary>
	public class AxFramerControlEventMulticaster : MSFramer._DFramerCtlEvents
	{
		/// <summary>
		/// The control whose Raise methods receive every relayed event; it is set once, by the
		/// constructor.
		/// </summary>
		private AxFramerControl parent;

		public AxFramerControlEventMulticaster(AxFramerControl parent)
		{
			this.parent = parent;
		}


		public virtual void OnSaveCompleted(System.Object document, System.String docName, System.String fullFileLocation)
		{
			_DFramerCtlEvents_OnSaveCompletedEvent e = new _DFramerCtlEvents_OnSaveCompletedEvent(document, docName, fullFileLocation);
			parent.RaiseOnOnSaveCompleted(parent, e);
		}


		public virtual void OnPrintPreviewExit()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnOnPrintPreviewExit(parent, e);
		}


		public virtual void BeforeDocumentSaved(System.Object document, System.String location, ref bool cancel)
		{
			// The incoming cancel value seeds e.cancel, so handlers see what the control passed in
			// and may change it.
			_DFramerCtlEvents_BeforeDocumentSavedEvent e = new _DFramerCtlEvents_BeforeDocumentSavedEvent(document, location, cancel);
			parent.RaiseOnBeforeDocumentSaved(parent, e);
			// Writing e.cancel back through the ref parameter returns the handlers' choice to the
			// control; without this step a handler's change would be lost.
			cancel = e.cancel;
		}


		public virtual void BeforeDocumentClosed(System.Object document, ref bool cancel)
		{
			_DFramerCtlEvents_BeforeDocumentClosedEvent e = new _DFramerCtlEvents_BeforeDocumentClosedEvent(document, cancel);
			parent.RaiseOnBeforeDocumentClosed(parent, e);
			cancel = e.cancel;
		}


		public virtual void OnActivationChange(System.Boolean fGoingActive)
		{
			_DFramerCtlEvents_OnActivationChangeEvent e = new _DFramerCtlEvents_OnActivationChangeEvent(fGoingActive);
			parent.RaiseOnOnActivationChange(parent, e);
		}


		public virtual void OnDocumentClosed()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnOnDocumentClosed(parent, e);
		}


		public virtual void OnDocumentOpened(System.String file, System.Object document)
		{
			_DFramerCtlEvents_OnDocumentOpenedEvent e = new _DFramerCtlEvents_OnDocumentOpenedEvent(file, document);
			parent.RaiseOnOnDocumentOpened(parent, e);
		}


		public virtual void OnFileCommand(MSFramer.msFileCommandType item, ref bool cancel)
		{
			_DFramerCtlEvents_OnFileCommandEvent e = new _DFramerCtlEvents_OnFileCommandEvent(item, cancel);
			parent.RaiseOnOnFileCommand(parent, e);
			// Same copy-back as in the save and close callbacks.
			cancel = e.cancel;
		}
	}
}
