// 替身：DevExpress.Utils、DevExpress.Data、DevExpress.XtraPrinting 中项目用到的部分。
// DevExpress 组件不可得；这里是普通 WinForms 写成的等待窗口和几个枚举、导出选项。
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Only two members here; DevExpress also defines DateTime and Custom.
    /// </summary>
    public enum FormatType
    {
        None,
        Numeric
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    /// <summary>
    /// 普通的等待窗口：标题栏显示 pTitle，窗口里显示 pCaption（为空时显示标题）。
    /// </summary>
    public class WaitDialogForm : Form
    {
        public WaitDialogForm(string pCaption, string pTitle)
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = pCaption == "" ? pTitle : pCaption;
            Controls.Add(label);
            Text = pTitle;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(260, 60);
        }

        public new void Show()
        {
            base.Show();
            Refresh();
        }
    }
}

namespace DevExpress.Data
{
    /// <summary>
    /// Only None is declared; DevExpress also defines Sum, Count, Average, Min and Max.
    /// </summary>
    public enum SummaryItemType
    {
        None
    }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// 导出 Excel 的选项；导出总是写 Excel 97 工作簿，两个开关不起作用。
    /// </summary>
    public class XlsExportOptions
    {
        public XlsExportOptions(bool pShowGridLines, bool pUseNativeFormat)
        {
        }
    }
}
