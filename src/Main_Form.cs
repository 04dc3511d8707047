/*
 * Main window with one income-statistics menu whose five items each construct and show a new
 * report window. Nothing keeps track of the opened forms, so choosing an item again opens another
 * copy.
 */
using System;
using System.Windows.Forms;

namespace Pas_Stat
{
    /// <summary>
    /// 主窗口：菜单打开各统计画面。
    /// </summary>
    public class Main_Form : Form
    {
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuStat;
        private ToolStripMenuItem mnuOp_Doc;
        private ToolStripMenuItem mnuWard_Doc;
        private ToolStripMenuItem mnuWard_Nurse;
        private ToolStripMenuItem mnuWard_Opr;
        private ToolStripMenuItem mnuIn_PatFee;

        public Main_Form()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mnuMain = new MenuStrip();
            this.mnuStat = new ToolStripMenuItem();
            this.mnuOp_Doc = new ToolStripMenuItem();
            this.mnuWard_Doc = new ToolStripMenuItem();
            this.mnuWard_Nurse = new ToolStripMenuItem();
            this.mnuWard_Opr = new ToolStripMenuItem();
            this.mnuIn_PatFee = new ToolStripMenuItem();
            this.mnuStat.Text = "收入统计(&S)";
            this.mnuStat.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuOp_Doc, this.mnuWard_Doc, this.mnuWard_Nurse, this.mnuWard_Opr, this.mnuIn_PatFee });
            this.mnuOp_Doc.Text = "门诊医生医疗业务收入";
            this.mnuOp_Doc.Click += new EventHandler(this.mnuOp_Doc_Click);
            this.mnuWard_Doc.Text = "病区医生医疗业务收入";
            this.mnuWard_Doc.Click += new EventHandler(this.mnuWard_Doc_Click);
            this.mnuWard_Nurse.Text = "病区护理业务收入";
            this.mnuWard_Nurse.Click += new EventHandler(this.mnuWard_Nurse_Click);
            this.mnuWard_Opr.Text = "病区手术业务收入";
            this.mnuWard_Opr.Click += new EventHandler(this.mnuWard_Opr_Click);
            this.mnuIn_PatFee.Text = "在院病人费用月报表";
            this.mnuIn_PatFee.Click += new EventHandler(this.mnuIn_PatFee_Click);
            this.mnuMain.Items.Add(this.mnuStat);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.ClientSize = new System.Drawing.Size(420, 160);
            this.Name = "Main_Form";
            this.Text = "医疗业务收入统计";
        }

        /// <summary>
        /// Show rather than ShowDialog keeps the main window usable while a report window is open;
        /// the other handlers follow the same pattern.
        /// </summary>
        private void mnuOp_Doc_Click(object sender, EventArgs e)
        {
            new Op_Doc_Income_CH_Form().Show();
        }

        private void mnuWard_Doc_Click(object sender, EventArgs e)
        {
            new Ward_Doc_Income_CH_Form().Show();
        }

        private void mnuWard_Nurse_Click(object sender, EventArgs e)
        {
            new Ward_Nurse_Income_CH_Form().Show();
        }

        private void mnuWard_Opr_Click(object sender, EventArgs e)
        {
            new Ward_Opr_Income_CH_Form().Show();
        }

        private void mnuIn_PatFee_Click(object sender, EventArgs e)
        {
            new Ipm_In_PatFeeMonthReport().Show();
        }
    }
}
