/*
 * Shows, for one appraised item, the score each evaluator gave, with the appraised person's name
 * and position above the grid. On first load Page_Load reads ExamType and ItemID from the request,
 * picks the grid headers by ExamType, and keeps ItemID in a hidden field and the banner markup in
 * ViewState. It then calls DataBind, and the grid raises GetDataSource, whose handler loads the
 * detail scores through dgItemList_DataSource using that hidden ItemID. ExamType and the banner
 * live in ViewState, so postbacks reuse them without reading the query string again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.ERP.HRMS.Common.Validation;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ClientData;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.BusinessFacade.Perm;
using Kingdee.ERP.HRMS.BusinessFacade.Query;
using Kingdee.ERP.HRMS.Common.DataModel;
using Kingdee.ERP.HRMS.Common.DependencyInjection;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.Common.QueryModel;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.Data;
using Kingdee.ERP.HRMS.Entity.Org;
using Kingdee.ERP.HRMS.Entity.Perm;
using Kingdee.ERP.HRMS.Entity.Query;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls.KeyDataGrid;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// AppraisalResult_QIndividual_Top 的摘要说明。
	/// </summary>
	public class AppraisalResult_QIndividual_Top : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// Carries ItemID across postbacks as a GUID string for dgItemList_DataSource.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected string personMessage;

        //评价类型
        protected int ExamType
        {
            // Kept in ViewState so the value set on first load survives postbacks; reads 0 when
            // nothing has been stored yet.
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (int)this.ViewState["ExamType"];
                }
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AppraisalResult_QIndividual_Top));
            if(!IsPostBack) 
            {
                ExamType = 0;
                // The query string must carry ExamType; an empty value keeps the default 0, and
                // any other value must parse as an integer.
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                // Only the exact text "1" switches to the organisation-unit headers; every other
                // value, including an empty one, gets the evaluator headers. Column 0 keeps what
                // the markup defines.
                if (Request.QueryString["ExamType"].ToString() == "1")
                {
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价组织单元", "009036041380");
                    this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("评价分", "009036041378");
                    this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价问卷", "009036041379");
                }
                else
                {
                    this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009036041347");
                    this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                    this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("评价分", "009036041378");
                    this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价问卷", "009036041379");
                }
                itemid.Value = Request["ItemID"];
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee SE = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), ExamType);
                // Built once and cached in ViewState, e.g. name "A" and position "B" give "<font
                // color=blue><b>A</b></font>(B)".
                ViewState["pMsg"] = "<font color=blue><b>" + SE.EmployeeName + "</b></font>(" + SE.EmployeePosition + ")";
                dgItemList.DataBind();
            }
            // Runs on every request, so ViewState["pMsg"] must already have been set by the first
            // load.
            personMessage = this.ViewState["pMsg"].ToString();
            
		}
		
        /// <summary>
        /// Reloads the employee from the hidden ItemID on each call, using the overload without
        /// ExamType, and passes 1 and ExamType to GetDetailScoreForChecker.
        /// </summary>
        protected DataTable dgItemList_DataSource()
		{
            //由于html页面只能传递字符串类型参数，故此将字符串转换成guid类型
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee SE = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            return SE.GetDetailScoreForChecker(1,ExamType);
            
		}

        #region 获取要绑定的数据
        /// <summary>
        /// 获得要绑定的数据
        /// </summary>

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The returned table must contain an ID column, which becomes the grid's key field.
            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DataSource = this.dgItemList_DataSource();
            grid.DataKeyField = "ID";
        }
        #endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit so that Page_Load and the grid's GetDataSource
		/// callback are in place before Load.
		/// </summary>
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
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
		}
		#endregion
	}
}
