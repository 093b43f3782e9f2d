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
            Application.EnableVisualStyles();
            Application.Run(new HostForm(Path.GetFullPath(addinDir), document == null ? null : Path.GetFullPath(document)));
        }
    }
}
