/*
 * Confirms and deletes the recipients whose IDs arrive as comma-separated GUIDs in the
 * DeleteItemsID request parameter. On first load, each ID is looked up as an employee, and the
 * names fill the delete dialog. When the dialog's delete button is clicked, DeleteData takes the
 * sender from the current employee and passes the raw ID string to ProcessManageRecipients.
 * InitializeComponent runs in OnInit before base.OnInit so that Load and DeleteButtonClick are
 * wired before they can fire.
 */
#region

using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;

#endregion
namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// RecipientsDrop 的摘要说明。
	/// </summary>
	public class RecipientsDrop : Kingdee.HR.Base.KDBasePage
	{
        protected HrWebUIV92.UserControls.DeleteDialogBox deleteDialogBox1;

        private void Page_Load(object sender, EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            //加载多语言文件
            PrepareResources(typeof(RecipientsDrop));
            if (!this.IsPostBack)
            {
                this.deleteDialogBox1.ltQuestionInfo.Text = HRResource.GetResource("你真的要删除下列收件人吗？", "009036040158");

                // A missing or empty parameter leaves the name list blank, and DeleteData later
                // reads this same parameter again.
                if (Request.Params["DeleteItemsID"] == null || Request.Params["DeleteItemsID"] == "")
                {
                    return;
                }

                string[] DeleteItemsIDs = Request.Params["DeleteItemsID"].Split(new char[] { ',' });

                Employee cEmployee;
                foreach (string DeleteItemsID in DeleteItemsIDs)
                {
                    // Empty entries from doubled or trailing commas, as in "a,,b,", are skipped; a
                    // non-empty entry that is not a GUID makes new Guid throw.
                    if (DeleteItemsID != null && DeleteItemsID != string.Empty)
                    {
                        cEmployee = Employee.GetEmployee(new Guid(DeleteItemsID));
                        // The separator is added only once a name exists, so two names give "A,B"
                        // rather than ",A,B".
                        if (this.deleteDialogBox1.ltDeleteItemInfo.Text != "")
                        {
                            this.deleteDialogBox1.ltDeleteItemInfo.Text += ",";
                        }
                        // Names are HTML-encoded before they are appended to the literal text.
                        this.deleteDialogBox1.ltDeleteItemInfo.Text += Server.HtmlEncode(cEmployee.Name);
                    }
                }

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
            this.deleteDialogBox1.DeleteButtonClick += new EventHandler(this.DeleteData);

            this.Load += new EventHandler(this.Page_Load);
        }
        #endregion

        private void DeleteData(object sender, EventArgs e)
        {
            #region

            string strItems = Request.Params["DeleteItemsID"];
            Guid senderId;
            //发件人为当前职员，不取请求中的 senderId
            Employee currentEmployee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
            // With no current employee there is no sender, so the user is sent to the error page
            // instead.
            if (currentEmployee != null)
            {
                senderId = currentEmployee.ID;
            }
            else
            {
               Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("发送者ID为空，无法删除收件人！", "009036040159")) + "~" + Server.HtmlDecode(HRResource.GetResource("发送者ID为空，无法删除收件人！", "009036040159")));

               return;
            }

            // The recipients processor is scoped to this sender, and the deletion runs against it.
            ProcessManageRecipients cRecipients = new ProcessManageRecipients(senderId);
            try
            {
                cRecipients.DeleteRecipients(strItems);
            }
            catch (Exception ExMsg)
            {
                // The localized failure text goes to the error page together with the exception
                // message.
                deleteDialogBox1.RedirecErrorPage(HRResource.GetResource("删除收件人失败！", "009036040160"), ExMsg.Message.ToString());
            }

            #endregion
            // Also reached when the catch block runs.
            deleteDialogBox1.WindowClose();
        }
	}
}
