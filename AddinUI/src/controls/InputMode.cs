namespace AddinUI.controls
{
    /// <summary>
    /// 文本框的输入限制类型
    /// </summary>
    public enum InputMode
    {
        /// <summary>
        /// 不限制输入
        /// </summary>
        DEFAULT = 0
    }
}
