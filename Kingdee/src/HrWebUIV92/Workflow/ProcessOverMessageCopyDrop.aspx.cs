/*
 * Builds a readable summary of the receivers chosen for process-end messages. On the first request
 * it splits the comma-separated selectedIds query value and loads each receiver with
 * ProcessOverReceiver.GetInstance. It turns each receiver's Condition into a localized label and
 * asks GetReceiverName for a display name based on the receiver's type. Each receiver adds one
 * line to the Msg literal, and postbacks do not rebuild that text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.Workflow
{
    public class ProcessOverMessageCopyDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton lbSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal Msg;
        /// <summary>
        /// Raw comma-separated GUID list from the query string; it is read on every request but
        /// parsed only on the first one.
        /// </summary>
        private string selectedIds;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.Workflow.ProcessOverMessageCopyDrop), true);
            selectedIds = this.Request.QueryString["selectedIds"];
            if (!IsPostBack)
            {
                if (selectedIds != null && selectedIds != "")
                {
                    // Every piece must be a valid GUID, because new Guid throws FormatException on
                    // a blank or malformed piece. A value like "id1,,id2", or one ending in a
                    // comma, therefore fails the whole load.
                    foreach (string id in this.selectedIds.Split(','))
                    {
                        ProcessOverReceiver receiver = ProcessOverReceiver.GetInstance(new Guid(id));
                        // Stays empty for any Condition other than All, Reject and Pass, so such a
                        // receiver prints a blank condition.
                        string condition = "";
                        switch (receiver.Condition)
                        {
                            case Conditions.All:
                                condition = HRResource.GetResource("全部", "009001024323"); 
                                break;
                            case Conditions.Reject:
                                condition = HRResource.GetResource("审批不通过", "009001024325");
                                break;
                            case Conditions.Pass:
                                condition = HRResource.GetResource("审批通过", "009001024324");
                                break;
                        }
                        // Appends rather than assigns, so n ids give n lines in selection order,
                        // each ending with spaces and a newline.
                        Msg.Text = Msg.Text + HRResource.GetResource("接收者：", "009001024576") + GetReceiverName(receiver.ReceiverID, receiver.Type.ToString()) + HRResource.GetResource(",接收条件：", "009001024577") + condition + "。" + "         \n";
                    }
                }
            }

        }
        private string GetReceiverName(Guid guid, string type)
        {
            string name = "";
            // The type is trimmed and lowercased before matching, so an enum name such as Node or
            // Employee from Type.ToString() still hits the lowercase cases. Any other type returns
            // an empty name.
            switch (type.Trim().ToLower())
            {
                case "node":
                    // Several process versions can hold the same activity definition id; top 1
                    // with FProcessVersion descending takes the name from the newest one. The ? is
                    // filled by the single GUID parameter, and no matching row gives an empty
                    // name.
                    string sql = "select top 1 FActivityName from T_WF_RunActivityDef where FActivityDefId=? order by FProcessVersion desc";
                    DataTable dt;
                    DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("aid", guid));
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        name = "";
                    }
                    else
                    {
                        name = dt.Rows[0][0].ToString();
                    }
                    break;
                case "position":
                    // A position or employee that cannot be found also yields an empty name, so
                    // its line still prints with a blank receiver.
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(guid);
                    if (pos != null) 
                    { 
                        name = pos.Name; 
                    }
                    break;
                case "employee":
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(guid);
                    if (emp != null) 
                    { 
                        name = emp.Name; 
                    }
                    break;
                default:
                    break;
            }
            return name;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs first so the Load handler and the localized button texts are in
        /// place before the base page initializes.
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

            //多语言处理
            this.lbSave.Text = HRResource.GetResource("确定", "009001024329");
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009001024578");
        }
        #endregion
    }
}
