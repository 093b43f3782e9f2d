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

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        public static void Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }
}
