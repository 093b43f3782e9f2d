using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinUI;
using IAddin;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;

namespace Tests
{
    /// <summary>
    /// The add-in started once per run, as the host starts it (MainButtonManager keeps the first control per id).
    /// </summary>
    public static class Addin
    {
        private static readonly Lazy<ThisAddIn> _addin = new Lazy<ThisAddIn>(() =>
        {
            var addin = new ThisAddIn { Application = new ApplicationClass(), CustomTaskPanes = new CustomTaskPaneCollection() };
            addin.CreateRibbon();
            addin.Start();
            return addin;
        });

        public static ThisAddIn Instance => _addin.Value;

        public static IEnumerable<RibbonControl> Controls()
        {
            var _ = Instance;
            foreach (var item in OfficeCache.MainRibbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items))
            {
                yield return item;
                if (item is RibbonSplitButton split)
                    foreach (var sub in split.Items) yield return sub;
            }
        }

        public static RibbonControl Control(string guid) => Controls().First(c => c.Id.Contains(guid.Replace("-", "")));

        public static void Click(string guid)
        {
            var control = Control(guid);
            if (control is RibbonButton button) button.PerformClick();
            else ((RibbonSplitButton)control).PerformClick();
        }
    }

    /// <summary>
    /// Answers the modal dialogs that a job opens: each tick hands the newest open form to the script,
    /// which returns true once it has dealt with that form.
    /// </summary>
    public sealed class DialogDriver : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 200 };
        public readonly List<string> Seen = new List<string>();

        public DialogDriver(Func<Form, bool> script)
        {
            _timer.Tick += (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null) return;
                string text = form.GetType().Name + ":" + form.Text;
                if (script(form) && (Seen.Count == 0 || Seen.Last() != text)) Seen.Add(text);
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();

        /// <summary>
        /// Closes a form on its own thread (a message box shown from a worker thread must not be closed from the test's thread).
        /// </summary>
        public static void Dismiss(Form form) => form.BeginInvoke(new Action(form.Close));

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        public static void Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }
}

namespace Tests
{
    /// <summary>
    /// The resource-server stand-in, started once per run on a free loopback port with an empty store.
    /// </summary>
    public static class Server
    {
        private static readonly System.Lazy<string> _address = new System.Lazy<string>(() =>
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string bin = System.AppDomain.CurrentDomain.BaseDirectory;
            string store = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "store" + System.Guid.NewGuid().ToString("N"));
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", System.IO.Path.Combine(bin, "ResourceServer.exe"), port, System.IO.Path.Combine(bin, "data.json"), store))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Read on a thread of its own: a pool thread blocked on the pipe starves Mono's small thread pool.
            new System.Threading.Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            _process = process;
            for (int i = 0; i < 100; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
            string address = "http://127.0.0.1:" + port;
            NORNELOR.Utils.Config.OpenApiConfig.ServerAddress = address;
            return address;
        });

        private static System.Diagnostics.Process _process;

        public static string Address => _address.Value;

        public static void Stop()
        {
            if (_process != null && !_process.HasExited) _process.Kill();
        }

        /// <summary>
        /// The stage, grade and subject that FrmConfig would save: 初中, 七年级, 数学.
        /// </summary>
        public static void ConfigureGrade7Math()
        {
            IAddin.Stage.StageConfig.Stage = new IAddin.Stage.StageItem { ID = "03", Name = "初中" };
            IAddin.Stage.StageConfig.Grade = new IAddin.Stage.StageItem { ID = "08", Name = "七年级" };
            IAddin.Stage.StageConfig.Course = new IAddin.Stage.StageItem { ID = "math", Name = "数学" };
        }

        /// <summary>
        /// Credentials for the calls that need a signed-in user.
        /// </summary>
        public static void SignIn(string user = "teacher", string password = "123456")
        {
            var _ = Address;
            NORNELOR.Utils.Config.OpenApiConfig.ResourceUserName = user;
            NORNELOR.Utils.Config.OpenApiConfig.ResourceUserPwd = password;
        }
    }
}

namespace Tests
{
    /// <summary>
    /// Every test class runs in this one collection: the ribbon and the server are shared, and the server stops at the end.
    /// </summary>
    [Xunit.CollectionDefinition("addin")]
    public class AddinCollection : Xunit.ICollectionFixture<AddinCollection.Fixture>
    {
        public class Fixture : System.IDisposable
        {
            public void Dispose() => Server.Stop();
        }
    }
}
