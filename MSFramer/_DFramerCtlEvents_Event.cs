/*
 * Declares the control's events as .NET events, with one delegate per event matching the
 * _DFramerCtlEvents signatures. Handlers added through this interface reach the control by way of
 * the provider that the ComEventInterface attribute names.
 */
using System.Runtime.InteropServices;

namespace MSFramer
{
    // _DFramerCtlEvents_Event: the control's events as .NET events. The runtime hands each add and
    // remove to _DFramerCtlEvents_EventProvider, which connects sinks to the control.
    [ComEventInterface(typeof(_DFramerCtlEvents), typeof(_DFramerCtlEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DFramerCtlEvents_Event
    {
        event _DFramerCtlEvents_OnFileCommandEventHandler OnFileCommand;
        event _DFramerCtlEvents_OnDocumentOpenedEventHandler OnDocumentOpened;
        event _DFramerCtlEvents_OnDocumentClosedEventHandler OnDocumentClosed;
        event _DFramerCtlEvents_OnActivationChangeEventHandler OnActivationChange;
        event _DFramerCtlEvents_BeforeDocumentClosedEventHandler BeforeDocumentClosed;
        event _DFramerCtlEvents_BeforeDocumentSavedEventHandler BeforeDocumentSaved;
        event _DFramerCtlEvents_OnPrintPreviewExitEventHandler OnPrintPreviewExit;
        event _DFramerCtlEvents_OnSaveCompletedEventHandler OnSaveCompleted;
    }

    /// <summary>
    /// Cancel is passed by reference, so a handler can set it to true to refuse the command and the
    /// control sees the value once the handlers return.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnFileCommandEventHandler(msFileCommandType Item, ref bool Cancel);

    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnDocumentOpenedEventHandler(string File, object Document);

    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnDocumentClosedEventHandler();

    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnActivationChangeEventHandler(bool fGoingActive);

    /// <summary>
    /// As with OnFileCommand, setting Cancel refuses the close. When several handlers run, a true
    /// set by any one of them reaches the caller, as EventProviderTests shows for saving.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_BeforeDocumentClosedEventHandler(object Document, ref bool Cancel);

    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_BeforeDocumentSavedEventHandler(object Document, string Location, ref bool Cancel);

    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnPrintPreviewExitEventHandler();

    /// <summary>
    /// Carries the saved document, its name and its full location, in the order the relay call in
    /// the wrapper tests passes them.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DFramerCtlEvents_OnSaveCompletedEventHandler(object Document, string DocName, string FullFileLocation);
}
