/*
 * Shows the full path of the active Word document in a message box when the user clicks this
 * control's single button, using the Word application given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace AddinUI.controls
{
    public class DocxProperty : UserControl
    {
        private Microsoft.Office.Interop.Word.Application _application;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnViewFilePath;

        /// <summary>
        /// The Word application is kept for the control's lifetime and used on every click.
        /// </summary>
        public DocxProperty(Microsoft.Office.Interop.Word.Application application)
        {
            InitializeComponent();
            _application = application;
        }

        /// <summary>
        /// Reads the path anew on every click, so it reports whichever document is active at that
        /// moment.
        /// </summary>
        private void btnViewFilePath_Click(object sender, EventArgs e)
        {
            // Word's ActiveDocument throws when no document is open.
            string filePath = _application.ActiveDocument.FullName;
            MessageBox.Show(filePath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the button and attaches its Click handler; the constructor runs this before it
        /// stores the application.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnViewFilePath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnViewFilePath
            // 
            this.btnViewFilePath.Location = new System.Drawing.Point(37, 30);
            this.btnViewFilePath.Name = "btnViewFilePath";
            this.btnViewFilePath.Size = new System.Drawing.Size(107, 23);
            this.btnViewFilePath.TabIndex = 0;
            this.btnViewFilePath.Text = "显示文件路径";
            this.btnViewFilePath.UseVisualStyleBackColor = true;
            this.btnViewFilePath.Click += new System.EventHandler(this.btnViewFilePath_Click);
            // 
            // DocxProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnViewFilePath);
            this.Name = "DocxProperty";
            this.Size = new System.Drawing.Size(215, 329);
            this.ResumeLayout(false);
        }
    }
}
