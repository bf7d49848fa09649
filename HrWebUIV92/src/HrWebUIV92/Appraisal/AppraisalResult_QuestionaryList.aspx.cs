/*
 * Lists 360-degree appraisal results for the solution whose ID arrives in the ItemID query value.
 * On first load it relabels the grid headers, fills the period dropdown from that solution's
 * periods and selects the first one, or redirects to an error page when there are none. The grid
 * fetches its rows through its GetDataSource event, which reads the selected period, so the
 * dropdown must be bound before the grid binds. Changing the period rebinds the grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade .SystemUnitivity;

using Kingdee.ERP.HRMS.BusinessFacade.DataDisposes ;

using Kingdee.ERP.HRMS.Common ;
 using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// AppraisalResult_QuestionaryList 的摘要说明。
	/// </summary>
	public class AppraisalResult_QuestionaryList : Kingdee.HR.Base.KDBasePage 
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
		protected System.Web.UI.WebControls.DropDownList ddlPeriods;

		#region 事件处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			//设置title
            PrepareResources(typeof(AppraisalResult_QuestionaryList));
			MyBanner1.text = HRResource.GetResource("360度考核结果", "009036041329");		

			if (!IsPostBack)
			{
                // Indexes 1 to 8 assume the grid markup defines at least nine columns; column 0
                // keeps the header from its markup.
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价对象", "009036041227");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("上级评分", "009036039895");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("同级评分", "009036041384");
                dgItemList.Columns[5].HeaderText = HRResource.GetResource("下属评分", "009036041385");
                dgItemList.Columns[6].HeaderText = HRResource.GetResource("指定人评分", "009036041386");
                dgItemList.Columns[7].HeaderText = HRResource.GetResource("总分", "009036041237");
                dgItemList.Columns[8].HeaderText = HRResource.GetResource("类型", "009036039637");

				// new Guid throws if ItemID is missing or not in GUID format, so the first request
				// needs a valid ID.
				itemid.Value = Request["ItemID"];

				//得到元数据
				Solution solution = Solution.GetSolution(new Guid(itemid.Value));
				this.ddlPeriods.DataValueField = "ID";
				this.ddlPeriods.DataTextField = "ValidFrom_To";
				this.ddlPeriods.DataSource = solution.Periods;
				this.ddlPeriods.DataBind();

				//设置缺省选中
				if (ddlPeriods.Items.Count > 0)
				{
					this.ddlPeriods.SelectedIndex = 0;
				}
				else
				{
					string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    //此方案没有考核周期
					url += Server.UrlEncode(HRResource.GetResource("此方案没有考核周期！", "009036041334"));
					// Response.Redirect ends the response here, so the grid binding below only
					// runs when a period was selected.
					Response.Redirect(url);
				}
			    dgItemList.DataBind();
			}
		}
		#endregion
		
		#region 方法定义
		/// <summary>
		/// Returns an empty list when nothing is selected; otherwise it returns the employees for
		/// the selected period's value, which must parse as a GUID.
		/// </summary>
		protected System.Collections.ArrayList dgItemList_DataSource ()
		{
			System.Collections.ArrayList dataList=new System.Collections.ArrayList();
			if (ddlPeriods.SelectedIndex >= 0)
			{
				dataList = SurveyEmployee.List(new Guid(this.ddlPeriods.SelectedItem.Value));					
				
			}
			return dataList;
		}
		private void  dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid	dgitemlist=(KDGrid)sender;
			dgitemlist.DataSource =dgItemList_DataSource();
            dgitemlist.DataKeyField = "ID";

		}
		#endregion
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlPeriods.SelectedIndexChanged += new System.EventHandler(this.ddlPeriods_SelectedIndexChanged);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinding raises GetDataSource again, which now reads the newly selected period.
		/// </summary>
		private void ddlPeriods_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgItemList.DataBind();
		}
	}
}
