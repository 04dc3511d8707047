// 替身：DevExpress XtraGrid（GridControl、GridView、GridColumn）。
// DevExpress 组件不可得；这里在 WinForms 的 DataGridView 上实现项目用到的成员：
// 绑定表时按列顺序生成列（列名为 "col" + 字段名），标题、宽度、格式、固定、可见、只读，
// 通过 CellMerge 事件合并单元格，双击，以及用 NPOI 的 HSSF 工作簿导出 .xls。
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.XtraGrid
{
    public class ControlNavigator
    {
        private string _name = "";

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }

    public class GridControl : DataGridView
    {
        private BaseView _mainView;
        private List<BaseView> _viewCollection = new List<BaseView>();
        private ControlNavigator _embeddedNavigator = new ControlNavigator();

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set { _mainView = value; }
        }

        public List<BaseView> ViewCollection
        {
            get { return _viewCollection; }
        }

        public ControlNavigator EmbeddedNavigator
        {
            get { return _embeddedNavigator; }
        }

        /// <summary>
        /// 绑定数据：先解除旧表（表格横向滚动过时，带着旧表生成列会越界），视图没有列时再按表的列顺序生成列。
        /// </summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                // A DataView or DataSet reaches Bind as null, so no columns are generated for it,
                // although DevExpress binds those sources too.
                base.DataSource = null;
                ((GridView)_mainView).Bind(value as DataTable);
                base.DataSource = value;
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null)
            {
                Point pt = PointToClient(MousePosition);
                me = new MouseEventArgs(MouseButtons.Left, 2, pt.X, pt.Y, 0);
            }
            base.OnDoubleClick(me);
            if (_mainView != null)
                _mainView.RaiseDoubleClick(me);
        }

        /// <summary>
        /// 与上一行合并的单元格不画文字，并盖住两行之间的格线。
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            GridView view = _mainView as GridView;
            if (view != null && e.RowIndex > 0 && e.ColumnIndex >= 0 && view.MergedWithPrevious(e.RowIndex, e.ColumnIndex))
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                using (Brush brush = new SolidBrush(e.CellStyle.BackColor))
                    e.Graphics.FillRectangle(brush, e.CellBounds.X, e.CellBounds.Y - 1, e.CellBounds.Width - 1, 2);
                e.Handled = true;
                return;
            }
            base.OnCellPainting(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private string _name = "";
        private GridControl _gridControl;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public GridControl GridControl
        {
            get { return _gridControl; }
            set { _gridControl = value; }
        }

        public event EventHandler DoubleClick;

        internal void RaiseDoubleClick(EventArgs e)
        {
            if (DoubleClick != null)
                DoubleClick(this, e);
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here; DevExpress suspends layout updates between them.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        private bool _inRow;
        private int _rowHandle;

        public GridHitInfo(bool pInRow, int pRowHandle)
        {
            _inRow = pInRow;
            _rowHandle = pRowHandle;
        }

        public bool InRow
        {
            get { return _inRow; }
        }

        public int RowHandle
        {
            get { return _rowHandle; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);

    /// <summary>
    /// Handled 为 false 时按值相等合并；为 true 时由 Merge 决定（默认不合并）。
    /// </summary>
    public class CellMergeEventArgs : EventArgs
    {
        private GridColumn _column;
        private bool _merge;
        private bool _handled;

        /// <summary>
        /// Only the column is supplied; DevExpress merge arguments also carry both rows' handles
        /// and cell values.
        /// </summary>
        public CellMergeEventArgs(GridColumn pColumn)
        {
            _column = pColumn;
        }

        public GridColumn Column
        {
            get { return _column; }
        }

        public bool Merge
        {
            get { return _merge; }
            set { _merge = value; }
        }

        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }
    }

    public class GridOptionsView
    {
        private bool _columnAutoWidth = true;
        private bool _allowCellMerge;
        private bool _showGroupPanel = true;

        public bool ColumnAutoWidth
        {
            get { return _columnAutoWidth; }
            set { _columnAutoWidth = value; }
        }

        public bool AllowCellMerge
        {
            get { return _allowCellMerge; }
            set { _allowCellMerge = value; }
        }

        /// <summary>
        /// Stored only: nothing here reads ShowGroupPanel, ChildGridLevelName, OptionsPrint,
        /// OptionsDetail or OptionsFilter, whereas DevExpress acts on these settings.
        /// </summary>
        public bool ShowGroupPanel
        {
            get { return _showGroupPanel; }
            set { _showGroupPanel = value; }
        }
    }

    public class GridOptionsPrint
    {
        private bool _autoWidth = true;

        public bool AutoWidth
        {
            get { return _autoWidth; }
            set { _autoWidth = value; }
        }
    }

    public class GridOptionsDetail
    {
        private bool _showDetailTabs = true;

        public bool ShowDetailTabs
        {
            get { return _showDetailTabs; }
            set { _showDetailTabs = value; }
        }
    }

    public class GridOptionsBehavior
    {
        private bool _editable = true;

        public bool Editable
        {
            // Like ColumnAutoWidth and row alignment, this is read only when DataSource is
            // assigned, so later changes wait for the next binding; DevExpress applies them at
            // once.
            get { return _editable; }
            set { _editable = value; }
        }
    }

    public class GridViewAppearances
    {
        private AppearanceObject _row = new AppearanceObject(null);

        public AppearanceObject Row
        {
            get { return _row; }
        }
    }

    public class GridView : BaseView
    {
        private GridColumnCollection _columns;
        private GridOptionsView _optionsView = new GridOptionsView();
        private GridOptionsPrint _optionsPrint = new GridOptionsPrint();
        private GridOptionsDetail _optionsDetail = new GridOptionsDetail();
        private GridOptionsBehavior _optionsBehavior = new GridOptionsBehavior();
        private GridViewAppearances _appearance = new GridViewAppearances();
        private string _childGridLevelName = "";

        public GridView()
        {
            _columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns
        {
            get { return _columns; }
        }

        public GridOptionsView OptionsView
        {
            get { return _optionsView; }
        }

        public GridOptionsPrint OptionsPrint
        {
            get { return _optionsPrint; }
        }

        public GridOptionsDetail OptionsDetail
        {
            get { return _optionsDetail; }
        }

        public GridOptionsBehavior OptionsBehavior
        {
            get { return _optionsBehavior; }
        }

        public GridViewAppearances Appearance
        {
            get { return _appearance; }
        }

        public string ChildGridLevelName
        {
            get { return _childGridLevelName; }
            set { _childGridLevelName = value; }
        }

        public event CellMergeEventHandler CellMerge;

        internal void Bind(DataTable pTable)
        {
            if (_columns.Count == 0 && pTable != null)
            {
                foreach (DataColumn dc in pTable.Columns)
                    _columns.AddField(dc.ColumnName);
            }
            GridControl.AutoSizeColumnsMode = _optionsView.ColumnAutoWidth
                ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            GridControl.ReadOnly = !_optionsBehavior.Editable;
            if (_appearance.Row.Options.UseTextOptions)
                GridControl.DefaultCellStyle.Alignment = TextOptions.ToAlignment(_appearance.Row.TextOptions.HAlignment);
        }

        internal bool MergedWithPrevious(int pRow, int pColumn)
        {
            if (!_optionsView.AllowCellMerge)
                return false;
            GridColumn column = _columns.Find(GridControl.Columns[pColumn]);
            if (column == null)
                return false;
            CellMergeEventArgs e = new CellMergeEventArgs(column);
            if (CellMerge != null)
                CellMerge(this, e);
            if (e.Handled)
                return e.Merge;
            return Convert.ToString(GridControl.Rows[pRow - 1].Cells[pColumn].Value)
                == Convert.ToString(GridControl.Rows[pRow].Cells[pColumn].Value);
        }

        public GridHitInfo CalcHitInfo(Point pPoint)
        {
            DataGridView.HitTestInfo hit = GridControl.HitTest(pPoint.X, pPoint.Y);
            bool inRow = hit.RowIndex >= 0 &&
                (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            return new GridHitInfo(inRow, hit.RowIndex);
        }

        /// <summary>
        /// 按显示顺序导出可见列：第一行为列标题，其下每行一条记录；数值写成数字单元格。
        /// </summary>
        public void ExportToXls(string pFileName, XlsExportOptions pOptions)
        {
            List<GridColumn> visible = new List<GridColumn>();
            foreach (GridColumn column in _columns)
            {
                if (column.Visible)
                    visible.Add(column);
            }
            visible.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });

            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < visible.Count; i++)
                header.CreateCell(i).SetCellValue(visible[i].Caption);

            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int r = 0; r < GridControl.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < visible.Count; i++)
                {
                    object value = GridControl.Rows[r].Cells[visible[i].AbsoluteIndex].Value;
                    if (value == null || value == DBNull.Value)
                        continue;
                    ICell cell = row.CreateCell(i);
                    // Only decimal, double, int and long become numeric cells. Float, short, byte
                    // and DateTime values are written as text, whereas DevExpress exports dates
                    // and all numbers as typed cells.
                    if (value is decimal || value is double || value is int || value is long)
                    {
                        cell.SetCellValue(Convert.ToDouble(value));
                        string format = visible[i].DisplayFormat.FormatString;
                        if (!string.IsNullOrEmpty(format))
                        {
                            if (!styles.ContainsKey(format))
                            {
                                ICellStyle style = book.CreateCellStyle();
                                style.DataFormat = book.CreateDataFormat().GetFormat(format);
                                styles[format] = style;
                            }
                            cell.CellStyle = styles[format];
                        }
                    }
                    else
                        cell.SetCellValue(value.ToString());
                }
            }
            using (FileStream stream = new FileStream(pFileName, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle
    {
        None,
        Left
    }

    public class OptionsColumn
    {
        private DataGridViewColumn _column;

        internal OptionsColumn(DataGridViewColumn pColumn)
        {
            _column = pColumn;
        }

        public bool AllowEdit
        {
            get { return !_column.ReadOnly; }
            set { _column.ReadOnly = !value; }
        }
    }

    public class OptionsColumnFilter
    {
        private bool _allowAutoFilter = true;

        public bool AllowAutoFilter
        {
            get { return _allowAutoFilter; }
            set { _allowAutoFilter = value; }
        }
    }

    public class FormatInfo
    {
        private DataGridViewColumn _column;
        private FormatType _formatType = FormatType.None;

        internal FormatInfo(DataGridViewColumn pColumn)
        {
            _column = pColumn;
        }

        public FormatType FormatType
        {
            get { return _formatType; }
            set
            {
                _formatType = value;
                if (value == FormatType.Numeric)
                    _column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        public string FormatString
        {
            get { return _column.DefaultCellStyle.Format; }
            set { _column.DefaultCellStyle.Format = value; }
        }
    }

    public class GridColumn
    {
        private DataGridViewTextBoxColumn _column = new DataGridViewTextBoxColumn();
        private string _fieldName;
        private FixedStyle _fixed = FixedStyle.None;
        private OptionsColumn _optionsColumn;
        private OptionsColumnFilter _optionsFilter = new OptionsColumnFilter();
        private FormatInfo _displayFormat;
        private AppearanceObject _appearanceHeader;

        internal GridColumn(string pFieldName)
        {
            _fieldName = pFieldName;
            _column.Name = "col" + pFieldName;
            _column.DataPropertyName = pFieldName;
            _column.HeaderText = pFieldName;
            // Header clicks never sort here, whereas DevExpress columns sort on a header click by
            // default.
            _column.SortMode = DataGridViewColumnSortMode.NotSortable;
            _optionsColumn = new OptionsColumn(_column);
            _displayFormat = new FormatInfo(_column);
            _appearanceHeader = new AppearanceObject(_column.HeaderCell.Style);
        }

        internal DataGridViewColumn column
        {
            get { return _column; }
        }

        internal int AbsoluteIndex
        {
            get { return _column.Index; }
        }

        internal int VisibleIndex
        {
            get { return _column.DisplayIndex; }
        }

        public string Name
        {
            get { return _column.Name; }
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public string Caption
        {
            get { return _column.HeaderText; }
            set { _column.HeaderText = value; }
        }

        public int Width
        {
            get { return _column.Width; }
            set { _column.Width = Math.Max(value, _column.MinimumWidth); }
        }

        public bool Visible
        {
            get { return _column.Visible; }
            set { _column.Visible = value; }
        }

        public FixedStyle Fixed
        {
            get { return _fixed; }
            set
            {
                _fixed = value;
                // Left sets DataGridView's Frozen, which also freezes every column displayed
                // before this one and leaves the column where it is; None does not unfreeze it.
                // DevExpress instead moves fixed columns to the left edge.
                if (value == FixedStyle.Left)
                    _column.Frozen = true;
            }
        }

        public OptionsColumn OptionsColumn
        {
            get { return _optionsColumn; }
        }

        public OptionsColumnFilter OptionsFilter
        {
            get { return _optionsFilter; }
        }

        public FormatInfo DisplayFormat
        {
            get { return _displayFormat; }
        }

        public AppearanceObject AppearanceHeader
        {
            get { return _appearanceHeader; }
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private GridView _view;
        private List<GridColumn> _list = new List<GridColumn>();

        internal GridColumnCollection(GridView pView)
        {
            _view = pView;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public GridColumn this[int index]
        {
            get { return _list[index]; }
        }

        public void Clear()
        {
            _list.Clear();
            if (_view.GridControl != null)
                _view.GridControl.Columns.Clear();
        }

        internal void AddField(string pFieldName)
        {
            GridColumn column = new GridColumn(pFieldName);
            _list.Add(column);
            _view.GridControl.Columns.Add(column.column);
        }

        internal GridColumn Find(DataGridViewColumn pColumn)
        {
            return _list.Find(delegate(GridColumn c) { return c.column == pColumn; });
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        private bool _useTextOptions;

        public bool UseTextOptions
        {
            get { return _useTextOptions; }
            set { _useTextOptions = value; }
        }
    }

    /// <summary>
    /// 文字对齐；给了单元格样式时（列标题），设置即时生效。
    /// </summary>
    public class TextOptions
    {
        private DataGridViewCellStyle _style;
        private HorzAlignment _hAlignment = HorzAlignment.Default;

        internal TextOptions(DataGridViewCellStyle pStyle)
        {
            _style = pStyle;
        }

        public HorzAlignment HAlignment
        {
            get { return _hAlignment; }
            set
            {
                _hAlignment = value;
                // Only header styles are given here, so for headers the alignment applies even
                // while Options.UseTextOptions is false, whereas DevExpress honours text options
                // only when UseTextOptions is true.
                if (_style != null)
                    _style.Alignment = ToAlignment(value);
            }
        }

        internal static DataGridViewContentAlignment ToAlignment(HorzAlignment pAlignment)
        {
            switch (pAlignment)
            {
                case HorzAlignment.Near:
                    return DataGridViewContentAlignment.MiddleLeft;
                case HorzAlignment.Center:
                    return DataGridViewContentAlignment.MiddleCenter;
                case HorzAlignment.Far:
                    return DataGridViewContentAlignment.MiddleRight;
                default:
                    return DataGridViewContentAlignment.NotSet;
            }
        }
    }

    public class AppearanceObject
    {
        private AppearanceOptions _options = new AppearanceOptions();
        private TextOptions _textOptions;

        internal AppearanceObject(DataGridViewCellStyle pStyle)
        {
            _textOptions = new TextOptions(pStyle);
        }

        public AppearanceOptions Options
        {
            get { return _options; }
        }

        public TextOptions TextOptions
        {
            get { return _textOptions; }
        }
    }
}
