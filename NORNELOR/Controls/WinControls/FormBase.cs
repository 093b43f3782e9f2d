/*
 * Borderless form with a drawn caption. A 33-pixel panel, inset 2 pixels, holds the title and the
 * minimize, maximize and close buttons. Padding of 35 at the top and 2 elsewhere keeps the form's
 * docked children clear of the caption and leaves a 2-pixel frame where BackColor shows.
 * OnSizeChanged re-lays the caption on each resize, and dragging the title moves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORNELOR.Controls.WinControls
{
    /// <summary>
    /// 无边框窗体：35像素的自绘标题栏（标题、最小化、最大化、关闭按钮），四周2像素边框，边框颜色为窗体的BackColor
    /// </summary>
    public class FormBase : Form
    {
        private readonly Panel _caption = new Panel();
        private readonly Label _title = new Label();
        /// <summary>
        /// Field initializers run before the constructor body, so these buttons already exist when
        /// their Click handlers are attached.
        /// </summary>
        private readonly Button _close = CaptionButton("×");
        private readonly Button _max = CaptionButton("□");
        private readonly Button _min = CaptionButton("－");
        private Point _dragStart;

        public FormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            // The top value of 35 is the 2-pixel border plus the 33-pixel caption.
            Padding = new Padding(2, 35, 2, 2);
            BackColor = Color.FromArgb(43, 87, 154);
            _caption.BackColor = Color.FromArgb(43, 87, 154);
            _title.Dock = DockStyle.Fill;
            _title.ForeColor = Color.White;
            _title.TextAlign = ContentAlignment.MiddleLeft;
            _close.Click += (s, e) => Close();
            _max.Click += (s, e) => WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            _min.Click += (s, e) => WindowState = FormWindowState.Minimized;
            _caption.Controls.Add(_title);
            _caption.Controls.Add(_min);
            _caption.Controls.Add(_max);
            _caption.Controls.Add(_close);
            // The press point is stored in label coordinates. Because the label moves with the
            // form, each move shifts the form by the cursor's offset. For example, pressing at
            // (10,5) and moving to (14,7) moves the form by (4,2).
            _title.MouseDown += (s, e) => _dragStart = e.Location;
            _title.MouseMove += (s, e) =>
            {
                // Moves without the left button held are ignored.
                if (e.Button == MouseButtons.Left)
                {
                    Location = new Point(Location.X + e.X - _dragStart.X, Location.Y + e.Y - _dragStart.Y);
                }
            };
            Controls.Add(_caption);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The caption is positioned by hand, inside the border, rather than docked. A width of
            // 434 gives a caption 430 wide starting at x 2.
            _caption.SetBounds(2, 2, Width - 4, 33);
        }

        /// <summary>
        /// 标题栏文字
        /// </summary>
        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        /// <summary>
        /// Hidden caption buttons take no room, because invisible controls are skipped in docking
        /// layout.
        /// </summary>
        public bool CloseVisible
        {
            get { return _close.Visible; }
            set { _close.Visible = value; }
        }

        public bool MaxVisible
        {
            get { return _max.Visible; }
            set { _max.Visible = value; }
        }

        /// <summary>
        /// 最小化按钮是否可见
        /// </summary>
        public bool MinVisible
        {
            get { return _min.Visible; }
            set { _min.Visible = value; }
        }

        private static Button CaptionButton(string text)
        {
            // TabStop is false to keep the caption buttons out of keyboard focus order. Border
            // size 0 removes the flat outline.
            var button = new Button { Text = text, Dock = DockStyle.Right, Width = 33, FlatStyle = FlatStyle.Flat, ForeColor = Color.White, TabStop = false };
            button.FlatAppearance.BorderSize = 0;
            return button;
        }
    }
}
