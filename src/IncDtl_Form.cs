/*
 * Shows a read-only grid of the child rows of one statistics tree node: one row per child, a fixed
 * doctor column, one numeric column per account class name and one per total caption. ShowParentOf
 * is the entry point from the summary table: it finds the parent of the clicked row and opens this
 * form modally on that parent. The constructors only store the node, captions and codes. The Load
 * handler builds a DataTable and a matching list of ColProp column settings from them, binds the
 * table, and then copies the settings onto the grid columns by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Pas_Stat
{
    public partial class IncDtl_Form : Form
    {
        /// <summary>
        /// Leaves nodeData, totalText and accNameList null, so they must be set through the
        /// properties before the form is shown, or the Load handler fails on them.
        /// </summary>
        public IncDtl_Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// pData's direct children become the grid rows. pTotalText and pAccNameList set the column
        /// count and captions, so each child's totalValue and valueList must be at least that long.
        /// </summary>
        public IncDtl_Form(string pDiv_Code, string pMt_Group, NodeData pData, string[] pTotalText,
            List<string> pAccNameList)
        {
            InitializeComponent();

            this._div_code = pDiv_Code;
            this._mt_group = pMt_Group;
            this._nodeData = pData;
            this._totalText = pTotalText;
            this._accNameList = pAccNameList;
        }

        /// <summary>
        /// 统计表中第 pRowHandle 行在树中的上级：其下各行须都是明细行（上级 Levels 不超过 2），
        /// 列在本窗口中，标题为 pFullText 给出的上级全称。
        /// </summary>
        public static void ShowParentOf(Inc_Sum_Data pData, int pRowHandle, Func<NodeData, string> pFullText)
        {
            // getLeaf maps the grid row handle back to its tree node, and the window then lists
            // the children of that node's parent, which include the clicked row.
            NodeData parent = pData.nodeData.getLeaf(pRowHandle).parentData;
            // Returning here without a message means a click on a top-level row, or on a row too
            // high in the tree, opens nothing.
            if (parent == null || parent.Levels > 2)
                return;
            // The parent's own Code is passed as div_code and mt_group is left empty; only the
            // node, the totals and the account names drive the grid.
            IncDtl_Form form = new IncDtl_Form(parent.Code, "", parent, pData.totalText, pData.accNameList);
            form.Text = pFullText(parent);
            form.ShowDialog();
        }

        private string _div_code;
        public string div_code
        {
            get { return this._div_code; }
            set { _div_code = value; }
        }

        private string _mt_group;
        public string mt_group
        {
            get { return this._mt_group; }
            set { this._mt_group = value; }
        }

        private NodeData _nodeData;
        public NodeData nodeData
        {
            get { return this._nodeData; }
            set { this._nodeData = value; }
        }

        private string[] _totalText;
        public string[] totalText
        {
            get { return this._totalText; }
            set { this._totalText = value; }
        }

        private List<string> _accNameList;
        public List<string> accNameList
        {
            get { return this._accNameList; }
            set { this._accNameList = value; }
        }

        private void IncDtl_Form_Load(object sender, EventArgs e)
        {
            // dt columns and cps entries are added in the same order, because the loop after
            // binding pairs gridView1.Columns[i] with cps[i] by index.
            DataTable dt = new DataTable();
            List<ColProp> cps = new List<ColProp>();

            ColProp cp = new ColProp();
            cp.Caption = "医生";
            cp.Width = 80;
            cp.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            cps.Add(cp);
            // Filled from each child's Text, not its Code, in the row loop below.
            dt.Columns.Add("STAFF_CODE", typeof(string));

            int i = 0;
            NodeData data;
            DataRow row;

            for (i = 0; i < _accNameList.Count; i++)
            {
                cp = new ColProp();
                cp.Caption = this._accNameList[i];
                cp.Width = 80;
                cp.FormatString = "0.00";
                cp.FormatType = DevExpress.Utils.FormatType.Numeric;
                cp.AllowAutoFilter = false;
                cps.Add(cp);
                // Column names are generated as ACC_CLASS0, ACC_CLASS1 and so on, so that row
                // filling can address them by the same index j.
                dt.Columns.Add("ACC_CLASS" + i, typeof(decimal));
            }

            for (i = 0; i < _totalText.Length; i++)
            {
                cp = new ColProp();
                cp.Caption = _totalText[i];
                cp.Width = 100;
                cp.FormatString = "0.00";
                cp.FormatType = DevExpress.Utils.FormatType.Numeric;
                cp.AllowAutoFilter = false;
                cps.Add(cp);
                dt.Columns.Add("TOTAL" + i, typeof(decimal));
            }

            // Each child of the node becomes one row. For example, with 3 account names and 2
            // totals a row has 6 columns: the text, ACC_CLASS0 to ACC_CLASS2, and TOTAL0 to
            // TOTAL1.
            for (i = 0; i < this._nodeData.Count; i++)
            {
                data = _nodeData.get(i);
                row = dt.NewRow();
                row["STAFF_CODE"] = data.Text;

                for (int j = 0; j < _accNameList.Count; j++)
                    row["ACC_CLASS" + j] = data.valueList[j];

                for (int j = 0; j < _totalText.Length; j++)
                    row["TOTAL" + j] = data.totalValue[j];

                dt.Rows.Add(row);
            }

            // Turned off so the fixed Width values are kept instead of the grid stretching the
            // columns to fit.
            gridView1.OptionsView.ColumnAutoWidth = false;

            // The loop below relies on the view's columns matching dt's columns one to one and in
            // the same order.
            gridControl1.DataSource = dt;
            for (i = 0; i < gridView1.Columns.Count; i++)
            {
                gridView1.Columns[i].Caption = cps[i].Caption;
                gridView1.Columns[i].Width = cps[i].Width;
                gridView1.Columns[i].OptionsColumn.AllowEdit = false;
                gridView1.Columns[i].DisplayFormat.FormatType = cps[i].FormatType;
                gridView1.Columns[i].DisplayFormat.FormatString = cps[i].FormatString;
                gridView1.Columns[i].Fixed = cps[i].Fixed;
                gridView1.Columns[i].OptionsFilter.AllowAutoFilter = cps[i].AllowAutoFilter;
                // HAlignment and Visible are never assigned above, so these two take the defaults
                // of ColProp itself.
                gridView1.Columns[i].AppearanceHeader.TextOptions.HAlignment = cps[i].HAlignment;
                gridView1.Columns[i].Visible = cps[i].Visible;
            }
        }
    }
}
