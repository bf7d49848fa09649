/*
 * Lists accounts in a grid and deletes one at a time. The GetDataSource handler supplies the rows
 * from CCAccount, keyed by FID. The delete button reads the account ID from a hidden field,
 * deletes that account and rebinds the grid; on failure a localized alert is written through the
 * script literal.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// CCAccountList 的摘要说明。
	/// </summary>
	public class CCAccountList : KDBasePage
	{

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAccountID;

        /// <summary>
        /// 初始化Grid
        /// </summary>
        private void InitialGrid()
        {
            // Only columns 1 to 3 get localized headers; column 0 keeps the header from its
            // markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("用户名","009019027765");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("姓名","009019027766");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("备注","009019027767");

        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(CCAccountList));

            // Cleared on every request so an alert set by a failed delete appears only once.
            ltscript.Text="";
            if (!Page.IsPostBack)
            {
                // Each LogStart is paired with a LogEnd on every path that follows it.
                int iLogID = K3Log.LogStart(this);
                InitialGrid();
                dgItemList.DataBind();

                K3Log.LogEnd(iLogID, 0);
            }
		}



        //重绑数据  
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            CCAccount objAccount = new CCAccount();
            dgItemList.DataSource = objAccount.GetAccountList();
            dgItemList.DataKeyField = "FID";
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // An empty hidden field means no account was picked, so the click does nothing.
            if (this.hdAccountID.Value.ToString().Length > 0)
            {
                int iLogID = K3Log.LogStart(this);
                CCAccount objAccount = new CCAccount();
                try
                {
                    Guid FAccountID = new Guid(this.hdAccountID.Value.Trim());
                    objAccount.Delete(FAccountID);
                    this.dgItemList.DataBind();

                    K3Log.LogEnd(iLogID, 0);
                }
                catch
                {
                    // Any exception, including an ID that is not a valid Guid, ends the log and
                    // shows the alert; the grid is not rebound.
                    K3Log.LogEnd(iLogID, 0);
                    ltscript.Text = "alert('" + HRResource.GetResource("删除集团用户失败！","009019027775") + "');";
               }
            }
        }

        #region Web Form Designer generated code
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
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);

        }
        #endregion
    }
}
