/*
 * Dialog page that moves an organizational unit under a new parent unit. Page_Load shows the
 * HTML-encoded ErrMsg query text and clears the salary-sync hidden field. When the user confirms,
 * imgBtnSure_Click loads the unit and the target parent named in the query string and checks that
 * their codes do not clash with other units. If there is a clash, it redirects to the error page
 * with the clashing names. Otherwise it records and performs the parent change, runs the salary
 * sync, stores part of the sync reply in hdSalarySyn, and emits script that sets m_dictReturn and
 * closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// MoveOrgUnitDialogBox 的摘要说明。
	/// </summary>
	public class MoveOrgUnitDialogBox : KDBasePage
	{
		#region 页面构件声明
		protected KDErpButton imgHightLevel;
		protected KDErpButton imgBtnSure;
		protected Label normalMsg;
		protected Literal ltscript;		
		#endregion
		protected HtmlInputHidden hdSalarySyn;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(MoveOrgUnitDialogBox));

			string errorMessage =Request.QueryString["ErrMsg"] ;
			// HtmlEncode keeps query-string text from being rendered as markup inside the label.
			normalMsg.Text = Server.HtmlEncode(errorMessage);
			// Load runs before the click event, so the field is cleared on every request and only
			// a successful move in the same request refills it.
			hdSalarySyn.Value="";
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		///  修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{                                
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}

		/// <summary>
		/// 强制移动组织单元
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{			
			// These Guid constructors sit outside the try, so a missing or malformed id throws
			// instead of reaching the error-page redirect.
			Guid unitid = new Guid(Request.QueryString["unitID"]);
			Guid parentID = new Guid(Request.QueryString["parentID"]);
			try
			{
				OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(unitid); //原始单元
				OrganizationalUnit parentOrg = OrganizationalUnit.GetOrganizationalUnit(parentID);	//目的单元
				
				//验证以保证组织架构码不重复
				DataTable dt = OrganizationalUnit.ExistK3UnitCode(org.K3UnitCode,parentOrg.K3UnitCode );
                string existedK3Code="";
				// Each returned row names a clashing unit, and the names are joined with
				// full-width semicolons: rows "A" and "B" give "A；B；".
				if (dt != null && dt.Rows.Count > 0)
                {
					for (int i = 0; i < dt.Rows.Count; i++)
                    {
						existedK3Code=existedK3Code +dt.Rows[i]["Name"].ToString()+"；";
					}
					string errmsg=Server.UrlEncode(HRResource.GetResource("移动组织单元失败！", "009019030160"));
					string sMsg=Server.UrlEncode(HRResource.GetResource("组织架构码与以下组织单元有重复：", "009019030158")+"\r\n"+existedK3Code);
					string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+errmsg+"~"+sMsg;
					// Passing false means Redirect does not end the response, so the return is
					// what stops the move from running.
					Response.Redirect(url, false);	//含有重复，退出处理
                    return;
				}
                OrgUnitRecoder cowRecorder = new OrgUnitRecoder();
				cowRecorder.OperatorID = WebUtils.CurrentUser.ID;
                // Move gets both units before ChangeParent and Record runs after it, so a throwing
                // ChangeParent skips Record and falls into the catch.
                cowRecorder.Move(org, parentOrg);
                
                //执行移动操作
                OrganizationalUnit.ChangeParent(unitid, parentID);
                cowRecorder.Record();

				//获取同步的工资关系
                string return_k3auto = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~"+unitid.ToString()+"|OperationType~2");
				string[] return_k3autoT=return_k3auto.Split('|');
				string[] return_k3autoTT=return_k3autoT[1].Split('~');
				hdSalarySyn.Value=return_k3autoTT[1];

                // Rendered into the page as script, this sets m_dictReturn to true and then closes
                // the dialog.
                this.ltscript.Text = "m_dictReturn=true;window.close();";
            }
			catch
			{
				string errmsg=Server.UrlEncode(HRResource.GetResource("移动组织单元失败！", "009019030160"));
				string sMsg=Server.UrlEncode(HRResource.GetResource("移动组织单元失败！", "009019030160"));
				string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+errmsg+"~"+sMsg;
				Response.Redirect(url);
			}
		}
	}
}
