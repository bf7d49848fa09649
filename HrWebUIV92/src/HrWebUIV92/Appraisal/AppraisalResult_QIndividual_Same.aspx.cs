/*
 * Shows the detailed scores one survey item received, using detail selector 2, in a grid below a
 * banner for the evaluated person. On the first request Page_Load reads ExamType and sets the
 * column headers for either organisational units or employees. It then stores the HTML-encoded
 * banner in view state under pMsg and binds the grid; later postbacks only reload personMessage
 * from view state. Rows come through the GetDataSource handler, which reads the item ID from the
 * hidden field and keys the grid by the ID column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using SystemFrameworks;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
	public class AppraisalResult_QIndividual_Same : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;	
		protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;	
		protected string personMessage;
		
		/// <summary>
		/// 考核类型
		/// </summary>
		protected int ExamType
		{
			set
			{
				this.ViewState["ExamType"] = value;
			}
			get
			{
				if(this.ViewState["ExamType"] != null)
					return (int)this.ViewState["ExamType"];
				else
					return 0;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{

			base.PrepareResources(typeof(AppraisalResult_QIndividual_Same));
			if( !IsPostBack )
			{
                // ExamType defaults to 0 and is replaced only by a non-blank query value, which
                // must parse as an integer.
                ExamType = 0;
                if ( Request.QueryString["ExamType"].ToString() != "")
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                // The header choice tests the raw query text against "1": that value labels the
                // columns for evaluating organisational units and their heads, and any other value
                // labels them for evaluators and their positions.
                if (Request.QueryString["ExamType"].ToString() == "1")
                {
                    this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价组织单元", "009036041380");
                    this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元负责人", "009036040835");
                    this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价分", "009036041378");
                    this.dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价问卷", "009036041379");
                }
                else
                {
                    this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价者", "009036041347");
                    this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009036041228");
                    this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价分", "009036041378");
                    this.dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价问卷", "009036041379");
                }
				itemid.Value = Request["ItemID"];
				SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value),ExamType);
				// Name and position are HTML-encoded before being wrapped in markup, because the
				// banner is written out as HTML.
				this.ViewState["pMsg"] = "<font color=blue><b>"+HttpUtility.HtmlEncode(se.EmployeeName) + "</b></font>(" + HttpUtility.HtmlEncode(se.EmployeePosition) +")";
				this.dgItemList.DataBind();		
			}
			personMessage = this.ViewState["pMsg"].ToString();
		}
		
		protected DataTable dgItemList_DataSource()
		{
			SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
			// Uses selector 2 with the stored ExamType; the item ID comes from the hidden field,
			// so it must have been set on the first request.
			DataTable dtbl =  se.GetDetailScoreForChecker(2,ExamType);
			
			return dtbl;
		}
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			
			grid.DataSource = dgItemList_DataSource();
			grid.DataKeyField = "ID";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
		}
		#endregion
	}
}
