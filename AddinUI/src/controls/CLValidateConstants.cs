/*
 * Maps validation codes to text: success gives an empty string, the two known errors give fixed
 * messages, and any other code is returned unchanged as its own message.
 */
namespace AddinUI.controls
{
    /// <summary>
    /// 校验代码及其提示信息
    /// </summary>
    public static class CLValidateConstants
    {
        public const string Success = "200";
        public const string MustInput = "201";
        public const string FormatError = "202";

        public static string GetMsg(string code)
        {
            switch (code)
            {
                case Success:
                    return "";
                case MustInput:
                    return "此项不能为空！";
                case FormatError:
                    return "输入的格式不正确！";
                default:
                    return code;
            }
        }
    }
}
