/*
 * Starts the planning function from a dialog. The confirm button gets an onclick of f_confirm() on
 * first load. Its server handler checks that the database is in use, imports planning data if it
 * has not yet been imported, and, when the manage model is "1", refuses to start while any
 * principal position has no member. It then sets the enable status to "1", sends a message to the
 * principals' users in model "1", and writes script that sets m_dictReturn and closes the window.
 */
using System;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem;
using Kingdee.ERP.HRMS.Web.UI.CusWebControl;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.UI.WorkflowSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for PositionPlan_Run.
    /// </summary>
    public class PositionPlan_Run : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionPlan_Run));

            if (!Page.IsPostBack)
            {
                // The client-side f_confirm() runs on click before the postback; the attribute is
                // added only on the first request and is kept afterwards through view state.
                imgBtnSure.Attributes.Add("onclick", "f_confirm();");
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // When the database has not been put into use, the handler alerts, closes the window,
            // and returns before any state changes.
            if (!BaseInfo.DBHasBeenUsed())
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("当前账套未启用,不能启动人力规划！请在中间层账套管理里启用当前账套！ ", "009019030639") + "');window.close();";
                return;
            }
            // The import runs only when HrPlanInfoHasImported reports false.
            if (!BaseInfo.HrPlanInfoHasImported())
            {
                BaseInfo.ImportDataForHrPlan();
            }

            if (BaseInfo.HrPlanManageModel == "1")
            {
                // Counts principal positions that have no member. For example, 2 such positions
                // give an alert that places "2" between the two localized phrases, followed by a
                // call to the client function showPosList().
                PositionCollection poss = Position.GetPrincipalWithNoMember();
                if (poss.Count > 0)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("还有", "009019028673") + poss.Count.ToString() + HRResource.GetResource("个组织单元负责人职位上没有安排员工，不能启动规划！", "009019028674") + "'); showPosList();";
                    return;
                }
            }


            // The enable status is set only after every check has passed, so each early return
            // leaves it unchanged.
            BaseInfo.HrPlanEnableStatus = "1"; /* 启用人力规划系统 */

            // The model is read again after the status change. Only "1" sends messages; any other
            // value goes straight to closing the window.
            string hrplanmanagemodel = BaseInfo.HrPlanManageModel;
            switch (hrplanmanagemodel)
            {
                case "1":
                    // The title is the text of GetCurrentYear followed by a fixed localized
                    // sentence.
                    string year = BaseInfo.GetCurrentYear().ToString();
                    string mailTitle = year.ToString() + HRResource.GetResource("年度人力资源规划已经正式启动！", "009019030641");
                    string mailContent = HRResource.GetResource("请在[经理人平台]--[年度人力规划]中进行年度人力规划！", "009019030642");


                    UserCollection users = Position.GetPrincipalWithMember();
                    // Sends to the users of principal positions that have members, with the
                    // current user as the sender.
                    Message.SendMessages(users, WebUtils.CurrentUser.ID, mailTitle, mailContent);
                    break;
            }
            this.ltscript.Text = "m_dictReturn = true; window.close();";
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
        }
    }
}
