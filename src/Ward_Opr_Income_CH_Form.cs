using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Pas_Stat
{
	/// <summary>
	/// Ward_Opr_Income_CH_Form 的摘要说明。
	/// </summary>
	public class Ward_Opr_Income_CH_Form : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// Unit code typed by the user; Enter looks it up with the typed text and a double-click
        /// opens the lookup with no filter, and both fill the read-only name box beside it.
        /// </summary>
        private System.Windows.Forms.TextBox edtDiv_Code;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edtDiv_Name;
        private System.Windows.Forms.RadioButton rdoYear;
        private System.Windows.Forms.TextBox edtBeginYear;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edtEndYear1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edtBeginYear1;
        private System.Windows.Forms.RadioButton rdoQurat;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edtEndYear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxEndMonth;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbxBeginMonth;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox edtEndYear2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox edtBeginYear2;
        private System.Windows.Forms.RadioButton rdoMonth;
        private System.Windows.Forms.ComboBox cbxEndQuart;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbxBeginQuart;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnCacl;
        private System.Windows.Forms.RadioButton rdoDate;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.TextBox edtEndDate;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox edtBeginDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxCount_Type;
        /// <summary>
        /// Set to zero before each fill and incremented once per leaf row that FillData adds, so
        /// after a run it equals dtMaster.Rows.Count.
        /// </summary>
        private int iIndex;
        /// <summary>
        /// Replaced on every statistics run and handed to the detail form when a row is
        /// double-clicked, so the detail form always sees the data behind the grid's latest load.
        /// </summary>
        private Ward_Opr_Income_CH_Data incData;

        /// <summary>
        /// Rebuilt from scratch on every run. Its column order must match the colProp list built
        /// alongside it, because grid columns are styled by index.
        /// </summary>
        private DataTable dtMaster;
        private int iLevels;

        /// <summary>
        /// Readable labels of the chosen range; the query itself receives the separate
        /// dateBeginI/dateEndI values built in DoWait.
        /// </summary>
        private string dateBegin;   //开始日期
        private string dateEnd;     //结束日期

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls; the key filters, default selections and combo data sources are
        /// set up later in the Load handler.
        /// </summary>
        public Ward_Opr_Income_CH_Form()
        {
            InitializeComponent();
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

       
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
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
            this.label2 = new System.Windows.Forms.Label();
            this.cbxCount_Type = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 121);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(905, 219);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.ChildGridLevelName = "Master_Detail";
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.CellMerge += new DevExpress.XtraGrid.Views.Grid.CellMergeEventHandler(this.gridView1_CellMerge);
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
            this.btnCacl.Location = new System.Drawing.Point(819, 26);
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
            this.edtDiv_Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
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
            this.panel1.Location = new System.Drawing.Point(0, 340);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(905, 71);
            this.panel1.TabIndex = 3;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(791, 27);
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
            this.btnExport.Location = new System.Drawing.Point(698, 27);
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(469, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 39;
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
            this.cbxCount_Type.Location = new System.Drawing.Point(574, 28);
            this.cbxCount_Type.Name = "cbxCount_Type";
            this.cbxCount_Type.Size = new System.Drawing.Size(139, 20);
            this.cbxCount_Type.TabIndex = 38;
            // 
            // Ward_Opr_Income_CH_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 411);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "Ward_Opr_Income_CH_Form";
            this.Text = "病区手术业务收入";
            this.Load += new System.EventHandler(this.Ward_Opr_Income_CH_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The wait dialog is closed in the finally block, so it disappears even when DoWait throws
        /// (for example on a bad quarter value); the exception still propagates after that.
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            DevExpress.Utils.WaitDialogForm wDialog = new DevExpress.Utils.WaitDialogForm("", "数据加载中，请稍候...");
            wDialog.Show();
            try
            {

                DoWait();

            }
            finally
            {
                wDialog.Close();
            }
        }

        /// <summary>
        /// Turns the chosen period, unit and statistics type into query parameters, runs the
        /// search, then builds a table whose columns follow the returned account names and totals
        /// and binds it to the grid.
        /// </summary>
        public void DoWait()
        {
            // Period code sent to the query: "1" year, "2" quarter, "3" month, "4" explicit dates.
            // The radio buttons share one group box and Load checks rdoDate, so one branch below
            // always runs.
            string statDate = "4";

            string dateBeginI = "";
            string dateEndI = "";

            if (rdoDate.Checked)
            {
                statDate = "4";
                dateBegin = edtBeginDate.Text.Trim();
                dateEnd = edtEndDate.Text.Trim();
                // Dates typed as yyyy-MM-dd become yyyyMMdd for the query by removing the dashes;
                // any other typed format is passed through unchanged.
                dateBeginI = dateBegin.Replace("-", "");
                dateEndI = dateEnd.Replace("-", "");
            }
            else
                if (rdoMonth.Checked)
                {
                    statDate = "3";
                    // The month combos' value is the zero-padded MONTH column ("01" to "12"), so
                    // both the range bounds and the labels below get a two-digit month.
                    dateBeginI = sysUnit.getMonthBegin(edtBeginYear2.Text.Trim(), cbxBeginMonth.SelectedValue.ToString());
                    dateEndI = sysUnit.getMonthEnd(edtEndYear2.Text.Trim(), cbxEndMonth.SelectedValue.ToString());

                    dateBegin = edtBeginYear2.Text.Trim() + "年" + cbxBeginMonth.SelectedValue.ToString() + "月";
                    dateEnd = edtEndYear2.Text.Trim() + "年" + cbxEndMonth.SelectedValue.ToString() + "月";
                }
                else
                    if (rdoQurat.Checked)
                    {
                        statDate = "2";
                        // Quarter values are "1" to "4" from the QUART column; Int32.Parse throws
                        // if no item is selected, leaving SelectedValue null.
                        dateBeginI = sysUnit.getQuartBegin(edtBeginYear1.Text.Trim(), Int32.Parse(cbxBeginQuart.SelectedValue.ToString()));
                        dateEndI = sysUnit.getQuartEnd(edtEndYear1.Text.Trim(), Int32.Parse(cbxEndQuart.SelectedValue.ToString()));

                        dateBegin = edtBeginYear1.Text.Trim() + "年第" + cbxBeginQuart.SelectedValue.ToString() + "季度";
                        dateEnd = edtEndYear1.Text.Trim() + "年第" + cbxEndQuart.SelectedValue.ToString() + "季度";

                    }
                    else
                        if (rdoYear.Checked)
                        {
                            // Start of the first chosen year and end of the last, as computed by
                            // sysUnit; the labels below only append the year character.
                            statDate = "1";
                            dateBeginI = sysUnit.getYearBegin(edtBeginYear.Text.Trim());
                            dateEndI = sysUnit.getYearEnd(edtEndYear.Text.Trim());

                            dateBegin = edtBeginYear.Text.Trim() + "年";
                            dateEnd = edtEndYear.Text.Trim() + "年";
                        };

            // An empty code is passed as is; the form does not check that the code was resolved by
            // a lookup.
            string div_Code = edtDiv_Code.Text.Trim();
            string inoutType = "1";
            string classType = "1";

            // Maps the three dropdown items to flag pairs: item 0 gives ("1","1"), item 1 gives
            // ("2","1"), item 2 gives ("2","2").
            if (cbxCount_Type.SelectedIndex == 1)
            {
                inoutType = "2";
                classType = "1";
            }
            else
                if (cbxCount_Type.SelectedIndex == 2)
                {
                    inoutType = "2";
                    classType = "2";

                }

            incData = new Ward_Opr_Income_CH_Data(statDate, div_Code, inoutType,classType, dateBeginI, dateEndI);

            // On failure the method returns before touching dtMaster, so the grid keeps showing
            // the previous result while incData already holds the failed search.
            bool result = incData.Search();
            if (!result)
            {				
                MessageBox.Show("加载数据失败！");
                return;
            }

            dtMaster = new DataTable();


            NodeData node = incData.nodeData;


            List<ColProp> colProp = new List<ColProp>();
            ColProp prop;


            // Taken from the data tree and stored. Nothing in this form reads iLevels.
            iLevels = node.Levels;

            // Each dtMaster.Columns.Add is paired with exactly one colProp.Add in the same order.
            // With accNum 5 and totalSize 2 the table has 13 columns: the 6 name and code columns,
            // ACC_CLASS0 at index 6 and TOTAL0 at index 11.
            prop = new ColProp();
            prop.Caption = "核算单元";
            prop.Width = 100;
            prop.Fixed = FixedStyle.Left;
            colProp.Add(prop);
            dtMaster.Columns.Add("DIV_NAME", typeof(String));


            prop = new ColProp();
            prop.Caption = "病区";
            prop.Width = 100;
            prop.Fixed = FixedStyle.Left;
            colProp.Add(prop);
            dtMaster.Columns.Add("DEPT_NAME", typeof(String));


            prop = new ColProp();
            prop.Caption = "医生";
            prop.Width = 100;
            prop.Fixed = FixedStyle.Left;
            colProp.Add(prop);
            dtMaster.Columns.Add("STAFF_NAME", typeof(String));

            // 增加隐藏 的系统编码项
            prop = new ColProp();
            // The three code columns stay in the table but are hidden in the grid; only Visible is
            // set on their ColProp.
            prop.Visible = false;
            colProp.Add(prop);
            dtMaster.Columns.Add("DIV_CODE", typeof(String));

            prop = new ColProp();
            prop.Visible = false;
            colProp.Add(prop);
            dtMaster.Columns.Add("DEPT_CODE", typeof(String));


            prop = new ColProp();
            prop.Visible = false;
            colProp.Add(prop);
            dtMaster.Columns.Add("STAFF_CODE", typeof(String));



            // One decimal column per account name, named by position (ACC_CLASS0, ACC_CLASS1, …),
            // so a leaf's valueList[i] lands in ACC_CLASS i.
            for (int i = 0; i < incData.accNum; i++)
            {
                prop = new ColProp();
                prop.Caption = incData.accNameList[i];
                prop.Width = 80;
                prop.FormatString = "0.00";
                prop.FormatType = DevExpress.Utils.FormatType.Numeric;
                prop.AllowAutoFilter = false;
                colProp.Add(prop);
                dtMaster.Columns.Add("ACC_CLASS" + i, typeof(Decimal));
            }
            // Total columns follow the account columns, named TOTAL0 upward and captioned from
            // totalText in the same order.
            for (int i = 0; i < incData.totalSize; i++)
            {
                prop = new ColProp();
                prop.Caption = incData.totalText[i];
                prop.Width = 100;
                prop.FormatString = "0.00";
                prop.FormatType = DevExpress.Utils.FormatType.Numeric;
                prop.AllowAutoFilter = false;
                colProp.Add(prop);
                dtMaster.Columns.Add("TOTAL" + i, typeof(Decimal));
            }

            iIndex = 0;

            // BeginLoadData suspends notifications, index upkeep and constraints while FillData
            // adds rows; EndLoadData turns them back on.
            dtMaster.BeginLoadData();
            FillData(node);

            dtMaster.EndLoadData();

            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsPrint.AutoWidth = false;

            // Clearing the columns first lets the grid generate a new column set from the new
            // dtMaster; stale columns from a previous run would break the index match with
            // colProp.
            gridView1.Columns.Clear();

            gridControl1.DataSource = dtMaster;
            // Grid columns come out in dtMaster column order, so colProp[i] describes Columns[i];
            // adding a table column without its ColProp shifts every later setting.
            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                gridView1.Columns[i].Caption = colProp[i].Caption;
                gridView1.Columns[i].Width = colProp[i].Width;
                gridView1.Columns[i].OptionsColumn.AllowEdit = false;
                gridView1.Columns[i].DisplayFormat.FormatType = colProp[i].FormatType;
                gridView1.Columns[i].DisplayFormat.FormatString = colProp[i].FormatString;
                gridView1.Columns[i].Fixed = colProp[i].Fixed;
                gridView1.Columns[i].OptionsFilter.AllowAutoFilter = colProp[i].AllowAutoFilter;
                gridView1.Columns[i].AppearanceHeader.TextOptions.HAlignment = colProp[i].HAlignment;
                gridView1.Columns[i].Visible = colProp[i].Visible;
            }

        }

        /// <summary>
        /// Walks the node tree depth first and writes one dtMaster row per leaf, taking the unit
        /// and ward names from the leaf or its ancestors depending on its level.
        /// </summary>
        private void FillData(NodeData pData)
        {
            // Only leaf nodes become rows. Level-1 and level-2 nodes sort their children, which are
            // emitted in that order. The CellMerge handler merges only adjacent equal cells, so
            // this order keeps each unit's and ward's rows together.
            if (pData.hasChild)
            {
                switch (pData.Level)
                {
                    case 1:
                        Comparison<NodeData> myComparison;
                        myComparison = new Comparison<NodeData>(pData.CompareNodeString);
                        pData.Data.Sort(myComparison);
                        break;
                    case 2:
                        myComparison = new Comparison<NodeData>(pData.CompareNodeInt);
                        pData.Data.Sort(myComparison);
                        break;
                }
                foreach (NodeData child in pData.Data)
                {
                    FillData(child);
                }
            }
            else
            {
                // STAFF_NAME always gets the leaf's own text. The switch below fills the other two
                // names: a level-2 leaf repeats its text in all three, a level-3 leaf takes its
                // parent as unit, a level-4 leaf takes its parent as ward and its grandparent as
                // unit, and other levels leave both empty.
                DataRow row = dtMaster.NewRow();
                row["STAFF_NAME"] = pData.Text;

                switch (pData.Level)
                {
                    case 2:
                        row["DEPT_NAME"] = pData.Text;
                        row["DIV_NAME"] = pData.Text;
                        break;
                    case 3:
                        row["DEPT_NAME"] = pData.Text;
                        row["DIV_NAME"] = pData.parentData.Text;
                        break;
                    case 4:
                        row["DEPT_NAME"] = pData.parentData.Text;
                        row["DIV_NAME"] = pData.parentData.parentData.Text;
                        break;
                }

                // Zero amounts are stored as DBNull so they show as blank cells. valueList must
                // not be longer than accNum, and totalValue not longer than totalSize, or the
                // column lookup by name throws.
                for (int i = 0; i < pData.valueList.Length; i++)
                {
                    if (pData.valueList[i] == 0)
                        row["ACC_CLASS" + i] = DBNull.Value;
                    else
                        row["ACC_CLASS" + i] = pData.valueList[i];
                }

                for (int i = 0; i < pData.totalValue.Length; i++)
                {
                    if (pData.totalValue[i] == 0)
                        row["TOTAL" + i] = DBNull.Value;
                    else
                        row["TOTAL" + i] = pData.totalValue[i];
                }



                dtMaster.Rows.Add(row);
                iIndex++;
            }
        }

        SysUnit sysUnit = new SysUnit();
        /// <summary>
        /// Hooks the numeric and date key filters, selects date mode and the first statistics type,
        /// and fills every period field from the system date so each mode starts on the current
        /// period.
        /// </summary>
        private void Ward_Opr_Income_CH_Form_Load(object sender, EventArgs e)
        {
            edtBeginYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);

            edtBeginYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);

            edtBeginYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);

            edtBeginDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);
            edtEndDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);

            rdoDate.Checked = true;
            cbxCount_Type.SelectedIndex = 0;
            gridView1.OptionsDetail.ShowDetailTabs = false;

            DateTime sysDate = Share.Global.GetSysdate();

            edtBeginDate.Text = sysDate.ToString("yyyy-MM-dd");
            edtEndDate.Text = edtBeginDate.Text;


            string thisYear = sysDate.Year.ToString();

            // Zero-based month index, used directly as the combo index; for the eighth month it is
            // 7.
            int thisMonth = sysDate.Month - 1;  //从0开始

            // Zero-based quarter by integer division: month index 7 gives 7 / 3 = 2, which selects
            // the item "3".
            int thisQuart = thisMonth / 3;

            edtBeginYear.Text = thisYear;
            edtEndYear.Text = thisYear;

            edtBeginYear1.Text = thisYear;
            edtEndYear1.Text = thisYear;

            edtBeginYear2.Text = thisYear;
            edtEndYear2.Text = thisYear;


            DataRow row;

            // QUART and QUART0 hold the same text; one serves as the value member and the other as
            // the display member.
            DataTable dtQuart = new DataTable();

            dtQuart.Columns.Add("QUART", typeof(String));
            dtQuart.Columns.Add("QUART0", typeof(String));

            for (int i = 1; i <= 4; i++)
            {
                row = dtQuart.NewRow();
                row["QUART"] = i.ToString();
                row["QUART0"] = i.ToString();
                dtQuart.Rows.Add(row);
            }

            cbxBeginQuart.DataSource = dtQuart;
            cbxBeginQuart.DisplayMember = "QUART0";
            cbxBeginQuart.ValueMember = "QUART";
            cbxBeginQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginQuart.SelectedIndex = thisQuart;



            // The end combos get copies of the tables, because two combos bound to one DataTable
            // would share a currency manager and move their selections together.
            DataTable dtEndQuart = dtQuart.Copy();

            cbxEndQuart.DataSource = dtEndQuart;
            cbxEndQuart.DisplayMember = "QUART0";
            cbxEndQuart.ValueMember = "QUART";
            cbxEndQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxEndQuart.SelectedIndex = thisQuart;

            DataTable dtMonth = new DataTable();

            dtMonth.Columns.Add("MONTH", typeof(String));
            dtMonth.Columns.Add("MONTH0", typeof(String));

            for (int i = 1; i <= 12; i++)
            {
                row = dtMonth.NewRow();
                // Values are zero-padded ("01" to "12") for the query while the displayed text
                // stays unpadded ("1" to "12").
                if (i < 10) row["MONTH"] = "0" + i.ToString(); else row["MONTH"] = i.ToString();
                row["MONTH0"] = i.ToString();
                dtMonth.Rows.Add(row);
            }

            cbxBeginMonth.DataSource = dtMonth;
            cbxBeginMonth.DisplayMember = "MONTH0";
            cbxBeginMonth.ValueMember = "MONTH";
            cbxBeginMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginMonth.SelectedIndex = thisMonth;


            DataTable dtEndMonth = dtMonth.Copy();

            cbxEndMonth.DataSource = dtEndMonth;
            cbxEndMonth.DisplayMember = "MONTH0";
            cbxEndMonth.ValueMember = "MONTH";
            cbxEndMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxEndMonth.SelectedIndex = thisMonth;


            // Merging is switched on for the whole view; gridView1_CellMerge then restricts it to
            // the unit and ward columns.
            gridView1.OptionsView.AllowCellMerge = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // The whole view, hidden columns excepted, goes to the chosen .xls path; nothing
                // happens when the dialog is cancelled.
                XlsExportOptions options = new XlsExportOptions(true, true);

                string fileName = dlgSave.FileName;
                gridView1.ExportToXls(fileName, options);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handled = true with the default Merge value of false stops merging. Leaving Handled
        /// false on DIV_NAME and DEPT_NAME lets the grid merge adjacent cells with equal values
        /// there, which is why FillData keeps rows in tree order.
        /// </summary>
        private void gridView1_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            if ((e.Column.FieldName == "DIV_NAME") || (e.Column.FieldName == "DEPT_NAME"))
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // 双击的行在树中的上级：列出其下各行（须都是明细行）
            GridHitInfo hitInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).Location);
            // Clicks on headers or empty space are ignored. The row handle and FullText, which
            // builds each node's label, go to the detail form together with incData.
            if (hitInfo.InRow)
                IncDtl_Form.ShowParentOf(incData, hitInfo.RowHandle, FullText);
        }

        //全程
        private string FullText(NodeData pData)
        {
            // Builds the label by recursion from the root down, joining non-empty texts with "-":
            // a root "", a child "A" and a grandchild "B" give "A", then "A-B".
            string prefix = "";

            if (pData.parentData != null)
            {
                prefix = FullText(pData.parentData);
            }

            // No dash is added when the prefix or this node's text is empty, so empty texts do not
            // leave doubled or leading dashes.
            if ((prefix != "") && (pData.Text != "")) prefix += "-";

            return prefix + pData.Text;
        }

        #region 列输入过滤
        private void edtDiv_Code_DoubleClick(object sender, EventArgs e)
        {
            FindDiv();
        }

        private void FindDiv()
        {
            FindDiv("");
        }

        private void FindDiv(string pValue)
        {
            DataRow row;
            // The code and name boxes change only when SelDiv reports success; otherwise the user
            // gets a message and both boxes keep their values.
            if (!sysUnit.SelDiv(pValue, out row))
            {
                MessageBox.Show("查找科室失败！");
            }
            else
            {
                edtDiv_Code.Text = row["DIV_CODE"].ToString();
                edtDiv_Name.Text = row["DIV_NAME"].ToString();
            }
        }

        private void edtDiv_Code_TextChanged(object sender, EventArgs e)
        {
            // Clearing the code also clears the read-only name so no stale name remains; any other
            // edit leaves the name as it was until the next lookup.
            if (edtDiv_Code.Text.Trim() == "") edtDiv_Name.Text = "";
        }

        private void edtDiv_Code_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the lookup filtered by the typed code, while the double-click path passes
            // an empty filter.
            if (e.KeyCode == Keys.Enter)
                FindDiv(edtDiv_Code.Text.Trim());
        }
        #endregion
    }
}
