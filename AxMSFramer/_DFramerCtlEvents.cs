/*
 * Defines data holders for the framer control's events, plus one delegate type per holder that
 * takes a sender object and the matching holder. Whoever raises an event builds a holder through
 * its constructor, which copies each argument into a public field of the same name. It then passes
 * the holder to the subscribed handlers. The holders are classes, so every handler receives the
 * same instance. Because the fields are writable, a change such as setting cancel is visible to
 * the raiser afterwards.
 */
namespace AxMSFramer
{
    public class _DFramerCtlEvents_OnSaveCompletedEvent
    {
        /// <summary>
        /// Typed as object, so handlers must cast it before using any document-specific members.
        /// </summary>
        public object document;
        public string docName;
        public string fullFileLocation;
        
        public _DFramerCtlEvents_OnSaveCompletedEvent(object document, string docName, string fullFileLocation)
        {
            this.document = document;
            this.docName = docName;
            this.fullFileLocation = fullFileLocation;
        }
    }
    public class _DFramerCtlEvents_BeforeDocumentSavedEvent
    {
        public object document;
        public string location;
        /// <summary>
        /// Starts as the constructor argument; handlers may overwrite it on this shared instance.
        /// </summary>
        public bool cancel;
        
        public _DFramerCtlEvents_BeforeDocumentSavedEvent(object document, string location, bool cancel)
        {
            this.document = document;
            this.location = location;
            this.cancel = cancel;
        }
    }
    public class _DFramerCtlEvents_BeforeDocumentClosedEvent
    {
        public object document;
        /// <summary>
        /// Like the save holder's cancel, this is a writable field shared by all handlers of one
        /// raise.
        /// </summary>
        public bool cancel;
        
        public _DFramerCtlEvents_BeforeDocumentClosedEvent(object document, bool cancel)
        {
            this.document = document;
            this.cancel = cancel;
        }
    }
    public class _DFramerCtlEvents_OnActivationChangeEvent
    {
        public bool fGoingActive;
        
        public _DFramerCtlEvents_OnActivationChangeEvent(bool fGoingActive)
        {
            this.fGoingActive = fGoingActive;
        }
    }
    public class _DFramerCtlEvents_OnDocumentOpenedEvent
    {
        public string file;
        public object document;
        
        public _DFramerCtlEvents_OnDocumentOpenedEvent(string file, object document)
        {
            this.file = file;
            this.document = document;
        }
    }
    public class _DFramerCtlEvents_OnFileCommandEvent
    {
        /// <summary>
        /// An enumeration value from the MSFramer namespace, stored exactly as passed to the
        /// constructor.
        /// </summary>
        public MSFramer.msFileCommandType item;
        public bool cancel;
        
        public _DFramerCtlEvents_OnFileCommandEvent(MSFramer.msFileCommandType item, bool cancel)
        {
            this.item = item;
            this.cancel = cancel;
        }
    }
    /// <summary>
    /// Handlers for an event must match its delegate, taking an object sender and the corresponding
    /// holder class.
    /// </summary>
    public delegate void _DFramerCtlEvents_OnSaveCompletedEventHandler(object sender, _DFramerCtlEvents_OnSaveCompletedEvent e);
    
    public delegate void _DFramerCtlEvents_BeforeDocumentSavedEventHandler(object sender, _DFramerCtlEvents_BeforeDocumentSavedEvent e);
    
    public delegate void _DFramerCtlEvents_BeforeDocumentClosedEventHandler(object sender, _DFramerCtlEvents_BeforeDocumentClosedEvent e);
    
    public delegate void _DFramerCtlEvents_OnActivationChangeEventHandler(object sender, _DFramerCtlEvents_OnActivationChangeEvent e);
    
    public delegate void _DFramerCtlEvents_OnDocumentOpenedEventHandler(object sender, _DFramerCtlEvents_OnDocumentOpenedEvent e);

    public delegate void _DFramerCtlEvents_OnFileCommandEventHandler(object sender, _DFramerCtlEvents_OnFileCommandEvent e);
}
