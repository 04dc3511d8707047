/*
 * Collects a period (year, quarter, month or date range), an accounting-unit code and a statistics
 * mode. It hands them to Ward_Doc_Income_CH_Data and lays out the returned NodeData tree in the
 * grid of the current tab. DoWait is the single entry point: the calculate button runs it under a
 * wait dialog, and every tab switch runs it again directly. Each run rebuilds dtMaster's columns
 * for that tab and fills them by walking the tree in FillData. It then binds dtMaster, a filtered
 * copy of it, or the pivot built by FillData1. incData and dtMaster are shared fields, so the
 * double-click lookup and the pivot read whatever the last DoWait left behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Pas_Stat
{
    /// <summary>
    /// 病区医生医疗业务收入
    /// </summary>
    public class Ward_Doc_Income_CH_Form : Form
    {
        private GroupBox groupBox1;
        private Panel panel1;
        private Button btnExport; //导出
        private Button btnExit; //离开
        private TextBox edtDiv_Code;
        private Label label1;
        private TextBox edtDiv_Name;
        private RadioButton rdoYear;
        private TextBox edtBeginYear;
        private Label label5;
        private TextBox edtEndYear1;
        private Label label6;
        private TextBox edtBeginYear1;
        private RadioButton rdoQurat;
        private Label label4;
        private TextBox edtEndYear;
        private Label label3;
        private ComboBox cbxEndMonth;
        private Label label9;
        private ComboBox cbxBeginMonth;
        private Label label10;
        private Label label11;
        private TextBox edtEndYear2;
        private Label label12;
        private TextBox edtBeginYear2;
        private RadioButton rdoMonth;
        private ComboBox cbxEndQuart;
        private Label label8;
        private ComboBox cbxBeginQuart;
        private Label label7;
        private Button btnCacl; //统计
        private RadioButton rdoDate;
        private SaveFileDialog dlgSave;
        private TextBox edtEndDate;
        private Label label13;
        private TextBox edtBeginDate;
        private Label label2;
        private ComboBox cbxCount_Type;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private TabPage tabPage2;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private TabPage tabPage3;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Helper used for period boundaries, key filters on the input boxes and the unit lookup
        /// dialog; one instance serves the whole form.
        /// </summary>
        private SysUnit sysUnit = new SysUnit();
        /// <summary>
        /// Count of rows appended by FillData; DoWait sets it back to 0 before each fill.
        /// </summary>
        private int iIndex = 0;
        /// <summary>
        /// Tree depth from the last search; it is set only when tab 0 is built.
        /// </summary>
        private int iLevels;
        /// <summary>
        /// Readable start and end of the queried range: dashed dates, or year, quarter or month
        /// wording. DoWait writes them for whichever period mode is checked.
        /// </summary>
        private string dateBegin_Show;
        private string dateEnd_Show;

        #region Constructor

        public Ward_Doc_Income_CH_Form()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Layout: the query group is docked at the top, the button panel at the bottom, and three
        /// tabs fill the rest. Events are wired here too: the calculate button runs btnCalc_Click,
        /// a tab change reruns DoWait, and Load fills the combos. gridView3's rows are
        /// right-aligned because FillData1 gives it string columns only.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxCount_Type = new System.Windows.Forms.ComboBox();
            this.edtEndDate = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.edtBeginDate = new System.Windows.Forms.TextBox();
            this.btnCacl = new System.Windows.Forms.Button();
            this.rdoDate = new System.Windows.Forms.RadioButton();
            this.cbxEndMonth = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbxBeginMonth = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.edtEndYear2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.edtBeginYear2 = new System.Windows.Forms.TextBox();
            this.rdoMonth = new System.Windows.Forms.RadioButton();
            this.cbxEndQuart = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbxBeginQuart = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.edtEndYear1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.edtBeginYear1 = new System.Windows.Forms.TextBox();
            this.rdoQurat = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.edtEndYear = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edtBeginYear = new System.Windows.Forms.TextBox();
            this.rdoYear = new System.Windows.Forms.RadioButton();
            this.edtDiv_Name = new System.Windows.Forms.TextBox();
            this.edtDiv_Code = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbxCount_Type);
            this.groupBox1.Controls.Add(this.edtEndDate);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.edtBeginDate);
            this.groupBox1.Controls.Add(this.btnCacl);
            this.groupBox1.Controls.Add(this.rdoDate);
            this.groupBox1.Controls.Add(this.cbxEndMonth);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cbxBeginMonth);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.edtEndYear2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.edtBeginYear2);
            this.groupBox1.Controls.Add(this.rdoMonth);
            this.groupBox1.Controls.Add(this.cbxEndQuart);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.cbxBeginQuart);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.edtEndYear1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.edtBeginYear1);
            this.groupBox1.Controls.Add(this.rdoQurat);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.edtEndYear);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.edtBeginYear);
            this.groupBox1.Controls.Add(this.rdoYear);
            this.groupBox1.Controls.Add(this.edtDiv_Name);
            this.groupBox1.Controls.Add(this.edtDiv_Code);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(905, 121);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询输入";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(469, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 35;
            this.label2.Text = "请选择统计方式：";
            // 
            // cbxCount_Type
            // 
            this.cbxCount_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCount_Type.FormattingEnabled = true;
            this.cbxCount_Type.Items.AddRange(new object[] {
            "核算科目 + 发生额",
            "核算科目 + 按出院",
            "发票科目 + 按出院"});
            this.cbxCount_Type.Location = new System.Drawing.Point(574, 33);
            this.cbxCount_Type.Name = "cbxCount_Type";
            this.cbxCount_Type.Size = new System.Drawing.Size(139, 20);
            this.cbxCount_Type.TabIndex = 34;
            // 
            // edtEndDate
            // 
            this.edtEndDate.Location = new System.Drawing.Point(834, 87);
            this.edtEndDate.Name = "edtEndDate";
            this.edtEndDate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtEndDate.Size = new System.Drawing.Size(67, 21);
            this.edtEndDate.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(821, 90);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(17, 12);
            this.label13.TabIndex = 32;
            this.label13.Text = "--";
            // 
            // edtBeginDate
            // 
            this.edtBeginDate.Location = new System.Drawing.Point(754, 87);
            this.edtBeginDate.Name = "edtBeginDate";
            this.edtBeginDate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtBeginDate.Size = new System.Drawing.Size(67, 21);
            this.edtBeginDate.TabIndex = 31;
            // 
            // btnCacl
            // 
            this.btnCacl.Location = new System.Drawing.Point(811, 26);
            this.btnCacl.Name = "btnCacl";
            this.btnCacl.Size = new System.Drawing.Size(75, 27);
            this.btnCacl.TabIndex = 30;
            this.btnCacl.Text = "统计(&T)";
            this.btnCacl.UseVisualStyleBackColor = true;
            this.btnCacl.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // rdoDate
            // 
            this.rdoDate.AutoSize = true;
            this.rdoDate.Location = new System.Drawing.Point(730, 62);
            this.rdoDate.Name = "rdoDate";
            this.rdoDate.Size = new System.Drawing.Size(59, 16);
            this.rdoDate.TabIndex = 29;
            this.rdoDate.Text = "按日期";
            this.rdoDate.UseVisualStyleBackColor = true;
            // 
            // cbxEndMonth
            // 
            this.cbxEndMonth.FormattingEnabled = true;
            this.cbxEndMonth.Location = new System.Drawing.Point(661, 87);
            this.cbxEndMonth.Name = "cbxEndMonth";
            this.cbxEndMonth.Size = new System.Drawing.Size(34, 20);
            this.cbxEndMonth.TabIndex = 27;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(696, 90);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 26;
            this.label9.Text = "月";
            // 
            // cbxBeginMonth
            // 
            this.cbxBeginMonth.FormattingEnabled = true;
            this.cbxBeginMonth.Location = new System.Drawing.Point(546, 87);
            this.cbxBeginMonth.Name = "cbxBeginMonth";
            this.cbxBeginMonth.Size = new System.Drawing.Size(34, 20);
            this.cbxBeginMonth.TabIndex = 25;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(528, 90);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 24;
            this.label10.Text = "年";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(643, 90);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 23;
            this.label11.Text = "年";
            // 
            // edtEndYear2
            // 
            this.edtEndYear2.Location = new System.Drawing.Point(607, 87);
            this.edtEndYear2.MaxLength = 4;
            this.edtEndYear2.Name = "edtEndYear2";
            this.edtEndYear2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtEndYear2.Size = new System.Drawing.Size(36, 21);
            this.edtEndYear2.TabIndex = 22;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(580, 90);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 21;
            this.label12.Text = "月--";
            // 
            // edtBeginYear2
            // 
            this.edtBeginYear2.Location = new System.Drawing.Point(491, 87);
            this.edtBeginYear2.MaxLength = 4;
            this.edtBeginYear2.Name = "edtBeginYear2";
            this.edtBeginYear2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtBeginYear2.Size = new System.Drawing.Size(36, 21);
            this.edtBeginYear2.TabIndex = 20;
            // 
            // rdoMonth
            // 
            this.rdoMonth.AutoSize = true;
            this.rdoMonth.Location = new System.Drawing.Point(471, 62);
            this.rdoMonth.Name = "rdoMonth";
            this.rdoMonth.Size = new System.Drawing.Size(59, 16);
            this.rdoMonth.TabIndex = 19;
            this.rdoMonth.TabStop = true;
            this.rdoMonth.Text = "按月份";
            this.rdoMonth.UseVisualStyleBackColor = true;
            // 
            // cbxEndQuart
            // 
            this.cbxEndQuart.FormattingEnabled = true;
            this.cbxEndQuart.Location = new System.Drawing.Point(390, 87);
            this.cbxEndQuart.Name = "cbxEndQuart";
            this.cbxEndQuart.Size = new System.Drawing.Size(34, 20);
            this.cbxEndQuart.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(425, 90);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 17;
            this.label8.Text = "季度";
            // 
            // cbxBeginQuart
            // 
            this.cbxBeginQuart.FormattingEnabled = true;
            this.cbxBeginQuart.Location = new System.Drawing.Point(264, 87);
            this.cbxBeginQuart.Name = "cbxBeginQuart";
            this.cbxBeginQuart.Size = new System.Drawing.Size(34, 20);
            this.cbxBeginQuart.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(246, 90);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "年";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(372, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "年";
            // 
            // edtEndYear1
            // 
            this.edtEndYear1.Location = new System.Drawing.Point(336, 87);
            this.edtEndYear1.MaxLength = 4;
            this.edtEndYear1.Name = "edtEndYear1";
            this.edtEndYear1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtEndYear1.Size = new System.Drawing.Size(36, 21);
            this.edtEndYear1.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(299, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "季度--";
            // 
            // edtBeginYear1
            // 
            this.edtBeginYear1.Location = new System.Drawing.Point(209, 87);
            this.edtBeginYear1.MaxLength = 4;
            this.edtBeginYear1.Name = "edtBeginYear1";
            this.edtBeginYear1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtBeginYear1.Size = new System.Drawing.Size(36, 21);
            this.edtBeginYear1.TabIndex = 11;
            // 
            // rdoQurat
            // 
            this.rdoQurat.AutoSize = true;
            this.rdoQurat.Location = new System.Drawing.Point(190, 62);
            this.rdoQurat.Name = "rdoQurat";
            this.rdoQurat.Size = new System.Drawing.Size(59, 16);
            this.rdoQurat.TabIndex = 10;
            this.rdoQurat.TabStop = true;
            this.rdoQurat.Text = "按季度";
            this.rdoQurat.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(156, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "年";
            // 
            // edtEndYear
            // 
            this.edtEndYear.Location = new System.Drawing.Point(118, 87);
            this.edtEndYear.MaxLength = 4;
            this.edtEndYear.Name = "edtEndYear";
            this.edtEndYear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtEndYear.Size = new System.Drawing.Size(36, 21);
            this.edtEndYear.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(92, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "年--";
            // 
            // edtBeginYear
            // 
            this.edtBeginYear.Location = new System.Drawing.Point(55, 87);
            this.edtBeginYear.MaxLength = 4;
            this.edtBeginYear.Name = "edtBeginYear";
            this.edtBeginYear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.edtBeginYear.Size = new System.Drawing.Size(36, 21);
            this.edtBeginYear.TabIndex = 6;
            // 
            // rdoYear
            // 
            this.rdoYear.AutoSize = true;
            this.rdoYear.Location = new System.Drawing.Point(36, 62);
            this.rdoYear.Name = "rdoYear";
            this.rdoYear.Size = new System.Drawing.Size(59, 16);
            this.rdoYear.TabIndex = 5;
            this.rdoYear.TabStop = true;
            this.rdoYear.Text = "按年度";
            this.rdoYear.UseVisualStyleBackColor = true;
            // 
            // edtDiv_Name
            // 
            this.edtDiv_Name.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.edtDiv_Name.Location = new System.Drawing.Point(153, 29);
            this.edtDiv_Name.Name = "edtDiv_Name";
            this.edtDiv_Name.ReadOnly = true;
            this.edtDiv_Name.Size = new System.Drawing.Size(100, 21);
            this.edtDiv_Name.TabIndex = 2;
            // 
            // edtDiv_Code
            // 
            this.edtDiv_Code.Location = new System.Drawing.Point(97, 29);
            this.edtDiv_Code.Name = "edtDiv_Code";
            this.edtDiv_Code.Size = new System.Drawing.Size(54, 21);
            this.edtDiv_Code.TabIndex = 1;
            this.edtDiv_Code.DoubleClick += new System.EventHandler(this.edtDiv_Code_DoubleClick);
            this.edtDiv_Code.TextChanged += new System.EventHandler(this.edtDiv_Code_TextChanged);
            this.edtDiv_Code.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtDiv_Code_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "核算单元：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 676);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(905, 50);
            this.panel1.TabIndex = 3;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(791, 12);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 27);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "离开(&C)";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(698, 12);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 27);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "导出(&E)";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "xls";
            this.dlgSave.Filter = "Excel 工作簿(.xls)|*.xls";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 121);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(905, 555);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gridControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(897, 530);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = " 科室医生医疗收入";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(3, 3);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(891, 524);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.ChildGridLevelName = "Master_Detail";
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            this.gridView1.CellMerge += new DevExpress.XtraGrid.Views.Grid.CellMergeEventHandler(this.gridView1_CellMerge);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridControl2);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(897, 530);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = " 医生医疗收入";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridControl2
            // 
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.EmbeddedNavigator.Name = "";
            this.gridControl2.Location = new System.Drawing.Point(3, 3);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(891, 524);
            this.gridControl2.TabIndex = 5;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.ChildGridLevelName = "Master_Detail";
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.gridControl3);
            this.tabPage3.Location = new System.Drawing.Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(897, 530);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = " 科室医疗收入";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // gridControl3
            // 
            this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl3.EmbeddedNavigator.Name = "";
            this.gridControl3.Location = new System.Drawing.Point(0, 0);
            this.gridControl3.MainView = this.gridView3;
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.Size = new System.Drawing.Size(897, 530);
            this.gridControl3.TabIndex = 5;
            this.gridControl3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.Appearance.Row.Options.UseTextOptions = true;
            this.gridView3.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gridView3.ChildGridLevelName = "Master_Detail";
            this.gridView3.GridControl = this.gridControl3;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // Ward_Doc_Income_CH_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 726);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "Ward_Doc_Income_CH_Form";
            this.Text = "病区医生医疗业务收入";
            this.Load += new System.EventHandler(this.Ward_Doc_Income_Form_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event

        

            //统计
        private void btnCalc_Click(object sender, EventArgs e)
        {
            // The dialog is closed in finally, so an exception from the query or the grid setup
            // does not leave it on screen.
            WaitDialogForm wait = new WaitDialogForm("", "数据加载中，请稍候...");
            wait.Show();
            try
            {
                DoWait();
            }
            finally
            {
                wait.Close();
            }
        }
        /// <summary>
        /// Result of the last search. It is replaced on every DoWait, even one whose Search fails,
        /// and FillData1 and the double-click lookup read it.
        /// </summary>
        Ward_Doc_Income_CH_Data incData;
        /// <summary>
        /// Flat table built from the tree for the current tab; FillData appends to it and FillData1
        /// pivots it.
        /// </summary>
        DataTable dtMaster; 
        //等待
        public void DoWait()
        {
            // calc_type codes the period mode: 1 year, 2 quarter, 3 month, 4 date. If no radio
            // button is checked it stays 4 and both dates stay empty.
            string calc_type = "4";//汇总方式
            string dateBegin = "";//开始时间
            string dateEnd = "";//结束时间

            if (rdoDate.Checked)//按日期
            {
                calc_type = "4";
                dateBegin = edtBeginDate.Text.Trim();
                dateEnd = edtEndDate.Text.Trim();

                // The display copies keep the dashes; only the query strings lose them, so
                // yyyy-MM-dd is sent as yyyyMMdd.
                dateBegin_Show = dateBegin;
                dateEnd_Show = dateEnd;

                dateBegin = dateBegin.Replace("-", "");
                dateEnd = dateEnd.Replace("-", "");
            }
            else if (rdoMonth.Checked)//按月份
            {
                calc_type = "3";
                // SelectedValue is the two-digit MONTH column set up in Load, so the display text
                // reads like 08月 rather than 8月.
                dateBegin = sysUnit.getMonthBegin(edtBeginYear2.Text.Trim(), cbxBeginMonth.SelectedValue.ToString());
                dateEnd = sysUnit.getMonthEnd(edtEndYear2.Text.Trim(), cbxEndMonth.SelectedValue.ToString());
                dateBegin_Show = edtBeginYear2.Text.Trim() + "年" + cbxBeginMonth.SelectedValue.ToString() + "月";
                dateEnd_Show = edtEndYear2.Text.Trim() + "年" + cbxEndMonth.SelectedValue.ToString() + "月";
            }
            else if (rdoQurat.Checked)//按季度
            {
                calc_type = "2";
                // Quarter values are the strings 1 to 4 from Load and are parsed to int for
                // SysUnit. The display reads like 2024年第3季度, built from the year box and the
                // value.
                dateBegin = sysUnit.getQuartBegin(edtBeginYear1.Text.Trim(), int.Parse(cbxBeginQuart.SelectedValue.ToString()));
                dateEnd = sysUnit.getQuartEnd(edtEndYear1.Text.Trim(), int.Parse(cbxEndQuart.SelectedValue.ToString()));
                dateBegin_Show = edtBeginYear1.Text.Trim() + "年第" + cbxBeginQuart.SelectedValue.ToString() + "季度";
                dateEnd_Show = edtEndYear1.Text.Trim() + "年第" + cbxEndQuart.SelectedValue.ToString() + "季度";
            }
            else if (rdoYear.Checked)//按年份
            {
                calc_type = "1";
                // Each year box becomes its own boundary through SysUnit: the begin box gives the
                // range start and the end box gives the range end.
                dateBegin = sysUnit.getYearBegin(edtBeginYear.Text.Trim());
                dateEnd = sysUnit.getYearEnd(edtEndYear.Text.Trim());
                dateBegin_Show = edtBeginYear.Text.Trim() + "年";
                dateEnd_Show = edtEndYear.Text.Trim() + "年";
            }

            // The code is sent as typed and trimmed; the name box is for display only.
            string div_code = edtDiv_Code.Text.Trim();
            
            // Mode index to flags, using the combo items as they stand. Index 0 (核算科目 + 发生额) gives
            // 1/1, index 1 (核算科目 + 按出院) gives 2/1, and index 2 (发票科目 + 按出院) gives 2/2. Any other
            // index keeps the defaults of 1/1.
            string CHARGE_TYPE = "1";
            string ACC_FLAG = "1";
            if (cbxCount_Type.SelectedIndex == 1)
            {
                CHARGE_TYPE = "2";
                ACC_FLAG = "1";
            }
            else if (cbxCount_Type.SelectedIndex == 2)
            {
                CHARGE_TYPE = "2";
                ACC_FLAG = "2";
            }
            incData = new Ward_Doc_Income_CH_Data(calc_type, div_code, CHARGE_TYPE, ACC_FLAG, dateBegin, dateEnd);
            // On failure the grids keep the previous result and dtMaster is untouched, though
            // incData already holds the failed search.
            if (!incData.Search())
            {
                MessageBox.Show("加载数据失败！");
                return;
            }
            // A new table on each run, so columns built for another tab never carry over.
            dtMaster = new DataTable();
            NodeData nodeData = incData.nodeData;
            // colProps is filled in the same order as dtMaster.Columns, and the display loops pair
            // colProps[i] with grid column i. A column added to one list must be added to the
            // other at the same position.
            List<ColProp> colProps = new List<ColProp>();
            ColProp colProp;
            // Tab 0: unit, ward and doctor names pinned left, then three hidden code columns, then
            // one numeric column per accounting class and one per total.
            if (tabControl1.SelectedIndex == 0)
            {
                dtMaster.Clear();
                iLevels = nodeData.Levels;
                //列:"核算单元,病区,医生,A,B,合计,A,B,合计,A,B,合计,A,B,合计,总计"
                #region 生成列
                colProp = new ColProp();
                colProp.Caption = "核算单元";
                colProp.Width = 100;
                // Left-fixed columns stay in view while the class and total columns scroll
                // sideways.
                colProp.Fixed = FixedStyle.Left;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DIV_NAME", typeof(String));

				colProp = new ColProp();
                colProp.Caption = "病区";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DEPT_NAME", typeof(String));

                colProp = new ColProp();
                colProp.Caption = "医生";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProps.Add(colProp);
                dtMaster.Columns.Add("STAFF_NAME", typeof(String));

                // Hidden columns still take a slot in both lists, which keeps positions aligned
                // for the display loop.
                colProp = new ColProp();
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DIV_CODE", typeof(String));

                colProp = new ColProp();
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DEPT_CODE", typeof(String));

                colProp = new ColProp();
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("STAFF_CODE", typeof(String));

                // ACC_CLASS0 to ACC_CLASS(accNum-1) follow accNameList order. FillData writes
                // valueList[i] into ACC_CLASSi, so a node's valueList must not be longer than
                // accNum.
                for (int i = 0; i < incData.accNum; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.accNameList[i];
                    colProp.Width = 80;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("ACC_CLASS" + i.ToString(), typeof(decimal));
                }
                // On this tab every total is built and shown, captioned from totalText in index
                // order.
                for (int i = 0; i < incData.totalSize; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.totalText[i];
                    colProp.Width = 100;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("TOTAL" + i.ToString(), typeof(decimal));
                }
                #endregion

                // BeginLoadData and EndLoadData suspend notifications and index upkeep while
                // FillData appends all rows.
                iIndex = 0;
                dtMaster.BeginLoadData();
                FillData(nodeData);
                dtMaster.EndLoadData();

                #region 显示
                // Auto width is off so the widths from colProps hold and the grid scrolls
                // sideways; print width follows the same rule.
                gridView1.OptionsView.ColumnAutoWidth = false;
                gridView1.OptionsPrint.AutoWidth = false;
                // Clearing the columns before binding makes the grid create one column per
                // dtMaster column, in table order, which lets the loop below index colProps by
                // position.
                gridView1.Columns.Clear();
                gridControl1.DataSource = dtMaster;

                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    gridView1.Columns[i].Caption = colProps[i].Caption;
                    gridView1.Columns[i].Width = colProps[i].Width;
                    gridView1.Columns[i].OptionsColumn.AllowEdit = false;
                    gridView1.Columns[i].DisplayFormat.FormatType = colProps[i].FormatType;
                    gridView1.Columns[i].DisplayFormat.FormatString = colProps[i].FormatString;
                    gridView1.Columns[i].Fixed = colProps[i].Fixed;
                    gridView1.Columns[i].OptionsFilter.AllowAutoFilter = colProps[i].AllowAutoFilter;
                    gridView1.Columns[i].AppearanceHeader.TextOptions.HAlignment = colProps[i].HAlignment;
                    gridView1.Columns[i].Visible = colProps[i].Visible;
                }
                #endregion
            }
            // Tab 1: doctor name first, ward and unit names hidden, the class columns, and all
            // totals built but hidden; the display loop then shows TOTAL0 alone.
            if (tabControl1.SelectedIndex == 1)
            {
                dtMaster.Clear();
                //列:"医生,A,B,合计,A,B,合计,A,B,合计,A,B,合计,A,B,合计,总计"
                #region 生成列
                colProp = new ColProp();
                colProp.Caption = "医生";
                colProp.Width = 100;
                colProps.Add(colProp);
                dtMaster.Columns.Add("STAFF_NAME", typeof(String));

                colProp = new ColProp();
                colProp.Caption = "病区";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DEPT_NAME", typeof(String));

                colProp = new ColProp();
                colProp.Caption = "核算单元";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DIV_NAME", typeof(String));
                for (int i = 0; i < incData.accNum; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.accNameList[i];
                    colProp.Width = 80;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("ACC_CLASS" + i.ToString(), typeof(decimal));
                }
                for (int i = 0; i < incData.totalSize; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.totalText[i];
                    colProp.Width = 100;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProp.Visible = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("TOTAL" + i.ToString(), typeof(decimal));
                }
                #endregion
                iIndex = 0;
                dtMaster.BeginLoadData();
                FillData(nodeData);
                dtMaster.EndLoadData();

                #region 显示
                gridView2.OptionsView.ColumnAutoWidth = false;
                gridView2.OptionsPrint.AutoWidth = false;
                gridView2.Columns.Clear();

                DataView dv;
                DataTable showTable;
                // The filter keeps rows whose STAFF_NAME does not end in 计, plus the bare 总计 row.
                // A 合计 row or a per-unit row ending in 总计 is dropped; a doctor row stays.
                dv = dtMaster.DefaultView;
                //去掉合计行
                dv.RowFilter = " STAFF_NAME not like '%计' or STAFF_NAME = '总计' ";
                // ToTable copies the matching rows with every column in its original order, so
                // colProps still lines up with gridView2's columns.
                showTable = dv.ToTable();
                gridControl2.DataSource = showTable;

                for (int i = 0; i < gridView2.Columns.Count; i++)
                {
                    gridView2.Columns[i].Caption = colProps[i].Caption;
                    gridView2.Columns[i].Width = colProps[i].Width;
                    gridView2.Columns[i].OptionsColumn.AllowEdit = false;
                    gridView2.Columns[i].DisplayFormat.FormatType = colProps[i].FormatType;
                    gridView2.Columns[i].DisplayFormat.FormatString = colProps[i].FormatString;
                    gridView2.Columns[i].Fixed = colProps[i].Fixed;
                    gridView2.Columns[i].OptionsFilter.AllowAutoFilter = colProps[i].AllowAutoFilter;
                    gridView2.Columns[i].AppearanceHeader.TextOptions.HAlignment = colProps[i].HAlignment;
                    gridView2.Columns[i].Visible = colProps[i].Visible;
                    // Auto-created columns are named col plus the field name. This check shows
                    // TOTAL0 and hides every other total, whatever colProps set.
                    if (gridView2.Columns[i].Name.Contains("TOTAL"))
                    {
                        if (gridView2.Columns[i].Name == "colTOTAL0")
                        {
                            gridView2.Columns[i].Visible = true;
                        }
                        else
                        {
                            gridView2.Columns[i].Visible = false;
                        }
                    }
                }
                #endregion
            }
            // Tab 2: only TOTAL0 is built and only the unit name is visible. dtMaster is filled as
            // on the other tabs, but the grid shows FillData1's pivot instead of dtMaster.
            if (tabControl1.SelectedIndex == 2)
            {
                dtMaster.Clear();
                //列:"医生,病区,核算单元,A,B,...,总计"
                #region 生成列
                colProp = new ColProp();
                colProp.Caption = "医生";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("STAFF_NAME", typeof(String));

                colProp = new ColProp();
                colProp.Caption = "病区";
                colProp.Width = 100;
                colProp.Fixed = FixedStyle.Left;
                colProp.Visible = false;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DEPT_NAME", typeof(String));

                colProp = new ColProp();
                colProp.Caption = "核算单元";
                colProp.Width = 100;
                colProp.Visible = true;
                colProps.Add(colProp);
                dtMaster.Columns.Add("DIV_NAME", typeof(String));
                for (int i = 0; i < incData.accNum; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.accNameList[i];
                    colProp.Width = 80;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("ACC_CLASS" + i.ToString(), typeof(decimal));
                }

				// Runs once, for TOTAL0 only, so totalText needs at least one entry; FillData1
				// reads TOTAL0 for its 合计 row.
				for (int i = 0; i < 1; i++)
                {
                    colProp = new ColProp();
                    colProp.Caption = incData.totalText[i];
                    colProp.Width = 100;
                    colProp.FormatString = "0.00";
                    colProp.FormatType = FormatType.Numeric;
                    colProp.AllowAutoFilter = false;
                    colProp.Visible = false;
                    colProps.Add(colProp);
                    dtMaster.Columns.Add("TOTAL" + i.ToString(), typeof(decimal));
                }
                #endregion
                iIndex = 0;
                dtMaster.BeginLoadData();
                FillData(nodeData);
                dtMaster.EndLoadData();

                #region 显示
				gridView3.OptionsView.ColumnAutoWidth = false;
				gridView3.OptionsPrint.AutoWidth = false;

				gridView3.Columns.Clear();
                // Editing is switched off for the whole view because this grid has no per-column
                // colProps loop.
                gridView3.OptionsBehavior.Editable = false;

                // FillData1 has to run after FillData, because it reads dtMaster's rows and sets a
                // filter on its default view.
                DataTable dt = FillData1(nodeData);
                gridControl3.DataSource = dt;	

				#endregion
			}
        }

        //填充数据(明细账)
        private void FillData(NodeData pData)
        {
            // Depth-first walk: inner nodes only sort and descend, and each leaf becomes one row.
            // dtMaster's row order is therefore the tree's leaf order after sorting.
            if (pData.hasChild)
            {
                // Level-1 children are sorted by OrdStr and level-2 children by OrdInt, in place,
                // before the tree is walked. Rows are then appended in that order, and later code
                // relies on rows of one unit being next to each other.
                switch (pData.Level)
                {
                    case 1:
                        pData.Data.Sort(pData.CompareNodeString);
                        break;
                    case 2:
                        pData.Data.Sort(pData.CompareNodeInt);
                        break;
                }
                // Children are visited in list order. The sort above has just set that order for
                // levels 1 and 2; deeper levels keep the order they arrived in.
                foreach (NodeData child in pData.Data)
                {
                    FillData(child);
                }
            }
            else
            {
                // STAFF_NAME is always the leaf's own text, and the switch fills ward and unit by
                // depth. A level-4 leaf under ward W under unit U gives DEPT_NAME W and DIV_NAME
                // U. A level-2 leaf puts its own text in all three columns, and other levels leave
                // both null.
                DataRow dr = dtMaster.NewRow();
                dr["STAFF_NAME"] = pData.Text;
                switch (pData.Level)
                {
                    case 2:
                        dr["DEPT_NAME"] = pData.Text;
                        dr["DIV_NAME"] = pData.Text;
                        break;
                    case 3:
                        dr["DEPT_NAME"] = pData.Text;
                        dr["DIV_NAME"] = pData.parentData.Text;
                        break;
                    case 4:
                        dr["DEPT_NAME"] = pData.parentData.Text;
                        dr["DIV_NAME"] = pData.parentData.parentData.Text;
                        break;
                }
                // Zeros become DBNull so the grid shows blanks instead of 0.00; any other value is
                // written as it is.
                for (int i = 0; i < pData.valueList.Length; i++)
                {
                    if (pData.valueList[i] == 0)
                        dr["ACC_CLASS" + i] = DBNull.Value;
                    else
                        dr["ACC_CLASS" + i] = pData.valueList[i];
                }
                // Every total whose column the current tab built is copied; tab 2 builds TOTAL0
                // alone.
                for (int i = 0; i < pData.totalValue.Length && dtMaster.Columns.Contains("TOTAL" + i); i++)
                {
                    if (pData.totalValue[i] == 0)
                        dr["TOTAL" + i] = DBNull.Value;
                    else
                        dr["TOTAL" + i] = pData.totalValue[i];
                }
                // The row is appended as soon as it is built, so the table's order is the walk's
                // order.
                dtMaster.Rows.Add(dr);
                iIndex++;
            }
        }

        // 统计(核算科目/部门)
        private DataTable FillData1(NodeData pData)
        {
            
            // 创建临时表
            DataTable tempDt = new DataTable();
            // Builds the pivot: the first column holds the accounting class name, then one string
            // column per unit, taken from runs of equal DIV_NAME in dtMaster.
            tempDt.Columns.Add(new DataColumn("核算科目", typeof(string)));

            for (int i = 0; i < dtMaster.Rows.Count; i++)
            {
                // For example, DIV_NAME rows U1, U1, U2, 总计 give column U1 at row 1, because the
                // next row differs, and column U2 at row 2. Row 3 is skipped because it is the
                // last row and its DIV_NAME is 总计.
                if (i + 1 < dtMaster.Rows.Count || dtMaster.Rows[i]["DIV_NAME"].ToString() != "总计")
                {
                    // A new column opens where DIV_NAME differs from the next row, and at the
                    // last row unless it is the grand total; a name seen again in a later,
                    // separate run would be added twice and make Columns.Add throw.
                    if (i + 1 == dtMaster.Rows.Count || !dtMaster.Rows[i]["DIV_NAME"].ToString().Equals(dtMaster.Rows[i + 1]["DIV_NAME"].ToString()))
                    {
                        tempDt.Columns.Add(dtMaster.Rows[i]["DIV_NAME"].ToString(), typeof(string));
                    }
                }
            }
            
            DataView dv;
            DataTable showTable;
            // ToTable copies the matching rows, so the filter only shapes showTable. Matching rows
            // have a STAFF_NAME ending in 总计 that is not the bare 总计, which gives one per-unit
            // total row.
            dv = dtMaster.DefaultView;
            //只保留各科室总计行
            dv.RowFilter = " STAFF_NAME like '%总计' and STAFF_NAME <> '总计' ";
            showTable = dv.ToTable();


            // One output row per accounting class j, filled across from ACC_CLASSj of each
            // per-unit total row.
            for (int j = 0; j < incData.accNum; j++)
            {
                DataRow dr = tempDt.NewRow();
                dr["核算科目"] = incData.accNameList[j];

                for (int i = 0; i < showTable.Rows.Count; i++)
                {
                    // A blank (DBNull) cell stays empty. A value without a decimal point gets .00,
                    // so 120 shows as 120.00, while 12.5 stays 12.5.
                    string cellText = showTable.Rows[i]["ACC_CLASS" + j].ToString();
                    if (!string.IsNullOrEmpty(cellText) && !cellText.Contains("."))
                    {
                        cellText = cellText + ".00";
                    }
                    // The per-unit row's DIV_NAME picks the column, which has to be one made in
                    // the first pass.
                    dr[showTable.Rows[i]["DIV_NAME"].ToString()] = cellText;
                }
                tempDt.Rows.Add(dr);
            }
            // 合计 row: each dtMaster row whose DEPT_NAME contains 总计 but is not exactly 总计 puts its
            // TOTAL0 text under its unit's column. If one unit has several such rows, the last one
            // wins.
            DataRow rowtotal = tempDt.NewRow();
            rowtotal["核算科目"] = "合计";
            for (int i = 0; i < dtMaster.Rows.Count; i++)
            {
                if (dtMaster.Rows[i]["DEPT_NAME"].ToString().Contains("总计"))
                {
                    if (!dtMaster.Rows[i]["DEPT_NAME"].ToString().Equals("总计"))
                    {
                        rowtotal[dtMaster.Rows[i]["DIV_NAME"].ToString()] = dtMaster.Rows[i]["TOTAL0"].ToString();
                    }
                }
            }
            tempDt.Rows.Add(rowtotal);
            return tempDt;
        }
        #endregion

        #region 事件

        /// <summary>
        /// Sets up the inputs once: SysUnit key handlers on the year and date boxes, date mode and
        /// mode 0 selected, today in both date boxes and the current year in every year box.
        /// </summary>
        private void Ward_Doc_Income_Form_Load(object sender, EventArgs e)
        {
            edtBeginYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtBeginYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtBeginYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);

            edtBeginDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);
            edtEndDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);

            // 查询框初始化
            rdoDate.Checked = true;
            // Index 0 means DoWait starts with CHARGE_TYPE 1 and ACC_FLAG 1 until the user picks
            // another mode.
            cbxCount_Type.SelectedIndex = 0;

            gridView1.OptionsDetail.ShowDetailTabs = false;

            // 默认日期
            DateTime dtNowDate = Share.Global.GetSysdate();
            // Formatted with dashes, which DoWait strips again before querying.
            edtBeginDate.Text = dtNowDate.ToString("yyyy-MM-dd");
            edtEndDate.Text = edtBeginDate.Text; 
            string sYear = dtNowDate.Year.ToString();
            // iMonth is the zero-based combo index, and iQuat = iMonth / 3. Month 8 gives iMonth 7
            // and iQuat 2, which selects quarter 3; January to March give 0.
            int iMonth = dtNowDate.Month - 1;
            int iQuat = iMonth/3;
            edtBeginYear.Text = sYear;
            edtEndYear.Text = sYear;
            edtBeginYear1.Text = sYear;
            edtEndYear1.Text = sYear;
            edtBeginYear2.Text = sYear;
            edtEndYear2.Text = sYear;

            DataRow dr;
            // 季度初始化
            DataTable dtBeginQuart = new DataTable();
            // QUART is the value DoWait reads and QUART0 the text shown; both hold 1 to 4.
            dtBeginQuart.Columns.Add("QUART", typeof(string));
            dtBeginQuart.Columns.Add("QUART0", typeof(string));
            for (int i = 1; i <= 4; i++)
            {
                dr = dtBeginQuart.NewRow();
                dr["QUART"] = i.ToString();
                dr["QUART0"] = i.ToString();
                dtBeginQuart.Rows.Add(dr);
            }

            cbxBeginQuart.DataSource = dtBeginQuart;
            cbxBeginQuart.DisplayMember = "QUART0";
            cbxBeginQuart.ValueMember = "QUART";
            cbxBeginQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginQuart.SelectedIndex = iQuat;

            // The end combo gets a copy, because two combos bound to the same DataTable share one
            // CurrencyManager and would change selection together.
            DataTable dtEndQuart = dtBeginQuart.Copy();
            cbxEndQuart.DataSource = dtEndQuart;
            cbxEndQuart.DisplayMember = "QUART0";
            cbxEndQuart.ValueMember = "QUART";
            cbxEndQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxEndQuart.SelectedIndex = iQuat;

            // 月初始化
            DataTable dtBeginMonth = new DataTable();
            dtBeginMonth.Columns.Add("MONTH", typeof(string));
            dtBeginMonth.Columns.Add("MONTH0", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                dr = dtBeginMonth.NewRow();
                // MONTH holds 01 to 12 for SysUnit and the display text, while MONTH0 shows 1 to
                // 12.
                if (i < 10) dr["MONTH"] = "0" + i.ToString();
                else dr["MONTH"] = i.ToString();
                dr["MONTH0"] = i.ToString();
                dtBeginMonth.Rows.Add(dr);
            }

            cbxBeginMonth.DataSource = dtBeginMonth;
            cbxBeginMonth.DisplayMember = "MONTH0";
            cbxBeginMonth.ValueMember = "MONTH";
            cbxBeginMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginMonth.SelectedIndex = iMonth;

            DataTable dtEndMonth = dtBeginMonth.Copy();
            cbxEndMonth.DataSource = dtEndMonth;
            cbxEndMonth.DisplayMember = "MONTH0";
            cbxEndMonth.ValueMember = "MONTH";
            cbxEndMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            // The same zero-based index as the begin combo, so both month combos start on the
            // current month.
            cbxEndMonth.SelectedIndex = iMonth;
            //合并
            gridView1.OptionsView.AllowCellMerge = true;

        }

        /// <summary>
        /// Exports the grid of the current tab: tab 1 exports the filtered copy and tab 2 the
        /// pivot, not dtMaster itself.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                XlsExportOptions xlsOptions = new XlsExportOptions(true, true);//Export option
                String fn = dlgSave.FileName;
                if (tabControl1.SelectedIndex == 0)
                {
                    gridView1.ExportToXls(fn, xlsOptions);
                }
                if (tabControl1.SelectedIndex == 1)
                {
                    gridView2.ExportToXls(fn, xlsOptions);
                }
                if (tabControl1.SelectedIndex == 2)
                {
                    gridView3.ExportToXls(fn, xlsOptions);
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 报表合并

        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView1_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            // Handled is true for every other column, with Merge left at its default, so only
            // DIV_NAME and DEPT_NAME merge equal adjacent cells. That merging depends on FillData
            // keeping a unit's and a ward's rows next to each other.
            e.Handled = e.Column.FieldName != "DIV_NAME" && e.Column.FieldName != "DEPT_NAME";//启用自定义合并模式
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // 双击的行在树中的上级：列出其下各行（须都是明细行）
            GridHitInfo hitInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).Location);
            // Only a hit on a data row goes on; clicks on headers or empty space do nothing.
            // FullText is passed along to build labels from tree nodes.
            if (hitInfo.InRow)
                IncDtl_Form.ShowParentOf(incData, hitInfo.RowHandle, FullText);
        }

        /// <summary>
        /// Joins node texts from the root down, with a dash between non-empty parts.
        /// </summary>
        private string FullText(NodeData pData)
        {
            string prefix = "";
            if (pData.parentData != null)
            {
                prefix = FullText(pData.parentData);
            }
            // For root text empty, unit U and ward W: the root gives an empty string, the unit
            // gives U, and the ward gives U-W. An empty text on either side adds no dash.
            if (prefix != "" && pData.Text != "")
                prefix = prefix + "-";
            return prefix + pData.Text;
        }
        #endregion

        #region 查找科室

        private void edtDiv_Code_DoubleClick(object sender, EventArgs e)
        {
            FindDiv();
        }

        /// <summary>
        /// Opens the lookup with an empty value, as the double-click does.
        /// </summary>
        private void FindDiv()
        {
            FindDiv("");
        }

        private void FindDiv(string pValue)
        {
            DataRow drDiv;
            // On failure the code and name boxes keep what they had.
            if (!sysUnit.SelDiv(pValue, out drDiv))
            {
                MessageBox.Show("查找科室失败！");
                return;
            }

            // The code is set before the name, because setting the code raises TextChanged, which
            // clears the name when the code is blank.
            edtDiv_Code.Text = drDiv["DIV_CODE"].ToString();
            edtDiv_Name.Text = drDiv["DIV_NAME"].ToString();
        }

        private void edtDiv_Code_TextChanged(object sender, EventArgs e)
        {

            // A blanked code also blanks the shown name, so the name box does not keep a name for
            // a cleared code.
            if (edtDiv_Code.Text.Trim() == "")
                edtDiv_Name.Text = "";
        }

        private void edtDiv_Code_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the lookup with the typed code; double-click runs it with an empty value.
            if (e.KeyCode == Keys.Return)
                FindDiv(edtDiv_Code.Text.Trim());
        }

        /// <summary>
        /// 改变类型重新查询表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //改变tab页面，自动加载数据
            DoWait();
        }

        #endregion
    }
}
