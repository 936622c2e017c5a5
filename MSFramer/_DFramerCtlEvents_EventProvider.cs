/*
 * Connects .NET handlers to the control's connection point, with one sink per handler. Each add
 * looks up the _DFramerCtlEvents connection point once, places the handler in a new sink helper,
 * advises that sink and keeps it, with its cookie, in m_aEventSinkHelpers. Each remove finds the
 * sink that holds an equal handler and unadvises its cookie. Dispose unadvises every sink still
 * listed. All three hold a lock on the list, so adds and removes on several threads do not
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace MSFramer
{
    // _DFramerCtlEvents_EventProvider: created by the runtime with the control object. Each
    // handler added gets a sink helper of its own, advised on the control's _DFramerCtlEvents
    // connection point, so handlers on one event don't overwrite each other.
    internal sealed class _DFramerCtlEvents_EventProvider : _DFramerCtlEvents_Event, IDisposable
    {
        /// <summary>
        /// The cast in the constructor fails at once if the object offers no connection points.
        /// </summary>
        private readonly IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Looked up on the first add and kept from then on; it stays null while no handler has
        /// been added.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// One entry per added handler, in the order added; also the lock object for every change.
        /// </summary>
        private readonly List<_DFramerCtlEvents_SinkHelper> m_aEventSinkHelpers = new List<_DFramerCtlEvents_SinkHelper>();

        public _DFramerCtlEvents_EventProvider(object obj)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)obj;
        }

        /// <summary>
        /// hold stores the handler in the new sink before Advise, so the sink is complete by the
        /// time the control can call it. If FindConnectionPoint or Advise throws, the sink never
        /// enters the list.
        /// </summary>
        private void Advise(Action<_DFramerCtlEvents_SinkHelper> hold)
        {
            lock (m_aEventSinkHelpers)
            {
                if (m_ConnectionPoint == null)
                {
                    Guid iid = typeof(_DFramerCtlEvents).GUID;
                    m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
                }
                _DFramerCtlEvents_SinkHelper sink = new _DFramerCtlEvents_SinkHelper();
                hold(sink);
                // The cookie is kept on the sink itself, so Unadvise and Dispose can hand the same
                // number back.
                m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
                m_aEventSinkHelpers.Add(sink);
            }
        }

        private void Unadvise(Delegate handler, Func<_DFramerCtlEvents_SinkHelper, Delegate> held)
        {
            lock (m_aEventSinkHelpers)
            {
                // Matches on delegate equality and takes the first match, so a handler added twice
                // has to be removed twice. A null handler, or one that was never added, changes
                // nothing.
                int i = handler == null ? -1 : m_aEventSinkHelpers.FindIndex(sink => handler.Equals(held(sink)));
                if (i < 0)
                {
                    return;
                }
                // Unadvise runs before RemoveAt, so if the control's Unadvise throws, the sink
                // stays listed and its cookie stays known.
                m_ConnectionPoint.Unadvise(m_aEventSinkHelpers[i].m_dwCookie);
                m_aEventSinkHelpers.RemoveAt(i);
            }
        }

        public event _DFramerCtlEvents_OnFileCommandEventHandler OnFileCommand
        {
            // Each event stores its handler in its own sink field, and remove reads that same
            // field back through held.
            add { Advise(sink => sink.m_OnFileCommandDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnFileCommandDelegate); }
        }

        public event _DFramerCtlEvents_OnDocumentOpenedEventHandler OnDocumentOpened
        {
            add { Advise(sink => sink.m_OnDocumentOpenedDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnDocumentOpenedDelegate); }
        }

        public event _DFramerCtlEvents_OnDocumentClosedEventHandler OnDocumentClosed
        {
            add { Advise(sink => sink.m_OnDocumentClosedDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnDocumentClosedDelegate); }
        }

        public event _DFramerCtlEvents_OnActivationChangeEventHandler OnActivationChange
        {
            add { Advise(sink => sink.m_OnActivationChangeDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnActivationChangeDelegate); }
        }

        public event _DFramerCtlEvents_BeforeDocumentClosedEventHandler BeforeDocumentClosed
        {
            add { Advise(sink => sink.m_BeforeDocumentClosedDelegate = value); }
            remove { Unadvise(value, sink => sink.m_BeforeDocumentClosedDelegate); }
        }

        public event _DFramerCtlEvents_BeforeDocumentSavedEventHandler BeforeDocumentSaved
        {
            add { Advise(sink => sink.m_BeforeDocumentSavedDelegate = value); }
            remove { Unadvise(value, sink => sink.m_BeforeDocumentSavedDelegate); }
        }

        public event _DFramerCtlEvents_OnPrintPreviewExitEventHandler OnPrintPreviewExit
        {
            add { Advise(sink => sink.m_OnPrintPreviewExitDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnPrintPreviewExitDelegate); }
        }

        public event _DFramerCtlEvents_OnSaveCompletedEventHandler OnSaveCompleted
        {
            add { Advise(sink => sink.m_OnSaveCompletedDelegate = value); }
            remove { Unadvise(value, sink => sink.m_OnSaveCompletedDelegate); }
        }

        public void Dispose()
        {
            lock (m_aEventSinkHelpers)
            {
                // With no handler ever added the list is empty, so this loop never touches the
                // null m_ConnectionPoint. After Dispose, a later remove finds nothing.
                foreach (_DFramerCtlEvents_SinkHelper sink in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                }
                m_aEventSinkHelpers.Clear();
            }
        }
    }
}
