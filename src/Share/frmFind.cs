/*
 * Code lookup: FindCode runs the query once, caches the result in _table and takes the search
 * columns from FindString. A non-empty FieldValue is tried first. Only when it is empty or matches
 * several rows is the grid built from Fields and shown modally, prefilled with that value. Each
 * keystroke refilters the cached table in memory, and the chosen row is handed back through
 * pFindCode.Row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Share
{
    /// <summary>
    /// 查找窗口：执行 SqlStr，列出 Fields 所列的列（"字段,标题,宽度,;"），
    /// 按 FindString 所列的字段（"字段,标题,;"）筛选以输入内容开头的行。
    /// 传入的 FieldValue 恰好匹配一行时直接取该行，一行也不匹配时查找失败，都不弹出窗口；
    /// 窗口中回车或双击选中当前行，Esc 取消。
    /// </summary>
    public class frmFind : Form
    {
        /// <summary>
        /// Passed by ref so FindCode can write the chosen row into the caller's copy.
        /// </summary>
        public struct SFindCode
        {
            public string SqlStr;
            public string TableName;
            public string Fields;
            public string FindString;
            public string FieldName;
            public string FormText;
            public string SectionName;
            public string m_typecode;
            public bool IsNotOrder;
            public bool IsLocate;
            public int RecordNO;
            public bool Resize;
            public int RowCount;
            public string OrMordStr;
            public bool EmptyNoQry;
            public string FieldValue;
            public DataRow Row;
        }

        private TextBox edtFind;
        private DataGridView grdList;
        private DataTable _table;
        private List<string> _findFields = new List<string>();

        public frmFind()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.edtFind = new TextBox();
            this.grdList = new DataGridView();
            this.edtFind.Dock = DockStyle.Top;
            this.edtFind.TextChanged += new EventHandler(this.edtFind_TextChanged);
            this.grdList.Dock = DockStyle.Fill;
            this.grdList.AutoGenerateColumns = false;
            this.grdList.AllowUserToAddRows = false;
            this.grdList.ReadOnly = true;
            this.grdList.RowHeadersVisible = false;
            this.grdList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdList.MultiSelect = false;
            this.grdList.CellDoubleClick += new DataGridViewCellEventHandler(this.grdList_CellDoubleClick);
            this.ClientSize = new Size(480, 360);
            this.Controls.Add(this.grdList);
            this.Controls.Add(this.edtFind);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.Name = "frmFind";
        }

        public bool FindCode(ref SFindCode pFindCode)
        {
            _table = dbAccess.ExecuteDataTable(CommandType.Text, pFindCode.SqlStr);
            _findFields.Clear();
            foreach (string[] item in Split(pFindCode.FindString))
                _findFields.Add(item[0]);

            string value = pFindCode.FieldValue == null ? "" : pFindCode.FieldValue.Trim();
            DataTable matched = Filter(value);
            // With value "01" and rows "010" and "011", two rows match and the dialog opens on
            // them. With only "010", that row is returned without a dialog; with none, the result
            // is false. An empty value matches every row, so it always reaches the dialog.
            if (value != "" && matched.Rows.Count <= 1)
            {
                pFindCode.Row = matched.Rows.Count == 1 ? matched.Rows[0] : null;
                return matched.Rows.Count == 1;
            }

            this.Text = pFindCode.FormText;
            foreach (string[] item in Split(pFindCode.Fields))
            {
                // A Fields entry naming a column the query lacks makes the column lookup below
                // return null and throw.
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                // 取表里列名的原样（PostgreSQL 返回小写），表头点击排序才找得到该列
                column.DataPropertyName = _table.Columns[item[0]].ColumnName;
                // Caption and width are optional: a missing caption falls back to the field name,
                // and a missing or non-numeric width keeps the default.
                column.HeaderText = item.Length > 1 ? item[1] : item[0];
                int width;
                if (item.Length > 2 && int.TryParse(item[2], out width))
                    column.Width = width;
                this.grdList.Columns.Add(column);
            }
            this.edtFind.Text = value;
            this.grdList.DataSource = matched;

            // Any close other than OK, or OK with an empty list, counts as not found.
            if (ShowDialog() != DialogResult.OK || this.grdList.CurrentRow == null)
            {
                pFindCode.Row = null;
                return false;
            }
            // The row comes from the filtered copy, so it belongs to that copy rather than to the
            // cached _table.
            pFindCode.Row = ((DataRowView)this.grdList.CurrentRow.DataBoundItem).Row;
            return true;
        }

        /// <summary>
        /// "A,甲,100,;B,乙,100,;" 拆成 {A,甲,100} {B,乙,100}。
        /// </summary>
        private static List<string[]> Split(string pList)
        {
            List<string[]> items = new List<string[]>();
            foreach (string item in (pList ?? "").Split(';'))
            {
                if (item.Trim() != "")
                    items.Add(item.Split(','));
            }
            return items;
        }

        private DataTable Filter(string pValue)
        {
            DataTable matched = _table.Clone();
            foreach (DataRow row in _table.Rows)
            {
                foreach (string field in _findFields)
                {
                    // Case-insensitive ordinal prefix test; a DBNull field prints as "" and
                    // matches only an empty prefix. The break keeps a row that matches on several
                    // fields from being imported twice.
                    if (row[field].ToString().StartsWith(pValue, StringComparison.OrdinalIgnoreCase))
                    {
                        matched.ImportRow(row);
                        break;
                    }
                }
            }
            return matched;
        }

        private void edtFind_TextChanged(object sender, EventArgs e)
        {
            if (_table != null && this.grdList.Columns.Count > 0)
                this.grdList.DataSource = Filter(this.edtFind.Text.Trim());
        }

        private void grdList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                this.DialogResult = DialogResult.OK;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter && this.grdList.CurrentRow != null)
            {
                this.DialogResult = DialogResult.OK;
                return true;
            }
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
