/*
 * Ribbon click handlers for logging in and out, settings, update, help and about dialogs, plus
 * storage of saved login details. Login shows the login dialog and, on success, hides the clicked
 * button and shows the split button labelled with the user name through MainButtonManager;
 * LogoutClick closes every custom task pane, resets the ribbon images and swaps the buttons back.
 * curLoginInfo is static and read by LoginHandler for its API calls. UserConfig keeps one user
 * name and a password protected with Windows DPAPI as JSON in a file under AppPath.TempRootPath.
 */
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using AddinUI.controls;
using AddinUI.forms;
using System.Windows.Forms;
using NORNELOR.Utils;
using NORNELOR.Utils.Common;
using Newtonsoft.Json;
using Microsoft.Office.Tools;
using NORNELOR.Tools;
using IAddin;
using IAddin.Stage;
using System.Security.Cryptography;
using System.Text;

namespace AddinUI.handler
{
    public class User : AbstractAddin
    {
        /// <summary>
        /// Set from the sender of Login so that button can be hidden after a successful login.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonButton _logonRibbonButton;
        /// <summary>
        /// Shared by all User instances; LoginHandler.GetUserInfo reads zh and password from it.
        /// </summary>
        public static LoginInfo curLoginInfo = new LoginInfo();
        /// <summary>
        /// 登录状态，默认为未登录状态
        /// </summary>
        private bool _isLogon = false;
                

        #region 登录菜单

        /// <summary>
        /// Opens a new DocxProperty task pane for the current Word application on every click, so
        /// repeated clicks add more panes; LogoutClick later removes them all.
        /// </summary>
        public void Logon(object sender, RibbonControlEventArgs e)
        {
            DocxProperty DocPropertypane = new DocxProperty(OfficeCache.WordApplication);
            var acp = OfficeCache.CustomTaskPanes.Add(DocPropertypane, "文档属性");
            acp.Visible = true;
        }


        /// <summary>
        /// 控制是否为登录状态
        /// </summary>
        public void Login(object sender, RibbonControlEventArgs e)
        {
            // Does nothing while already logged in; only LogoutClick clears _isLogon.
            if (!_isLogon)
            {
                FrmConfig conform=null;
                // With stage or course missing, the config dialog is shown and this click ends
                // there because conform is then non-null, so a second click is needed to reach the
                // login dialog.
                if (StageConfig.Stage == null || StageConfig.Course == null)
                {
                    NORNELOR.Utils.Common.WDMessageBox.ShowInformation("感谢您使用本软件，首次使用需要配置学科和学段哦！");
                    conform = new FrmConfig();
                    conform.ShowDialog();
                }
                if (conform==null)
                {
                    _logonRibbonButton = (RibbonButton)sender;
                    LoginFrm lf = new LoginFrm();
                    var result = lf.ShowDialog();
                    // Needs both an OK result and a non-empty AbstractAddin.username, one of the
                    // fields GetUserInfo writes.
                    if (result == DialogResult.OK && !string.IsNullOrEmpty(AbstractAddin.username))
                    {
                        _isLogon = true;
                        _logonRibbonButton.Visible = false;
                        // The split button is found by its dash-free id among the controls
                        // registered with MainButtonManager, made visible, and relabelled with the
                        // user name.
                        var splitButton=(RibbonSplitButton)MainButtonManager.Show("e655e622-c155-4d52-8462-8fb0db2f6a62");
                        splitButton.Label = AbstractAddin.username;
                    }
                }
            }
        }
        #endregion

        #region 配置菜单
        public void SetConfigClick(object sender, RibbonControlEventArgs e)
        {
            var conform= new FrmConfig();
            conform.ShowDialog();
        }
        #endregion
        #region 注销
        /// <summary>
        /// 重置为未登录状态
        /// </summary>
        public void LogoutClick(object sender, RibbonControlEventArgs e)
        {
            var customPanes = OfficeCache.CustomTaskPanes;
            // Removes from the last index down so each removal leaves the lower indices valid.
            for (int i = customPanes.Count - 1; i >= 0; i--)
            {
                customPanes.Remove(customPanes[i]);
            }

            // Switches to the logged-out images and disables buttons before the user fields are
            // cleared.
            LoginHandler.setRibbonButtonSwitchPic(OfficeCache.MainRibbon, false);
            LoginHandler.clearUserAbstractAddin();
            _isLogon = false;
            // Hides the user-name split button and shows the control with the other id again,
            // reversing the button swap made by Login.
            MainButtonManager.Hide("e655e622-c155-4d52-8462-8fb0db2f6a62");
            MainButtonManager.Show("8c48cac2-212f-44c2-9178-ba1c8a68c543");
        }
        #endregion

