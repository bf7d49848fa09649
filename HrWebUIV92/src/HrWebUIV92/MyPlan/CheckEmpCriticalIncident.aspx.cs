/*
 * Confirms approving or reversing critical-incident records whose IDs come in the selectedID
 * request value, the last character of which is the check flag. Page_Load parses that value, and
 * GetText picks the prompt from the flag. btnOk parses the value again in DoCheck and calls
 * CriticalIncident.Check for the current user's owner. It then writes a script that sets
 * m_dictReturn to true or false and closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.MyPlan
{
	public class CheckEmpCriticalIncident : Kingdee.HR.Base.KDBasePage
	{
        protected Literal Msg;	
		protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHightLevel;
        private string selectedID;
        private int check;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(CheckEmpCriticalIncident));
            this.btnOk.Text = HRResource.GetResource("确定", "009036039756");
            this.btnHightLevel.Text = HRResource.GetResource("高级>>", "009036039757");
            // The value needs at least two characters. The last one is the flag, the one before it
            // is dropped, and one trailing comma is trimmed. For example, "a,b,_1" gives IDs "a,b"
            // and check 1.
            this.selectedID = base.Request["selectedID"].Substring(0, base.Request["selectedID"].Length - 2);
            if ((this.selectedID != "") && (this.selectedID.Substring(this.selectedID.Length - 1) == ","))
            {
                this.selectedID = this.selectedID.Substring(0, this.selectedID.Length - 1);
            }
            // A last character that is not a digit makes Convert.ToInt32 throw.
            this.check = Convert.ToInt32(base.Request["selectedID"].Substring(base.Request["selectedID"].Length - 1));
            if (!base.IsPostBack && (this.selectedID != ""))
            {
                this.Msg.Text = "";
            }
		}

        	
		private void btnOk_Click(object sender, System.EventArgs e)
		{			
            try
            {
                // Any exception from DoCheck, parsing included, is reported only as m_dictReturn =
                // false.
                DoCheck();
                ltscript.Text = "m_dictReturn = true;window.close();";
            }
            catch (Exception ex)
            {
                ltscript.Text = "m_dictReturn = false;window.close();";
            }		
		}

        private void DoCheck()
        {
            // Parsed again from the request by the same rules as Page_Load.
            this.selectedID = base.Request["selectedID"].Substring(0, base.Request["selectedID"].Length - 2);
            if ((this.selectedID != "") && (this.selectedID.Substring(this.selectedID.Length - 1) == ","))
            {
                this.selectedID = this.selectedID.Substring(0, this.selectedID.Length - 1);
            }
            this.check = Convert.ToInt32(base.Request["selectedID"].Substring(base.Request["selectedID"].Length - 1));
            // With no IDs nothing is checked, and the click still returns true.
            if (this.selectedID != "")
            {
                this.Msg.Text = "";
                // Passes the current user's Owner ID, the current time, the flag and the
                // comma-joined IDs.
                CriticalIncident.Check(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner.ID, DateTime.Now, this.check, this.selectedID);
            }
        }

        protected string GetText()
        {
            string strText = string.Empty;

            strText = HRResource.GetResource("是否确定审核指定项?", "009036053862");
            // Convert.ToBoolean treats 0 as false, so check 0 selects the second prompt and any
            // non-zero value the first.
            if (!System.Convert.ToBoolean(check))
            {
                strText = HRResource.GetResource("是否确定反审核指定项?", "009036053863");
            }

            return strText;
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so the Load and button handlers are attached before
			// they can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
		}
		#endregion
	}
}
