/*
 * Checks the started add-in in several ways. It checks the ribbon before sign-in, the group a
 * plugin folder adds and the pane its button opens, and the private EAddin merge. It also checks
 * that clicks reuse one handler object per class, and the account box's validation codes. The
 * tests reach the running add-in through Addin and OfficeCache, and reach private members by
 * reflection or DialogDriver.Field. xUnit does not run tests of one collection in parallel.
 */
using System.Linq;
using AddinUI.controls;
using AddinUI.model;
using IAddin;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace Tests
{
    [Collection("addin")]
    public class AddinStartTests
    {
        /// <summary>
        /// Ids that Addin.Control looks up: the Login button and the split button that must stay
        /// hidden before sign-in.
        /// </summary>
        private const string Login = "8c48cac2-212f-44c2-9178-ba1c8a68c543";
        private const string UserSplit = "e655e622-c155-4d52-8462-8fb0db2f6a62";

        [Fact]
        public void StartBuildsTheShippedRibbonSignedOut()
        {
            Assert.NotNull(Addin.Instance);
            // Single throws unless the ribbon has exactly one tab, so this also asserts that no
            // second tab was added.
            var tab = OfficeCache.MainRibbon.Tabs.Single();
            Assert.Equal("wd_tab_b352385d-1ead-476d-9668-f9e990ff13f8", tab.Name);
            Assert.Equal("资源工具", tab.Label);
            var login = (RibbonButton)Addin.Control(Login);
            Assert.Equal("登录", login.Label);
            Assert.True(login.Visible && login.Enabled);
            var split = (RibbonSplitButton)Addin.Control(UserSplit);
            Assert.False(split.Visible);
            Assert.Equal(new[] { "文档属性", "配置", "注销" }, split.Items.Cast<RibbonButton>().Select(b => b.Label));
            // OfType<RibbonButtonImpl> leaves out split buttons, which derive from
            // RibbonControlImpl and not RibbonButtonImpl, and also the split button's own items,
            // which are not in any group's Items; only top-level plain buttons other than Login
            // must be disabled.
            var others = tab.Groups.SelectMany(g => g.Items).OfType<RibbonButtonImpl>().Where(b => b != login).ToList();
            Assert.Contains(others, b => b.Label == "关于");
            Assert.All(others, b => Assert.False(b.Enabled));
            // Every control the add-in lists carries an ERibbon in Tag, which the next test reads
            // for its folder, entry dll and click class.
            Assert.All(Addin.Controls(), c => Assert.IsType<ERibbon>(c.Tag));
        }

        [Fact]
        public void PluginGroupIsMergedIntoTheSameTabAndOtherTabsDropped()
        {
            Assert.NotNull(Addin.Instance);
            var tab = OfficeCache.MainRibbon.Tabs.Single();
            // Single on the group's items requires the plugin to add exactly one control.
            var group = tab.Groups.Single(g => g.Label == "插件组");
            var eRibbon = (ERibbon)group.Items.Single().Tag;
            Assert.Equal("TestPlugin", eRibbon.FolderName);
            Assert.Equal("TestPlugin.dll", eRibbon.EntryDll);
            Assert.Equal("TestPlugin.Handler", eRibbon.Click.ClassFullName);
            // The add-in's own controls name AddinUI.dll as entry, so EntryDll tells them apart
            // from a plugin's.
            Assert.Equal("AddinUI.dll", ((ERibbon)Addin.Control(Login).Tag).EntryDll);
            // Checked over all of Addin.Controls(), so no tab may keep a control with this name.
            Assert.DoesNotContain(Addin.Controls(), c => ((ERibbon)c.Tag).Name == "丢弃");
        }

        [Fact]
        public void PluginFolderAddsItsGroupWhoseClickOpensItsPane()
        {
            Server.SignIn();
            Server.ConfigureGrade7Math();
            var group = OfficeCache.MainRibbon.Tabs.Single().Groups.Single(g => g.Label == "试题");
            Assert.Equal(new[] { "试题导入", "试题录入", "试题库", "试卷库", "试卷上传" }, group.Items.Cast<RibbonButton>().Select(b => b.Label));
            Addin.Click("d1e2f3a4-b5c6-4d7e-8f90-a1b2c3d4e5f4");
            // The collection's Add appends, so the pane the click opened is the last one.
            var pane = OfficeCache.CustomTaskPanes[OfficeCache.CustomTaskPanes.Count - 1];
            Assert.Equal("试卷库", pane.Title);
            Assert.Equal(330, pane.Width);
            Assert.True(pane.Visible);
            Assert.IsType<DocxParse.controls.UCPapers>(pane.Control);
            // Removed so the pane does not stay in the shared collection for later tests.
            OfficeCache.CustomTaskPanes.Remove(pane);
        }

        [Fact]
        public void MergeTakesAddinsWithoutTabs()
        {
            // EAddin and its non-public Merge are reached by reflection, starting from ERibbon's
            // assembly.
            var type = typeof(ERibbon).Assembly.GetType("AddinUI.model.EAddin");
            // Reads the XML into a DataSet and returns what Get gives for it on a new EAddin.
            object Load(string xml)
            {
                var ds = new System.Data.DataSet();
                ds.ReadXml(new System.IO.StringReader(xml));
                return type.GetMethod("Get").Invoke(System.Activator.CreateInstance(type), new object[] { ds });
            }
            // Wraps plugin in a List<EAddin>, runs Merge on addin, which changes addin itself, and
            // returns addin's Tabs.
            System.Collections.ICollection Merge(object addin, object plugin)
            {
                var plugins = (System.Collections.IList)System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(type));
                plugins.Add(plugin);
                type.GetMethod("Merge", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(addin, new object[] { plugins });
                return (System.Collections.ICollection)type.GetProperty("Tabs").GetValue(addin);
            }
            const string noTab = "<config><addin entrydll=\"NoTab.dll\" /></config>";
            var main = Load(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TestPlugin/addin.xml")));
            // Merging a tabless add-in into the TestPlugin configuration gives two tabs; that
            // same, already merged configuration merged into a tabless add-in leaves its Tabs
            // empty.
            Assert.Equal(2, Merge(main, Load(noTab)).Count);
            Assert.Empty(Merge(Load(noTab), main));
        }

        [Fact]
        public void ClicksOfOneClassReachOneInstance()
        {
            // The private _handlers dictionary, keyed by full class name, is read before any
            // click, so it must be the very dictionary the add-in fills.
            var handlers = DialogDriver.Field<System.Collections.Generic.Dictionary<string, object>>(Addin.Instance, "_handlers");
            Addin.Click("b52c8d3e-4f6a-4b7c-8d9e-2f3a4b5c6d05");
            var user = handlers["AddinUI.handler.User"];
            // The second click on the same control must find and reuse the object the first click
            // stored.
            Addin.Click("b52c8d3e-4f6a-4b7c-8d9e-2f3a4b5c6d05");
            Assert.IsType<AddinUI.handler.User>(user);
            Assert.Same(user, handlers["AddinUI.handler.User"]);
        }

        [Fact]
        public void CommonValidatingCodes()
        {
            var box = new CLAccountTextBox();
            // An empty box gives code 201, whose message GetMsg returns; any text, here teacher,
            // gives 200.
            Assert.Equal("201", box.CommonValidating());
            Assert.Equal("此项不能为空！", CLValidateConstants.GetMsg("201"));
            box.Text = "teacher";
            Assert.Equal("200", box.CommonValidating());
        }
    }
}
