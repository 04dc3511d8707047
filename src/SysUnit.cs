/*
 * Helpers for a statistics screen. Several methods build YYYYMMDD date bounds for years, quarters
 * and months, either by joining strings or by running Oracle-style queries on Dual through
 * Share.dbAccess. Two key-press handlers filter typing in text boxes. Two lookup methods set up a
 * Share.frmFind search over a code table and return the chosen row. ColProp holds display settings
 * for a DevExpress grid column, with defaults for alignment, visibility, filtering and summaries.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.Data;

namespace Pas_Stat
{
    public class SysUnit
    {
        public static string MaxNodeString
        {
            get { return "ZZZZZ"; }
        }
        public static int MaxNodeInt
        {
            get { return Int32.MaxValue; }
        }
        /// <summary>
        /// Runs the query and returns the first column of the first row as text. A null table or a
        /// result with no rows gives "". A DBNull cell also becomes "" through ToString.
        /// </summary>
        public string getStrData(string pSqlStr)
        {
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, pSqlStr);
            if (dt == null || dt.Rows.Count <= 0)
                return "";
            return dt.Rows[0][0].ToString();
        }
        /// <summary>
        /// pType is an Oracle date format mask such as 'YYYYMMDD'. Single quotes are doubled so the
        /// mask stays one SQL literal, and null is treated as an empty mask.
        /// </summary>
        public string getSysDate(string pType)
        {
            string vSqlStr = "Select To_Char(SysDate, '{0}') From Dual";
            vSqlStr = string.Format(vSqlStr, (pType ?? "").Replace("'", "''"));
            return getStrData(vSqlStr);
        }
        /// <summary>
        /// Plain concatenation with no check on the year, so getYearBegin("2024") gives "20240101".
        /// </summary>
        public string getYearBegin(string pYear)
        {
            return pYear + "0101";
        }
        public string getYearEnd(string pYear)
        {
            return pYear + "1231";
        }
        /// <summary>
        /// Only quarters 1 to 4 are mapped, and any other number returns "". The other quarter
        /// helpers below follow the same rule.
        /// </summary>
        public string getQuartBeginMonth(int pQuart)
        {
            switch (pQuart)
            {
                case 1:
                    return "01";
                case 2:
                    return "04";
                case 3:
                    return "07";
                case 4:
                    return "10";
                default:
                    return "";
            }
        }
        public string getQuartEndMonth(int pQuart)
        {
            switch (pQuart)
            {
                case 1:
                    return "03";
                case 2:
                    return "06";
                case 3:
                    return "09";
                case 4:
                    return "12";
                default:
                    return "";
            }
        }
        /// <summary>
        /// getQuartBegin("2024", 3) takes case 3 and returns "20240701".
        /// </summary>
        public string getQuartBegin(string pYear, int pQuart)
        {
            switch (pQuart)
            {
                case 1:
                    return pYear + "0101";
                case 2:
                    return pYear + "0401";
                case 3:
                    return pYear + "0701";
                case 4:
                    return pYear + "1001";
                default:
                    return "";
            }
        }
        /// <summary>
        /// The quarter end days can be fixed because March, June, September and December always
        /// have the same length. Leap years only affect February, which is handled by getMonthEnd.
        /// </summary>
        public string getQuartEnd(string pYear, int pQuart)
        {
            switch (pQuart)
            {
                case 1:
                    return pYear + "0331";
                case 2:
                    return pYear + "0630";
                case 3:
                    return pYear + "0930";
                case 4:
                    return pYear + "1231";
                default:
                    return "";
            }

        }
        /// <summary>
        /// pMonth must already be two digits: ("2024", "03") gives "20240301", but "3" would give a
        /// seven-character string.
        /// </summary>
        public string getMonthBegin(string pYear, string pMonth)
        {
            return pYear + pMonth + "01";
        }
        public string getMonthEnd(string pYear, string pMonth)
        {
            return getMonthEnd(pYear + pMonth);
        }

        /// <summary>
        /// The database works out the last day, so leap years come out right. For example, "202402"
        /// becomes TO_DATE('20240201'), and LAST_DAY of that gives "20240229". Quotes are doubled
        /// and null becomes "" before formatting.
        /// </summary>
        public string getMonthEnd(string pYearMonth)
        {
            string vSqlStr = "Select TO_CHAR(LAST_DAY(TO_DATE('{0}01', 'YYYYMMDD')), 'YYYYMMDD') From Dual";
            vSqlStr=string.Format(vSqlStr, (pYearMonth ?? "").Replace("'", "''"));
            return getStrData(vSqlStr);
        }

        /// <summary>
        /// 数字.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void edtNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys allowed through are numeric characters, backspace (char 8), Enter and Tab.
            // Every other key gets Handled = true, which stops it from reaching the text box.
            bool isAllowed = char.IsNumber(e.KeyChar);
            isAllowed = isAllowed || e.KeyChar == (char)8 || e.KeyChar == '\r' || e.KeyChar == '\t';
            e.Handled = !isAllowed;
        }
        /// <summary>
        /// 日期.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void edtDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The handler must be attached to a TextBox, because oTextBox is used without a null
            // check.
            TextBox oTextBox = sender as TextBox;
            bool isControl = (e.KeyChar != 8) & e.KeyChar != '-';
            if (!isControl) { e.Handled = false; }
            // Any key that is neither numeric nor a control character is then marked handled, so
            // it does not reach the text box.
            isControl = char.IsNumber(e.KeyChar) || char.IsControl(e.KeyChar);
            if (!isControl) { e.Handled = true; }
            // When the trimmed text has 4 characters (YYYY) or 7 characters (YYYY-MM), a dash is
            // added before the typed key lands, unless that key is backspace. Assigning Text moves
            // the caret, so SelectionStart is set to the end. For example, with "2024" and the key
            // '0' pressed, the text becomes "2024-", the caret goes to 5, and the result is
            // "2024-0".
            isControl = (oTextBox.Text.Trim().Length == 4 || oTextBox.Text.Trim().Length == 7) & e.KeyChar != 8;
            if (isControl)
            {
                oTextBox.Text += "-";
                if (oTextBox.Text.Trim().Length == 5) { oTextBox.SelectionStart = 5; }
                if (oTextBox.Text.Trim().Length == 8) { oTextBox.SelectionStart = 8; }
            }
        }

        /// <summary>
        /// 选择科室
        /// </summary>
        /// <param name="pCode">科室号</param>
        /// <param name="Row">选中记录</param>
        /// <returns>
        ///   <para>成功:true</para>
        ///   <para>失败：false</para>
        /// </returns>
        public bool SelDiv(string pCode, out DataRow Row)
        {
            // The search is set up for MST_DIV rows with PAY_FLAG = 'Y'. Fields lists entries
            // separated by ';', each given as column, caption and width. FindString lists the
            // searchable columns and their captions. pCode is passed as the starting FieldValue.
            Share.frmFind.SFindCode vFindCode;
            vFindCode = new Share.frmFind.SFindCode();
            Share.frmFind vfrmFind = new Share.frmFind();

            vFindCode.SqlStr = " Select DIV_CODE, DIV_NAME, SPELL_CODE, FV_CODE   From MST_DIV where PAY_FLAG = 'Y' ";

            vFindCode.TableName = "MST_DIV";
            vFindCode.Fields = "DIV_CODE,科室代码,100,;DIV_NAME,科室名称,100,;" +
                "SPELL_CODE,拼音码,100,;FV_CODE,五笔码,100,;";
            vFindCode.FindString = "DIV_CODE,科室代码,;DIV_NAME,科室名称,;" +
                "SPELL_CODE,拼音码,;FV_CODE,五笔码,;";
            vFindCode.FieldName = "DIV_CODE,DIV_NAME,";
            vFindCode.FormText = "查找科室";
            vFindCode.SectionName = "SelDiv";
            vFindCode.m_typecode = "";
            vFindCode.IsNotOrder = false;
            vFindCode.IsLocate = true;
            vFindCode.RecordNO = 1;
            vFindCode.Resize = false;
            vFindCode.RowCount = 20;
            vFindCode.OrMordStr = "";
            vFindCode.EmptyNoQry = false;


            vFindCode.FieldValue = pCode;

            // FindCode receives vFindCode by ref, and the selected record is read back from its
            // Row member. When FindCode returns false, the out parameter is set to null so the
            // caller can test the return value alone.
            if (vfrmFind.FindCode(ref vFindCode) == true)
            {
                Row = vFindCode.Row;
                return true;
            }
            else
            {
                Row = null;
                return false;
            }
        }

        /// <summary>
        /// 选择病区
        /// </summary>
        /// <param name="pCode">病区号</param>
        /// <param name="Row">选中记录</param>
        /// <returns>
        ///   <para>成功:true</para>
        ///   <para>失败：false</para>
        /// </returns>
        public bool SelDept(string pCode, out DataRow Row)
        {
            // This has the same setup as SelDiv, but it searches IPM_DEPT rows with FLAG = 'N' and
            // that table's own column names.
            Share.frmFind.SFindCode vFindCode;
            vFindCode = new Share.frmFind.SFindCode();
            Share.frmFind vfrmFind = new Share.frmFind();

            vFindCode.SqlStr = " Select DEPT_CDE, DEPT_NM, SPEL_CDE, FV_CDE   From IPM_DEPT where FLAG = 'N' ";

            vFindCode.TableName = "IPM_DEPT";
            vFindCode.Fields = "DEPT_CDE,科室代码,100,;DEPT_NM,科室名称,100,;" +
                "SPEL_CDE,拼音码,100,;FV_CDE,五笔码,100,;";
            vFindCode.FindString = "DEPT_CDE,科室代码,;DEPT_NM,科室名称,;" +
                "SPEL_CDE,拼音码,;FV_CDE,五笔码,;";
            vFindCode.FieldName = "DEPT_CDE,DEPT_NM,";
            vFindCode.FormText = "查找病区";
            vFindCode.SectionName = "SelDept";
            vFindCode.m_typecode = "";
            vFindCode.IsNotOrder = false;
            vFindCode.IsLocate = true;
            vFindCode.RecordNO = 1;
            vFindCode.Resize = false;
            vFindCode.RowCount = 20;
            vFindCode.OrMordStr = "";
            vFindCode.EmptyNoQry = false;


            vFindCode.FieldValue = pCode;

            if (vfrmFind.FindCode(ref vFindCode) == true)
            {
                Row = vFindCode.Row;
                return true;
            }
            else
            {
                Row = null;
                return false;
            }
        }
    }

    /// <summary>
    /// Width defaults to 0, and Caption and FormatString default to null until they are set. The
    /// other fields start as centered, visible, auto-filterable, not fixed and with no summary.
    /// </summary>
    public class ColProp
    {
        public string Caption;
        public HorzAlignment HAlignment = HorzAlignment.Center;
        public FormatType FormatType = FormatType.None;
        public int Width;
        public FixedStyle Fixed = FixedStyle.None;
        public string FormatString;
        public bool Visible = true;
        public bool AllowAutoFilter = true;
        public SummaryItemType SummaryType = SummaryItemType.None;
    }


}
