/*
 * A WinForms text box that stores an InputMode, checks its content through CLValidateUtils, and
 * paints placeholder text over an empty, unfocused box. Every constructor and the TextMode setter
 * follow the same steps: store the mode, pass it to ImeModeControler.Initialize, then set
 * alignment. WndProc drops context-menu, copy and paste messages, and the KeyPress handler handles
 * Ctrl+V itself, filling the box with clipboard text only if it passes the mode check.
 * CommonValidating runs the required-field check and then the format check, and returns a message
 * string for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinUI.controls
{
	/// <summary>
	/// 文本框(使用其他输入法的文本框)
	/// </summary>
	public class CLAccountTextBox : TextBox
	{
        public static string userCode { get; set; }
        public static string userPassword { get; set; }

		private InputMode textMode;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 默认构造函数
		/// </summary>
		public CLAccountTextBox()
		{
			// InitializeComponent runs first so the Enter, Leave and KeyPress handlers are
			// attached before the mode is applied.
			this.InitializeComponent();
			//防止关闭设计器时，提示是否保存界面内的组件
			this.AutoSize = false;
			this.textMode = InputMode.DEFAULT;
			ImeModeControler.Initialize(this, this.textMode);
            SetTextAlign(this.textMode);
        }

		/// <summary>
		/// 输入限制类型
		/// </summary> 
		public CLAccountTextBox(InputMode textMode)
		{
			this.InitializeComponent();
			this.AutoSize = false;
			this.textMode = textMode;
			ImeModeControler.Initialize(this, this.textMode);
			SetTextAlign(this.textMode);
		}

		/// <summary>
		/// 输入限制类型,可以采用定长输入(定长)
		/// </summary>
		public CLAccountTextBox(InputMode textMode, bool isFixLen)
		{
			this.InitializeComponent();
			this.AutoSize = false;
			this.textMode = textMode;
			ImeModeControler.Initialize(this, this.textMode);
			SetTextAlign(this.textMode);
		}

		/// <summary>
		/// 输入限制类型,可以采用定长输入(定长)最大输入长度
		/// </summary>
		public CLAccountTextBox(InputMode textMode, bool isFixLen, int maxInputLen)
		{
			this.InitializeComponent();
			this.AutoSize = false;
			this.textMode = textMode;
			// maxInputLen caps typed input through the base TextBox.MaxLength; for example, 11
			// limits the box to 11 characters.
			this.MaxLength = maxInputLen;
			ImeModeControler.Initialize(this, this.textMode);
			SetTextAlign(this.textMode);
		}

		/// <summary>
		/// 输入限制类型,可以采用定长输入(定长)最大输入长度是否必须录入
		/// </summary>
		public CLAccountTextBox(InputMode textMode, bool isFixLen, int maxInputLen, bool mustBeEntered)
		{
			this.InitializeComponent();
			this.AutoSize = false;
			this.textMode = textMode;
			this.MaxLength = maxInputLen;
			// Only this constructor changes the required flag; the others keep the field's default
			// of true.
			this.mustBeEntered = mustBeEntered;
			ImeModeControler.Initialize(this, this.textMode);
			SetTextAlign(this.textMode);
		}

		/// <summary>
		/// 设置输入类型
		/// </summary>
		[Browsable(true)]
		[DefaultValue(InputMode.DEFAULT)]
		[Description("set inputting type")]
		public InputMode TextMode
		{
			get { return this.textMode; }
			set
			{
				// Changing the mode after construction repeats the constructor steps, so IME
				// handling and alignment follow the new mode.
				this.textMode = value;
				ImeModeControler.Initialize(this, this.textMode);
				SetTextAlign(this.textMode);
			}
		}

		/// <summary>
		/// Overridden only to attach designer attributes; DefaultValue(false) matches the AutoSize
		/// = false set in every constructor.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}

			set
			{
				base.AutoSize = value;
			}
		}

		/// <summary>
		/// Defaults to true, so a box built without the five-argument constructor is treated as
		/// required unless MustBeEntered is cleared.
		/// </summary>
		private bool mustBeEntered = true;
		/// <summary>
		/// 必须输入,不允许为空
		/// </summary>
		[Browsable(true)]
		[DefaultValue(true)]
		[Description("flag for whether must be input")]
		public bool MustBeEntered { get { return this.mustBeEntered; } set { this.mustBeEntered = value; } }
		/// <summary>
		/// Context-menu, copy and paste messages return without reaching base.WndProc, so the
		/// native right-click menu and those clipboard actions never run.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			//按键处理
			if (m.Msg == 0x007B || m.Msg == 0x0301 || m.Msg == 0x0302)
			{
				// WM_CONTEXTMENU = 0x007B,WM_PASTE = 0x0302,WM_COPY = 0x0301,
			}
			else
			{
				base.WndProc(ref m);
			}
			//水印
			const int WM_PAINT = 0xF;
			// The placeholder is drawn after base.WndProc has painted, so it lands on top of the
			// control's own painting.
			if (m.Msg == WM_PAINT)
			{
				WmPaintWater(ref m);
			}
		}

		private void SetTextAlign(InputMode inputMode)
		{
			// The mode argument is not consulted, so every mode gives left alignment.
			this.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		}

		/// <summary>
		/// 检查文本框中内容是否符合要求(与TextMode配合使用)
		/// </summary>
		/// <returns></returns>
		public bool Validates()
		{
			//检查当前内容是否符合要求
			return CLValidateUtils.TextValidate(this.textMode, this.Text);
		}

		/// <summary>
		/// 检查文本框中内容是否符合要求(与TextMode配合使用)
		/// </summary>
		/// <returns></returns>
		public bool Validates(object value)
		{
			//检查当前内容是否符合要求
			if (value == null || string.IsNullOrEmpty(value.ToString()))
			{
				// Null or empty values pass here, which leaves emptiness to MustInputValidate; the
				// parameterless overload has no such shortcut and passes Text straight to
				// TextValidate.
				return true;
			}
			return CLValidateUtils.TextValidate(this.textMode, value);
		}

		/// <summary>
		///  检查文本框中内容是否允许为空
		/// </summary>
		/// <returns></returns>
		public bool MustInputValidate()
		{
			return CLValidateUtils.MustBeInputValidate(this.mustBeEntered, this.Text);
		}

		/// <summary>
		///  检查文本框中内容是否为电子邮件地址
		/// </summary>
		/// <returns></returns>
		public bool MustInputIsEMail()
		{
			return CLValidateUtils.IsEMail(this.Text);
		}

		/// <summary>
		/// 检查文本框中内容是否符合要求
		/// </summary>
		/// <returns></returns>
		public string CommonValidating()
		{
			//检查文本框中内容是否允许为空
			if (!MustInputValidate())
			{
				// On failure the box takes focus and selects its text so the user can retype at
				// once. Because the required check runs first, an empty required box reports
				// MustInput rather than a format error.
				this.Focus();
				this.SelectAll();
				return CLValidateConstants.MustInput;
			}
			//检查文本框中的内容(与TextMode配合使用)
			if (!Validates())
			{
				String errMessage = CLValidateUtils.GetErrorMessage(this.TextMode);
				this.Focus();
				this.SelectAll();
				return (errMessage);
			}
			return CLValidateConstants.Success;
		}

		private void CLTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
            // KeyPress reports Ctrl+C as char 3 and Ctrl+V as char 22; other keys fall through the
            // switch untouched.
            int nav = (int)e.KeyChar;
			//处理复制粘贴操作, C-3, V-22
			switch (nav)
			{
				case 3:
					break;
				case 22:
					// The whole clipboard text is checked against the current mode. When it is
					// valid it replaces the entire Text, not just the selection or caret position,
					// and when it is invalid the key is blanked to '\0'.
					if (!CLValidateUtils.TextValidate(this.textMode, Clipboard.GetText()))
					{
						//非法的值过滤掉
						e.KeyChar = '\0';
					}
					else
					{
						this.Text = Clipboard.GetText();
					}
					break;
			}
		}

		private void CLTextBox_Enter(object sender, EventArgs e)
		{
		}

		private void CLTextBox_Leave(object sender, EventArgs e)
		{
		}

        #region 水印相关
        /// <summary>
        /// 水印文字
        /// </summary>
        [Category("自定义属性")]
        [Description("水印文字")]
        public string WaterText
        {
            get { return _waterText; }
            set
            {
                _waterText = value;
                // Invalidate queues a WM_PAINT, and WndProc uses that message to redraw the
                // placeholder with the new text.
                this.Invalidate();//调用重绘
            }
        }
        private string _waterText = string.Empty;
        /// <summary>
        /// 水印的颜色
        /// </summary>
        [Description("水印的颜色")]
        [Category("自定义属性")]
        public Color WaterColor
        {
            get { return _waterColor; }
            set
            {
                _waterColor = value;
                this.Invalidate();//调用重绘
            }
        }
        private Color _waterColor = Color.DarkGray;
        /// <summary>
        /// 重绘消息
        /// </summary>
        /// <param name="m"></param>
        private void WmPaintWater(ref Message m)
        {
            //获取无边框的文件的图像(绘图表面)
            using (Graphics dc = Graphics.FromHwnd(this.Handle))
            {
                //如果没有文字+有水印文字+当前TextBox没有获取焦点，则绘制
                if (this.Text.Length == 0 && (!string.IsNullOrEmpty(_waterText)) && (!this.Focused))
                {
                    //文本格式化
                    TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                    //如果右对齐
                    if (this.RightToLeft == RightToLeft.Yes)
                    {
                        // For right-to-left layout the placeholder is right-aligned and rendered
                        // right-to-left; otherwise it stays left-aligned, vertically centred and
                        // truncated with an ellipsis.
                        flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
                    }
                    //绘制的字符串(字符串,要绘制的文件,测量的边界矩形,文本的颜色,文本的格式)
                    TextRenderer.DrawText(dc, _waterText, Font, ClientRectangle, _waterColor, flags);
                }
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is disposed only through an
            // explicit Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // ICLTextBox
            // 
            this.Enter += new System.EventHandler(this.CLTextBox_Enter);
            this.Leave += new System.EventHandler(this.CLTextBox_Leave);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CLTextBox_KeyPress);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
