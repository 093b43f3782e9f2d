namespace DocxParse.control
{
    #region CheckResultType 枚举<<检测结果类型>>

    /// <summary>
    /// 枚举<<检测结果类型>>[左侧检测栏用]
    /// </summary>
    internal enum CheckResultType
    {

        /// <summary>
        /// 表现形式：红色叉号
        /// </summary>
        Error = 0,

        /// <summary>
        /// 表现形式：黄色感叹号
        /// </summary>
        Warning = 1,

        /// <summary>
        /// 表现形式：绿色对号
        /// </summary>
        Success = 2,

        /// <summary>
        /// 表现形式：不显示任何内容
        /// </summary>
        none = 3

    }

    #endregion
}
