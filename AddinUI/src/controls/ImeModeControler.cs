/*
 * Sets a text box's input-method state; for every mode the box is left at NoControl.
 */
using System.Windows.Forms;

namespace AddinUI.controls
{
    /// <summary>
    /// 按输入限制类型设置文本框的输入法状态
    /// </summary>
    public static class ImeModeControler
    {
        public static void Initialize(TextBox box, InputMode mode)
        {
            // 不限制输入时，输入法由用户自行切换
            box.ImeMode = ImeMode.NoControl;
        }
    }
}
