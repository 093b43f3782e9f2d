// Stand-in for Word itself, as a program: WordHost.exe [--addin <add-in folder>] [document.docx]
using System;
using System.IO;
using System.Windows.Forms;

namespace WordHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string addinDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "addin"), document = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--addin" && i + 1 < args.Length) addinDir = args[++i];
                else document = args[i];
            }
            // Under Mono a WinForms context installed on a pool thread (a message box shown from a worker) stays on that
            // thread and swallows later HTTP continuations; the add-in's code posts to the UI with (Begin)Invoke only.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Application.EnableVisualStyles();
            Application.Run(new HostForm(Path.GetFullPath(addinDir), document == null ? null : Path.GetFullPath(document)));
        }
    }
}
