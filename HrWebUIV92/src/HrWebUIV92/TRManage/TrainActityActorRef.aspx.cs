/*
 * A dialog that picks employees and adds them as participants of one training activity class. On
 * first load it offers up to three sources: the class itself, the class's training plan (dropped
 * when the activity class has no plan) and an approved training requirement. The chosen source
 * fills lbMemberList with padded unit, position, name and required-or-elective lines keyed by
 * employee id. The add and remove buttons copy items between lbMemberList and lbMemberSelected
 * without duplicates. Confirm saves a ClassParticipator for every selected employee not yet in the
 * class, then closes the window with m_dictReturn set to true. Both ids live in ViewState so they
 * survive the postbacks these buttons cause.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.LoadConfig;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// TrainActivityActorRef 的摘要说明。
    /// </summary>
    public class TrainActivityActorRef : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
        protected System.Web.UI.WebControls.ListBox lbMemberList;
        protected System.Web.UI.WebControls.ListBox lbMemberSelected;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.ImageButton imgBtnAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnDel;
        protected System.Web.UI.WebControls.ImageButton imgBtnAddAll;
        protected System.Web.UI.WebControls.ImageButton imgBtnDelAll;
        protected System.Web.UI.WebControls.RadioButtonList rbnRefFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdReqType;
        protected System.Web.UI.WebControls.TextBox txtReqName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdReqId;
        protected System.Web.UI.HtmlControls.HtmlImage Lookup0;
        protected System.Web.UI.WebControls.LinkButton lbnReq;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Kept in ViewState so the id read from the query string on first load is still available
        /// on postbacks. Returns Guid.Empty when never set.
        /// </summary>
        protected Guid ActivityClassId
        {
            get
            {
                if (this.ViewState["ActivityClassId"] != null)
                    return new Guid(this.ViewState["ActivityClassId"].ToString());
                else
                    return System.Guid.Empty;
            }
            set { this.ViewState["ActivityClassId"] = value; }
        }

        /// <summary>
        /// Set on first load from the activity class's ClassID, using the same ViewState round trip
        /// as ActivityClassId.
        /// </summary>
        protected Guid TrainClassId
        {
            get
            {
                if (this.ViewState["TrainClassId"] != null)
                    return new Guid(this.ViewState["TrainClassId"].ToString());
                else
                    return System.Guid.Empty;
            }
            set { this.ViewState["TrainClassId"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainActivityActorRef));

            if (!IsPostBack)
            {
                // The item values "0", "1" and "2" are what rbnRefFrom_SelectedIndexChanged
                // switches on.
                rbnRefFrom.Items.Add(new ListItem(HRResource.GetResource("从培训体系-培训课程引入", "009039044970"), "0"));
                rbnRefFrom.Items.Add(new ListItem(HRResource.GetResource("从培训规划-培训课程引入", "009039044972"), "1"));
                rbnRefFrom.Items.Add(new ListItem(HRResource.GetResource("从已审核的培训需求中引入", "009039044973"), "2"));

                // Without an ActivityClassId in the query string the id stays Guid.Empty, and the
                // activity class below is loaded with that empty id.
                if ((Request["ActivityClassId"] != null) && (Request["ActivityClassId"] != string.Empty))
                {
                    this.ActivityClassId = new Guid(Request["ActivityClassId"]);
                }
                TrainActivityClass ActivityClassInfo = new TrainActivityClass(this.ActivityClassId);
                this.TrainClassId = ActivityClassInfo.ClassID;
                Guid planId = ActivityClassInfo.PlanID;
                // Removing index 1 drops only the plan option. The remaining items keep their
                // values "0" and "2", so the switch still maps them correctly.
                if (System.Guid.Empty == planId)
                {
                    rbnRefFrom.Items.RemoveAt(1);
                }
            }
        }

        #region Web Form Designer generated code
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
            this.rbnRefFrom.SelectedIndexChanged += new System.EventHandler(this.rbnRefFrom_SelectedIndexChanged);
            this.imgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnAdd_Click);
            this.imgBtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnDel_Click);
            this.imgBtnAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnAddAll_Click);
            this.imgBtnDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnDelAll_Click);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.lbnReq.Click += new System.EventHandler(this.lbnReq_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.CancleBtn.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// ListItem.Equals compares text and value, so an equal item already in the selected list
        /// counts as present even if it is a different instance.
        /// </summary>
        protected bool HasSelected(ListItem item)
        {
            foreach (ListItem op in lbMemberSelected.Items)
            {
                if (op.Equals(item))
                {
                    return true;
                }
            }
            return false;


        }
        /// <summary>
        /// Copies every highlighted item from the source list and skips those already selected, so
        /// pressing Add twice adds nothing new.
        /// </summary>
        private void imgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            foreach (ListItem op in lbMemberList.Items)
            {
                if (op.Selected && !HasSelected(op))
                {
                    lbMemberSelected.Items.Add(op);
                }
            }
        }

        private void imgBtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // After RemoveAt the next item shifts into index i, so i is stepped back to check that
            // slot again. For example, with [A, B] both highlighted, A is removed at 0 and B moves
            // to 0. i goes to -1 and then 0, so B is removed too.
            for (int i = 0; i < lbMemberSelected.Items.Count; i++)
            {
                if (lbMemberSelected.Items[i].Selected)
                {
                    lbMemberSelected.Items.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Copies all source items regardless of highlight, still skipping those already selected.
        /// </summary>
        private void imgBtnAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            foreach (ListItem op in lbMemberList.Items)
            {
                if (!HasSelected(op))
                {
                    lbMemberSelected.Items.Add(op);
                }
            }
        }

        private void imgBtnDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            lbMemberSelected.Items.Clear();
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // An empty selection shows a warning and saves nothing.
            if (lbMemberSelected.Items.Count == 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("已选人员列表为空！", "009039044976"), HRResource.GetResource("请添加人员后再点击确定按钮", "009039044977")));
                return;
            }
            try
            {
                foreach (ListItem op in lbMemberSelected.Items)
                {
                    Guid opId = new Guid(op.Value);
                    // Employees already linked to this activity class are skipped, so confirming
                    // the same selection twice creates no duplicates.
                    if (!ClassParticipator.IsExistActivityClassEmployee(this.ActivityClassId, opId))
                    {
                        ClassParticipator participator = new ClassParticipator();
                        participator.ID = Guid.NewGuid();
                        // IsRequired is always saved as 1 here, whatever required or elective
                        // label the list line showed.
                        participator.IsRequired = 1;
                        participator.Participator = new Guid(op.Value);
                        participator.ParticipatorType = 0;
                        participator.SourceID = this.ActivityClassId;
                        participator.SourceType = 3;
                        participator.Save();
                    }

                }
                
                // Reached only when every save succeeded. The literal's script hands
                // m_dictReturn=true back to the caller and closes the dialog.
                ltscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception ex)
            {
                // Any exception is shown as a warning with its message, and the dialog stays open.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                       ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        /// <summary>
        /// Loads the employees of the activity class's training class. The list is cleared first
        /// because FillData only appends.
        /// </summary>
        private void ClassEmployee()
        {
            lbMemberList.Items.Clear();

            TrainActivityClass activityClassInfo = new TrainActivityClass(this.ActivityClassId);
            DataTable dtEmployee = new DataTable();
            dtEmployee = ClassParticipator.GetEmployeeFromClass(activityClassInfo.ClassID.ToString());
            FillData(dtEmployee);
        }

        /// <summary>
        /// Loads the employees linked to the activity class's plan and class, replacing the current
        /// list.
        /// </summary>
        private void PlanEmployee()
        {
            lbMemberList.Items.Clear();

            TrainActivityClass activityClassInfo = new TrainActivityClass(this.ActivityClassId);
            DataTable dtEmployee = new DataTable();
            Guid planId = activityClassInfo.PlanID;
            Guid classId = activityClassInfo.ClassID;
            dtEmployee = ClassParticipator.GetEmployeeFromPlan(planId.ToString(), classId.ToString());
            FillData(dtEmployee);
        }

        private void RequirementEmployee()
        {
            lbMemberList.Items.Clear();
            // hdReqType is compared with localized resource texts, so it must hold the text
            // exactly as the current language renders it.
            if (this.hdReqType.Value == HRResource.GetResource("个人申请", "009039044898"))
            {
                // A personal application yields a single line for its sender, always labelled with
                // the required text. hdReqId must hold a Guid.
                TrainApplication OneApplication = new TrainApplication(new Guid(this.hdReqId.Value));
                Employee EmployeeInfo = new Employee(OneApplication.Sender);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Uses the same 24/45/51 column padding and cutting as FillData.
                sb.Append(EmployeeInfo.OrgUnitName);
                if (sb.Length > 24)
                {
                    sb.Remove(23, sb.Length - 24);
                }
                sb.Append('…', 24 - sb.Length);
                sb.Append(EmployeeInfo.PrimaryPosition.Name);
                if (sb.Length > 45)
                {
                    sb.Remove(44, sb.Length - 45);
                }
                sb.Append('…', 45 - sb.Length);
                sb.Append(EmployeeInfo.Name);
                if (sb.Length > 51)
                {
                    sb.Remove(50, sb.Length - 51);
                }
                sb.Append('…', 51 - sb.Length);

                sb.Append(HRResource.GetResource("必修", "009039044978"));

                lbMemberList.Items.Add(new ListItem(sb.ToString(), EmployeeInfo.ID.ToString()));
            }
            else
                if (this.hdReqType.Value == HRResource.GetResource("部门申请", "009039044980") ||
                    this.hdReqType.Value == HRResource.GetResource("需求征集", "009039044981"))
                {
                    DataTable dtEmployee = ClassParticipator.GetEmployeeFromRequirement(this.hdReqId.Value);
                    FillData(dtEmployee);

                }
                else
                {
                    // Any other requirement type falls back to listing all employees for the
                    // requirement id.
                    DataTable dtEmployee = ClassParticipator.GetAllEmployeeListByRequirment(hdReqId.Value);
                    FillData(dtEmployee);
                }
        }

        /// <summary>
        /// Builds one fixed-width line per row. The unit name is padded or cut to 24 characters,
        /// the position up to 45 and the name up to 51, with each gap filled with '…', followed by
        /// the required or elective label. Cutting uses Remove(23, len-24), which keeps the first
        /// 23 characters and the last one. For example, unit "Sales" (5) gets 19 '…' to reach 24.
        /// Position "Manager" brings it to 31 and 14 '…' to 45. Name "Li" brings it to 47 and 4 '…'
        /// to 51. Rows need UnitName, PositionName, EmployeeName, IsRequired and EmployeeId
        /// columns.
        /// </summary>
        private void FillData(DataTable dtEmployee)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dtEmployee.Rows.Count; i++)
            {
                sb.Append(dtEmployee.Rows[i]["UnitName"].ToString());
                if (sb.Length > 24)
                {
                    sb.Remove(23, sb.Length - 24);
                }
                sb.Append('…', 24 - sb.Length);
                sb.Append(dtEmployee.Rows[i]["PositionName"].ToString());
                if (sb.Length > 45)
                {
                    sb.Remove(44, sb.Length - 45);
                }
                sb.Append('…', 45 - sb.Length);
                sb.Append(dtEmployee.Rows[i]["EmployeeName"].ToString());
                if (sb.Length > 51)
                {
                    sb.Remove(50, sb.Length - 51);
                }
                sb.Append('…', 51 - sb.Length);

                // Only the string "1" shows the required label. Any other value, including an
                // empty one, shows elective.
                string Required = dtEmployee.Rows[i]["IsRequired"].ToString() == "1" ? HRResource.GetResource("必修", "009039044978") : HRResource.GetResource("选修", "009039044979");
                sb.Append(Required);
                lbMemberList.Items.Add(new ListItem(sb.ToString(), dtEmployee.Rows[i]["EmployeeId"].ToString()));
                // Resets the builder for the next row. Without this, the length caps would apply
                // to the text accumulated from earlier rows.
                sb.Remove(0, sb.Length);
            }
        }

        private void rbnRefFrom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Option "2" only clears the list. Its employees are loaded later by lbnReq_Click,
            // once a requirement has been chosen into hdReqId and hdReqType. Any other value
            // leaves the list as it is.
            switch (rbnRefFrom.SelectedValue)
            {
                case "0":
                    {
                        this.ClassEmployee();
                        break;
                    }
                case "1":
                    {
                        this.PlanEmployee();
                        break;
                    }
                case "2":
                    {
                        this.lbMemberList.Items.Clear();
                        break;
                    }
            }
        }

        private void lbnReq_Click(object sender, System.EventArgs e)
        {
            this.RequirementEmployee();
        }
    }
}
