/*
 * Dialog that lets the user pick stage, grade and subject and saves them to StageConfig. The three
 * lists cascade. Choosing a stage refills the grade list through its change handler. Choosing a
 * grade then fetches the subjects from the server. An item with ID "0" is a placeholder, and Save
 * rejects it.
 */
using System;
using System.Windows.Forms;
using IAddin.Stage;
using NORNELOR.Entity;
using NORNELOR.Utils;
using NORNELOR.Utils.Common;
using NORNELOR.WordImport.DAL;

namespace AddinUI.forms
{
    /// <summary>
    /// 配置学段、年级、学科，保存到StageConfig
    /// </summary>
    public class FrmConfig : Form
    {
        /// <summary>
        /// Text of the placeholder item with ID "0" at the top of every list.
        /// </summary>
        private const string DefaultText = "---请选择---";
        private ComboBox cbxStage;
        private ComboBox cbxGrade;
        private ComboBox cbxCourse;
        private Button btnSave;
        private Button btnCancel;

        public FrmConfig()
        {
            InitializeComponent();
            cbxStage.Items.Add(new ComBoxItem("0", DefaultText));
            cbxStage.Items.Add(new ComBoxItem("02", "小学"));
            cbxStage.Items.Add(new ComBoxItem("03", "初中"));
            cbxStage.Items.Add(new ComBoxItem("04", "高中"));
            // The order matters because the change handlers fill the lists below. Restoring the
            // stage fills the grades, and restoring the grade loads the subjects. For example, a
            // saved stage "03" and grade "09" give grade items 0, 07, 08, 09, 10, and the grade is
            // then selected at index 3.
            Select(cbxStage, StageConfig.Stage);
            Select(cbxGrade, StageConfig.Grade);
            Select(cbxCourse, StageConfig.Course);
        }

        /// <summary>
        /// 选中与配置相同的项，没有配置时选中“请选择”
        /// </summary>
        private static void Select(ComboBox cbx, StageItem item)
        {
            // Starts on the placeholder. The loop keeps going after a match, so with duplicate IDs
            // the last one wins. A null item leaves the placeholder selected.
            cbx.SelectedIndex = cbx.Items.Count > 0 ? 0 : -1;
            for (int i = 0; item != null && i < cbx.Items.Count; i++)
            {
                if (((ComBoxItem)cbx.Items[i]).ID == item.ID)
                {
                    cbx.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// 根据学段加载年级
        /// </summary>
        private void cbxStage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear drops the selection to -1, so setting index 0 at the end always fires the
            // grade handler, which rebuilds the subject list as well.
            cbxGrade.Items.Clear();
            cbxGrade.Items.Add(new ComBoxItem("0", DefaultText));
            // Any other ID, including the placeholder "0", leaves only the placeholder grade.
            switch (((ComBoxItem)cbxStage.SelectedItem).ID)
            {
                case "02":
                    cbxGrade.Items.Add(new ComBoxItem("01", "一年级"));
                    cbxGrade.Items.Add(new ComBoxItem("02", "二年级"));
                    cbxGrade.Items.Add(new ComBoxItem("03", "三年级"));
                    cbxGrade.Items.Add(new ComBoxItem("04", "四年级"));
                    cbxGrade.Items.Add(new ComBoxItem("05", "五年级"));
                    cbxGrade.Items.Add(new ComBoxItem("06", "六年级（六三制）"));
                    break;
                case "03":
                    cbxGrade.Items.Add(new ComBoxItem("07", "六年级（五四制）"));
                    cbxGrade.Items.Add(new ComBoxItem("08", "七年级"));
                    cbxGrade.Items.Add(new ComBoxItem("09", "八年级"));
                    cbxGrade.Items.Add(new ComBoxItem("10", "九年级"));
                    break;
                case "04":
                    cbxGrade.Items.Add(new ComBoxItem("11", "高一"));
                    cbxGrade.Items.Add(new ComBoxItem("12", "高二"));
                    cbxGrade.Items.Add(new ComBoxItem("13", "高三"));
                    break;
            }
            cbxGrade.SelectedIndex = 0;
        }

        /// <summary>
        /// 根据年级从服务端加载学科
        /// </summary>
        private void cbxGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbxCourse.Items.Clear();
            cbxCourse.Items.Add(new ComBoxItem("0", DefaultText));
            string grade = ((ComBoxItem)cbxGrade.SelectedItem).ID;
            // The placeholder grade makes no server call.
            if (grade != "0")
            {
                try
                {
                    // If the call fails part way, the error is logged and shown, and the list
                    // keeps the items already added.
                    foreach (Code code in new RestHelper().GetSubjectByGrade(grade).content)
                    {
                        cbxCourse.Items.Add(new ComBoxItem(code.code, code.codedesc));
                    }
                }
                catch (Exception ex)
                {
                    Logger.ErrorWriteLog("获取学科出错：" + ex);
                    WDMessageBox.ShowError("获取学科失败，请检查网络连接！");
                }
            }
            cbxCourse.SelectedIndex = 0;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var stage = (ComBoxItem)cbxStage.SelectedItem;
            var grade = (ComBoxItem)cbxGrade.SelectedItem;
            var course = (ComBoxItem)cbxCourse.SelectedItem;
            // The null checks cover lists with nothing selected; ID "0" is the placeholder.
            if (stage == null || grade == null || course == null || stage.ID == "0" || grade.ID == "0" || course.ID == "0")
            {
                WDMessageBox.ShowInformation("请选择学段、年级和学科！");
                return;
            }
            StageConfig.Stage = new StageItem { ID = stage.ID, Name = stage.Name };
            StageConfig.Grade = new StageItem { ID = grade.ID, Name = grade.Name };
            StageConfig.Course = new StageItem { ID = course.ID, Name = course.Name };
            StageConfig.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The handlers are attached here, before the constructor fills the lists, so the Select
        /// calls trigger the cascade. Rows start at y=20 and are 40 px apart, and each label sits 4
        /// px lower so it lines up with its box.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxStage = new ComboBox();
            this.cbxGrade = new ComboBox();
            this.cbxCourse = new ComboBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            int y = 20;
            foreach (var pair in new[] { Tuple.Create("学段：", cbxStage), Tuple.Create("年级：", cbxGrade), Tuple.Create("学科：", cbxCourse) })
            {
                this.Controls.Add(new Label { Text = pair.Item1, Location = new System.Drawing.Point(20, y + 4), AutoSize = true });
                pair.Item2.DropDownStyle = ComboBoxStyle.DropDownList;
                pair.Item2.Location = new System.Drawing.Point(80, y);
                pair.Item2.Size = new System.Drawing.Size(180, 20);
                this.Controls.Add(pair.Item2);
                y += 40;
            }
            this.cbxStage.Name = "cbxStage";
            this.cbxGrade.Name = "cbxGrade";
            this.cbxCourse.Name = "cbxCourse";
            this.cbxStage.SelectedIndexChanged += new EventHandler(this.cbxStage_SelectedIndexChanged);
            this.cbxGrade.SelectedIndexChanged += new EventHandler(this.cbxGrade_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(80, 140);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 26);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(180, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FrmConfig
            // 
            this.AcceptButton = this.btnSave;
            this.ClientSize = new System.Drawing.Size(290, 190);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "配置学段学科";
            this.ResumeLayout(false);
        }
    }
}
