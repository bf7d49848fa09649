/*
 * Prepares the query-condition page for the yearly attendance summary. On the first load it sets
 * the date range to run from one month ago to today, marks the form as not yet submitted, and,
 * when a SchemaId is passed, restores the saved filter scheme. For schemes that are not of the
 * summary type, the first two comma-separated values of HighLevels become the begin and end dates.
 * The custom-scheme checkbox is ticked only for the custom type. The hidden fields carry these
 * values to the client page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace ZalleRia.ATSManage
{
	/// <summary>
	/// 职员年度考勤汇总表查询条件页
	/// </summary>
	public class AttendanceCollectQuery : KDBasePage
	{
		protected LinkButton lbSure;
		protected HtmlInputHidden hdIsSubmit;
		protected HtmlInputHidden hdSchemeId;
		protected HtmlInputCheckBox chkSelectSchema;
		protected Literal ltscript;
		protected HtmlInputHidden hdBeginDate;
		protected HtmlInputHidden hdEndDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(AttendanceCollectQuery));
			if (!IsPostBack)
			{       
                //默认起止考勤期间为：前一个月到今天。
                hdBeginDate.Value = System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                hdEndDate.Value = System.DateTime.Now.ToString("yyyy-MM-dd");

				// Reset to "false" so the client side knows no query has been submitted yet.
				hdIsSubmit.Value = "false";

				// An empty or absent SchemaId keeps the default one-month range.
				if (Request["SchemaId"] != null && Request["SchemaId"] != "")
				{
					Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema schema = new FilterSchema(new System.Guid(Request["SchemaId"]));
					string highlevels=schema.HighLevels;
					// HighLevels is expected to contain at least two comma-separated parts when
					// the scheme is not a summary scheme, because hl[0] and hl[1] are read below.
					string[] hl=highlevels.Split(',');
					// The scheme id is kept even for summary schemes, whose saved dates are
					// ignored and leave the defaults in place.
					hdSchemeId.Value = Request["SchemaId"];
                    if (schema.SchemeType != FilterSchemeType.SummaryType)
					{
						hdBeginDate.Value = hl[0];
						hdEndDate.Value = hl[1];
                        if (schema.SchemeType == FilterSchemeType.CustomType)
						{
							chkSelectSchema.Checked = true;
						}
						else
						{
							chkSelectSchema.Checked = false;
						}
					}
				}

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
