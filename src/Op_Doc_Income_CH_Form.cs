/*
 * Builds a report form where the user picks an accounting unit and a period (single dates, a month
 * range, a quarter range or a year range), then loads figures into a grid. A search turns the
 * chosen period into a type code and a begin/end pair, hands them to Op_Doc_Income_CH_Data, and
 * flattens the returned NodeData tree into dtMaster, one row per leaf node. Grid columns are
 * generated from dtMaster and then styled from a parallel ColProp list, so both must be built in
 * the same order. Load must run before any search, since it fills the period combos and sets
 * default selections. The loaded incData is kept so a double-click on a row can open details.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Share;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Pas_Stat
{
    /// <summary>
    /// 门诊医生医疗业务收入统计
    /// </summary>
    public partial class Op_Doc_Income_CH_Form : Form
    {
        /// <summary>
        /// Shared helper for the period bounds, the unit lookup dialog and the key filters attached
        /// to the input boxes.
        /// </summary>
        private SysUnit sysUnit = new SysUnit();
        public Op_Doc_Income_CH_Form()
        {
            InitializeComponent();
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            //数据加载提示框
            WaitDialogForm frmBox = new WaitDialogForm("", "数据加载中，请稍候...");
            frmBox.Show();
            // The wait dialog is closed in finally, so it disappears even when DoWait throws.
            try
            {
                DoWait();
            }
            finally
            {
                frmBox.Close();
            }
        }

        public void DoWait()
        {
            // Type code sent to the data query: 4 for dates, 3 for months, 2 for quarters, 1 for
            // years. It stays 4 with empty bounds if no radio button is checked.
            string daType = "4";
            string dateBegin1 = "";
            string dateEnd1 = "";
            if (rdoDate.Checked)
            {
                daType = "4";
                this.dateBegin = edtBeginDate.Text.Trim();
                this.dateEnd = edtEndDate.Text.Trim();
                // In date mode the bounds are the typed text with dashes removed, so yyyy-MM-dd
                // text becomes yyyyMMdd.
                dateBegin1 = this.dateBegin.Replace("-", "");
                dateEnd1 = this.dateEnd.Replace("-", "");
            }
            else if (rdoMonth.Checked)
            {
                daType = "3";
                // SelectedValue is the two-digit MONTH value built in Load, not the displayed
                // number.
                dateBegin1 = sysUnit.getMonthBegin(edtBeginYear2.Text.Trim(), cbxBeginMonth.SelectedValue.ToString());
                dateEnd1 = sysUnit.getMonthEnd(edtEndYear2.Text.Trim(), cbxEndMonth.SelectedValue.ToString());
                this.dateBegin = edtBeginYear2.Text.Trim() + "年" + cbxBeginMonth.SelectedValue.ToString() + "月";
                this.dateEnd = edtEndYear2.Text.Trim() + "年" + cbxEndMonth.SelectedValue.ToString() + "月";
            }
            else if (rdoQurat.Checked)
            {
                daType = "2";
                // Quarter values are the strings 1 to 4, so int.Parse succeeds for any selected
                // item; with nothing selected SelectedValue is null and ToString throws.
                dateBegin1 = sysUnit.getQuartBegin(edtBeginYear1.Text.Trim(), int.Parse(cbxBeginQuart.SelectedValue.ToString()));
                dateEnd1 = sysUnit.getQuartEnd(edtEndYear1.Text.Trim(), int.Parse(cbxEndQuart.SelectedValue.ToString()));
                this.dateBegin = edtBeginYear1.Text.Trim() + "年第" + cbxBeginQuart.SelectedValue.ToString() + "季度";
                this.dateEnd = edtEndYear1.Text.Trim() + "年第" + cbxEndQuart.SelectedValue.ToString() + "季度";
            }
            else if (rdoYear.Checked)
            {
                daType = "1";
                dateBegin1 = sysUnit.getYearBegin(edtBeginYear.Text.Trim());
                dateEnd1 = sysUnit.getYearEnd(edtEndYear.Text.Trim());
                this.dateBegin = edtBeginYear.Text.Trim() + "年";
                this.dateEnd = edtEndYear.Text.Trim() + "年";
            }

            // Passed as typed; an empty code is sent as an empty string.
            string div_code = edtDiv_Code.Text.Trim();
            // Index 0 maps to count 1 and code 1, index 1 to 2 and 1, index 2 to 1 and 2, index 3
            // to 2 and 2. The combo is hidden in the designer, so unless shown it keeps index 0
            // from Load.
            string count_type = "1";
            string code_type = "1";
            if (cbxCount_Type.SelectedIndex == 1)
            {
                count_type = "2";
                code_type = "1";
            }
            else if (cbxCount_Type.SelectedIndex == 2)
            {
                count_type = "1";
                code_type = "2";
            }
            else if (cbxCount_Type.SelectedIndex == 3)
            {
                count_type = "2";
                code_type = "2";
            }
            incData = new Op_Doc_Income_CH_Data(daType, div_code, count_type, code_type, dateBegin1, dateEnd1);
            // On failure the grid keeps the previous result and incData already points at the
            // failed query.
            if (!incData.Search())
            {
                MessageBox.Show("加载数据失败！");
                return;
            }
            this.dtMaster = new DataTable();
            NodeData nodeData = incData.nodeData;

            // Each ColProp is added right before its dtMaster column, so columns[i] describes grid
            // column i after binding.
            List<ColProp> columns = new List<ColProp>();
            this.iLevels = nodeData.Levels;
            ColProp col = new ColProp();
            col.Caption = "核算单元";
            col.Width = 100;
            col.Fixed = FixedStyle.Left;
            columns.Add(col);
            dtMaster.Columns.Add("DIV_NAME", typeof(String));
            col = new ColProp();
            col.Caption = "医生";
            col.Width = 100;
            col.Fixed = FixedStyle.Left; 
            columns.Add(col);
            dtMaster.Columns.Add("STAFF_NAME", typeof(String));
            // DIV_CODE and STAFF_CODE exist in the table but are hidden, and FillData never sets
            // them.
            col = new ColProp();
            col.Visible = false;
            columns.Add(col);
            dtMaster.Columns.Add("DIV_CODE", typeof(String));
            col = new ColProp();
            col.Visible = false;
            columns.Add(col);
            dtMaster.Columns.Add("STAFF_CODE", typeof(String));
            
            // One numeric column per accounting class, named ACC_CLASS0, ACC_CLASS1 and so on,
            // captioned from accNameList.
            for (int i = 0; i < incData.accNum; i++)
            {
                col = new ColProp();
                col.Caption = incData.accNameList[i];
                col.Width = 80;
                col.FormatString = "0.00";
                col.FormatType = FormatType.Numeric;
                col.AllowAutoFilter = false;
                columns.Add(col);
                dtMaster.Columns.Add("ACC_CLASS" + i.ToString(), typeof(Decimal));
            }

            // Total columns follow the class columns, named TOTAL0, TOTAL1 and so on.
            for (int i = 0; i < incData.totalSize; i++)
            {
                col = new ColProp();
                col.Caption = incData.totalText[i];
                col.Width = 100;
                col.FormatString = "0.00";
                col.FormatType = FormatType.Numeric;
                col.AllowAutoFilter = false;
                columns.Add(col);
                dtMaster.Columns.Add("TOTAL" + i.ToString(), typeof(Decimal));
            }
            this.iIndex = 0;
            // BeginLoadData suspends notifications and constraint checks while FillData adds rows.
            dtMaster.BeginLoadData();
            FillData(nodeData);
            dtMaster.EndLoadData();

            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsPrint.AutoWidth = false;
            // Clearing the columns lets the grid regenerate them from dtMaster when DataSource is
            // set, in table column order.
            gridView1.Columns.Clear();
            gridControl1.DataSource = dtMaster;
            // Styles are matched to columns by position; adding a dtMaster column without its
            // ColProp would misalign every later column.
            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                gridView1.Columns[i].Caption = columns[i].Caption;
                gridView1.Columns[i].Width = columns[i].Width;
                gridView1.Columns[i].OptionsColumn.AllowEdit = false;
                gridView1.Columns[i].DisplayFormat.FormatType = columns[i].FormatType;
                gridView1.Columns[i].DisplayFormat.FormatString = columns[i].FormatString;
                gridView1.Columns[i].Fixed = columns[i].Fixed;
                gridView1.Columns[i].OptionsFilter.AllowAutoFilter = columns[i].AllowAutoFilter;
                gridView1.Columns[i].AppearanceHeader.TextOptions.HAlignment = columns[i].HAlignment;
                gridView1.Columns[i].Visible = columns[i].Visible;
            }
        }

        /// <summary>
        /// Walks the tree depth-first and adds a row only for leaves, so branch nodes become no
        /// rows of their own.
        /// </summary>
        private void FillData(NodeData pData)
        {
            if (pData.hasChild)
            {
                foreach (NodeData tmpData in pData.Data)
                {
                    FillData(tmpData);
                }
            }
            else
            {
                DataRow dr = dtMaster.NewRow();
                dr["STAFF_NAME"] = pData.Text;
                // A leaf at level 2 uses its own text as the unit name, a leaf at level 3 its
                // parent's text; leaves at other levels leave DIV_NAME empty.
                switch (pData.Level)
                {
                    case 2:
                        dr["DIV_NAME"] = pData.Text;
                        break;
                    case 3:
                        dr["DIV_NAME"] = pData.parentData.Text;
                        break;
                }
                // Each value index needs a matching ACC_CLASS column, so valueList must not be
                // longer than accNum or the row indexer throws.
                for (int i = 0; i < pData.valueList.Length; i++)
                {
                    // Zeros are stored as DBNull so those cells show blank instead of 0.00.
                    if (pData.valueList[i] == 0)
                        dr["ACC_CLASS" + i.ToString()] = DBNull.Value;
                    else
                        dr["ACC_CLASS" + i.ToString()] = pData.valueList[i];
                }
                for (int i = 0; i < pData.totalValue.Length; i++)
                {
                    if (pData.totalValue[i] == 0)
                        dr["TOTAL" + i.ToString()] = DBNull.Value;
                    else
                        dr["TOTAL" + i.ToString()] = pData.totalValue[i];
                }
                dtMaster.Rows.Add(dr);
                // Counts leaf rows added; DoWait resets it to 0 before each fill.
                iIndex++;
            }
        }

        //加载
        private void Op_Doc_Income_CH_Form_Load(object sender, EventArgs e)
        {
            //日历输入文本框限制输入数字和-
            edtBeginYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtBeginYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear1.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtBeginYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtEndYear2.KeyPress += new KeyPressEventHandler(sysUnit.edtNumeric_KeyPress);
            edtBeginDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);
            edtEndDate.KeyPress += new KeyPressEventHandler(sysUnit.edtDate_KeyPress);

            // Date mode is checked by default, so DoWait always has one period type selected at
            // first.
            rdoDate.Checked = true;
            cbxCount_Type.SelectedIndex = 0;
            gridView1.OptionsDetail.ShowDetailTabs = false;
            DateTime today = Global.GetSysdate();
            edtBeginDate.Text = today.ToString("yyyy-MM-dd");
            edtEndDate.Text = edtBeginDate.Text;
            String year = today.Year.ToString();
            // Zero-based month and quarter indexes for the combos: month 8 gives index 7 (value
            // 08) and quarter index 7 / 3 = 2, the third quarter.
            int month = today.Month - 1;
            int quart = month / 3;
            edtBeginYear.Text = year; edtEndYear.Text = year;
            edtBeginYear1.Text = year; edtEndYear1.Text = year;
            edtBeginYear2.Text = year; edtEndYear2.Text = year;
            //季度
            DataRow row;
            DataTable tableQuart = new DataTable();
            tableQuart.Columns.Add("QUART", typeof(String));
            tableQuart.Columns.Add("QUART0", typeof(String));
            for (int i = 1; i <= 4; i++)
            {
                row = tableQuart.NewRow();
                row["QUART"] = i.ToString();
                row["QUART0"] = i.ToString();
                tableQuart.Rows.Add(row);
            }
            cbxBeginQuart.DataSource = tableQuart;
            cbxBeginQuart.DisplayMember = "QUART0";
            cbxBeginQuart.ValueMember = "QUART";
            cbxBeginQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginQuart.SelectedIndex = quart;
            //end
            DataTable tableQuart1 = tableQuart.Copy();
            cbxEndQuart.DataSource = tableQuart1;
            cbxEndQuart.DisplayMember = "QUART0";
            cbxEndQuart.ValueMember = "QUART";
            cbxEndQuart.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxEndQuart.SelectedIndex = quart;
            //月份
            DataTable tableMonth = new DataTable();
            tableMonth.Columns.Add("MONTH", typeof(String));
            tableMonth.Columns.Add("MONTH0", typeof(String));
            for (int i = 1; i <= 12; i++)
            {
                row = tableMonth.NewRow();
                // Values are zero-padded to two digits, so month 3 has value 03 and display 3.
                if (i < 10)
                    row["MONTH"] = "0" + i.ToString();
                else
                    row["MONTH"] = i.ToString();
                row["MONTH0"] = i.ToString();
                tableMonth.Rows.Add(row);
            }
            cbxBeginMonth.DataSource = tableMonth;
            cbxBeginMonth.DisplayMember = "MONTH0";
            cbxBeginMonth.ValueMember = "MONTH";
            cbxBeginMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxBeginMonth.SelectedIndex = month;
            //end
            DataTable tableMonth1 = tableMonth.Copy();
            cbxEndMonth.DataSource = tableMonth1;
            cbxEndMonth.DisplayMember = "MONTH0";
            cbxEndMonth.ValueMember = "MONTH";
            cbxEndMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxEndMonth.SelectedIndex = month;

            //列合并支持
            gridView1.OptionsView.AllowCellMerge = true;
        }

        //导出Excle
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The grid is exported only when the user confirms a file name; cancel does nothing.
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                XlsExportOptions options = new XlsExportOptions(true, true);
                string pathFile = dlgSave.FileName;
                this.gridView1.ExportToXls(pathFile, options);
            }

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Leaving Handled false gives DIV_NAME the grid's default merging of equal adjacent cells;
        /// setting Handled without setting Merge stops every other column from merging.
        /// </summary>
        private void gridView1_CellMerge(object sender, CellMergeEventArgs e)
        {
            if (e.Column.FieldName == "DIV_NAME")
                e.Handled = false;
            else
                e.Handled = true;
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // 双击的行在树中的上级：列出其下各行（须都是明细行）
            GridHitInfo hitInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).Location);
            if (hitInfo.InRow)
                IncDtl_Form.ShowParentOf(incData, hitInfo.RowHandle, FullText);
        }

        /// <summary>
        /// Joins the texts from the root down to this node with dashes, skipping the dash next to
        /// an empty text: a root with text "", a child "A" and a grandchild "B" give "A-B".
        /// </summary>
        private String FullText(NodeData pData)
        {
            String result = "";
            if (pData.parentData != null)
            {
                result = FullText(pData.parentData);
            }
            if (result != "" && pData.Text != "") result += "-";
            return result + pData.Text;
        }

        private void edtDiv_Code_DoubleClick(object sender, EventArgs e)
        {
            FindDiv();
        }

        private void FindDiv()
        {
            // Double-click opens the lookup with an empty search value.
            FindDiv("");
        }

        private void FindDiv(String pValue)
        {
            DataRow returnRow;
            // If the lookup fails, both code and name fields keep their old text.
            if (!sysUnit.SelDiv(pValue, out returnRow))
            {
                MessageBox.Show("查找科室失败！");
                return;
            }
            edtDiv_Code.Text = returnRow["DIV_CODE"].ToString();
            edtDiv_Name.Text = returnRow["DIV_NAME"].ToString();
        }

        private void edtDiv_Code_TextChanged(object sender, EventArgs e)
        {
            // Clears the name once the code is blank, so a stale unit name is not left beside an
            // empty code.
            if (edtDiv_Code.Text.Trim() == "") edtDiv_Name.Text = "";
        }

        private void edtDiv_Code_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches using the typed code as the lookup value.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                FindDiv(edtDiv_Code.Text.Trim());
            }
        }

        int iIndex;
        /// <summary>
        /// Result of the last search, reused by the row double-click.
        /// </summary>
        private Op_Doc_Income_CH_Data incData;
        private DataTable dtMaster;
        int iLevels;
        /// <summary>
        /// Readable text of the chosen range, such as year plus month, set by DoWait alongside the
        /// query bounds.
        /// </summary>
        private String dateBegin;
        private String dateEnd;

    }
}
