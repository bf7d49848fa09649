/*
 * Confirms and performs deletion of applicants. On first load it reads the comma-separated ids
 * from the "itemsid" request parameter and keeps only those for which Applicant.IsHasOperation is
 * false. It shows their HTML-encoded names and count, or, when none qualify, a refusal message and
 * "false" in doflag. On confirm, btnSave_Click reads the ids from the request again, re-checks
 * each one and deletes only those still without operations. It then writes script that closes the
 * window and sets m_dictReturn to true, or to false when doflag held "false".
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	public class DeleteApplicant : KDBasePage
	{
		protected KDErpButton imgHightLevel;
		protected Label lbShowText;
		protected KDErpButton btnSave;
		protected Literal ltDeleteItemInfo;
		protected Literal ltscript;
		/// <summary>
		/// Carries "false" across the postback when nothing was deletable, so the confirm button
		/// only closes the window.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden doflag;
		protected string flag;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(DeleteApplicant), true);
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
                string selectedIds = Request.Params["itemsid"];
                string[] bankIds = selectedIds.Split(',');
				string strItemInfo = "";
                int deletableCount = 0;
                flag="true";
				foreach (string itemId in bankIds)
				{
                    // Applicants that already have operations are skipped without notice, so the
                    // count shown can be lower than the number selected.
                    if (Applicant.IsHasOperation(itemId) == false)
                    {
                        Applicant SalaryObj = new Applicant(new Guid(itemId));
                        strItemInfo += HttpUtility.HtmlEncode(SalaryObj.AppName) + ",";
                        deletableCount++;
                    }
				}
                if (deletableCount == 0)
                {
                    doflag.Value = "false";
                    lbShowText.Text = HRResource.GetResource("只能删除未发生业务的数据!您选择的应聘人正在业务流程中!", "009039046697");
                    ltDeleteItemInfo.Text = HRResource.GetResource("只能删除未发生业务的数据!您选择的应聘人正在业务流程中!", "009039046697");
                    flag = "false";
                    return;
                }
                // Drops the trailing comma, e.g. "A,B," becomes "A,B"; this line runs only when at
                // least one name was appended.
                strItemInfo = strItemInfo.Substring(0, strItemInfo.LastIndexOf(","));
				ltDeleteItemInfo.Text = strItemInfo;
                lbShowText.Text = string.Format(HRResource.GetResource("您真的要删除所选的{0}条内容吗？这将删除应聘人员的所有信息!", "009039054038"), deletableCount);
                this.ViewState["SelectedIDs"] = selectedIds;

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
			imgHightLevel.Text = HRResource.GetResource("高级>>", "009039044325");
			btnSave.Text = HRResource.GetResource("确定", "009039044261");
		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (doflag.Value != "false")
			{
				// Ids are re-read and re-checked at click time, so an applicant that gained an
				// operation after the page was shown is not deleted.
				string selectedIds = Request.Params["itemsid"];
                string[] bankIds = selectedIds.Split(',');

				try
				{
					foreach (string itemId in bankIds)
					{
                        if (Applicant.IsHasOperation(itemId) == false)
                        {
							//调用中间的删方法对数据基类进行操作
                            Applicant.DeleteApplicant(itemId);
						}
					}
					// Reached only when no deletion threw; an exception partway leaves the earlier
					// deletions done and shows the error text instead.
					this.WindowClose();
				}
				catch (Exception err)
				{
                    ltDeleteItemInfo.Text = HRResource.GetResource("操作失败!", "009039044445");
					lbShowText.Text = err.Message;
				}
			}
			else 
			{
				ltscript.Text = "m_dictReturn = false;window.close();";
			}
		}
		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
