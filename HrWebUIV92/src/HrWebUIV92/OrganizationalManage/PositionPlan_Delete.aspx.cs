/*
 * Shows a confirmation page for deleting a position and deletes it when the user confirms.
 * Page_Load runs on every request, including the postback from the confirm button, and it runs
 * before that button's Click handler. So its permission and state checks are redone and m_denied
 * is set again each time. A refusal either emits script that alerts and closes the window, or
 * redirects to the shared error page. Otherwise the prompt text depends on whether the position
 * has lower positions, and the Click handler records the deletion and removes the position
 * together with its subordinates.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for PositionPlan_Delete.
    /// </summary>
    public class PositionPlan_Delete : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// Position ID read from the id query-string value. new Guid throws when the value is
        /// missing or malformed, so the page cannot load without a valid ID.
        /// </summary>
        protected Guid m_id;
        /// <summary>
        /// Set by Page_Load when a check refuses the operation. It is worked out again on each
        /// request because Page_Load runs before imgBtnSure_Click, which returns early when this is
        /// true.
        /// </summary>
        private bool m_denied;
        protected System.Web.UI.WebControls.Literal ltdelmsg;
        /// <summary>
        /// Receives the client script for the response: the alert-and-close on refusal, or the
        /// return flag after a successful delete.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionPlan_Delete));

            m_id = new Guid(Request.QueryString["id"]);
            {
                string planmodel = BaseInfo.GetPlanManageModel();
                Position position = Position.GetPosition(m_id);
        

                // 检查是否为自己所在的职位
                //若为组织单元负责人，不允许到这个页面操作，应到组织单元负责人修改中去做。
                User user;
                string username = WebUtils.GetCurrentUserName();
                user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
                // A match means the current user's own employee holds this position, and a user
                // may not delete their own position.
                foreach(Employee em in position.Owners)
                {
                    if(em == user.Owner)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("您不能删除自己所在的职位！","009019029728") + "');window.close();";
                        m_denied = true;
                        return;
                    }
                }
                //若选择组织单元负责人，没有删除权限,不允许操作
                try
                {
                    // With plan model "1", the delete is refused unless the unit has a principal
                    // whose user ID is set and equals the current user's ID. Any exception while
                    // reading the principal is treated the same way by the catch below.
                    if (position.OrganizationalUnit.Principal == (Employee)null || position.OrganizationalUnit.Principal.userID == Guid.Empty || position.OrganizationalUnit.Principal.userID != user.ID)
                    {
                        if(planmodel =="1")
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("只有当删除组织单元时，才可以删除组织单元负责人职位！", "009019030610")+ "');window.close();";
                            m_denied = true;
                            return;
                        }
                    }
                }
                catch
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("只有当删除组织单元时，才可以删除组织单元负责人职位！", "009019030610")+ "');window.close();";
                    m_denied = true;
                    return;
                }
                // A fresh Position instance is used for the remaining checks. Principal positions
                // and positions that still have owners go to the error page, whose ErrMsg holds
                // the URL-encoded title and detail joined by a tilde.
                Position posh = new Position(m_id);
                if (posh.IsOrgUnitPrincipal)
                {
                    string errorinfo = Server.UrlEncode(HRResource.GetResource("该职位“", "009019030608") + posh.Name + HRResource.GetResource("”是组织单元负责人职位，不可以删除！", "009019030609"));
                    string errordesc = Server.UrlEncode(HRResource.GetResource("只有当删除组织单元时，才可以删除组织单元负责人职位！", "009019030610"));
                    string inhref = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc;
                    Response.Redirect(inhref);
                    return;
                }
                else
                {
                    if (posh.Owners.Count > 0)
                    {
                        string errorinfo = Server.UrlEncode(HRResource.GetResource("删除职位有误！", "009019029715"));
                        string errordesc = Server.UrlEncode(HRResource.GetResource("职位", "009019029641") + posh.Name + HRResource.GetResource("已经分配人员，不能删除！", "009019030611"));
                        string inhref = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc;
                        Response.Redirect(inhref);
                        return;
                    }
                    // Only the prompt wording changes here. When lower positions exist, the user
                    // is asked to confirm deleting them all, because the Click handler removes
                    // them together.
                    if (posh.NextPositions.Count > 0)
                    {
                        ltdelmsg.Text = HRResource.GetResource("职位", "009019029641") + posh.Name + HRResource.GetResource("包含下级，是否全部删除？", "009019030612");
                    }
                    else
                    {
                        ltdelmsg.Text = HRResource.GetResource("是否删除职位", "009019030613") + posh.Name+ "?";
                    }
                }
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // Stops a postback from deleting anything after Page_Load has refused the operation.
            if (m_denied)
            {
                return;
            }
            
            Position posh = new Position(m_id);
            // Staff in any sub-position block the whole delete, so nothing is recorded or removed
            // if one is found.
            PositionCollection pc = posh.SubPositions;
            foreach (Position p in pc)
            {
                if (p.Owners.Count > 0)
                {
                    string errorinfo = Server.UrlEncode(HRResource.GetResource("删除职位有误！", "009019029715"));
                    string errordesc = Server.UrlEncode(HRResource.GetResource("职位", "009019029641") + posh.Name + HRResource.GetResource("的下级职位已分配人员，不能删除！请在进行[人员调配]操作后再删除！", "009019030614"));
                    string inhref = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorinfo + "~" + errordesc;
                    Response.Redirect(inhref);
                    return;
                }
            }
            // The recorder gets the operator and the position before QuashWithSub removes it.
            // Record is called only afterwards, to write the captured change.
            PositionRecorder pr = new PositionRecorder();
            pr.OperatorID = WebUtils.CurrentUser.ID;

            pr.DeletePosition(posh);
            posh.QuashWithSub();

            pr.Record();
            // Sets the page script variable m_dictReturn to true and closes the window; the edit
            // page sets the same variable to "Success".
            ltscript.Text = "m_dictReturn = true;window.close();";
        }



}
}
