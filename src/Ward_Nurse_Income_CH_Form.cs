/*
 * Builds a ward nursing income report as a WinForms window with a DevExpress grid. The user picks
 * a ward, a counting mode and a period by date, month, quarter or year, then runs the query.
 * DoWait turns those inputs into a Ward_Nurse_Income_CH_Data search. It then builds a DataTable
 * whose columns depend on the result, and FillData writes one row per leaf of the returned node
 * tree. The grid merges equal ward and accounting-unit cells, can export to .xls, and on
 * double-click passes the last search result to IncDtl_Form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using Share;
using IPM_SHARE;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Pas_Stat
{
    public class Ward_Nurse_Income_CH_Form : Form
    {
        /// <summary>
        /// Count of leaf rows FillData has added, reset to 0 by DoWait before each fill.
        /// </summary>
        private int iIndex;
        /// <summary>
        /// Result of the most recent search; it is replaced on every run and reused by the grid
        /// double-click handler.
        /// </summary>
        private Ward_Nurse_Income_CH_Data incData;
        /// <summary>
        /// Table bound to the grid; rebuilt from scratch on each successful run because its column
        /// set varies with the search result.
        /// </summary>
        private DataTable dtMaster;
        /// <summary>
        /// Depth reported by the root node of the last search.
        /// </summary>
        private int iLevels;
        /// <summary>
        /// Human-readable start of the chosen period, such as the year text followed by 年; set in
        /// DoWait together with dateEnd.
        /// </summary>
        private string dateBegin;
        private string dateEnd;
        private GroupBox groupBox1;
        private Panel panel1;
        private Button btnExport;
        private Button btnExit;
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
        private Button btnCacl;
        private RadioButton rdoDate;
        private SaveFileDialog dlgSave;
        private TextBox edtEndDate;
        private Label label13;
        private TextBox edtBeginDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl1;

        /// <summary>
        /// Supplies the period boundary strings, the key filters for the year and date boxes, and
        /// the ward lookup dialog.
        /// </summary>
        SysUnit sysUnit = new SysUnit();
        private TextBox edtDept_Name;
        private TextBox edtDept_Code;
        private Label label1;
        private Label label2;
        private ComboBox cbxCount_Type;
        private System.ComponentModel.IContainer components = null;

        public Ward_Nurse_Income_CH_Form()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The wait dialog is closed in finally, so it goes away even when DoWait throws, for
        /// example on an empty quarter selection.
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            WaitDialogForm dialog = new WaitDialogForm("", "数据加载中，请稍候...");
            dialog.Show();
            try
            {
                this.DoWait();
            }
            finally
            {
                dialog.Close();
            }
        }

        public void DoWait()
        {
            // Period codes passed to the data class: "4" date range, "3" months, "2" quarters, "1"
            // years.
            string dateType = "4";

            string begin_date = "";
            string end_date = "";

            // The radio buttons are tested in order date, month, quarter, year, and the first
            // checked one wins. If none is checked, dateType stays "4" and both dates stay empty.
            if (this.rdoDate.Checked)
            {
                // Date mode strips dashes, so text typed as yyyy-MM-dd becomes yyyyMMdd for the
                // query.
                dateType = "4";
                this.dateBegin = this.edtBeginDate.Text.Trim();
                this.dateEnd = this.edtEndDate.Text.Trim();
                begin_date = this.dateBegin.Replace("-", "");
                end_date = this.dateEnd.Replace("-", "");
            }
            else
            {
                if (this.rdoMonth.Checked)
                {
                    ///按月度
                    dateType = "3";
                    // Month values are the zero-padded ValueMember strings built in the Load
                    // handler, so month 8 is passed as "08".
                    begin_date = sysUnit.getMonthBegin(this.edtBeginYear2.Text.Trim(), this.cbxBeginMonth.SelectedValue.ToString());
                    end_date = sysUnit.getMonthEnd(this.edtEndYear2.Text.Trim(), this.cbxEndMonth.SelectedValue.ToString());
                    this.dateBegin = this.edtBeginYear2.Text.Trim() + "年" + this.cbxBeginMonth.SelectedValue.ToString() + "月";
                    this.dateEnd = this.edtEndYear2.Text.Trim() + "年" + this.cbxEndMonth.SelectedValue.ToString() + "月";
                }
                else
                {
                    if (this.rdoQurat.Checked)
                    {
                        ///按季度
                        dateType = "2";
                        // This throws if the quarter combo has no selected value.
                        begin_date = sysUnit.getQuartBegin(edtBeginYear1.Text.Trim(), int.Parse(this.cbxBeginQuart.SelectedValue.ToString()));
                        end_date = sysUnit.getQuartEnd(edtEndYear1.Text.Trim(), int.Parse(this.cbxEndQuart.SelectedValue.ToString()));
                        this.dateBegin = this.edtBeginYear1.Text.Trim() + "年第" + this.cbxBeginQuart.SelectedValue.ToString() + "季度";
                        this.dateEnd = this.edtEndYear1.Text.Trim() + "年第" + this.cbxEndQuart.SelectedValue.ToString() + "季度";
                    }
                    else
                    {
                        if (this.rdoYear.Checked)
                        {
                            ///按年度
                            dateType = "1";
                            begin_date = sysUnit.getYearBegin(this.edtBeginYear.Text.Trim());
                            end_date = sysUnit.getYearEnd(this.edtEndYear.Text.Trim());
                            this.dateBegin = this.edtBeginYear.Text.Trim() + "年";
                            this.dateEnd = this.edtEndYear.Text.Trim() + "年";
                        }
                    }
                }
            }

            // An empty ward code is passed through as an empty string.
            string pDept_Code = edtDept_Code.Text.Trim();

            ///按科目统计，按费用发生额
            string inOutType = "1";
            string classType = "1";
            // Counting-mode mapping by list position: 0 gives inOutType 1 and classType 1, 1 gives
            // 2 and 1, 2 gives 2 and 2. No selection (-1) falls back to the index-0 pair.
            if (this.cbxCount_Type.SelectedIndex == 1)
            {
                inOutType = "2";
                classType = "1";
            }
            else if (this.cbxCount_Type.SelectedIndex == 2)
            {
                inOutType = "2";
                classType = "2";
            }

            // The argument order must match the data class constructor: period code, ward, in/out
            // type, class type, then begin and end strings.
            incData = new Ward_Nurse_Income_CH_Data(dateType, pDept_Code, inOutType, classType, begin_date, end_date);

            // On failure the method returns before dtMaster and the grid are rebuilt, so the grid
            // keeps showing the previous result.
            if (!incData.Search())
            {
                MessageBox.Show("加载数据失败！");
                return;
            }

            dtMaster = new DataTable();

            // Root of the result tree; only its leaves become rows, and FillData uses the
            // ancestors to fill the ward and unit names.
            NodeData fstNode = incData.nodeData;

            // myColStyles must gain one entry for every dtMaster column, in the same order,
            // because the styling loop below matches them by index.
            List<ColProp> myColStyles = new List<ColProp>();
            iLevels = fstNode.Levels;
            ColProp fstcolStyle;

            // The three name columns are pinned left so they stay visible while the wide money
            // columns scroll.
            fstcolStyle = new ColProp();
            fstcolStyle.Caption = "病区";
            fstcolStyle.Width = 100;
            fstcolStyle.Fixed = FixedStyle.Left;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("DEPT_NAME", typeof(string));

            fstcolStyle = new ColProp();
            fstcolStyle.Caption = "核算单元";
            fstcolStyle.Width = 100;
            fstcolStyle.Fixed = FixedStyle.Left;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("DIV_NAME", typeof(string));

            fstcolStyle = new ColProp();
            fstcolStyle.Caption = "医生";
            fstcolStyle.Width = 100;
            fstcolStyle.Fixed = FixedStyle.Left;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("STAFF_NAME", typeof(string));

            // The three code columns exist in the table but are hidden in the grid.
            fstcolStyle = new ColProp();
            fstcolStyle.Visible = false;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("DIV_CODE", typeof(string));

            fstcolStyle = new ColProp();
            fstcolStyle.Visible = false;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("DEPT_CODE", typeof(string));

            fstcolStyle = new ColProp();
            fstcolStyle.Visible = false;
            myColStyles.Add(fstcolStyle);
            dtMaster.Columns.Add("STAFF_CODE", typeof(string));

            // One decimal column per accounting class, ACC_CLASS0 to ACC_CLASS(accNum-1),
            // captioned from accNameList. A leaf's valueList must not be longer than accNum,
            // because FillData writes ACC_CLASS+k for every element.
            for (int k = 0; k < incData.accNum; k++)
            {
                fstcolStyle = new ColProp();
                fstcolStyle.Caption = incData.accNameList[k];
                fstcolStyle.Width = 80;
                fstcolStyle.FormatString = "0.00";
                fstcolStyle.FormatType = FormatType.Numeric;
                fstcolStyle.AllowAutoFilter = false;
                myColStyles.Add(fstcolStyle);
                dtMaster.Columns.Add("ACC_CLASS" + k, typeof(decimal));
            }

            // Total columns TOTAL0 onward follow the class columns; their count and captions come
            // from totalSize and totalText.
            for (int k = 0; k < incData.totalSize; k++)
            {
                fstcolStyle = new ColProp();
                fstcolStyle.Caption = incData.totalText[k];
                fstcolStyle.Width = 100;
                fstcolStyle.FormatString = "0.00";
                fstcolStyle.FormatType = FormatType.Numeric;
                fstcolStyle.AllowAutoFilter = false;
                myColStyles.Add(fstcolStyle);
                dtMaster.Columns.Add("TOTAL" + k, typeof(decimal));
            }

            iIndex = 0;

            // BeginLoadData suspends notifications and index upkeep while FillData adds rows in
            // bulk; EndLoadData restores them.
            dtMaster.BeginLoadData();
            this.FillData(fstNode);
            dtMaster.EndLoadData();

            // Auto width is off so the fixed widths set below take effect and the grid scrolls
            // horizontally instead of squeezing columns.
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsPrint.AutoWidth = false;

            // Clearing the columns before rebinding lets the grid generate a fresh column set from
            // dtMaster, whose column count changes between runs.
            gridView1.Columns.Clear();

            gridControl1.DataSource = dtMaster;

            // Grid column k matches dtMaster column k and myColStyles[k]. With 3 classes and 2
            // totals there are 6 + 3 + 2 = 11 columns and 11 styles.
            for(int k = 0; k < gridView1.Columns.Count; k++)
            {
                gridView1.Columns[k].Caption = myColStyles[k].Caption;
                gridView1.Columns[k].Width = myColStyles[k].Width;
                gridView1.Columns[k].OptionsColumn.AllowEdit = false;
                gridView1.Columns[k].DisplayFormat.FormatType = myColStyles[k].FormatType;
                gridView1.Columns[k].DisplayFormat.FormatString = myColStyles[k].FormatString;
                gridView1.Columns[k].Fixed = myColStyles[k].Fixed;
                gridView1.Columns[k].OptionsFilter.AllowAutoFilter = myColStyles[k].AllowAutoFilter;
                ///设置其他属性
                gridView1.Columns[k].AppearanceHeader.TextOptions.HAlignment = myColStyles[k].HAlignment;
                gridView1.Columns[k].Visible = myColStyles[k].Visible;
            }
        }

        /// <summary>
        /// Recursive depth-first walk. Inner nodes sort their children and recurse, and leaves
        /// become rows, so the row order is the sorted tree order.
        /// </summary>
        private void FillData(NodeData pData)
        {
            if (pData.hasChild)
            {

                Comparison<NodeData> comparison;

                // Level-1 nodes sort their children with CompareNodeInt and level-2 nodes with
                // CompareNodeString. Children at other levels keep the order the search gave them.
                switch (pData.Level)
                {
                    case 1:
                        comparison = new Comparison<NodeData>(pData.CompareNodeInt);
                        pData.Data.Sort(comparison);
                        break;
                    case 2:
                        comparison = new Comparison<NodeData>(pData.CompareNodeString);
                        pData.Data.Sort(comparison);
                        break;
                }

                foreach (NodeData nodeData in pData.Data)
                {
                    FillData(nodeData);
                }

            }
            else
            {

                // Each leaf always puts its own text in STAFF_NAME. The level decides where the
                // ward and unit names come from, and a leaf at any other level leaves them empty.
                DataRow tRow = dtMaster.NewRow();

                tRow["STAFF_NAME"] = pData.Text;

                switch (pData.Level)
                {
                    // A level-2 leaf repeats its own text as unit and ward. A level-3 leaf uses
                    // its own text as the unit and its parent's as the ward. A level-4 leaf uses
                    // its parent as the unit and its grandparent as the ward.
                    case 2:
                        tRow["DIV_NAME"] = pData.Text;
                        tRow["DEPT_NAME"] = pData.Text;
                        break;
                    case 3:
                        tRow["DIV_NAME"] = pData.Text;
                        tRow["DEPT_NAME"] = pData.parentData.Text;
                        break;
                    case 4:
                        tRow["DIV_NAME"] = pData.parentData.Text;
                        tRow["DEPT_NAME"] = pData.parentData.parentData.Text;
                        break;
                }

                for (int k = 0; k < pData.valueList.Length; k++)
                {
                    // Zero amounts are stored as DBNull so they show as blank cells rather than
                    // 0.00.
                    if (pData.valueList[k] == 0)
                        tRow["ACC_CLASS" + k] = DBNull.Value;
                    else
                        tRow["ACC_CLASS" + k] = pData.valueList[k];
                }

                for (int k = 0; k < pData.totalValue.Length; k++)
                {
                    if (pData.totalValue[k] == 0)
                        tRow["TOTAL" + k] = DBNull.Value;
                    else
                        tRow["TOTAL" + k] = pData.totalValue[k];
                }

                dtMaster.Rows.Add(tRow);

                iIndex++;
            }
        }

        private void Ward_Nurse_Income_CH_Form_Load(object sender, EventArgs e)
        {
            // The year boxes take only the numeric key filter; the two date boxes use the date key
            // filter.
            edtBeginYear.KeyPress += sysUnit.edtNumeric_KeyPress;
            edtEndYear.KeyPress += sysUnit.edtNumeric_KeyPress;

            edtBeginYear1.KeyPress += sysUnit.edtNumeric_KeyPress;
            edtEndYear1.KeyPress += sysUnit.edtNumeric_KeyPress;

            edtBeginYear2.KeyPress += sysUnit.edtNumeric_KeyPress;
            edtEndYear2.KeyPress += sysUnit.edtNumeric_KeyPress;

            edtBeginDate.KeyPress += sysUnit.edtDate_KeyPress;
            edtEndDate.KeyPress += sysUnit.edtDate_KeyPress;

            // Date mode is preselected, so a first run with the defaults covers only today, as
            // both date boxes get the same value below.
            this.rdoDate.Checked = true;
            this.cbxCount_Type.SelectedIndex = 0;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            DateTime sysdate = Global.GetSysdate();

            edtBeginDate.Text = sysdate.ToString("yyyy-MM-dd");
            edtEndDate.Text = edtBeginDate.Text;

            string year = sysdate.Year.ToString();
            // curMonth is zero-based and used directly as a list index. For month 8, curMonth is 7
            // and curQuart is 7 / 3 = 2, which selects the third quarter item, "3".
            int curMonth = sysdate.Month - 1;
            int curQuart = curMonth / 3;

            this.edtBeginYear.Text = year;
            this.edtEndYear.Text = year;
            this.edtBeginYear1.Text = year;
            this.edtEndYear1.Text = year;
            this.edtBeginYear2.Text = year;
            this.edtEndYear2.Text = year;

            DataRow dr;
            DataTable quartDt = new DataTable();
            quartDt.Columns.Add("QUART");
            quartDt.Columns.Add("QUART0");
            for (int i = 1; i <= 4; ++i)
            {
                dr = quartDt.NewRow();
                dr["QUART"] = i.ToString();
                dr["QUART0"] = i.ToString();
                quartDt.Rows.Add(dr);
            }
            this.cbxBeginQuart.DataSource = quartDt;
            this.cbxBeginQuart.DisplayMember = "QUART0";
            this.cbxBeginQuart.ValueMember = "QUART";
            this.cbxBeginQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxBeginQuart.SelectedIndex = curQuart;

            // The end combo gets its own copy of the table. Two combos bound to one DataTable
            // would share a binding position, and choosing in one would move the other.
            DataTable quartDt0 = quartDt.Copy();
            this.cbxEndQuart.DataSource = quartDt0;
            this.cbxEndQuart.DisplayMember = "QUART0";
            this.cbxEndQuart.ValueMember = "QUART";
            this.cbxEndQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxEndQuart.SelectedIndex = curQuart;

            DataTable monthtDt = new DataTable();
            monthtDt.Columns.Add("MONTH");
            monthtDt.Columns.Add("MONTH0");
            // Month values are zero-padded, for example "03", while the displayed text stays
            // unpadded, "3".
            for (int i = 1; i <= 12; ++i)
            {
                dr = monthtDt.NewRow();
                if (i < 10)
                    dr["MONTH"] = "0" + i.ToString();
                else
                    dr["MONTH"] = i.ToString();
                dr["MONTH0"] = i.ToString();
                monthtDt.Rows.Add(dr);
            }
            this.cbxBeginMonth.DataSource = monthtDt;
            this.cbxBeginMonth.DisplayMember = "MONTH0";
            this.cbxBeginMonth.ValueMember = "MONTH";
            this.cbxBeginMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxBeginMonth.SelectedIndex = curMonth;

            DataTable monthDt0 = monthtDt.Copy();
            this.cbxEndMonth.DataSource = monthDt0;
            this.cbxEndMonth.DisplayMember = "MONTH0";
            this.cbxEndMonth.ValueMember = "MONTH";
            this.cbxEndMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxEndMonth.SelectedIndex = curMonth;

            // Merging is turned on here, and gridView1_CellMerge limits it to the ward and unit
            // columns.
            gridView1.OptionsView.AllowCellMerge = true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Cancelling the save dialog exports nothing; otherwise the current grid view is
            // written to the chosen .xls path.
            if (this.dlgSave.ShowDialog() == DialogResult.OK)
            {
                XlsExportOptions options = new XlsExportOptions(true, true);
                this.gridView1.ExportToXls(dlgSave.FileName, options);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only DIV_NAME and DEPT_NAME fall through to the grid's default equal-value merging.
        /// Every other column is marked handled, so the grid skips its default merge for it.
        /// </summary>
        private void gridView1_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            ///单元格值相同时不合并，默认时相同合并
            if (e.Column.FieldName == "DIV_NAME" || e.Column.FieldName == "DEPT_NAME")
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // 双击的行在树中的上级：列出其下各行（须都是明细行）
            GridHitInfo hitInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).Location);
            // Clicks outside a data row, such as on headers or empty space, are ignored. FullText
            // is passed in so the other form can label nodes with their full path.
            if (hitInfo.InRow)
                IncDtl_Form.ShowParentOf(incData, hitInfo.RowHandle, FullText);
        }

        /// <summary>
        /// Joins the texts from the root down with "-" and skips the separator when either side is
        /// empty. A root with text "", a child "A" and a grandchild "B" give "" for the root, then
        /// "A", then "A-B".
        /// </summary>
        private string FullText(NodeData pData)
        {
            string result = "";
            if (pData.parentData != null)
            {
                result = FullText(pData.parentData);
            }
            if (result != "" && pData.Text != "")
                result += "-";
            return result + pData.Text;
        }

        private void edtDept_Code_DoubleClick(object sender, EventArgs e)
        {
            // A double-click opens the ward lookup with an empty search value.
            FindDept();
        }

        private void FindDept()
        {
            FindDept("");
        }

        /// <summary>
        /// On success the code box is set before the name box. The TextChanged event raised by the
        /// code assignment sees a non-empty code, so it cannot clear the new name.
        /// </summary>
        private void FindDept(string pValue)
        {
            DataRow dr;
            if (!this.sysUnit.SelDept(pValue, out dr))
            {
                MessageBox.Show("查找病区失败！");
            }
            else
            {
                this.edtDept_Code.Text = dr["DEPT_CDE"].ToString();
                this.edtDept_Name.Text = dr["DEPT_NM"].ToString();
            }
        }

        private void edtDept_Code_TextChanged(object sender, EventArgs e)
        {
            // Clearing the ward code also clears the read-only name, so a stale name never sits
            // beside an empty code.
            if (this.edtDept_Code.Text.Trim() == "")
            {
                this.edtDept_Name.Text = "";
            }
        }

        private void edtDept_Code_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches with the typed code, trimmed.
            if (e.KeyCode == Keys.Return)
            {
                this.FindDept(this.edtDept_Code.Text.Trim());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the calculate button to btnCalc_Click, the grid's DoubleClick
        /// and CellMerge events, the ward code box's DoubleClick, KeyDown and TextChanged events,
        /// the export and exit buttons, and Load to Ward_Nurse_Income_CH_Form_Load.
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
            this.edtDept_Name = new System.Windows.Forms.TextBox();
            this.edtDept_Code = new System.Windows.Forms.TextBox();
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
            this.groupBox1.Controls.Add(this.edtDept_Name);
            this.groupBox1.Controls.Add(this.edtDept_Code);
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
            this.btnCacl.Location = new System.Drawing.Point(800, 26);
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
            // edtDept_Name
            // 
            this.edtDept_Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.edtDept_Name.Location = new System.Drawing.Point(153, 29);
            this.edtDept_Name.Name = "edtDept_Name";
            this.edtDept_Name.ReadOnly = true;
            this.edtDept_Name.Size = new System.Drawing.Size(100, 21);
            this.edtDept_Name.TabIndex = 2;
            // 
            // edtDept_Code
            // 
            this.edtDept_Code.Location = new System.Drawing.Point(97, 29);
            this.edtDept_Code.Name = "edtDept_Code";
            this.edtDept_Code.Size = new System.Drawing.Size(54, 21);
            this.edtDept_Code.TabIndex = 1;
            this.edtDept_Code.DoubleClick += new System.EventHandler(this.edtDept_Code_DoubleClick);
            this.edtDept_Code.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtDept_Code_KeyDown);
            this.edtDept_Code.TextChanged += new System.EventHandler(this.edtDept_Code_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(56, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "病区：";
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
            this.label2.Location = new System.Drawing.Point(469, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 37;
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
            this.cbxCount_Type.Location = new System.Drawing.Point(574, 29);
            this.cbxCount_Type.Name = "cbxCount_Type";
            this.cbxCount_Type.Size = new System.Drawing.Size(139, 20);
            this.cbxCount_Type.TabIndex = 36;
            // 
            // Ward_Nurse_Income_CH_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 411);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Name = "Ward_Nurse_Income_CH_Form";
            this.Text = "病区护理业务收入";
            this.Load += new System.EventHandler(this.Ward_Nurse_Income_CH_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
