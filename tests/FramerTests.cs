/*
 * Tests AxFramerControl by calling an AxFramerControlEventMulticaster directly, so no ActiveX
 * control is created. The tests check that each control event reaches the wrapper's handlers with
 * the wrapper as sender and the event's values on e. They check that cancel flags set by handlers
 * come back through the ref arguments, and that methods throw while the wrapper has no control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AxMSFramer;
using MSFramer;
using Xunit;

public class AxFramerControlTests
{
    [Fact]
    public void ControlEventsReachTheWrappersHandlersWithTheWrapperAsSender()
    {
        using (AxFramerControl wrapper = new AxFramerControl())
        {
            // Built the same way CreateSink builds it, with this wrapper as its target.
            AxFramerControlEventMulticaster relay = new AxFramerControlEventMulticaster(wrapper);
            object document = new object();
            List<string> seen = new List<string>();
            wrapper.OnSaveCompleted += (sender, e) =>
            {
                Assert.Same(wrapper, sender);
                Assert.Same(document, e.document);
                seen.Add(e.docName + " " + e.fullFileLocation);
            };
            wrapper.OnDocumentOpened += (sender, e) => seen.Add(sender == wrapper && e.document == document ? "opened " + e.file : "wrong");
            wrapper.OnActivationChange += (sender, e) => seen.Add(sender == wrapper ? "active " + e.fGoingActive : "wrong");
            wrapper.OnDocumentClosed += (sender, e) => seen.Add(sender == wrapper ? "closed" : "wrong");
            wrapper.OnPrintPreviewExit += (sender, e) => seen.Add(sender == wrapper ? "preview exit" : "wrong");

            relay.OnDocumentOpened("a.docx", document);
            relay.OnSaveCompleted(document, "a.docx", "/docs/a.docx");
            relay.OnActivationChange(true);
            relay.OnPrintPreviewExit();
            relay.OnDocumentClosed();

            Assert.Equal(new[] { "opened a.docx", "a.docx /docs/a.docx", "active True", "preview exit", "closed" }, seen);
        }
    }

    [Fact]
    public void HandlersCancelSavingClosingAndFileCommandsAndTheControlsValueStandsOtherwise()
    {
        using (AxFramerControl wrapper = new AxFramerControl())
        {
            AxFramerControlEventMulticaster relay = new AxFramerControlEventMulticaster(wrapper);
            bool veto = true;
            msFileCommandType item = (msFileCommandType)3;
            wrapper.BeforeDocumentSaved += (sender, e) => { if (veto) e.cancel = true; };
            wrapper.BeforeDocumentClosed += (sender, e) => { if (veto) e.cancel = true; };
            wrapper.OnFileCommand += (sender, e) => { Assert.Equal(item, e.item); if (veto) e.cancel = true; };

            // All three flags start false; with veto on, each handler sets e.cancel and the relay
            // copies it back.
            bool saveCancel = false, closeCancel = false, commandCancel = false;
            relay.BeforeDocumentSaved(null, "/docs/a.docx", ref saveCancel);
            relay.BeforeDocumentClosed(null, ref closeCancel);
            relay.OnFileCommand(item, ref commandCancel);
            Assert.True(saveCancel && closeCancel && commandCancel);

            // With veto off the handlers leave e.cancel alone. The flags are still true from the
            // first round and they stay true, which shows that e.cancel starts from the value
            // passed in.
            veto = false;
            relay.BeforeDocumentSaved(null, "/docs/a.docx", ref saveCancel);
            relay.BeforeDocumentClosed(null, ref closeCancel);
            relay.OnFileCommand(item, ref commandCancel);
            Assert.True(saveCancel && closeCancel && commandCancel);
        }
    }

    [Fact]
    public void MethodsThrowWhileThereIsNoControl()
    {
        using (AxFramerControl wrapper = new AxFramerControl())
        {
            // A wrapper that has only been constructed has no ocx, so RequireOcx throws before
            // Open reaches any control.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => wrapper.Open("a.docx"));
        }
    }
}
