/*
 * Runs the login dialog for an Office add-in, with manual login and an optional timed auto-login.
 * On load, saved credentials fill the fields, and if auto-login is on, a one-shot timer fires the
 * login button five seconds later. A click validates the fields, then runs
 * LoginHandler.GetUserInfo on a thread-pool delegate so the window stays responsive. A worker
 * thread animates the status label meanwhile. The two threads share _isLogining and _isStart:
 * clearing _isLogining, through cancel, unticking auto-login or closing, ends the animation and
 * skips the success path.
 */
using System;
using System.Windows.Forms;
using CCWin;
using AddinUI.controls;
using NORNELOR.Tools;
using System.Threading;
using AddinUI.handler;
using Newtonsoft.Json.Linq;
using System.Timers;
using NORNELOR.Utils;
using NORNELOR.Utils.Util;
using IAddin;
using Microsoft.Office.Tools.Ribbon;

namespace AddinUI.forms
{
    public partial class LoginFrm : SkinMain
    {
        private UserConfig _userConfigManager;
        /// <summary>
        /// Read by the animation loop and the login worker on other threads. Clearing it stops the
        /// dots and suppresses closing on success.
        /// </summary>
        private bool _isLogining;//true 正在登录，false 不在执行查看是否正在执行登录
        /// <summary>
        /// Set while a background login is in flight; btnLogin_Click returns early while it is
        /// true.
        /// </summary>
        private bool _isStart = false;
        private LoginHandler _loginHandler;
        /// <summary>
        /// 用户信息
        /// </summary>
        private User userInfo = new User();

        public LoginFrm()
        {
            InitializeComponent();

            tbZH.Focus();
            tbPassWord.Focus();
            LoginHandler.GetIpAddress();
            if (_userConfigManager == null)
            {
                _userConfigManager = new UserConfig();
            }
        }

        /// <summary>
        /// Callback given to UserConfig.Load to fill the account and password boxes. BeginInvoke
        /// queues the writes on the UI thread, so it may be called from any thread.
        /// </summary>
        private void setControl(UserInfo info)
        {
            this.BeginInvoke(new Action(() => { 
                tbZH.Text = info.userName;
                tbPassWord.Text = info.passWord;
            }));
        }

