// Stand-in for Word starting with the add-in loaded: creates the Word stand-in's application,
// loads and starts the add-in, opens the files named on the command line (or a new document) in
// document windows, and runs until the last window is closed.
using System;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            var application = Start(args);
            bool quit = false;
            application.Quit += () =>
            {
                quit = true;
                System.Windows.Forms.Application.ExitThread();
            };
            // As in Word, an add-in's failure is reported and the program goes on: one in a
            // window's handler through ThreadException, one in the add-in's key filter, which runs
            // outside any window, by leaving Run.
            System.Windows.Forms.Application.ThreadException += (sender, e) => Console.Error.WriteLine(e.Exception);
            while (!quit)
            {
                try
                {
                    System.Windows.Forms.Application.Run();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
        }

        /// <summary>
        /// Word's start, up to the message loop.
        /// </summary>
        public static Word.Application Start(string[] files)
        {
            var application = new Word.Application();
            new UseTermWordAddin.ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), application).Load(application);
            foreach (var file in files)
            {
                object fileName = file, visible = true, missing = Type.Missing;
                application.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
            }
            if (files.Length == 0)
                application.Documents.Add();
            return application;
        }
    }
}
