/*
 * A form that shows reports in a single Crystal Reports viewer, which fills the whole client area.
 * The viewer is a public field, so code outside the form can reach it. The form maximizes itself
 * once loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Share;

namespace Pas_Stat
{
	public class Ipm_Print_Main : Form
	{
		public CrystalDecisions.Windows.Forms.CrystalReportViewer crv_list;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private IContainer components = null;

		public Ipm_Print_Main()
		{
			//
			// Windows 窗体设计器支持所必需的。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void Ipm_Print_Main_Load(object sender, EventArgs e)
		{
			// This runs on the Load event that is wired in InitializeComponent, so the designer's
			// 673x408 size only applies until the form is first shown.
			this.WindowState = FormWindowState.Maximized;
		}


		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.crv_list = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crv_list
			// 
			this.crv_list.ActiveViewIndex = -1;
			this.crv_list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.crv_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crv_list.Location = new System.Drawing.Point(0, 0);
			this.crv_list.Name = "crv_list";
			this.crv_list.SelectionFormula = "";
			this.crv_list.Size = new System.Drawing.Size(673, 408);
			this.crv_list.TabIndex = 0;
			this.crv_list.ViewTimeSelectionFormula = "";
			// 
			// Ipm_Print_Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(673, 408);
			this.Controls.Add(this.crv_list);
			this.Name = "Ipm_Print_Main";
			this.Text = "报表打印";
			this.Load += new System.EventHandler(this.Ipm_Print_Main_Load);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
