// 替身：Crystal Reports（报表引擎、Shared、ReportSource、WinForms 预览控件）。
// Crystal Reports 不可得，.rpt 版式也不重建；报表对象只记下数据源和参数，
// 预览控件是一个普通窗口部件，列出报表的参数和数据行。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public interface IParameterField
    {
        string Name { get; }

        object CurrentValue { get; }
    }

    public class ExportOptions
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }

        bool ShareDBLogonInfo { get; set; }

        TimeSpan CacheTimeOut { get; set; }

        ReportDocument CreateReport();

        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section
    {
    }

    public class ReportDefinition
    {
        private List<Section> _sections = new List<Section>();

        public List<Section> Sections
        {
            get { return _sections; }
        }
    }

    public class ParameterField : IParameterField
    {
        private string _name;
        private object _currentValue;

        internal ParameterField(string pName)
        {
            _name = pName;
        }

        public string Name
        {
            get { return _name; }
        }

        public object CurrentValue
        {
            get { return _currentValue; }
            internal set { _currentValue = value; }
        }
    }

    public class DataDefinition
    {
        /// <summary>
        /// Starts empty because no .rpt file is loaded, so ParameterFields[0] throws until
        /// SetParameterValue has added a field; Crystal fills this list from the report file.
        /// </summary>
        private List<IParameterField> _parameterFields = new List<IParameterField>();

        public List<IParameterField> ParameterFields
        {
            get { return _parameterFields; }
        }
    }

    /// <summary>
    /// 报表文档：SetDataSource 记下数据集，SetParameterValue 按名字记下参数值（首次出现时加入参数表）。
    /// </summary>
    public class ReportDocument : Component
    {
        private DataSet _dataSource;
        private ReportDefinition _reportDefinition = new ReportDefinition();
        private DataDefinition _dataDefinition = new DataDefinition();

        public virtual string ResourceName
        {
            get { return ""; }
            set { }
        }

        public ReportDefinition ReportDefinition
        {
            get { return _reportDefinition; }
        }

        public DataDefinition DataDefinition
        {
            get { return _dataDefinition; }
        }

        public DataSet DataSource
        {
            get { return _dataSource; }
        }

        public void SetDataSource(DataSet pDataSet)
        {
            _dataSource = pDataSet;
        }

        /// <summary>
        /// A name the list lacks is added as a new parameter here, whereas Crystal Reports throws
        /// for a parameter the report does not define.
        /// </summary>
        public void SetParameterValue(string pName, object pValue)
        {
            ParameterField field = null;
            foreach (IParameterField f in _dataDefinition.ParameterFields)
            {
                if (f.Name == pName)
                    field = (ParameterField)f;
            }
            if (field == null)
            {
                field = new ParameterField(pName);
                _dataDefinition.ParameterFields.Add(field);
            }
            field.CurrentValue = pValue;
        }
    }

    public class ReportClass : ReportDocument
    {
    }
}

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>
    /// 预览控件：上方列出报表名和参数，下方表格显示数据集第一张表的行。
    /// </summary>
    public class CrystalReportViewer : UserControl
    {
        private object _reportSource;
        private int _activeViewIndex = -1;
        private string _selectionFormula = "";
        private string _viewTimeSelectionFormula = "";
        private ListBox _lstParameters = new ListBox();
        private DataGridView _grdRows = new DataGridView();

        public CrystalReportViewer()
        {
            _lstParameters.Dock = DockStyle.Top;
            _lstParameters.Height = 90;
            _grdRows.Dock = DockStyle.Fill;
            _grdRows.ReadOnly = true;
            _grdRows.AllowUserToAddRows = false;
            Controls.Add(_grdRows);
            Controls.Add(_lstParameters);
        }

        public int ActiveViewIndex
        {
            get { return _activeViewIndex; }
            set { _activeViewIndex = value; }
        }

        public string SelectionFormula
        {
            get { return _selectionFormula; }
            // Only stored; no rows are filtered here, whereas Crystal's viewer applies the
            // selection formula to the records it shows.
            set { _selectionFormula = value; }
        }

        public string ViewTimeSelectionFormula
        {
            get { return _viewTimeSelectionFormula; }
            set { _viewTimeSelectionFormula = value; }
        }

        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                // A file path string, which Crystal accepts, only clears the parameter list here;
                // only a ReportDocument is displayed.
                _reportSource = value;
                _lstParameters.Items.Clear();
                ReportDocument report = value as ReportDocument;
                if (report == null)
                    return;
                _lstParameters.Items.Add("报表: " + report.ResourceName);
                foreach (IParameterField field in report.DataDefinition.ParameterFields)
                    _lstParameters.Items.Add(field.Name + " = " + field.CurrentValue);
                if (report.DataSource != null && report.DataSource.Tables.Count > 0)
                    _grdRows.DataSource = report.DataSource.Tables[0];
            }
        }
    }
}
