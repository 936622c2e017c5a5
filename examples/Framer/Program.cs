using System;
using System.ComponentModel;
using System.Windows.Forms;
using AxMSFramer;

// Opens the document named on the command line in the framer control and shows in the title
// when a document is opened or saved.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Form form = new Form { Text = "Framer example", Width = 800, Height = 600 };
        AxFramerControl framer = new AxFramerControl { Dock = DockStyle.Fill };
        ((ISupportInitialize)framer).BeginInit();
        form.Controls.Add(framer);
        ((ISupportInitialize)framer).EndInit();
        framer.OnDocumentOpened += (sender, e) => form.Text = "Opened " + e.file;
        framer.OnSaveCompleted += (sender, e) => form.Text = "Saved " + e.fullFileLocation;
        if (args.Length > 0)
        {
            form.Shown += (sender, e) => framer.Open(args[0]);
        }
        Application.Run(form);
    }
}
