/*
 * Static checks for text box input; a failed check is reported as a code that
 * CLValidateConstants.GetMsg turns into text.
 */
using System.Text.RegularExpressions;

namespace AddinUI.controls
{
    /// <summary>
    /// 文本框内容的校验
    /// </summary>
    public static class CLValidateUtils
    {
        /// <summary>
        /// 内容是否符合输入限制类型
        /// </summary>
        public static bool TextValidate(InputMode mode, object value)
        {
            // DEFAULT不限制内容
            return mode == InputMode.DEFAULT;
        }

        /// <summary>
        /// 必须录入时，内容不能为空
        /// </summary>
        public static bool MustBeInputValidate(bool mustBeEntered, string text)
        {
            // Passes when entry is optional or the text is non-empty; text made only of spaces
            // counts as input.
            return !mustBeEntered || !string.IsNullOrEmpty(text);
        }

        public static bool IsEMail(string text)
        {
            return text != null && Regex.IsMatch(text, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>
        /// 内容不符合输入限制类型时的校验代码
        /// </summary>
        public static string GetErrorMessage(InputMode mode)
        {
            return CLValidateConstants.FormatError;
        }
    }
}
