/*
 * Tests _DFramerCtlEvents_EventProvider against an in-process connection point that records
 * advised sinks by cookie and calls them directly. One test checks that two handlers on one event
 * both run and that a cancel set by either comes back to the caller. The other checks that
 * removing a handler unadvises only its own sink and that Dispose unadvises the rest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using MSFramer;
using Xunit;

public class EventProviderTests
{
    // Stand-in for the control's connection points: keeps the advised sinks and fires on them.
    class ConnectionPoints : IConnectionPointContainer, IConnectionPoint
    {
        public readonly Dictionary<int, _DFramerCtlEvents> Sinks = new Dictionary<int, _DFramerCtlEvents>();
        int lastCookie;

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Any other interface id fails, so a provider that asks for the wrong event interface
            // fails the test.
            if (riid != typeof(_DFramerCtlEvents).GUID)
                throw new COMException("no such connection point", unchecked((int)0x80040200));
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Cookies start at 1 and rise by one per Advise; in the second test the three adds get
            // 1, 2 and 3.
            pdwCookie = ++lastCookie;
            Sinks.Add(pdwCookie, (_DFramerCtlEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            // Throwing on an unknown cookie makes any double or mistaken Unadvise fail the test.
            if (!Sinks.Remove(dwCookie))
                throw new ArgumentException("unknown cookie");
        }

        public bool FireBeforeDocumentSaved()
        {
            bool cancel = false;
            // Loops over a copy, so a sink that unadvises during the call cannot break the loop.
            // The one cancel variable passes through every sink by reference.
            foreach (_DFramerCtlEvents sink in new List<_DFramerCtlEvents>(Sinks.Values))
                sink.BeforeDocumentSaved(null, "/docs/a.docx", ref cancel);
            return cancel;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(_DFramerCtlEvents).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
    }

    [Fact]
    public void BothHandlersRunAndCancelComesBack()
    {
        ConnectionPoints control = new ConnectionPoints();
        _DFramerCtlEvents_Event events = new _DFramerCtlEvents_EventProvider(control);
        List<string> ran = new List<string>();
        events.BeforeDocumentSaved += (object document, string location, ref bool cancel) => ran.Add("first " + location);
        events.BeforeDocumentSaved += (object document, string location, ref bool cancel) => { ran.Add("second"); cancel = true; };

        Assert.True(control.FireBeforeDocumentSaved());
        Assert.Equal(new[] { "first /docs/a.docx", "second" }, ran);
    }

    [Fact]
    public void RemovingAHandlerUnadvisesIt()
    {
        ConnectionPoints control = new ConnectionPoints();
        _DFramerCtlEvents_EventProvider provider = new _DFramerCtlEvents_EventProvider(control);
        int first = 0, second = 0;
        _DFramerCtlEvents_BeforeDocumentSavedEventHandler firstHandler = (object document, string location, ref bool cancel) => first++;
        provider.BeforeDocumentSaved += firstHandler;
        provider.BeforeDocumentSaved += (object document, string location, ref bool cancel) => second++;
        provider.OnDocumentClosed += () => { };

        provider.BeforeDocumentSaved -= firstHandler;
        control.FireBeforeDocumentSaved();
        Assert.Equal(0, first);
        Assert.Equal(1, second);
        // Two sinks remain: the second BeforeDocumentSaved handler's and the OnDocumentClosed
        // one's, which counts even though that event never fires.
        Assert.Equal(2, control.Sinks.Count);

        provider.Dispose();
        Assert.Empty(control.Sinks);
    }
}
