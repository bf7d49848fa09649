/*
 * Recommends one or more interviewed applicants to another organizational unit or position. On the
 * first request, the comma-separated interview ids (ViewID) and the Sequence value are stored in
 * view state, and RangesCode is computed for the markup. lbAction_Click runs doRecommand through
 * RunInTransaction. For each interview id, doRecommand copies the record, retargets the copy to
 * the chosen position or unit, and skips it if a matching recommendation already exists. Otherwise
 * it marks the original with status 12 and the copy with status 13, notifies the HR user and both
 * units' principals, and, when Sequence is not "0", advances the interview process.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.UI.WebControls.Tree;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PSSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using ERP = Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR.Base;

namespace SylaTro.RCManage
{
    public partial class Recommend : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgUnitID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.WebControls.TextBox OrgUnitID;
        protected System.Web.UI.WebControls.TextBox PositionID;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Comma-separated interview ids from the query string; doRecommand splits this value, so
        /// it must be set before lbAction is used.
        /// </summary>
        private string ViewID
        {
            get { return (string)ViewState["ViewID"]; }
            set { ViewState["ViewID"] = value; }
        }
        /// <summary>
        /// Kept as text: compared with "0" and parsed as an integer when messages are sent and the
        /// process status is advanced.
        /// </summary>
        private string Sequence
        {
            get { return (string)ViewState["Sequence"]; }
            set { ViewState["Sequence"] = value; }
        }

        /// <summary>
        /// Returns an empty string when nothing is stored; protected so the markup can read it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(Recommend), true);

            if (!Page.IsPostBack)
            {
                if (Request["ViewID"] != null)
                {
                    ViewID = Request["ViewID"].ToString();
                }

                if (Request["Sequence"] != null)
                {
                    Sequence = Request["Sequence"].ToString();
                }
                // Computed once on the first request from a fixed Guid and kept in view state.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid[] { new Guid("6DFA1A8F-A642-4F7F-A0B5-6CAB6847EA76") });
            }
        }

        private void lbAction_Click(object sender, EventArgs e)
        {
            RunInTransactionDelegate deleRecommand = new RunInTransactionDelegate(doRecommand);
            doTran(deleRecommand);
            // Reached only when doTran did not throw, because doTran rethrows any failure.
            ltscript.Text = "rtnValue=true;window.close();";
        }

        /// <summary>
        /// Runs the delegate through RunInTransaction. On an exception it registers an error script
        /// and rethrows, so the caller stops. The transaction object is disposed in every case.
        /// </summary>
        private void doTran(RunInTransactionDelegate funtionDelegate)
        {
            RunInTransaction tran = new RunInTransaction();

            try
            {
                tran.Run(funtionDelegate);
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
                throw ex;
            }
            finally
            {
                tran.Dispose();
            }
        }

        private void doRecommand()
        {
            // For example, "id1,id2" gives two ids. An entry that is not a Guid throws and stops
            // the whole batch.
            string[] interviewIDs = ViewID.Split(',');
            foreach (string interviewID in interviewIDs)
            {
                doRecommandForOneInterView(interviewID);
            }

        }

        private void doRecommandForOneInterView(string interviewID)
        {
            InterView interview = new InterView(new Guid(interviewID));
            Guid unitId;
            // Status 13 uses OrgUnitID as the applicant's unit; any other status uses UnitId. That
            // unit's principal is notified below.
            if (interview.Status == 13)
            {
                unitId = interview.OrgUnitID;
            }
            else
            {
                unitId = interview.UnitId;
            }

            // When no copy is returned, nothing is done for this interview id.
            Object copyInterview = InterView.GetCopyRecord(interview);
            if (copyInterview != null)
            {
                InterView cpInterView = (InterView)copyInterview;
                // A length over 10 is the test for a real id. Otherwise the copy's PositionID is
                // cleared. A chosen position also sets the copy's unit to that position's unit.
                if (this.hdPositionID.Value.Length > 10)
                {
                    Guid positionID = new Guid(this.hdPositionID.Value.Trim());
                    if (positionID != Guid.Empty)
                    {
                        cpInterView.PositionID = positionID;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position position = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(positionID);
                        cpInterView.OrgUnitID = position.OrgUnitID;
                    }
                }
                else
                {
                    cpInterView.PositionID = Guid.Empty;
                }

                // An explicitly chosen unit overrides the unit taken from the position.
                if (this.hdOrgUnitID.Value.Length > 10)
                {
                    cpInterView.OrgUnitID = new Guid(this.hdOrgUnitID.Value.Trim());
                }

                //查重
                if (CheckRecommand(cpInterView.ApplicantID, cpInterView.OrgUnitID, cpInterView.PositionID))
                {
                    return;
                }

                // Reached only when no matching recommendation exists. The original is saved with
                // status 12 before the copy is saved with status 13.
                interview.Status = 12;
                interview.Save();

                cpInterView.Status = 13;

                cpInterView.Save();

                //发送消息给下一个面试官
                if (Sequence != "0")
                {
                    // Skipped when Sequence is "0"; otherwise Sequence must parse as an integer,
                    // or Int32.Parse throws.
                    InterView.sendMessageToNextInterviewer(interviewID, Int32.Parse(Sequence), 6);
                }

                // The target unit's principal is notified only when the principal id is not
                // Guid.Empty.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(cpInterView.OrgUnitID);
                Guid unitManager = Guid.Empty;
                Guid unitId4Message = unit.Principal.ID;
                if (unit.Principal.ID != Guid.Empty)
                {
                    unitManager = unit.Principal.userID;
                }

                //通知应聘人所在部门的负责人
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit applicantUnit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(unitId);
                // Same lookup for the applicant's unit chosen above.
                Guid applicantUnitManager = Guid.Empty;
                Guid applicantUnitId = applicantUnit.Principal.ID;
                if (applicantUnit.Principal.ID != Guid.Empty)
                {
                    applicantUnitManager = applicantUnit.Principal.userID;
                }

                // Recipients are the HR user (only when the returned id text is longer than 10
                // characters), the target unit's manager and the applicant unit's manager.
                // Duplicate ids are not removed.
                ArrayList userIds = new ArrayList();
                string hrUserId = InterView.GetInterviewHRID(interviewID);
                if (hrUserId.Length > 10)
                {
                    userIds.Add(new Guid(hrUserId));
                }
                if (unitManager != Guid.Empty)
                {
                    userIds.Add(unitManager);
                }
                if (applicantUnitManager != Guid.Empty)
                {
                    userIds.Add(applicantUnitManager);
                }

                // The subject joins resource texts with the applicant name and the target unit
                // name.
                string subject = Kingdee.ERP.HRMS.Common.HRResource.GetResource("应聘人", "009039047182") + interview.ApplicantName + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已转推荐到", "009039047183") + unit.Name + "!";
                string body = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请至经理人平台查看。", "009039047184");
                // Sent from the system user's id to every collected recipient.
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessages(userIds, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.SystemUser.ID, subject, body);

                // Skipped when Sequence is "0"; otherwise the process step for Sequence is set to
                // 7.
                if (Sequence != "0")
                {
                    InterViewProcess.setNextProcessStatus(interviewID, DbUtils.GetInt32Value(Sequence), 7);
                }
            }
        }

        /// <summary>
        /// Passes straight through to InterView.CheckRecommand; true means a matching
        /// recommendation exists and the caller skips the interview.
        /// </summary>
        private bool CheckRecommand(Guid applicantId, Guid orgUnitID, Guid PositionID)
        {
            return InterView.CheckRecommand(applicantId, orgUnitID, PositionID);

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and lbAction Click handlers and sets the button
        /// texts here, during Init.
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
            this.lbAction.Click += new System.EventHandler(this.lbAction_Click);
            this.imgOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
        }
        #endregion
    }
}
