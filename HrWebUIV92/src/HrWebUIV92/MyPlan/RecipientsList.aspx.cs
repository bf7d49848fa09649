/*
 * Lists the current employee's process-management recipients and adds newly picked ones. Page_Load
 * copies the SelEmpId, CurrentPeriodID and ForwardPeriodID query values into hidden fields on
 * every request. On the first request it also saves the current employee id in ViewState and binds
 * a 15-row page. The grid's rows come from ProcessManageRecipients for that saved id.
 * lbInsertRecipients_Click inserts each picked id that is not already present and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// RecipientsList 的摘要说明。
	/// </summary>
	public class RecipientsList : KDBasePage
	{
        public System.Web.UI.HtmlControls.HtmlInputHidden hdPerPeriodID;
        public System.Web.UI.HtmlControls.HtmlInputHidden hdCurPeriodID;
        public System.Web.UI.HtmlControls.HtmlInputHidden hdNextPeriodID;
        public System.Web.UI.HtmlControls.HtmlInputHidden hdSelEmpID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdemids;
        protected System.Web.UI.WebControls.LinkButton lbInsertRecipients;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		// 当前职员
		protected Guid _emId
		{
			// Guid.Empty until Page_Load stores the current employee's id; after that it is read
			// back from ViewState on every postback.
			get
			{
				if (ViewState["EmId"] == null)
					return System.Guid.Empty;
				return new Guid(ViewState["EmId"].ToString());
			}
			set
			{
				ViewState["EmId"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{   this.PrepareResources(typeof(RecipientsList));
			// 在此处放置用户代码以初始化页面
            if (Request["SelEmpId"] != "")
            {
                hdSelEmpID.Value= Request["SelEmpId"];
            }
            if (Request["CurrentPeriodID"] != "")
            {
                hdCurPeriodID.Value = Request["CurrentPeriodID"];
            }
            if (Request["ForwardPeriodID"] != "")
            {
                hdPerPeriodID.Value = Request["ForwardPeriodID"];
            }

			if (!IsPostBack)
			{
				_emId = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID;
				dgItemList.PageSize = 15;
				dgItemList.DataBind();
			}
		}

		protected DataTable GetDatasource()
		{
			ProcessManageRecipients pmr = new ProcessManageRecipients(_emId);
			return pmr.GetEmployees();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// The headers are reapplied every time the grid asks for data.
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("收件人", "009036040163");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("电子邮箱", "009036040164");
			dgItemList.DataSource = GetDatasource();
			dgItemList.DataKeyField = "ID";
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
            this.lbInsertRecipients.Click += new System.EventHandler(this.lbInsertRecipients_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lbInsertRecipients_Click(object sender, System.EventArgs e)
		{
            string senderIds = hdemids.Value;
			ProcessManageRecipients r = new ProcessManageRecipients(_emId);

			// An empty selection returns before creating any rows and without rebinding.
			if(senderIds == string.Empty)
				return;
			else{
				string[] senders = senderIds.Split(new char[]{','});
				for(int i =0;i<senders.Length;i++)
				{
					// Blank pieces from stray or trailing commas are skipped. Any other piece that
					// is not a Guid makes the constructor throw.
					if (senders[i].Trim() != "")
					{
						Guid piD = new Guid(senders[i]);
						//提交曾经被删除的记录
						if (!r.IsExistRecipients(piD))
						{
							r.InsertRecipients(piD);
						}
					}
				}
			}
			
			// Rebinding reloads the list from ProcessManageRecipients, so new recipients show at
			// once.
			dgItemList.DataBind();
		}
	}
}
