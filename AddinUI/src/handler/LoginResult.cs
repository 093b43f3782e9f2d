/*
 * Outcome of a login attempt: a success flag and a reason.
 */
namespace AddinUI.handler
{
    /// <summary>
    /// 登录结果：失败时Discribe为显示给用户的原因
    /// </summary>
    public class LoginResult
    {
        public bool Success { get; set; }
        public string Discribe { get; set; }
    }
}