        /// <summary>
        /// UserConfig.Load returns true when auto-login should run. Setting Checked raises
        /// cbAuLogin_CheckedChanged, which shows the hint; the checked branch leaves the flags
        /// alone.
        /// </summary>
        private void LoginFrm_Load(object sender, EventArgs e)
        {
            bool isAuto=_userConfigManager.Load(setControl);
            if (isAuto)
            {
                this.cbAuLogin.Checked = true;
                // Five seconds lets the user cancel or untick auto-login before timer_Tick starts
                // the login.
                timer.Interval = 5000;
                timer.Start();
                this._isLogining = true;
                this.lbLogining.Text = "正在进行自动登录中";
                this.lbLogining.Visible = true;
                new Action(viewLogining).BeginInvoke(null,null);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and polls _isLogining every 200 ms. For j = 1 to 5 a dot is
        /// appended, and at j = 6 every dot is stripped. j then becomes 2, so the first cycle shows
        /// five dots and later cycles four. The base text must hold no dots, because Replace
        /// removes every one.
        /// </summary>
        private void viewLogining()
        {
            int j = 1;
            while (true)
            {
                if (!_isLogining)
                {
                    return;
                }
                if (j.Equals(6))
                {
                    j = 1;
                    try
                    {
                        this.BeginInvoke(new Action(() => {
                            this.lbLogining.Text = this.lbLogining.Text.Replace(".", "");
                        }));
                    }
                    catch {
                    
                    }
                }
                else
                {
                    try
                    {
                        this.BeginInvoke(new Action(() => {
                            this.lbLogining.Text = this.lbLogining.Text + ".";
                        }));
                    }
                    catch { }
                }
                j++;
                Thread.Sleep(200);
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Prevents a second background login while one is running. The flag is set before the
            // background action is queued, so a second click in between is refused too.
            if (_isStart){
                return;
            }
            // A login started here ends a pending auto-login countdown.
            timer.Stop();
            try
            {
                if (!LoginCheck().Equals(CLValidateConstants.Success))
                {
                    this._isLogining = false;
                    this.lbLogining.Visible = false;
                    return;
                }
                User.curLoginInfo.zh=tbZH.Text.Trim();
                User.curLoginInfo.password=tbPassWord.Text.Trim();
                AbstractAddin.pwd = tbPassWord.Text.Trim();
                AbstractAddin.zh = tbZH.Text.Trim();
                // The auto-login path already set _isLogining and started an animation thread in
                // LoginFrm_Load. This check keeps a second thread from starting.
                if (!_isLogining)
                {
                    this._isLogining = true;
                    this.lbLogining.Text = "正在登录中";
                    this.lbLogining.Visible = true;
                    new Action(viewLogining).BeginInvoke(null, null);
                }
                _isStart = true;
                new Action(() => { 
                    try
                    {
                        if (_loginHandler == null)
                        {
                             _loginHandler = new LoginHandler();
                        }
                        LoginResult result = _loginHandler.GetUserInfo();
                        // Writes the server's message under the password box, then throws so the
                        // catch below resets the flags and hides the label.
                        if (!result.Success)
                        {
                            this.BeginInvoke(new Action(() => { 
                                this.lbPassErr.Text = result.Discribe;
                            }));
                            throw new Exception(result.Discribe);
                        }

                        // Read from the worker thread. A ticked box stores the current credentials
                        // for the next start; otherwise any saved ones are removed.
                        if (this.cbAuLogin.Checked)
                        {
                            _userConfigManager.Save(User.curLoginInfo);
                        }
                        else
                        {
                            _userConfigManager.Delete();
                        }
                        // False if the user cancelled, unticked auto-login or closed the window
                        // during the call. The form then stays as it is and is not closed with OK.
                        if (_isLogining)
                        {
                            if (InvokeRequired)
                            {
                                this.BeginInvoke(new Action(() =>
                                    {
                                        logonSuccessUpdateUI();
                                    }));
                            }
                            else
                            {
                                logonSuccessUpdateUI();
                            }
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorWriteLog("登录中----" + ex.ToString());
                        _isLogining = false;
                        _isStart = false;
                        try
                        {
                            this.BeginInvoke(new Action(() => {
                                this.lbLogining.Visible = false;
                            }));
                        }
                        catch {
                        
                        }
                        return;
                    }
                }).BeginInvoke(null,null);
            }
            catch (Exception ex)
            {
                Logger.ErrorWriteLog("登录中----" + ex.ToString());
                _isLogining = false;
            }
        }

        /// <summary>
        /// Must run on the UI thread. It enables the ribbon, clears the flags so the animation
        /// thread exits, and closes the dialog with OK.
        /// </summary>
        private void logonSuccessUpdateUI(){
            setRibbonButtonEnable(true);
            LoginHandler.setRibbonButtonSwitchPic(OfficeCache.MainRibbon, true);
            _isLogining = false;
            _isStart = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// Sets Enabled on every control in every group of every tab of the main ribbon.
        /// </summary>
        private void setRibbonButtonEnable(bool enable) {
            foreach (RibbonTab p in OfficeCache.MainRibbon.Tabs)
            {
                foreach (RibbonGroup g in p.Groups)
                {
                    foreach (RibbonControl r in g.Items)
                    {
                        r.Enabled = enable;
                    }
                }
            }
        }

        /// <summary>
        /// Clears both error labels, then validates the account first. If the account fails, the
        /// password is not checked. Returns the first failing code, or Success.
        /// </summary>
        private string LoginCheck()
        {
            lbZHErr.Text = "";
            lbPassErr.Text = "";
            string relVal = tbZH.CommonValidating();
            if (!relVal.Equals(CLValidateConstants.Success))
            {
                lbZHErr.Text = CLValidateConstants.GetMsg(relVal);
                return relVal;
            }
            relVal = tbPassWord.CommonValidating();
            if (!relVal.Equals(CLValidateConstants.Success))
            {
                lbPassErr.Text = CLValidateConstants.GetMsg(relVal);
                return relVal;
            }
            return relVal;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            timer.Enabled = false;
            this._isLogining = false;
            // Saved credentials are kept only while auto-login stays ticked.
            if (!cbAuLogin.Checked)
            {
                _userConfigManager.Delete();
            }
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }



        /// <summary>
        /// The timer is one-shot: stopping it first keeps the login from firing again every five
        /// seconds.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            this.btnLogin_Click(sender, e);
        }



        /// <summary>
        /// Swaps the cancel button's background while the pointer is over it; MouseLeave restores
        /// it.
        /// </summary>
        private void btnCancel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            btnCancel.BackgroundImage = Properties.Resources.u131_mouseOver;
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Properties.Resources.u131;
        }

        private void cbAuLogin_CheckedChanged(object sender, EventArgs e)
        {
            lblHint.Visible = cbAuLogin.Checked;

            // Unticking cancels a pending or running auto-login. It hides the status, stops the
            // dots and the timer, and clears _isStart.
            if (!cbAuLogin.Checked)
            {
                lbLogining.Visible = false;
                _isLogining = false;
                timer.Enabled = false;
                _isStart = false;
            }
        }

        private void LoginFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the window by any means ends a pending auto-login and the animation thread.
            timer.Stop();
            this._isLogining = false;
        }

        private void LoginFrm_Shown(object sender, EventArgs e)
        {
            PressAltKey();
        }

        /// <summary>
        /// Sends the Menu key, which is Alt, through KeybdEvent when the form is first shown.
        /// </summary>
        private static void PressAltKey()
        {
            KeybdEvent.KeyBoardDo(new int[] { (int)Keys.Menu });
        }

    }
}
