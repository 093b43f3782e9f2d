/*
 * Tests sign-in through the ribbon: the first-use stage dialog, field checks on LoginFrm,
 * remembered logins, logout and the server refusing credentials. Ribbon controls are found by the
 * GUIDs in the constants and clicked through Addin, while a DialogDriver running LoginScript or an
 * inline script answers the dialogs the click opens. The constructor starts the server without
 * storing credentials and deletes the remembered-login file, so a login remembered by one test
 * cannot sign in the next one by itself. Several tests end by clicking Logout, since the ribbon is
 * shared by the whole collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddinUI.forms;
using AddinUI.handler;
using IAddin;
using IAddin.Stage;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace Tests
{
    [Collection("addin")]
    public class SignInTests
    {
        private const string Login = "8c48cac2-212f-44c2-9178-ba1c8a68c543";
        private const string UserSplit = "e655e622-c155-4d52-8462-8fb0db2f6a62";
        private const string Logout = "c2d7e8f9-1a3b-4c5d-8e6f-7a8b9c0d1e03";
        private const string About = "c63d9e4f-5a7b-4c8d-9e0f-3a4b5c6d7e06";

        public SignInTests()
        {
            // Reading Address only starts the server; unlike the other test classes, no
            // credentials are set here.
            var _ = Server.Address;
            Server.ConfigureGrade7Math();
            new UserConfigFile().Delete();
        }

        /// <summary>
        /// Answers LoginFrm: an empty account first, then the given credentials.
        /// </summary>
        private static Func<Form, bool> LoginScript(string user, bool remember, Action<LoginFrm> onEmpty = null)
        {
            // Per-script state: the empty-account attempt is made once, on the first LoginFrm
            // tick.
            bool triedEmpty = false;
            return form =>
            {
                // Other forms return false, so they are left alone and not recorded.
                if (!(form is LoginFrm login)) return false;
                var zh = DialogDriver.Field<TextBox>(login, "tbZH");
                var pwd = DialogDriver.Field<TextBox>(login, "tbPassWord");
                if (!triedEmpty)
                {
                    triedEmpty = true;
                    zh.Text = "";
                    // Clicking with an empty account makes the form show its validation message,
                    // which onEmpty can read before the fields are filled.
                    DialogDriver.Call(login, "btnLogin_Click", login, EventArgs.Empty);
                    onEmpty?.Invoke(login);
                    zh.Text = user;
                    // Every login made by this script uses the same fixed password.
                    pwd.Text = "123456";
                    DialogDriver.Field<CheckBox>(login, "cbAuLogin").Checked = remember;
                    DialogDriver.Call(login, "btnLogin_Click", login, EventArgs.Empty);
                }
                // Later ticks on the same login form do nothing but mark it as handled.
                return true;
            };
        }

        private static void SignInThroughRibbon(bool remember)
        {
            // The driver stays active until the click returns, answering the LoginFrm it opens.
            using (new DialogDriver(LoginScript("teacher", remember)))
                Addin.Click(Login);
        }

        [Fact]
        public void FirstUseAsksForStageAndSavesIt()
        {
            // With no stage or course stored, clicking Login is expected to open FrmConfig instead
            // of LoginFrm.
            StageConfig.Stage = null;
            StageConfig.Course = null;
            using (var driver = new DialogDriver(form =>
            {
                if (form.GetType().Name == "MessageBoxForm") { DialogDriver.Dismiss(form); return true; }
                // A LoginFrm returns true here, so it is recorded in Seen and fails the first
                // assertion below.
                if (!(form is FrmConfig config)) return form is LoginFrm;
                // Index 2 in both combos is expected to give stage 03 and grade 08, as asserted
                // below.
                DialogDriver.Field<ComboBox>(config, "cbxStage").SelectedIndex = 2;
                DialogDriver.Field<ComboBox>(config, "cbxGrade").SelectedIndex = 2;
                var course = DialogDriver.Field<ComboBox>(config, "cbxCourse");
                course.SelectedItem = course.Items.Cast<NORNELOR.Entity.ComBoxItem>().First(i => i.Name == "数学");
                DialogDriver.Call(config, "btnSave_Click", config, EventArgs.Empty);
                return true;
            }))
            {
                Addin.Click(Login);
                Assert.DoesNotContain(driver.Seen, s => s.StartsWith("LoginFrm"));
                Assert.Contains(driver.Seen, s => s.StartsWith("FrmConfig"));
            }
            Assert.Equal("03", StageConfig.Stage.ID);
            Assert.Equal("08", StageConfig.Grade.ID);
            Assert.Equal("math", StageConfig.Course.ID);
            // The choice is also written to StageConfig.json under TempFileManager.RootPath.
            Assert.Contains("\"math\"", File.ReadAllText(Path.Combine(TempFileManager.RootPath, "StageConfig.json")));
        }

        [Fact]
        public void SignInChecksFieldsThenSwitchesTheRibbon()
        {
            string emptyMessage = null;
            using (new DialogDriver(LoginScript("teacher", false, f => emptyMessage = DialogDriver.Field<Label>(f, "lbZHErr").Text)))
                Addin.Click(Login);
            // Read by onEmpty right after the empty click, before the account is filled in.
            Assert.Equal("此项不能为空！", emptyMessage);
            Assert.False(Addin.Control(Login).Visible);
            var split = (RibbonSplitButton)Addin.Control(UserSplit);
            Assert.True(split.Visible);
            // The split button shows the display name the server returns for teacher, not the
            // account.
            Assert.Equal("张老师", split.Label);
            Assert.True(Addin.Control(About).Enabled);
            // remember was false, so no login file is written.
            Assert.False(new UserConfigFile().Exists);
            // Signs out again so the shared ribbon is back in its signed-out state for the next
            // test.
            Addin.Click(Logout);
        }

        [Fact]
        public void RememberedLoginSignsInByItselfAfterFiveSeconds()
        {
            SignInThroughRibbon(remember: true);
            Addin.Click(Logout);
            // The file keeps the account but not the password in plain text.
            Assert.Contains("teacher", File.ReadAllText(new UserConfigFile().Path));
            Assert.DoesNotContain("123456", File.ReadAllText(new UserConfigFile().Path));
            var form = new LoginFrm();
            var watch = Stopwatch.StartNew();
            // No driver is running: the form signs in by itself and closes with OK after at least
            // five seconds, with the password box filled although the file lacks the plain
            // password.
            Assert.Equal(DialogResult.OK, form.ShowDialog());
            Assert.True(watch.ElapsedMilliseconds >= 5000);
            Assert.Equal("123456", DialogDriver.Field<TextBox>(form, "tbPassWord").Text);
            // The form was shown outside the ribbon click, so the shared ribbon is passed to
            // LoginHandler with false afterwards.
            LoginHandler.setRibbonButtonSwitchPic(OfficeCache.MainRibbon, false);
        }

        [Fact]
        public void LogoutClosesPanesAndRestoresSignedOutRibbon()
        {
            SignInThroughRibbon(remember: false);
            // Opens one task pane through a ribbon button whose id is not among the constants.
            Addin.Click("0f6c1d52-2b8e-4f0e-8d0e-5d1c2a7e9b01");
            Assert.Equal(1, OfficeCache.CustomTaskPanes.Count);
            var doc = OfficeCache.WordApplication.Documents.Add();
            doc.Range().InsertAfter("甲");
            var shown = new System.Collections.Generic.List<string>();
            using (new DialogDriver(f =>
            {
                if (f.GetType().Name != "MessageBoxForm") return false;
                shown.Add(DialogDriver.Field<string>(f, "msgbox_text"));
                DialogDriver.Dismiss(f);
                return true;
            }))
                DialogDriver.Call(OfficeCache.CustomTaskPanes[0].Control, "btnViewFilePath_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { doc.FullName }, shown);
            Addin.Click(Logout);
            // Logout removes every task pane and clears the stored user name.
            Assert.Equal(0, OfficeCache.CustomTaskPanes.Count);
            Assert.True(Addin.Control(Login).Visible);
            Assert.False(Addin.Control(UserSplit).Visible);
            Assert.False(Addin.Control(About).Enabled);
            Assert.Equal("", AbstractAddin.username);
        }

        [Theory]
        [InlineData("teacher", "wrong", "用户名或密码错误")]
        [InlineData("guest", "123456", "当前账户没有足够的权限登录，请联系管理员进行确认！")]
        public void GetUserInfoRefuses(string user, string password, string message)
        {
            // Stores the credentials in the static User.curLoginInfo before calling GetUserInfo,
            // without any dialog.
            User.curLoginInfo = new LoginInfo { zh = user, password = password };
            var result = new LoginHandler().GetUserInfo();
            Assert.False(result.Success);
            // Discribe carries the refusal text: a wrong password and an account without
            // permission give different messages.
            Assert.Equal(message, result.Discribe);
        }

        /// <summary>
        /// The remembered-login file that UserConfig writes.
        /// </summary>
        private class UserConfigFile
        {
            /// <summary>
            /// Stored under AppPath.TempRootPath, not the TempFileManager.RootPath used for
            /// StageConfig.json.
            /// </summary>
            public string Path => System.IO.Path.Combine(NORNELOR.Utils.AppPath.TempRootPath, "UserLoginInfo.txt");
            public bool Exists => File.Exists(Path);
            /// <summary>
            /// Does nothing when the file is absent.
            /// </summary>
            public void Delete() { if (Exists) File.Delete(Path); }
        }
    }
}
