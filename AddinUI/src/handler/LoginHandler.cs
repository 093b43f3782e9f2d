/*
 * Fetches the signed-in user's profile from the open API, copies it into the static AbstractAddin
 * fields and checks the account's permission. It also switches the ribbon's icons and enablement
 * between a logged-in and a logged-out look. GetUserInfo reads its credentials from
 * User.curLoginInfo, so those must be set before it runs, and clearUserAbstractAddin blanks the
 * fields it writes. GetIpAddress separately records a local IPv4 address, and UserLoginInfo and
 * UserLoginInfoMsg are the JSON shapes of the user-info response.
 */
using AddinUI.model;
using IAddin;
using Microsoft.Office.Tools.Ribbon;
using NORNELOR.Tools;
using NORNELOR.Utils;
using NORNELOR.Utils.Config;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace AddinUI.handler
{
    public class LoginHandler
    {

        /// <summary>
        /// Returns Success true only when the response holds at least one user entry and the
        /// permission call answers exactly "true". Every other outcome, thrown exceptions included,
        /// returns Success false; Discribe then carries the no-permission text, or, after an
        /// exception, ResultDiscribe when a response had been parsed.
        /// </summary>
        public LoginResult GetUserInfo()
        {
            UserLoginInfo loginResult = null;
            LoginResult result = new LoginResult()
            {
                Success = false,
            };
            try
            {
                string url = "zyzx/client/getUserInfo";
                OpenApiHelper apiHelper = new OpenApiHelper(User.curLoginInfo.zh, User.curLoginInfo.password);
                string response = apiHelper.Get(url, null);
                // An empty body deserializes to null; Valid then reports it as unrecognised.
                loginResult = JsonConvert.DeserializeObject<UserLoginInfo>(response) ?? new UserLoginInfo();
                loginResult.PopWinError = false;
                loginResult.Valid(response);
                if (loginResult == null || loginResult.content == null || loginResult.content.Count.Equals(0))
                {
                    string message = string.Format("获取用户信息出错，服务端返回的信息为：{0}！", response);
                    // Thrown so the catch below logs it and copies the parsed response's
                    // ResultDiscribe into the result.
                    throw new Exception(message);
                }
                else
                {
                    if (loginResult.content.Count >= 1)
                    {
                        // Only the first entry is used: the break after the permission check ends
                        // the loop, so later entries never overwrite the AbstractAddin fields.
                        foreach (UserLoginInfoMsg userInfo in loginResult.content)
                        {
                            AbstractAddin.loginid = userInfo.loginid;
                            AbstractAddin.photoaddress = userInfo.photoaddress;
                            AbstractAddin.username = userInfo.username;
                            OpenApiConfig.ResourceUserName = User.curLoginInfo.zh;
                            OpenApiConfig.ResourceUserPwd = User.curLoginInfo.password;
                            //登录之后，判断该账户是否有权限使用资源助手
                            if (!apiHelper.Get("zyzx/client/getUserQx", null).Equals("true"))
                            {
                                result.Discribe = "当前账户没有足够的权限登录，请联系管理员进行确认！";
                                result.Success = false;
                            }
                            else
                            {
                                result.Success = true;
                            }
                            break;
                        }
                    }
                }
                return result;
            }
            catch (Exception ep)
            {
                if (loginResult != null)
                {
                    result.Discribe = loginResult.ResultDiscribe;
                }
                Logger.ErrorWriteLog(ep.ToString());
                return result;
            }
        }

        public static void GetIpAddress()
        {
            IPAddress[] addList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;//获得本机局域网IP地址
            List<IPAddress> ipList = addList.Where(n => n.AddressFamily == AddressFamily.InterNetwork).ToList();
            // First throws InvalidOperationException when the host has no IPv4 address, so localip
            // keeps its old value and the caller gets the exception.
            AbstractAddin.localip = ipList.First().ToString();
        }

        /// <summary>
        /// Walks every control of every group of every tab, and each control's Tag must hold an
        /// ERibbon. When logged in, the resource named by its Image with every "off" removed is
        /// loaded, e.g. "iconoff" becomes "icon"; when logged out the name is used unchanged. The
        /// image is null when Image is empty or no resource of that name exists. When logged out,
        /// plain buttons are disabled except the one whose Id contains the dash-free id that
        /// LogoutClick shows again; logging in does not re-enable them here.
        /// </summary>
        public static void setRibbonButtonSwitchPic(RibbonBase MainRibbon, bool isLogin)
        {
            foreach (var tab in MainRibbon.Tabs)
            {
                foreach (var group in tab.Groups)
                {
                    foreach (RibbonControl item in group.Items)
                    {
                        var itemType = item.GetType().Name;
                        System.Drawing.Image img = null;
                        var resInfo = (ERibbon)item.Tag;
                        var resImg = resInfo.Image;
                        if (!string.IsNullOrEmpty(resImg))
                        {
                            if (isLogin)
                            {
                                img = Properties.Resources.ResourceManager.GetObject(resImg.Replace("off", "")) as System.Drawing.Image;
                            }
                            else
                            {
                                img = Properties.Resources.ResourceManager.GetObject(resImg) as System.Drawing.Image;
                            }
                        }
                        // The runtime type name picks the case; controls of any other type keep
                        // their image and enablement.
                        switch (itemType)
                        {
                            case "RibbonSplitButtonImpl":
                                var splitButton = (RibbonSplitButton)item;
                                splitButton.Image = img;
                                break;
                            case "RibbonButtonImpl":
                                var button = (RibbonButton)item;
                                button.Image = img;
                                if (isLogin || button.Id.Contains("8c48cac2-212f-44c2-9178-ba1c8a68c543".Replace("-", "")))
                                {
                                    break;
                                }
                                else
                                {
                                    button.Enabled = false;
                                    break;
                                }

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Blanks the three user fields GetUserInfo writes; localip is left as it is.
        /// </summary>
        public static void clearUserAbstractAddin()
        {
            AbstractAddin.loginid = "";
            AbstractAddin.username = "";
            AbstractAddin.photoaddress = "";
        }
    }
}

namespace AddinUI.model
{
    public class UserLoginInfo : AbstractResponseJson
    {
        /// <summary>
        /// GetUserInfo reads only the first element; a null or empty list sends it down its error
        /// path.
        /// </summary>
        public List<UserLoginInfoMsg> content { get; set; }
        public string result { get; set; }
    }

    public class UserLoginInfoMsg
    {
        public string loginid { get; set; }
        public string username { get; set; }
        public string photoaddress { get; set; }
        public string xd { get; set; }
        public string km { get; set; }
    }
}
