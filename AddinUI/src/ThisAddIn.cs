/*
 * Builds the Word ribbon from the add-in's own addin.xml merged with the addin.xml found in each
 * direct subfolder, then sends each button click to a class and method named in that button's
 * configuration. CreateRibbon first stores the Word application, the task panes and the ribbon in
 * OfficeCache, so code reached from a click can use them. The Startup handler then works on that
 * cached ribbon and leaves only the login button visible. On first use, OnClick loads the entry
 * assembly and creates one instance per configured class. That instance is reused, so state kept
 * in it survives between clicks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using AddinUI.handler;
using AddinUI.model;
using IAddin;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;

namespace AddinUI
{
    /// <summary>
    /// Word加载的加载项：缓存Word对象，按addin.xml及各插件目录下的addin.xml创建功能区，
    /// 按配置把按钮的点击分发到入口DLL中的类和方法，启动时为未登录状态
    /// </summary>
    public class ThisAddIn : AddInBase
    {
        /// <summary>
        /// These IDs are handed to MainButtonManager: at startup the login button is shown and the
        /// user button is hidden.
        /// </summary>
        private const string LoginButtonId = "8c48cac2-212f-44c2-9178-ba1c8a68c543";
        private const string UserButtonId = "e655e622-c155-4d52-8462-8fb0db2f6a62";
        private const string ConfigFile = "addin.xml";

        /// <summary>
        /// 每个类一个实例（User在实例中保存登录状态）
        /// </summary>
        private readonly Dictionary<string, object> _handlers = new Dictionary<string, object>();
        /// <summary>
        /// Folder of this assembly; addin.xml files, plugin folders and entry DLLs are all found
        /// relative to it.
        /// </summary>
        private readonly string _folder = Path.GetDirectoryName(typeof(ThisAddIn).Assembly.Location);

        /// <summary>
        /// The resolve handler is attached in the constructor, before OnClick can load any plugin
        /// assembly.
        /// </summary>
        public ThisAddIn()
        {
            // 插件目录中的DLL从加载项目录解析依赖，与加载项共用同一份IAddin、NORNELOR
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromAddinFolder;
            Startup += (s, e) =>
            {
                // Relies on OfficeCache.MainRibbon, which CreateRibbon sets.
                LoginHandler.setRibbonButtonSwitchPic(OfficeCache.MainRibbon, false);
                MainButtonManager.Hide(UserButtonId);
                MainButtonManager.Show(LoginButtonId);
            };
        }

        public override RibbonBase CreateRibbon()
        {
            OfficeCache.WordApplication = Application;
            OfficeCache.CustomTaskPanes = CustomTaskPanes;
            RibbonBase ribbon = new RibbonBase();
            OfficeCache.MainRibbon = ribbon;

            EAddin addin = Load(Path.Combine(_folder, ConfigFile));
            IList<EAddin> plugins = new List<EAddin>();
            // Subfolders are read in path order, and folders without an addin.xml are skipped.
            foreach (string dir in Directory.GetDirectories(_folder).OrderBy(d => d))
            {
                if (File.Exists(Path.Combine(dir, ConfigFile)))
                {
                    EAddin plugin = Load(Path.Combine(dir, ConfigFile));
                    // Only the bare folder name is kept, e.g. "Docx" for "...\Docx"; OnClick joins
                    // it back onto _folder to find the entry DLL.
                    plugin.FolderName = Path.GetFileName(dir);
                    plugins.Add(plugin);
                }
            }
            addin.Merge(plugins);

            foreach (ETab eTab in addin.Tabs)
            {
                RibbonTab tab = ribbon.Factory.CreateRibbonTab();
                tab.Name = "wd_tab_" + eTab.Id;
                tab.Label = eTab.DisplayName;
                foreach (EGroup eGroup in eTab.Groups)
                {
                    RibbonGroup group = ribbon.Factory.CreateRibbonGroup();
                    // Format "N" writes the GUID as 32 hex digits without hyphens, so control
                    // names contain no "-".
                    group.Name = "wd_group_" + eGroup.Id.ToString("N");
                    group.Label = eGroup.DisplayName;
                    foreach (ERibbon eRibbon in eGroup.Ribbons)
                    {
                        group.Items.Add(CreateControl(ribbon.Factory, eRibbon));
                    }
                    tab.Groups.Add(group);
                }
                ribbon.Tabs.Add(tab);
            }
            return ribbon;
        }

        private static EAddin Load(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            return new EAddin().Get(ds);
        }

        /// <summary>
        /// 有子按钮的为拆分按钮，否则为按钮；Tag为其ERibbon，Id中含去掉“-”的GUID
        /// </summary>
        private RibbonControl CreateControl(RibbonFactory factory, ERibbon eRibbon)
        {
            RibbonControl control;
            // A name missing from Resources, or an object that is not an image, gives null through
            // "as", so the control shows no picture instead of failing.
            System.Drawing.Image image = string.IsNullOrEmpty(eRibbon.Image) ? null
                : Properties.Resources.ResourceManager.GetObject(eRibbon.Image) as System.Drawing.Image;
            // This recurses: each child ERibbon becomes an item of the split button, with its own
            // OnClick handler and registration.
            if (eRibbon.Ribbons.Count > 0)
            {
                RibbonSplitButton split = factory.CreateRibbonSplitButton();
                split.Label = eRibbon.Name;
                split.Image = image;
                split.Click += OnClick;
                foreach (ERibbon sub in eRibbon.Ribbons)
                {
                    split.Items.Add(CreateControl(factory, sub));
                }
                control = split;
            }
            else
            {
                RibbonButton button = factory.CreateRibbonButton();
                button.Label = eRibbon.Name;
                button.Image = image;
                button.Click += OnClick;
                control = button;
            }
            control.Name = "wd_btn_" + eRibbon.Id.ToString("N");
            // The Tag carries the ERibbon, so OnClick can read the click configuration from the
            // sender alone.
            control.Tag = eRibbon;
            MainButtonManager.Add(control);
            return control;
        }

        private void OnClick(object sender, RibbonControlEventArgs e)
        {
            ERibbon eRibbon = (ERibbon)((RibbonControl)sender).Tag;
            // Buttons with no class configured do nothing when clicked.
            if (eRibbon.Click == null || string.IsNullOrEmpty(eRibbon.Click.ClassFullName))
            {
                return;
            }
            object handler;
            // Handlers are cached by class full name only, so two buttons that name the same class
            // share one instance even if their EntryDll differs.
            if (!_handlers.TryGetValue(eRibbon.Click.ClassFullName, out handler))
            {
                // 已加载的同一程序集（如AddinUI自身）不再加载
                string path = Path.Combine(_folder, eRibbon.FolderName ?? "", eRibbon.EntryDll);
                // GetAssemblyName reads the assembly's identity without loading it, so an assembly
                // already in the domain with the same full name is reused instead of being loaded
                // again.
                string fullName = AssemblyName.GetAssemblyName(path).FullName;
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == fullName)
                    ?? Assembly.LoadFrom(path);
                // With throwOnError true, an unknown type throws; the exception reaches the caller
                // and nothing is cached.
                handler = Activator.CreateInstance(assembly.GetType(eRibbon.Click.ClassFullName, true));
                _handlers[eRibbon.Click.ClassFullName] = handler;
            }
            try
            {
                // The method is found by name alone and receives (sender, e); if the name is not
                // found, GetMethod returns null and the call throws.
                handler.GetType().GetMethod(eRibbon.Click.MethodName).Invoke(handler, new object[] { sender, e });
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception with its original stack trace instead of
                // the reflection wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>
        /// Matches on simple name only, so any loaded assembly with that name is returned whatever
        /// its version; otherwise the handler loads name.dll from the add-in folder, or returns
        /// null so the runtime reports the failure.
        /// </summary>
        private Assembly ResolveFromAddinFolder(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
            string path = Path.Combine(_folder, name + ".dll");
            return loaded ?? (File.Exists(path) ? Assembly.LoadFrom(path) : null);
        }
    }
}
