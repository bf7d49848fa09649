/*
 * Sends reminder messages to the people still holding work items on a set of activity instances.
 * On the first request it reads a comma-separated list of activity instance ids from session and
 * lists each activity with the names of its open participants. It stores their ids, separated by
 * ';', as the list item values and then clears the session entry. On postback it splits every
 * stored value and sends the text from txtInfo to each participant as a message from the current
 * user, reporting the outcome in a script alert that also closes the window.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

#endregion

namespace Kingdee.Erp.Base.Workflow.workflow
{
    /// <summary>
    /// 文件名：QuickWork.aspx.cs
    /// </summary>
    public class QuickWork : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.ListBox lbxActive;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtAct;
        protected System.Web.UI.WebControls.Literal ltScript;

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(QuickWork), true);
            if (!IsPostBack)
            {
                txtInfo.Text = HRResource.GetResource("请您尽快进行工作流程处理！", "009001024664");

                string strActInstId;
                // The session entry is read once and set to null at the end of this branch; empty
                // entries from stray commas are skipped below.
                strActInstId = Session["Kingdee.Erp.Base.Workflow.Process.ActivityInstance"].ToString();
                string[] actInstIdItems = strActInstId.Split(',');

                WfClientManager manager = new WfClientManager();
                foreach (string item in actInstIdItems)
                {
                    if (item != "")
                    {
                        ActivityInstance actInst = manager.Client.GetActivityInstance(item);
                        string strFullName = "";
                        string strFullId = "";
                        if (actInst.WorkItems.Length > 0)
                        {
                            for (int i = 0; i < actInst.WorkItems.Length; i++)
                            {
                                WorkItem wkItem = actInst.WorkItems[i];

                                // 需要去掉已完成的
                                if ((wkItem.Status == "Canceled")
                                    || (wkItem.Status == "Completed")
                                    || (wkItem.Status == "Rejected")
                                    || (wkItem.Status == "Delegated"))
                                    continue;
                                string actInstResName = wkItem.ResourceName == null ? "" : wkItem.ResourceName;
                                string actInstResId = wkItem.ResourceId == null ? "" : wkItem.ResourceId;

                                // Separators depend on the loop index rather than on items kept,
                                // so when the first work item is finished the strings start with
                                // ';'; e.g. items [Completed A, open B, open C] give ";B;C", and
                                // the postback skips the empty id.
                                if (i == 0)
                                {
                                    strFullName = actInstResName;
                                    strFullId = actInstResId;
                                }
                                else
                                {
                                    strFullName = strFullName + ";" + actInstResName;
                                    strFullId = strFullId + ";" + actInstResId;
                                }
                            }
                        }
                        // An activity with no open work items is still listed, with an empty
                        // value, and yields no messages.
                        lbxActive.Items.Add(new ListItem(actInst.Name + "---" + strFullName, strFullId));
                        txtAct.Text = txtAct.Text + actInst.Name + "---" + strFullName + "\r\n";

                    }

                }
                Session["Kingdee.Erp.Base.Workflow.Process.ActivityInstance"] = null;
            }
            else
            {
                string strFullId;
                string message;
                try
                {
                    // Each list value is a ';'-joined set of resource ids; each non-empty one must
                    // parse as a GUID and is resolved to an employee whose user id receives the
                    // message.
                    foreach (ListItem liItem in lbxActive.Items)
                    {
                        strFullId = liItem.Value;
                        string[] strFullIdItems = strFullId.Split(';');

                        foreach (string strId in strFullIdItems)
                        {
                            if (strId != "")
                            {
                                Employee employee = new Employee(new Guid(strId));
                                Message.SendMessageForSingle(employee.userID, new Guid(base.ConnectionInfo.UserID), HRResource.GetResource("流程催办", "009001024667"), txtInfo.Text);
                            }
                        }
                    }
                    message = HRResource.GetResource("信息已发出！", "009001024668");
                }
                catch (Exception ex)
                {
                    // One try wraps the whole loop, so a failure stops the remaining sends; the
                    // exception text goes through EscapeString before being placed inside the
                    // quoted alert string.
                    message = EscapeString(ex.Message);
                }

                ltScript.Text = "alert('" + message + "');close();";
            }

        }

        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);
            btnOk.Text = HRResource.GetResource("确定", "009001024329");
            btnCancel.Text = HRResource.GetResource("取消", "009001024330");
        }
        #endregion
    }
}
