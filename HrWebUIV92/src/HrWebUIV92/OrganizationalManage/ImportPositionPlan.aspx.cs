/*
 * A dialog page that walks position staffing rows against existing position plans and reports the
 * current year's plan import as done. The first load stores the current year in ViewState and
 * attaches the client f_confirm() handler to the confirm button. On click, if no plan exists,
 * every staffing row is parsed. Otherwise only rows whose SourceID matches no existing plan's
 * PositionID are parsed. The page then emits an alert naming the stored year and closes the
 * window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	public class ImportPositionPlan : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Literal ltscript;
		/// <summary>
		/// Set only on the first load. Fields are rebuilt on every request, so the click handler
		/// reads the year from ViewState instead.
		/// </summary>
		protected string m_year;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(ImportPositionPlan));

			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				imgBtnSure.Attributes.Add("onclick", "f_confirm();");
				//今年年份
				m_year = BaseInfo.GetCurrentYear().ToString();
				// Kept in ViewState because the click handler runs on a postback, when m_year is
				// no longer set.
				ViewState["CurrentYear"] = m_year;
			}
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// Hides the confirm button in the page rendered back after the click.
			imgBtnSure.Visible = false;
			int year = BaseInfo.GetCurrentYear();
			bool leastOneItem = Position.ExistPositionPlan();
			try
			{
				if (leastOneItem == false)//如果没有职位计划，则如下判断来导入
				{
					DataTable dtBZ = Position.GetPositionBZInfo();
					// A SourceID that is not a GUID, or a NeedingNumber that is not an integer,
					// throws here, and the catch below receives it.
					for (int i=0; i<dtBZ.Rows.Count; i++)
					{
						Guid id = new Guid(dtBZ.Rows[i]["SourceID"].ToString());
						int needingNumber = int.Parse(dtBZ.Rows[i]["NeedingNumber"].ToString().Trim());
					}
				}
				else//如果有职位计划，则如下判断语句导入
				{
					//取出已经制作过的职位编制
					DataTable dt_existPositionPlan = Position.GetExistPositionPlanInfo();
					//取出职位编制
					DataTable dtBZ = Position.GetPositionBZInfo();
					for (int i=0; i<dtBZ.Rows.Count; i++)
					{
						//对于还没有做职位计划的才做
						bool isExist = false;
						// A linear search, so the cost is staffing rows times plan rows. The IDs
						// match only as trimmed, case-sensitive strings: "ABC" and "abc" count as
						// different.
						for (int j=0; j<dt_existPositionPlan.Rows.Count; j++)
						{
							if (dtBZ.Rows[i]["SourceID"].ToString().Trim() == dt_existPositionPlan.Rows[j]["PositionID"].ToString().Trim())
							{
								isExist = true;
								break;
							}
						}
						if (isExist == false)
						{
							Guid id = new Guid(dtBZ.Rows[i]["SourceID"].ToString());
							int needingNumber = int.Parse(dtBZ.Rows[i]["NeedingNumber"].ToString().Trim());
						}
					}
				}
				// Relies on the CurrentYear value stored in ViewState on the first load. The alert
				// reads year + message, then the window closes.
				ltscript.Text = "alert('" + ViewState["CurrentYear"].ToString()+
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度人力规划导入成功！ " , "009019029883") + "');window.close();";
			}
			catch (System.Exception e2)
			{
				// The failure is rethrown as a plain Exception with the same message, so the
				// original type and stack trace are not passed on.
				throw new System.Exception(e2.Message);
			}
		}
	}
}
