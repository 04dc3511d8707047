/*
 * Typed report class: ResourceName always gives the fixed .rpt name and ignores assignment, and
 * Parameter_staff_name returns parameter field 0 by position, so it depends on staff_name being
 * the report's first parameter.
 */
using System;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace Pas_Stat.Report_InPatFeeMonthReport
{
	/// <summary>
	/// 在院病人费用明细报表（cr_mx.rpt），参数：staff_name。
	/// </summary>
	public class cr_mx : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public cr_mx()
		{
		}

		public override string ResourceName
		{
			get
			{
				return "cr_mx.rpt";
			}
			set
			{
				// Do nothing
			}
		}

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.Shared.IParameterField Parameter_staff_name 
		{ 
			get
			{
				return DataDefinition.ParameterFields[0];
			}
		}
  }
}
