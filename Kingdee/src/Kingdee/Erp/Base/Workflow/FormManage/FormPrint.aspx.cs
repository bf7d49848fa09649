/*
 * Shows the approval history of one workflow process instance in a printable grid. Page_Load
 * localizes the buttons. On the first request only, it sets the column headers and a 1000-row
 * single page, then binds the grid inside a K3Log start/end pair. The rows come from
 * dgItemList_GetDataSource, which reads ProcessInstanceId from the request. When the instance's
 * XPDL defines approval-opinion rights and the current user took part, the list is limited to the
 * activities those rights expose; every other case loads the list for the instance without that
 * limit.
 */
using System;
using System.Xml;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Collections;
using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow.FormManage
{
	/// <summary>
	/// 表单打印
	/// </summary>
	public class FormPrint : Kingdee.HR.Base.KDBasePage
	{
		#region 控件定义

		/// <summary>
		/// 数据框的打印按钮
		/// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnPrint;
		/// <summary>
		/// 表头的打印按钮
		/// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnPrintNoBorder;
		/// <summary>
		/// 数据Grid
		/// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #endregion

		public FormPrint()
		{
		}

		#region Page_Load

		/// <summary>
		/// 解释:表单打印
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//国际化
            this.PrepareResources(typeof(FormPrint));

            //按扭文本
            this.btnPrint.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource( "页面打印","009001026028");
          
			if(!Page.IsPostBack)
			{
				// The ID returned here is passed back to LogEnd after binding.
				int LogId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
				//初始化Grid列头
				InitialGrid();

                // MaxReturn and PageSize are both 1000 and the footer is hidden, so up to 1000
                // approval rows fit on one page without a grid footer.
                dgItemList.MaxReturn = 1000;
                dgItemList.PageSize = 1000;
                this.dgItemList.ShowKDGridFooter = false;
				dgItemList.DataBind();

				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(LogId,0);
			}

		}

		#endregion

		#region InitialGrid

		/// <summary>
		/// 解释:初始化Grid列头
		/// </summary>
		private void InitialGrid()
		{
            // Headers are set only for indexes 1 to 7; column 0 keeps whatever header the markup
            // defines, so the grid's column order must match these indexes.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批人", "009001026029");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("处理环节", "009004056308");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009001024318");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009001026030");
            dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批结果", "009001024477");
            dgItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批意见", "009001026031");
            dgItemList.Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批时间", "009001026032");
		}

		#endregion
		
		#region Web 窗体设计器生成的代码

		/// <summary>
		/// 此调用是 ASP.NET Web 窗体设计器所必需的。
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
            btnPrintNoBorder.Text =Kingdee.ERP.HRMS.Common.HRResource.GetResource("表格打印","009001026034");
		}
		#endregion
        #region Grid 数据源
        /// <summary>
        /// 解释:创建Grid 数据源
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            DataTable dtItemList;
            string PI = Request["ProcessInstanceId"];
            // Without a ProcessInstanceId, the list is loaded with that same null or empty value
            // and no activity filter.
            if (PI == null || PI == "")
            {
                dtItemList = MultiApprove.GetList(PI);
                dgItemList.DataSource = dtItemList;
                dgItemList.DataKeyField = "ID";
                return;
            }
            WfClientManager wfClient = new WfClientManager();
            XmlDocument xDoc = new XmlDocument();
            // The XPDL process definition of the instance is fetched as XML text. Null means no
            // definition was returned, and the list is then loaded with a null instance ID.
            string sXML = wfClient.Client.GetXpdlDocumentContentByProcInstId(PI);
            if (sXML == null)
            {
                dtItemList = MultiApprove.GetList(null);
                dgItemList.DataSource = dtItemList;
                dgItemList.DataKeyField = "ID";
                return;
            }
            xDoc.LoadXml(sXML);
            //获取又返回意见的最后阶段
            string strPath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation/ApproveOpinionRight";
            // Only the first ApproveOpinionRight under any ActivityRelation is checked here. If
            // none exists, no activity restriction applies and the whole list for the instance is
            // shown.
            XmlNode xRight = xDoc.SelectSingleNode(strPath);
            //判断阶段的审批权限
            if (xRight == null)//没有审批权限
            {
                dtItemList = MultiApprove.GetList(PI);
                dgItemList.DataSource = dtItemList;
                dgItemList.DataKeyField = "ID";
                return;
            }
            User CurrentUser = WebUtils.CurrentUser;
            Guid ResourceId = CurrentUser.Owner.ID;
            //找出当前用户参与的阶段
            DataTable dtActive;
            // The two '?' placeholders are bound by position, process instance first and resource
            // ID second; 36 is the length of a GUID in its standard hyphenated text form.
            string strSQL = @"SELECT FActivityDefId FROM T_WF_RunAssignment 
						WHERE FProcessInstId=? 
						AND FResourceId=? 
						";
            DbUtils.RunSelectCommand(strSQL, out dtActive,
                DbUtils.MakeVarCharInParam("FProcessInstId", PI, 36),
                DbUtils.MakeVarCharInParam("FResourceId", ResourceId.ToString(), 36)
                );
            if (dtActive.Rows.Count == 0)//当前用户没有参与
            {
                dtItemList = MultiApprove.GetList(PI);
                dgItemList.DataSource = dtItemList;
                dgItemList.DataKeyField = "ID";
                return;
            }
            ArrayList alActiveID = new ArrayList();

            // For each activity the user was assigned, every ActivityRelation whose
            // InitiativeActivity matches is checked. If its ApproveOpinionRight text is not "0",
            // its PassiveActivity is added once. Example: a user in A1, with relations A1→P1
            // (right 1) and A1→P2 (right 0), gives {P1}. If nothing matches, an empty array is
            // passed.
            foreach (DataRow dr in dtActive.Rows)
            {
                string ai = dr["FActivityDefId"].ToString();
                strPath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation";
                XmlNodeList xNodeList = xDoc.SelectNodes(strPath);
                foreach (XmlElement xE in xNodeList)
                {
                    if (xE.GetAttribute("InitiativeActivity") == ai)//是主动阶段
                    {
                        xRight = xE.SelectSingleNode("ApproveOpinionRight");//获取审批权
                        if (!"0".Equals(xRight.InnerText))
                        {
                            string sValue = xE.GetAttribute("PassiveActivity");
                            if (!alActiveID.Contains(sValue))
                                alActiveID.Add(sValue);
                        }
                    }
                }
            }
            string[] arrActiveDefID = new string[alActiveID.Count];
            alActiveID.CopyTo(arrActiveDefID);
            // GetList receives the instance ID and the collected passive activity IDs to limit the
            // rows.
            dtItemList = MultiApprove.GetList(PI, arrActiveDefID);
            dgItemList.DataSource = dtItemList;
            dgItemList.DataKeyField = "ID";
        }
        #endregion
    }
}
