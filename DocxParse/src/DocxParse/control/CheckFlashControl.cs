/*
 * Flashes a status label between gray and a color for a check result without blocking the caller.
 * SetState starts flash on a pool thread through the delegate's BeginInvoke. flash alternates the
 * label's color for _flashCount rounds, and getColor maps the result type to the color it ends on.
 */
using System.Windows.Forms;
using NORNELOR.WordImport.DocParse;
using System.Threading;
using System.Drawing;

namespace DocxParse.control
{
    class CheckFlashControl
    {

        #region "属性"
        /// <summary>
        /// 闪烁标签
        /// </summary>
        public Label LabelFlash { get; set; }

        /// <summary>
        /// 检查结果视图标签
        /// </summary>
        public Label LabelCheckResultText { get; set; }

        #endregion
        #region "构造函数"

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="labelFlash">闪烁标签</param>
        /// <param name="labelCheckResultText">检查结果视图标签</param>
        public CheckFlashControl(Label labelFlash, Label labelCheckResultText)
        {
            LabelFlash = labelFlash;
            LabelCheckResultText = labelCheckResultText;

        }

        #endregion


        #region "变量"
        /// <summary>
        /// 闪烁间隔
        /// </summary>
        int _flashTick = 100;
        /// <summary>
        /// 闪烁次数
        /// </summary>
        int _flashCount = 5;
        /// <summary>
        /// 报错颜色
        /// </summary>
        Color _errorColor = Color.Red;
        /// <summary>
        /// 警告颜色
        /// </summary>
        Color _warningColor = Color.DarkGoldenrod;
        /// <summary>
        /// 成功颜色
        /// </summary>
        Color _successColor = Color.ForestGreen;
        /// <summary>
        /// 正在运行中颜色
        /// </summary>
        Color _runningColor = Color.Gray;
        #endregion


        #region "委托"
        /// <summary>
        /// Matches flash's signature so it can be started asynchronously with BeginInvoke.
        /// </summary>
        private delegate void DLFlash(CheckResultType type);
        #endregion


        #region "公共方法"
        /// <summary>
        /// 设置状态
        /// </summary>
        public void SetState(CheckResultType type)
        {
            DLFlash load = new DLFlash(flash);
            // Returns at once. The label keeps flashing for about two seconds afterwards: five
            // rounds of 100 ms gray plus 300 ms result color.
            load.BeginInvoke(type, null, load);                             
        }
        #endregion

        #region "私有方法"
        private void flash(CheckResultType type)
        {
            // Counts down from _flashCount to zero, and each round ends on the result color, so
            // that color is what the label keeps.
            for (int i = _flashCount; i != 0 ; i--)
            {
                // BackColor is posted to the label's UI thread; only the sleeps run on the pool thread.
                LabelFlash.BeginInvoke(new MethodInvoker(() => LabelFlash.BackColor = _runningColor));
                Thread.Sleep(_flashTick);
                LabelFlash.BeginInvoke(new MethodInvoker(() => LabelFlash.BackColor = getColor(type)));
                Thread.Sleep(_flashTick + 200);
            }
        }
        /// <summary>
        /// Any type without its own case, such as none, shows the success color.
        /// </summary>
        private Color getColor(CheckResultType type) {
            switch (type)
            {
                case CheckResultType.Error:
                    return _errorColor;
                case CheckResultType.Success:
                    return _successColor;
                case CheckResultType.Warning:
                    return _warningColor;
                default:
                    return _successColor;
            }
        
        }
        #endregion


        
    }
}