        #region 监测更新
        public void UpdateClick(object sender, RibbonControlEventArgs e)
        {
            UpdateFrm uf = new UpdateFrm();
            uf.ShowDialog();
        }
        #endregion

        #region 帮助
        public void HelpClick(object sender, RibbonControlEventArgs e)
        {
        }
        #endregion

        #region 关于
        public void AboutInfo(object sender, RibbonControlEventArgs e)
        {
            AboutFrm af = new AboutFrm();
            af.ShowDialog();
        }
        #endregion
    }
    /// <summary>
    /// In-memory credentials; zh is passed on as the user name for the open API.
    /// </summary>
    public class LoginInfo
    {
        public string zh { get; set; }
        public string password { get; set; }
        public bool IsAutomaticLogin { get; set; }
    }

    /// <summary>
    /// Shape read back by UserConfig.Load; Json.NET matches the UserName and PassWord names written
    /// by Save to these properties without regard to case.
    /// </summary>
    public class UserInfo
    {
        public string userName { get; set; }
        public string passWord { get; set; }
    }

    class UserConfig
    {
        const string _filename = "UserLoginInfo.txt";
        string _fullpath = "";
        /// <summary>
        /// Callback that Load passes the loaded UserInfo to, its password already unprotected.
        /// </summary>
        public delegate void SetControl(UserInfo info);
        public UserConfig()
        {
            _fullpath = System.IO.Path.Combine(AppPath.TempRootPath, _filename);
        }
        /// <summary>
        /// Deletes any old file first, then writes a single JSON object holding UserName and the
        /// protected password; IsAutomaticLogin is not saved.
        /// </summary>
        public void Save(LoginInfo info)
        {
            Delete();
            string json = JsonConvert.SerializeObject(new { UserName = info.zh, PassWord = Protect(info.password) });
            FileOperate.WriteFile(_fullpath, json);
        }
        public void Delete()
        {
            //清空
            if (System.IO.File.Exists(_fullpath))
            {
                System.IO.File.Delete(_fullpath);
            }
        }
        /// <summary>
        /// Returns false when the file is missing. Otherwise the file's single object is wrapped in
        /// brackets so it parses as a one-element list, and the first element gets its password
        /// unprotected and goes to setControl. An empty file gives an empty list, so setControl
        /// receives null while the method still returns true.
        /// </summary>
        public bool Load(SetControl setControl)
        {
            if (!System.IO.File.Exists(_fullpath))
            {
                return false;
            }
            string json = "[" + FileOperate.ReadFile(_fullpath) + "]";
            if (json != null)
            {
                var configs = JsonConvert.DeserializeObject<List<UserInfo>>(json);
                if (configs != null)
                {
                    UserInfo config = null;
                    foreach (var item in configs)
                    {
                        config = item;
                        break;
                    }
                    if (config != null)
                    {
                        config.passWord = Unprotect(config.passWord);
                    }
                    if (setControl != null)
                    {
                        setControl(config);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Encrypts with DPAPI under the current Windows user's scope, so only that user can
        /// decrypt it, and returns Base64; null stays null.
        /// </summary>
        private static string Protect(string value)
        {
            if (value == null)
            {
                return null;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return System.Convert.ToBase64String(data);
        }
        /// <summary>
        /// Reverses Protect. Null, empty, non-Base64 input and data this user cannot decrypt all
        /// come back unchanged, so a password saved as plain text still loads as that text.
        /// </summary>
        private static string Unprotect(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(System.Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (System.FormatException)
            {
                return value;
            }
            catch (CryptographicException)
            {
                return value;
            }
        }
    }
}
