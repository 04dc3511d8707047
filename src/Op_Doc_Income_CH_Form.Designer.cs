namespace Pas_Stat
{
    partial class Op_Doc_Income_CH_Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Dispose any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.btnCacl.Location = new System.Drawing.Point(815, 26);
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
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            this.label2.Visible = false;
            // 
            // cbxCount_Type
            // 
            this.cbxCount_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCount_Type.FormattingEnabled = true;
            this.cbxCount_Type.Items.AddRange(new object[] {
            "核算科目 + 发生额",
            "核算科目 + 交班额",
            "发票科目 + 发生额",
            "发票科目 + 交班额"});
            this.cbxCount_Type.Location = new System.Drawing.Point(574, 28);
            this.cbxCount_Type.Name = "cbxCount_Type";
            this.cbxCount_Type.Size = new System.Drawing.Size(139, 20);
            this.cbxCount_Type.TabIndex = 38;
            this.cbxCount_Type.Visible = false;
            // 
            // Op_Doc_Income_CH_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 411);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "Op_Doc_Income_CH_Form";
            this.Text = "门诊医生医疗业务收入";
            this.Load += new System.EventHandler(this.Op_Doc_Income_CH_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnExit;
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
    }
}
