/*
 * An ASP.NET page that lets an employee edit the free-text base-function record for one gather
 * period, and keeps a snapshot of their org unit, position, entry date and direct superiors next
 * to it. Page_Load reads the performer and period from the query string, checks who may open the
 * page, loads the record into the text box and puts the snapshot in hidden fields. The save button
 * inserts or updates the record, reloads it, then writes the snapshot the first time only. The IDs
 * live in ViewState across postbacks, and results reach the browser as script in ltscript.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System.Text;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// Function 的摘要说明。
    /// </summary>
    public class APBaseFunction : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Receives client script: alerts, window.close, or the success flag set after saving.
        /// </summary>
        protected Literal ltscript;
        protected LinkButton lbnSave;
        protected TextBox txtBaseFuction;
        protected Label lblUpdateDate;
        /// <summary>
        /// These hidden fields are filled by GetRecordHereInfo from the stored snapshot or from
        /// live employee data.
        /// </summary>
        protected HtmlInputHidden hdSelfName;
        protected HtmlInputHidden hdSelfUnitId;
        protected HtmlInputHidden hdSelfUnitName;
        protected HtmlInputHidden hdSelfPositionId;
        protected HtmlInputHidden hdSelfPositionName;
        protected HtmlInputHidden hdSelfEnterDate;
        protected HtmlInputHidden hdDirectSuperiorId;
        protected HtmlInputHidden hdDirectSuperiorName;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(APBaseFunction));
            // Cleared on every request so the response only carries script set during this
            // request.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Both query values must be present and non-empty; otherwise the page alerts and
                // closes without loading anything.
                if (Request["performerId"] == null || Request["performerId"] == "" || Request["gatherperiodid"] == null || Request["gatherperiodid"] == "")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036040948") + "');window.close();";
                    return;
                }
                // Kept in ViewState because lbnSave_Click runs on a postback, and this block reads
                // the query string only on the first load.
                PerformerId = new Guid(Request["performerId"]);
                GatherPeriodId = new Guid(Request["gatherperiodid"]);

                //只允许当事人修改记录项
                User CurrentUser = WebUtils.CurrentUser;
                Guid CurrentID = CurrentUser.Owner.ID;
                // A viewer who is not the performer still sees the text if the check below allows
                // it, but cannot edit it.
                if (PerformerId != CurrentID)
                {
                    this.txtBaseFuction.ReadOnly = true;
                }

                //只有被考核人本人、其考核人（阶段组内各考核流程评分节点的参与人）和直接主管（个人绩效总结列出的被考核人）可以查看和修改
                bool isAppraiser = ObjectiveActivityInsts.IsParticipantInGather(PerformerId, GatherPeriodId, CurrentID);
                // Access is refused only when the user is not the performer, not a participant in
                // the gather, and the performer's ID matches no EID row returned by
                // GetEmpPerformer for the user.
                if (PerformerId != CurrentID && !isAppraiser && Objective.GetEmpPerformer(CurrentID.ToString()).Select("EID = '" + PerformerId.ToString() + "'").Length == 0)
                {
                    PerformerId = Guid.Empty;//不留他人的ID，保存时不会写到他人名下
                    ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174") + "');window.close();";
                    return;
                }

                // 如果readonly=true,设置只读状态
                if (Request["readonly"] == "true")
                    this.txtBaseFuction.ReadOnly = true;


                // Order matters: Init_BaseFunction sets FunctionId, which GetRecordHereInfo uses
                // to find the snapshot.
                Init_BaseFunction();
                GetRecordHereInfo();
            }
        }

        /// <summary>
        /// Each ID property reads ViewState and returns Guid.Empty when nothing has been stored.
        /// </summary>
        protected Guid GatherPeriodId
        {
            get
            {
                if (ViewState["GatherPeriodId"] != null)
                    return (Guid)ViewState["GatherPeriodId"];
                return Guid.Empty;
            }
            set
            {
                ViewState["GatherPeriodId"] = value;
            }

        }

        protected Guid PerformerId
        {
            get
            {
                if (ViewState["PerformerId"] != null)
                    return (Guid)ViewState["PerformerId"];
                return Guid.Empty;
            }
            set
            {
                ViewState["PerformerId"] = value;
            }

        }

        /// <summary>
        /// Guid.Empty means no record exists yet for this performer and period; lbnSave_Click
        /// chooses insert or update on this.
        /// </summary>
        protected Guid FunctionId
        {
            get
            {
                if (ViewState["FunctionId"] != null)
                    return (Guid)ViewState["FunctionId"];
                return Guid.Empty;
            }
            set
            {
                ViewState["FunctionId"] = value;
            }

        }

        private void Init_BaseFunction()
        {
            // When nothing is found, FunctionId stays Empty and the text box stays blank.
            ObjectiveBaseFunction ObjFunction = ObjectiveBaseFunction.GetBaseFunction(PerformerId, GatherPeriodId);
            if (ObjFunction != null)
            {
                FunctionId = ObjFunction.ID;
                txtBaseFuction.Text = ObjFunction.Contents;

                // The label joins the performer's name with the record's save date.
                Employee em = Employee.GetEmployee(PerformerId);
                //员工姓名
                lblUpdateDate.Text = HRResource.GetResource("上次保存时间：", "009036040950") + em.Name + " " + ObjFunction.SaveTime.ToShortDateString();
            }
        }


        #region 保存当前状态的一些信息
        private void GetRecordHereInfo()
        {
            // Before the first save FunctionId is Empty, so this lookup is made with Guid.Empty.
            RecordHereInfoOfAPSummary recInfo = RecordHereInfoOfAPSummary.GetHereInfo(FunctionId);
            //如果是当事人，则得到其信息

            EmployeeWorkInfo emwk = new EmployeeWorkInfo(PerformerId);
            hdSelfName.Value = emwk.Name;

            // A stored snapshot takes priority, so the page shows the org data as it was at first
            // save, not as it is now.
            if (recInfo != null)
            {
                hdSelfUnitId.Value = recInfo.FSelfOrgUnitId.ToString();
                hdSelfUnitName.Value = recInfo.FSelfOrgUnitName;
                hdSelfPositionId.Value = recInfo.FSelfPositionId.ToString();
                hdSelfPositionName.Value = recInfo.FSelfPositionName;
                hdSelfEnterDate.Value = recInfo.FSelfEnterDate.ToShortDateString();
                hdDirectSuperiorId.Value = recInfo.FDirectSuperiorEM_ID;
                hdDirectSuperiorName.Value = recInfo.FDirectSuperiorName;
            }
            else
            {
                // With no snapshot, the fields come from the employee's current work info.
                hdSelfUnitId.Value = emwk.OrganizationalUnit.ID.ToString();
                hdSelfUnitName.Value = emwk.OrgUnitName;
                hdSelfEnterDate.Value = emwk.EnterDate.ToShortDateString();
                hdSelfPositionId.Value = "";
                hdSelfPositionName.Value = "";

                Position mainPos = emwk.PrimaryPosition;
                hdDirectSuperiorId.Value = "";
                hdDirectSuperiorName.Value = "";

                StringBuilder sbId = new StringBuilder();
                StringBuilder sbName = new StringBuilder();
                string StrOfParence = HRResource.GetResource("(兼职)", "009036040949");

                if (mainPos != null)
                {
                    hdSelfPositionId.Value = emwk.PrimaryPosition.ID.ToString();
                    hdSelfPositionName.Value = emwk.PrimaryPosition.Name;

                    Position upper = emwk.PrimaryPosition.HigherUp;
                    // With no higher-up position, the superior fields stay empty.
                    if (upper == null)
                        return;
                    // IDs and names are built in parallel and in the same order; an owner whose
                    // primary position is not the higher-up gets the StrOfParence suffix. Example:
                    // owners A (primary = upper) and B (primary elsewhere) give "idA,idB" and
                    // "A,B" plus the suffix on B.
                    foreach (Employee em in upper.Owners)
                    {
                        // A comma goes before every entry except the first, keeping the two lists
                        // aligned.
                        if (sbId.ToString().Length != 0)
                        {
                            sbId.Append(",");
                            sbName.Append(",");
                        }
                        Guid gdPosition = em.PrimaryPosition.ID;
                        string StrUitl = "";
                        if (upper.ID != gdPosition)
                            StrUitl = StrOfParence;

                        sbId.Append(em.ID.ToString());
                        sbName.Append(em.Name + StrUitl);
                    }
                    hdDirectSuperiorId.Value = sbId.ToString();
                    hdDirectSuperiorName.Value = sbName.ToString();
                }
            }
        }

        #endregion


        /// <summary>
        /// 保存此条记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbnSave_Click(object sender, EventArgs e)
        {
            // Any exception from the save steps is reported to the user instead of rising out of
            // the page.
            try
            {
                // Empty means this performer and period have no record yet.
                if (FunctionId == Guid.Empty)
                    InsertValues();
                else
                    UpdateValues();
                // Reloading after an insert stores the new record's ID in FunctionId; SaveHereInfo
                // needs it to key the snapshot.
                Init_BaseFunction();
                SaveHereInfo();
                // On success the only script sent is one that sets the client's pageReturnValue.
                this.ltscript.Text = "pageReturnValue='succeed';";
            }
            catch (Exception eExc)
            {
                // The exception message is passed through EscapeString before it is placed inside
                // the quoted JavaScript string.
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036039880") + "(" + EscapeString(eExc.Message) + ")');parent.f_setBottomDisable(1,false);";
            }
        }

        /// <summary>
        /// 新增，将文本值赋予对象，保存赋值
        /// </summary>
        private void InsertValues()
        {
            ObjectiveBaseFunction ObjFunction = new ObjectiveBaseFunction();
            // The key is generated here, not by the store; Init_BaseFunction later reads it back
            // through the performer and period lookup.
            ObjFunction.ID = Guid.NewGuid();
            ObjFunction.PerformerID = PerformerId;
            ObjFunction.Contents = txtBaseFuction.Text;
            ObjFunction.GatherPeriodId = GatherPeriodId;
            ObjFunction.SaveTime = DateTime.Now;
            ObjFunction.Save();
        }

        /// <summary>
        /// 更新，将更新主键作为参数，将文本值赋予对象，保存赋值
        /// </summary>
        private void UpdateValues()
        {
            // Loads the existing record by FunctionId; only contents and save time change, and
            // performer and period stay as stored.
            ObjectiveBaseFunction ObjFunction = new ObjectiveBaseFunction(FunctionId);
            ObjFunction.Contents = txtBaseFuction.Text;
            ObjFunction.SaveTime = DateTime.Now;
            ObjFunction.Save();
        }

        /// <summary>
        /// 保存其他信息
        /// </summary>
        private void SaveHereInfo()
        {
            // The snapshot is written once per record; later saves find it and leave it unchanged.
            RecordHereInfoOfAPSummary rec = RecordHereInfoOfAPSummary.GetHereInfo(FunctionId);
            if (rec != null)
                return;

            EmployeeWorkInfo emwk = new EmployeeWorkInfo(PerformerId);

            RecordHereInfoOfAPSummary recInfoOfWorkSummary = new RecordHereInfoOfAPSummary();
            recInfoOfWorkSummary.FID = Guid.NewGuid();
            recInfoOfWorkSummary.FWorkPlanSummaryId = FunctionId;
            recInfoOfWorkSummary.FSelfOrgUnitId = emwk.OrganizationalUnit.ID;
            recInfoOfWorkSummary.FSelfOrgUnitName = emwk.OrgUnitName;
            recInfoOfWorkSummary.FSelfEnterDate = emwk.EnterDate;

            // This builds the superior lists the same way as GetRecordHereInfo, so the stored
            // snapshot matches what the page showed before the first save.
            Position mainPos = emwk.PrimaryPosition;
            StringBuilder sbId = new StringBuilder();
            StringBuilder sbName = new StringBuilder();
            string StrOfParence = HRResource.GetResource("(兼职)", "009036040949");
            if (mainPos != null)
            {
                recInfoOfWorkSummary.FSelfPositionId = mainPos.ID;
                recInfoOfWorkSummary.FSelfPositionName = mainPos.Name;
                Position upper = mainPos.HigherUp;
                if (upper != null)
                {
                    foreach (Employee em in upper.Owners)
                    {
                        if (sbId.ToString() != "")
                        {
                            sbId.Append(",");
                            sbName.Append(",");
                        }
                        Guid gdPosition = em.PrimaryPosition.ID;
                        string StrUitl = "";
                        if (upper.ID != gdPosition)
                            StrUitl = StrOfParence;
                        sbId.Append(em.ID.ToString());
                        sbName.Append(em.Name + StrUitl);
                    }
                }
            }
            else
            {
                // Without a primary position, the position fields are stored as Guid.Empty and
                // null, and the superior strings stay empty.
                recInfoOfWorkSummary.FSelfPositionId = Guid.Empty;
                recInfoOfWorkSummary.FSelfPositionName = null;
            }

            // Empty strings are stored when there is no primary position or no higher-up.
            recInfoOfWorkSummary.FDirectSuperiorEM_ID = sbId.ToString();
            recInfoOfWorkSummary.FDirectSuperiorName = sbName.ToString();
            recInfoOfWorkSummary.Save();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached before base.OnInit, so the Load handler is in place before the
        /// load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
        }
        #endregion
    }
}
