/*
 * Lists job applicants in a grid for one company and one applicant status, optionally narrowed by
 * a query condition entered on the page. The grid pulls its rows through its GetDataSource event,
 * which reads the status, company code and condition from hidden fields, so each handler updates
 * those fields first and then calls DataBind. The status dropdown, the query link and the
 * SelectedType request value on first load all lead to that rebinding. The Get...Name helpers turn
 * applicant fields into display text for the grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ApplicantList 的摘要说明。
	/// </summary>
	public class ApplicantList : KDBasePage
	{
		#region Web控件
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.DropDownList drdApplicantType;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden logid;

		protected System.Web.UI.HtmlControls.HtmlInputHidden appstatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SelectedType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		#endregion

		#region Method
		#region KDGrid事件
		private void KDGrid1_GetDataSource(object sender, EventArgs e)
		{
			// The sender is the grid raising the event, and its rows are keyed by their ID field.
			Kingdee.Web.UI.WebControls.KDGrid KDGrid1 = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			KDGrid1.DataSource =dgItemList_GetDatasource();
			KDGrid1.DataKeyField = "ID";
		}
		#endregion
		//标记是否使用查询条件：0不使用，1使用
		protected int m_flag;
		#region Document_OnLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ApplicantList));
			if(!IsPostBack)
			{			
				m_flag = 0;
				// On first load the grid is bound with status 0, then do_Selected may rebind it
				// for the requested SelectedType.
				appstatus.Value = "0";
				CompanyCode.Value = Request["CompanyCode"];
				SelectedType.Value = Request["SelectedType"];
				this.KDGrid1.DataBind();
				do_Selected(SelectedType.Value,drdApplicantType);
			}
		}
		#endregion

		#region dgItemList_GetDatasource
		protected System.Collections.ICollection dgItemList_GetDatasource()
		{
			// appstatus holds the selected status as text, and int.Parse throws if that text is
			// not a number.
			int applicantStatus = int.Parse(appstatus.Value);
			if(applicantStatus != 3)
			{	//条件
				string sConditionWhere = "";
				// Single quotes in the company code are doubled because the value is placed inside
				// a quoted SQL string literal.
				string companyCode = CompanyCode.Value == null ? null : CompanyCode.Value.Replace("'", "''");
				//公司 && 状态
				if(m_flag==0 || Condition.Value.Trim() == "")//没有查询条件时同不使用条件（否则返回 null，KDGrid 报 DataSource is null）
				{
					sConditionWhere = @"Select ID AS ApplicantID From vRC_Applicant WHERE (CompanyCode = '"+companyCode+"' And Status = "+applicantStatus+") ORDER BY Name ASC";
				}
				else
				//如果用户设置了查询条件
				{
					// The condition comes in with * in place of single quotes and is appended
					// after the company and status filter. For example, Name = *Li* becomes
					// ...Status = 1) And Name = 'Li'. This query has no ORDER BY, unlike the one
					// in the branch above.
					string sCondition = Condition.Value.Replace("*","'");
					if(sCondition.Trim() != "")
					{
						sConditionWhere = @"Select ID AS ApplicantID From vRC_Applicant WHERE (CompanyCode = '"+companyCode+"' And Status = "+applicantStatus+") And "+sCondition.Trim();
					}
				}
				
				if(sConditionWhere == "") return null;
				string sql = sConditionWhere;
				DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem.ActivityBase.GetDataTable(sql);
                // The query returns only IDs aliased as ApplicantID, and ApplicantCollection
                // builds the grid items from that table.
                return new ApplicantCollection(dt);
            }
            else
			{
				// Status 3 skips both the company filter and the query condition, and lists
				// applicants by status alone.
				ICollection list = Applicant.List(applicantStatus);
				return list;
			}
		}
		#endregion

		#endregion

		#region Web控件事件

		#region drdApplicant_Changed
		private void drdApplicantType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The status is stored before binding because the data source reads it from appstatus.
            appstatus.Value = this.drdApplicantType.SelectedItem.Value;
			this.KDGrid1.DataBind();	
		}
		#endregion
		#region lbQuery_Click
		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			// m_flag is an instance field that is not kept between requests, so it is 1 only for
			// this postback. Later dropdown changes bind without the condition.
			this.m_flag = 1;
			this.KDGrid1.DataBind();	
		}
		#endregion

		#endregion


		private void do_Selected(string itemvalue, DropDownList ddl)
		{
			foreach (ListItem li in ddl.Items)
			{
				// Each matching item clears the selection, becomes selected and rebinds the grid.
				// If nothing matches, the grid keeps the status 0 rows bound in Page_Load.
				if (li.Value == itemvalue)
				{
					ddl.ClearSelection();
					li.Selected = true;
                    appstatus.Value = this.drdApplicantType.SelectedItem.Value;
					this.KDGrid1.DataBind();
				}
			}
		}

		#region 显示函数
		/// <summary>
		/// 获取性别名称
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		protected string GetSexName(Applicant app)
		{
			string sexName = HRResource.GetResource("未说明","009039046602");
			// Sex 1 and 2 map to their own resources, and any other value keeps the unspecified
			// text.
			if (app.Sex == 1)
				sexName = HRResource.GetResource("男","009039046603");
			if (app.Sex == 2)
				sexName = HRResource.GetResource("女","009039046604");
			return sexName;
		}
		/// <summary>
		/// 获取职位名称
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		protected string GetPositionName(Applicant app)
		{
			return app.Position.Name;
		}

		/// <summary>
		/// 获取部门名称
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		protected string GetDeptName(Applicant app)
		{
			return app.Position.OrganizationalUnit.Name;
		}

		/// <summary>
		/// 获取公司名称
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>
		protected string GetCompanyName(Applicant app)
		{
			string companyName = "";
			OrganizationalUnit orgUnit = app.Position.OrganizationalUnit;
			// The checks run in order. A company unit gives its own name, and a position with no
			// Company gives the unit name. A department gives its company's name, and any other
			// case gives an empty string.
			if (orgUnit.Category == OrganizationalUnitCategory.Company)
				companyName = orgUnit.Name;
			else if (app.Position.Company == null)
				companyName = app.Position.OrganizationalUnit.Name;
			else if (orgUnit.Category == OrganizationalUnitCategory.Department)
			{
				Department dept = (Department)orgUnit;
				companyName = ((OrganizationalUnit)dept.Company).Name;
			}
			return companyName;
		}

		/// <summary>
		/// 获取来源名称
		/// </summary>
		/// <param name="app"></param>
		/// <returns></returns>

		protected string GetComeFromName(Applicant app)
		{
			return CodeConvert.GetComeFrom(app);
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		#region 初始化设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.drdApplicantType.SelectedIndexChanged += new System.EventHandler(this.drdApplicantType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
	}
}
