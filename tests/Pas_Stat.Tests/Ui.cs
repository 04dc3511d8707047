/*
 * Lets tests drive WinForms screens as an operator would. Run executes a test body on its own STA
 * thread and rethrows any failure. Get and Call reach private fields and non-public handlers by
 * reflection, and the grid helpers read a GridView's bound DataTable. Modals, created inside Run,
 * uses a WinForms timer on that thread to answer each modal form that appears while a handler
 * waits in ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Pas_Stat.Tests
{
    /// <summary>
    /// 在窗口里操作：窗口在单独的 STA 线程上创建，私有控件和处理函数经反射取用。
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action pAction)
        {
            Exception error = null;
            // WinForms needs an STA thread. The body's exception is stored rather than ending the
            // thread, and every form still open is disposed so the next test starts with none.
            Thread thread = new Thread(() =>
            {
                try
                {
                    pAction();
                }
                catch (Exception e)
                {
                    error = e;
                }
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // After three minutes the test fails with a timeout instead of waiting forever on a
            // dialog nobody answers.
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("窗口操作超时");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Show<T>(T pForm) where T : Form
        {
            pForm.Show();
            // DoEvents handles the messages queued while the form was shown before the test
            // touches it.
            Application.DoEvents();
            return pForm;
        }

        public static T Get<T>(object pObject, string pField)
        {
            // Only fields declared on the object's own type are found; a missing name gives a
            // NullReferenceException.
            return (T)pObject.GetType().GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
        }

        public static object Call(object pObject, string pMethod, params object[] pArgs)
        {
            // Public methods are not searched, and among overloads with the same parameter count
            // the first one returned wins.
            MethodInfo method = pObject.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == pMethod && m.GetParameters().Length == pArgs.Length);
            try
            {
                return method.Invoke(pObject, pArgs);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception; the throw below is never reached.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// 按日期统计 TestDb 的 3 月。
        /// </summary>
        public static void March(Form pForm)
        {
            Get<RadioButton>(pForm, "rdoDate").Checked = true;
            Get<TextBox>(pForm, "edtBeginDate").Text = TestDb.Begin;
            Get<TextBox>(pForm, "edtEndDate").Text = TestDb.End;
        }

        /// <summary>
        /// 像拖动滚动条那样把表格横向滚到最右。
        /// </summary>
        public static void ScrollRight(DataGridView pGrid)
        {
            Application.DoEvents();
            HScrollBar bar = pGrid.Controls.OfType<HScrollBar>().First();
            // This is the highest value dragging can reach: with Maximum 500 and LargeChange 100
            // it is 401. Setting Value raises no Scroll event, so OnScroll is called by hand.
            bar.Value = bar.Maximum - bar.LargeChange + 1;
            Call(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value));
            Application.DoEvents();
        }

        public static List<string> Captions(GridView pView)
        {
            return pView.Columns.Where(c => c.Visible).Select(c => c.Caption).ToList();
        }

        public static DataTable Table(GridView pView)
        {
            return (DataTable)pView.GridControl.DataSource;
        }

        public static List<string> Column(GridView pView, string pField)
        {
            return Table(pView).Rows.Cast<DataRow>().Select(r => r[pField].ToString()).ToList();
        }

        /// <summary>
        /// 第一行满足各"字段, 值"的记录。
        /// </summary>
        public static DataRow Row(GridView pView, params string[] pFieldValues)
        {
            // Arguments come in field and value pairs compared as text; an odd count fails on the
            // last index, and First throws if no row matches.
            return Table(pView).Rows.Cast<DataRow>().First(r =>
            {
                for (int i = 0; i < pFieldValues.Length; i += 2)
                {
                    if (r[pFieldValues[i]].ToString() != pFieldValues[i + 1])
                        return false;
                }
                return true;
            });
        }

        /// <summary>
        /// 该行在各标题列下的值，空单元格为 0。
        /// </summary>
        public static decimal[] Values(GridView pView, DataRow pRow, params string[] pCaptions)
        {
            return pCaptions.Select(caption =>
            {
                // The column is found by its visible caption, and the row is then read by that
                // column's field name.
                object value = pRow[pView.Columns.First(c => c.Caption == caption && c.Visible).FieldName];
                return value == DBNull.Value ? 0m : Convert.ToDecimal(value);
            }).ToArray();
        }
    }

    /// <summary>
    /// 代替操作员应付模态窗口：消息框记下内容，其他模态窗口记下标题并交给 handler；之后仍开着的关闭。
    /// </summary>
    internal sealed class Modals : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private readonly List<Form> _seen = new List<Form>();
        private readonly Action<Form> _handler;
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Opened = new List<string>();

        public Modals(Action<Form> pHandler = null)
        {
            _handler = pHandler;
            _timer.Interval = 50;
            _timer.Tick += Tick;
            _timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // _seen keeps a form from being handled twice while it stays open across ticks.
                if (!form.Modal || !form.Visible || _seen.Contains(form))
                    continue;
                _seen.Add(form);
                // A msgbox_text field marks the program's message box form; its text is recorded
                // and the handler does not run for it.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                    Messages.Add((string)text.GetValue(form));
                else
                {
                    Opened.Add(form.Text);
                    if (_handler != null)
                        _handler(form);
                }
                // The handler may already have closed the form; any form still shown is closed so
                // that its ShowDialog returns.
                if (!form.IsDisposed && form.Visible)
                    form.Close();
            }
        }

        public void Dispose()
        {
            // Stopping the timer ends the answering, so modal forms opened afterwards are left to
            // the test.
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
