/*
 * Strongly typed Crystal Reports wrapper for the embedded cr_hz.rpt layout, plus a cacheable
 * component that hands out fresh instances of it. cr_hz exposes the report's sections and
 * parameter fields as named properties that index into ReportDefinition.Sections and
 * DataDefinition.ParameterFields by position. The property order must therefore match the order
 * inside the .rpt file. Cachedcr_hz implements ICachedReport with fixed settings: its setters
 * discard values, so caching, logon sharing and timeout cannot be changed at run time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace Pas_Stat.Report_InPatFeeMonthReport
{
	public class cr_hz : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public cr_hz()
		{
		}

		/// <summary>
		/// The report engine loads the layout from the embedded resource of this name; the setter
		/// ignores assignments, so the name stays fixed.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "cr_hz.rpt";
			}
			set
			{
				// Do nothing
			}
		}

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section Section1 
		{ 
			get
			{
				// Sections are addressed by index 0 to 6; adding or reordering sections in the
				// designer shifts these indexes, and the properties then return a different
				// section.
				return ReportDefinition.Sections[0];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section Section2 
		{ 
			get
			{
				return ReportDefinition.Sections[1];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 
		{ 
			get
			{
				return ReportDefinition.Sections[2];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section Section3 
		{ 
			get
			{
				return ReportDefinition.Sections[3];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 
		{ 
			get
			{
				return ReportDefinition.Sections[4];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section Section4 
		{ 
			get
			{
				return ReportDefinition.Sections[5];
			}
		}       
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.CrystalReports.Engine.Section Section5 
		{ 
			get
			{
				return ReportDefinition.Sections[6];
			}
		}    

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.Shared.IParameterField Parameter_tot_amt 
		{ 
			get
			{
				// Report parameter values are supplied through these IParameterField objects; each
				// index must match the parameter's position in the .rpt, 0 to 3.
				return DataDefinition.ParameterFields[0];
			}
		}   
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.Shared.IParameterField Parameter_pre_amt 
		{ 
			get
			{
				return DataDefinition.ParameterFields[1];
			}
		}   
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.Shared.IParameterField Parameter_staff_name 
		{ 
			get
			{
				return DataDefinition.ParameterFields[2];
			}
		}   
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CrystalDecisions.Shared.IParameterField Parameter_datescope 
		{ 
			get
			{
				return DataDefinition.ParameterFields[3];
			}
		}																	
  }

  [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class Cachedcr_hz : Component, ICachedReport
    {
		public Cachedcr_hz() { }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                // Always true, so the engine may cache the report instances that CreateReport
                // builds.
                return true;
            }
            set
            {}
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get {
                // False, so each cached report keeps its own database logon information rather
                // than sharing it.
                return false;
            }
            set{}
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            get {
                // Uses the library's default cache timeout.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set{}            
        }

        /// <summary>
        /// Creates a new cr_hz on each call and copies this component's Site to it, so the report
        /// sits in the same container as the component.
        /// </summary>
        public virtual ReportDocument CreateReport() 
        {
            cr_hz rpt = new cr_hz();
            rpt.Site = this.Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Returning null supplies no custom cache key, leaving the key to the caching
            // framework's default.
            string key = null;
            return key;
        }    


    }
}
