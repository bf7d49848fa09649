using System;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// 面试安排第二步：InterViewStep1 的“下一步”转到这里（树中没有这一页，按第一步交来的参数写成）。
    /// 参数：ApplicantId（所选应聘记录的 ID，逗号分隔）、SelectType（流程级数，即面试轮数）、InterviewStartDate、
    /// InterviewCloseDate、interviewStatus（安排后应聘记录的状态）、fromAction。
    /// 每一轮选面试人、填面试时间与地点；确定时为每个应聘记录建立各轮面试（与维护面试安排页面新增一轮的做法相同），
    /// 应聘记录记下面试期间、第一轮的时间与地点和安排后的状态。
    /// </summary>
    public class InterViewStep2 : KDBasePage
    {
        protected Repeater rptProcess;
        protected KDErpButton btnSave;
        protected KDErpButton imgCancel;
        protected Literal ltScript;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(InterViewStep2), true);
            if (!IsPostBack)
            {
                int rounds = int.Parse(Request["SelectType"]);
                int[] sequences = new int[rounds];
                for (int i = 0; i < rounds; i++)
                    sequences[i] = i + 1;
                rptProcess.DataSource = sequences;
                rptProcess.DataBind();

                //面试人：应聘人员列表权限范围内的员工
                DataTable employees = Employee.GetEmpListByRangeCode(WebUtils.GetUserPermissionRanges(new Guid("ea99f40c-a3d0-4442-ac4c-4abf67d4e039")), 1000, "");
                foreach (RepeaterItem item in rptProcess.Items)
                {
                    DropDownList ddlInterviewer = (DropDownList)item.FindControl("ddlInterviewer");
                    ddlInterviewer.DataSource = employees;
                    ddlInterviewer.DataTextField = "EmployeeName";
                    ddlInterviewer.DataValueField = "EmployeeID";
                    ddlInterviewer.DataBind();
                }
            }
        }

        #region 事件代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btnSave.Text = HRResource.GetResource("确定", "009039044261");
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int count = rptProcess.Items.Count;
            Guid[] interviewers = new Guid[count];
            DateTime[] times = new DateTime[count];
            string[] places = new string[count];
            for (int i = 0; i < count; i++)
            {
                RepeaterItem item = rptProcess.Items[i];
                string emID = ((DropDownList)item.FindControl("ddlInterviewer")).SelectedValue;
                if (emID == "" || !DateTime.TryParse(((TextBox)item.FindControl("txtViewTime")).Text, out times[i]))
                {
                    ltScript.Text = "alert('" + string.Format(HRResource.GetResource("请为第{0}轮面试选择面试人并填写正确的面试时间！", ""), i + 1) + "');";
                    return;
                }
                interviewers[i] = InterViewProcess.GetUserIdByEmID(new Guid(emID));
                places[i] = ((TextBox)item.FindControl("txtViewPlace")).Text.Trim();
            }

            bool hrConfirm = Request["fromAction"] == "HRConfirmArrangment";
            foreach (string id in Request["ApplicantId"].Split(','))
            {
                if (id == "")
                    continue;
                Guid interviewID = new Guid(id);
                for (int i = 0; i < count; i++)
                {
                    InterViewProcess process = new InterViewProcess();
                    process.ID = Guid.NewGuid();
                    process.InterviewID = interviewID;
                    process.Sequence = i + 1;
                    process.Interviewer = interviewers[i];
                    process.ViewTime = times[i];
                    process.ViewPlace = places[i];
                    process.Status = hrConfirm ? 0 : (i == 0 ? 2 : 1);
                    process.Save();
                }
                InterView view = new InterView(interviewID);
                view.StartDate = DateTime.Parse(Request["InterviewStartDate"]);
                view.CloseDate = DateTime.Parse(Request["InterviewCloseDate"]);
                view.ViewTime = times[0];
                view.ViewPlace = places[0];
                if (Request["interviewStatus"] != null && Request["interviewStatus"] != "")
                    view.Status = int.Parse(Request["interviewStatus"]);
                view.Save();
            }
            ltScript.Text = "m_dictReturn = true;window.close();";
        }
        #endregion
    }
}
