/*
 * Hosts an OrganizationalSingletonInfoControl and points it at a record table. When the TableID
 * request value is present, it is stored in ViewState. Each time the control raises
 * DoDataSourceChange, the handler sets the control's TableID from that stored value, or from a
 * fixed default GUID when none was ever given.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.LoginSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.ERP.HRMS.SystemFrameworks.LogSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.QuerySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.HR.Base;
namespace HrWebUIV92.ReserveManage
{
	/// <summary>
	/// ReserveBaseInfo 的摘要说明。
	/// </summary>
	public class ReserveBaseInfo : KDBasePage
	{	    
        protected OrganizationalSingletonInfoControl EmployeeBase;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ReserveBaseInfo));
            if (this.Page.Request.Params["TableID"] != null 
                && this.Page.Request.Params["TableID"].ToString() != String.Empty)
            {
                ReserveTableID = this.Page.Request.Params["TableID"];
            }
			// Attached on every load, postbacks included, because event subscriptions are not kept
			// between requests.
			this.EmployeeBase.DoDataSourceChange += new System.EventHandler(this.DoDataSourceChange);
		}
		private void DoDataSourceChange(object sender, System.EventArgs e)
		{
			OrganizationalSingletonInfoControl info=(OrganizationalSingletonInfoControl)sender;			
            info.TableID = new Guid(ReserveTableID);
		}
		private string ReserveTableID
		{
			get
			{
                // Once stored, the id persists across postbacks even when later requests carry no
                // TableID.
                if (this.ViewState["ReserveTableID"] != null)
				{
					return (string)this.ViewState["ReserveTableID"].ToString();
				}
				else
					return "AD248BA8-2428-435C-A966-DDA67B3CEF11";
			}
			set
			{
                this.ViewState["ReserveTableID"] = value;
			}
		}
        protected override void OnInit(EventArgs e)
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
            this.ID = "EmployeeBase";
            this.Load += new System.EventHandler(this.Page_Load);
		}

      }
}
