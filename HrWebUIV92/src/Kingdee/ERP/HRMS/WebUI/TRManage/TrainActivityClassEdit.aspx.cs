/*
 * Lets a user add a course entry to a training activity, or edit or view an existing one. On the
 * first request it reads ActivityClassID and ActivityID from the query string. A blank
 * ActivityClassID starts a new entry, with today's dates and the current user's organization and
 * name as the organizer. Otherwise it loads the stored entry along with its channel and teacher
 * grids. Choosing a course posts back and copies that course's defaults into the form. The confirm
 * button checks the time range, duplicate courses, the course's fixed cost and the activity's
 * remaining budget before saving, and hidden inputs carry the record, activity and course ids
 * between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Ranges;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;


namespace Kingdee.ERP.HRMS.WebUI.TRManage
{
    using Common = Kingdee.ERP.HRMS.Common;
    public class TrainActivityClassEdit : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
        protected System.Web.UI.WebControls.RegularExpressionValidator revEndTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revBeginTime;
        protected System.Web.UI.WebControls.RequiredFieldValidator ClassName_RFV;
        protected System.Web.UI.WebControls.TextBox txtClass;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SaveSuccess;
        /// <summary>
        /// Id of the activity course record being edited. An empty value means a new entry, and
        /// Page_Load, imgBtnSure_Click and HasClass all branch on that test.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        /// <summary>
        /// Id of the owning training activity. It is parsed as a Guid on save, so it must hold a
        /// valid Guid whenever the confirm button is used.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden activityId;
        protected System.Web.UI.WebControls.CheckBox cbContinue;
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageSize;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.TextBox txtPurpose;
        protected System.Web.UI.WebControls.TextBox txtMemo;
        protected System.Web.UI.WebControls.TextBox txtHours;
        protected System.Web.UI.WebControls.TextBox txtBeginTime;
        protected System.Web.UI.WebControls.TextBox txtEndTime;
        protected System.Web.UI.WebControls.TextBox txtClassType;
        protected System.Web.UI.WebControls.TextBox txtTrainType;
        /// <summary>
        /// Course type and training type ids kept as strings. Both an empty string and the empty
        /// Guid string mean "none", and the save code skips either one.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTrainTypeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hasCompleted;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SubPageSize;
        protected System.Web.UI.HtmlControls.HtmlInputHidden checkid;
        /// <summary>
        /// Only the date parts of the planned start and end. The save joins each with the matching
        /// time box, e.g. a date plus " 9:00", and parses the result as one DateTime.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.TextBox txtCost;
        protected System.Web.UI.WebControls.TextBox txtInstructor;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.CheckBox cbCertificate;
        protected System.Web.UI.WebControls.CheckBox cbContract;
        protected System.Web.UI.WebControls.TextBox txtOrganizingDept;
        protected System.Web.UI.WebControls.TextBox txtOrganizingPrincipal;
        protected System.Web.UI.HtmlControls.HtmlInputText lbShowText;
        protected System.Web.UI.HtmlControls.HtmlImage Img1;
        protected System.Web.UI.HtmlControls.HtmlImage Img2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtOrganizingDeptID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtOrganizingPrincipalID;
        /// <summary>
        /// Both grids carry their rows as XML in DataXml. The save stores that XML as-is in the
        /// record's Teachers and Channels.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgTeacher;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgChannel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lknSelectClass;

        /// <summary>
        /// Comma-joined permission codes, kept in ViewState so they survive postbacks. Reading it
        /// before anything is stored gives an empty string instead of null.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null) return string.Empty;
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #region Web 窗体设计

        /// <summary>
        /// Page_Init is hooked here, and Page_Init then calls InitializeComponent, which wires the
        /// Load and button handlers. Without this hook, Page_Load and both click handlers would
        /// never run.
        /// </summary>
        public TrainActivityClassEdit()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// Captions are set by column index. The order must match the cell order FillXGrid writes:
        /// name, type, cost for channels and name, cost for teachers.
        /// </summary>
        private void InitialXGrid()
        {
            xgChannel.Headers[0].Columns[0].Caption = Common.HRResource.GetResource("名称", "009039044598");
            xgChannel.Headers[0].Columns[1].Caption = Common.HRResource.GetResource("类型", "009039045050");
            xgChannel.Headers[0].Columns[2].Caption = Common.HRResource.GetResource("费用（元）", "009039045051");
            xgTeacher.Headers[0].Columns[0].Caption = Common.HRResource.GetResource("姓名", "009039044436");
            xgTeacher.Headers[0].Columns[1].Caption = Common.HRResource.GetResource("费用（元）", "009039045051");
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, before any control text is read.
            PrepareResources(typeof(TrainActivityClassEdit));

            if (!IsPostBack)
            {
                InitialXGrid();
                revEndTime.ErrorMessage = HRResource.GetResource("请按24小时格式设置", "009039044526");
                revBeginTime.ErrorMessage = HRResource.GetResource("请按24小时格式设置", "009039044526");
                ClassName_RFV.ErrorMessage = HRResource.GetResource("必填", "009039045041");
            }
            // The saved message box is hidden and its text reset on every request. Only the
            // continue-adding path below makes it visible again.
            lbShowText.Style.Add("display", "none");
            lbShowText.Value = HRResource.GetResource("您输入的内容已成功保存！", "009039044330");
            if (!IsPostBack)
            {
                cbCertificate.Text = HRResource.GetResource("有培训证书", "009039045014");
                cbContract.Text = HRResource.GetResource("有培训合同", "009039045015");
                cbContinue.Text = Common.HRResource.GetResource("连续添加", "009039044254");
                // Collects the permission codes for a fixed page id and joins them with commas.
                // For example, codes "A" and "B" become "A,B", and no codes leave an empty string.
                string[] pageInstanceID = WebUtils.GetPermissionCode(new Guid("2abdbdb6-5188-45a4-868b-8420b215d0bb"));
                string rangesCode = string.Empty;
                foreach (string ID in pageInstanceID)
                {
                    if (rangesCode != string.Empty)
                        rangesCode += ",";
                    rangesCode += ID;
                }
                RangesCode = rangesCode;
                logid.Value = Request["ActivityClassID"];
                activityId.Value = Request["ActivityID"];
                // Content and purpose always come from the chosen course, so they stay read-only
                // in every mode.
                txtContent.ReadOnly = true;
                txtPurpose.ReadOnly = true;
                // New entry: date and time fields are set to today at 0:00. The early return below
                // skips the view-mode block, so flag=view only has effect when an existing record
                // is loaded.
                if (logid.Value == null || logid.Value == "")
                {
                    hdStartDate.Value = DateTime.Today.ToShortDateString();
                    hdEndDate.Value = DateTime.Today.ToShortDateString();
                    txtBeginTime.Text = "0:00";
                    txtEndTime.Text = "0:00";
                    cbContinue.Visible = true;
                    // With continue=yes in the query string, the success message box is shown and
                    // continue adding stays ticked.
                    if (Request["continue"] == "yes")
                    {
                        lbShowText.Style.Remove("display");
                        lbShowText.Style.Add("display", "stock");
                        cbContinue.Checked = true;
                    }

                    // The organizer defaults to the employee that owns the logged-in user account,
                    // with that employee's organizational unit as the department.
                    Employee ee = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner;
                    txtOrganizingDept.Text = ee.OrgUnitName;
                    txtOrganizingDeptID.Value = ee.OrganizationalUnit.ID.ToString();
                    txtOrganizingPrincipal.Text = ee.Name;
                    txtOrganizingPrincipalID.Value = ee.ID.ToString();
                    return;
                }
                else
                {
                    // Edit or view: loads the stored record, then the course it points to so the
                    // course's content and aim can be shown.
                    TrainActivityClass tac = new TrainActivityClass(new Guid(logid.Value));
                    txtClass.Text = tac.ClassName;
                    hdClassId.Value = tac.ClassID.ToString();
                    TrainClass tc = new TrainClass(tac.ClassID);
                    txtContent.Text = tc.Content;
                    txtPurpose.Text = tc.Aim;
                    // An empty Guid means no course type is set. The hidden id gets the empty Guid
                    // string, which the save later treats as "no value".
                    if (tac.ClassCharacter == System.Guid.Empty)
                    {
                        hdClassTypeId.Value = Guid.Empty.ToString();
                        txtClassType.Text = "";
                    }
                    else
                    {
                        hdClassTypeId.Value = tac.ClassCharacter.ToString();
                        txtClassType.Text = TrainClass.GetClassTypeNameById(tac.ClassCharacter, CultureName.ToLower());

                    }
                    if (tac.TrainCharacter == System.Guid.Empty)
                    {
                        hdTrainTypeId.Value = Guid.Empty.ToString();
                        txtTrainType.Text = "";
                    }
                    else
                    {
                        hdTrainTypeId.Value = tac.TrainCharacter.ToString();
                        txtTrainType.Text = TrainClass.GetClassTrainTypeNameById(tac.TrainCharacter, CultureName.ToLower());
                    }
                    // Both 1900-01-01 and DateTime.MinValue count as "no planned date", so the
                    // date field is left blank and the time box keeps its markup value.
                    if (tac.PlanStartDate != DateTime.Parse("1900-01-01").Date && tac.PlanStartDate != DateTime.MinValue)
                    {
                        hdStartDate.Value = tac.PlanStartDate.ToShortDateString();
                        txtBeginTime.Text = tac.PlanStartDate.ToString("HH:mm");
                    }
                    else
                    {
                        hdStartDate.Value = "";
                    }

                    if (tac.PlanEndDate != DateTime.Parse("1900-01-01").Date && tac.PlanEndDate != DateTime.MinValue)
                    {
                        hdEndDate.Value = tac.PlanEndDate.ToShortDateString();
                        txtEndTime.Text = tac.PlanEndDate.ToString("HH:mm");
                    }
                    else
                    {
                        hdEndDate.Value = "";
                    }
                    txtHours.Text = tac.PlanHours.ToString();
                    txtCost.Text = tac.Budget.ToString();
                    txtAddress.Text = tac.TrainPlace;
                    if (tac.HasCertificate)
                    {
                        cbCertificate.Checked = true;
                    }
                    else cbCertificate.Checked = false;
                    if (tac.HasContract)
                    {
                        cbContract.Checked = true;
                    }
                    else cbContract.Checked = false;
                    // Organizer ids and names are taken from the stored record rather than from
                    // the current user.
                    txtOrganizingDeptID.Value = tac.OrganizingDeptId.ToString();
                    txtOrganizingDept.Text = tac.OrganizingDeptName;
                    txtOrganizingPrincipalID.Value = tac.OrganizingPrincipalId.ToString();
                    txtOrganizingPrincipal.Text = tac.OrganizingPrincipalName;

                    txtMemo.Text = tac.Remark;

                    // Type 1 tells the channel and teacher lookups that the id is an activity
                    // course record id. The course selection handler passes 0 with a course id
                    // instead.
                    FillXGrid(logid.Value, 1);
                }
                // View mode locks the editable fields, hides the confirm button and sets
                // hasCompleted to "yes". The time, date and type fields are left unchanged.
                if (Request.QueryString["flag"] == "view")
                {
                    txtClass.ReadOnly = true;
                    txtContent.ReadOnly = true;
                    txtPurpose.ReadOnly = true;
                    txtHours.ReadOnly = true;
                    txtCost.ReadOnly = true;
                    txtAddress.ReadOnly = true;
                    cbCertificate.Enabled = false;
                    cbContract.Enabled = false;
                    txtMemo.ReadOnly = true;
                    imgBtnSure.Visible = false;
                    hasCompleted.Value = "yes";
                }
            }
        }


        /// <summary>
        /// Rebuilds both grids' XML from the channel and teacher tables for the given id, each as
        /// DATA/ROWGROUP with one ROW per data row and an empty FUNCGROUP. When a lookup returns
        /// null, that grid keeps whatever DataXml it already had.
        /// </summary>
        private void FillXGrid(string id, int type)
        {
            DataTable dt = ClassChannel.GetChannelListByActivityClass(id, type);
            if (dt != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in dt.Rows)
                {
                    // The first cell's value attribute carries the row's ID, and its text is the
                    // name passed through XmlUtils.ConvertXmlTag.
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["ChannelTypeName"].ToString()) + "' value='' tag=''></CELL>");
                    sb.Append("<CELL text='" + dr["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                xgChannel.DataXml = sb.ToString();
            }
            // Same layout for teachers, with only two cells per row: name with ID, then cost.
            dt = ClassTeacher.GetTeacherListByActivityClass(id,type);
            if (dt != null)
            {
                StringBuilder sb = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                    sb.Append("<CELL text='" + dr["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                sb.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                xgTeacher.DataXml = sb.ToString();
            }
        }
        /// <summary>
        /// 设置此页的  Init。
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }
        #region 代码生成器生成的方法
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.lknSelectClass.Click += new System.EventHandler(this.lknSelectClass_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            CancleBtn.Text = Common.HRResource.GetResource("取消", "009039044262");
            imgBtnSure.Text = Common.HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// Runs after a course has been picked into hdClassId. It fills the grids with that
        /// course's channels and teachers, then copies its content, aim, hours and fixed cost into
        /// the form.
        /// </summary>
        private void lknSelectClass_Click(object sender, System.EventArgs e)
        {
            // hdClassId must hold a valid Guid here. An empty value makes the Guid constructor on
            // the next line throw.
            FillXGrid(hdClassId.Value, 0);
            TrainClass tc = new TrainClass(new Guid(hdClassId.Value));
            txtContent.Text = tc.Content;
            txtPurpose.Text = tc.Aim;
            txtHours.Text = tc.PlanHours.ToString();
            txtCost.Text = tc.FixedCost.ToString();
            // The course stores these flags as integers, and only the value 1 ticks the box.
            cbCertificate.Checked = tc.HasCertificate == 1;
            cbContract.Checked = tc.HasContract == 1;
           
            // Type ids are copied only when the course has one. Otherwise the previously shown
            // type stays in place instead of being cleared.
            if (tc.Type != System.Guid.Empty)
            {
                hdClassTypeId.Value = tc.Type.ToString();
                txtClassType.Text = TrainClass.GetClassTypeNameById(tc.Type, CultureName.ToLower());
            }
            if (tc.TrainType != System.Guid.Empty)
            {
                hdTrainTypeId.Value = tc.TrainType.ToString();
                txtTrainType.Text = TrainClass.GetClassTrainTypeNameById(tc.TrainType, CultureName.ToLower());
            }
            // The course's validity dates become the planned dates only when set. The begin and
            // end times are left as they are.
            if (tc.ValidBeginDate != DateTime.MinValue)
            {
                hdStartDate.Value = tc.ValidBeginDate.ToShortDateString();
            }

            if (tc.ValidEndDate != DateTime.MinValue)
            {
                hdEndDate.Value = tc.ValidEndDate.ToShortDateString();
            }
        }

        /// <summary>
        /// Checks run in a fixed order: time range, duplicate course, fixed cost, then remaining
        /// activity budget. The first failure registers a warning script and returns without
        /// saving.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The equality test comes first so that equal start and end times get their own
            // message. The >= test below then only catches an end that is earlier than the start.
            if (DateTime.Parse(hdStartDate.Value + " " + txtBeginTime.Text) ==
                DateTime.Parse(hdEndDate.Value + " " + txtEndTime.Text))
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     ShowMessage.ShowMsg("warn", HRResource.GetResource("开始日期时间和结束日期时间不能完全相同.", "009039053967"), ""));
                return;
            }
            if (DateTime.Parse(hdStartDate.Value + " " + txtBeginTime.Text) >=
                DateTime.Parse(hdEndDate.Value + " " + txtEndTime.Text))
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     ShowMessage.ShowMsg("warn", HRResource.GetResource("结束日期时间要大于开始日期时间！", "009039044577"), ""));
                return;
            }
            // Rejects a course that already appears in this activity. HasClass ignores the record
            // being edited when its course has not changed.
            if (HasClass())
            {
                string title = HRResource.GetResource("本课程已经在当前培训活动中，不能添加！", "009039045019");
                string message = txtClass.Text;
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     ShowMessage.ShowMsg("warn", title, message));
                return;
            }
            TrainClass tc = new TrainClass(new Guid(hdClassId.Value));
            // The entered cost may equal the course's fixed cost but never be lower. A cost box
            // that is empty or not a number skips this check and is reported by the save below.
            decimal enteredCost;
            if (decimal.TryParse(txtCost.Text.Trim(), out enteredCost) && tc.FixedCost > enteredCost)
            {
                string title = HRResource.GetResource("活动课程的课程费用不得小于课程的固定成本费用！", "009039045020");
                // The message shows both amounts rounded to two places, e.g. a fixed cost of
                // 1200.456 shows as 1200.46.
                string message = HRResource.GetResource("本课程的成本费用：", "009039045021") + Decimal.Round(tc.FixedCost, 2).ToString();
                message += HRResource.GetResource("\n活动课程的课程费用：", "009039045022") + Decimal.Round(decimal.Parse(txtCost.Text.ToString()), 2).ToString();
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     ShowMessage.ShowMsg("warn", title, message));
                return;
            }

            // Adds up the budgets of every course entry in the activity, including the one being
            // edited, to work out how much of the activity budget is still free.
            Guid ActivityId = new Guid(activityId.Value);
            TrainActivity ta = new TrainActivity(ActivityId);
            decimal activityBudget = ta.Budget;
            TrainActivityClassCollection classOfActiviy = TrainActivityClass.GetActivityClassCollection(ActivityId);
            decimal nmhybZCB = new Decimal(0);
            foreach (TrainActivityClass ntac in classOfActiviy)
            {
                nmhybZCB = nmhybZCB + ntac.Budget;
            }
            try
            {
                // New entry: the cost may not exceed the activity budget minus all existing
                // entries. For example, with a budget of 10000 and entries of 6000 and 2500, 1500
                // is left, so a cost of 1600 is refused.
                if (logid.Value == null || logid.Value == "")
                {
                    if (decimal.Parse(txtCost.Text.ToString()) > (activityBudget - nmhybZCB))
                    {
                        string title = HRResource.GetResource("本课程的课程费用不能超过活动的剩余预算费用！", "009039045023");
                        string message = HRResource.GetResource("活动课程总成本预算：", "009039045024") + Decimal.Round(activityBudget, 2).ToString();
                        message += HRResource.GetResource("\n活动剩余课程成本预算费用：", "009039045025") + Decimal.Round(activityBudget - nmhybZCB, 2).ToString();
                        message += HRResource.GetResource("\n活动课程的课程费用：", "009039045022") + Decimal.Round(decimal.Parse(txtCost.Text.ToString()),2).ToString();
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                             ShowMessage.ShowMsg("warn", title, message));
                        return;
                    }
                    // A fresh id is generated for the new record, and IsSent starts as false.
                    TrainActivityClass tac = new TrainActivityClass();
                    tac.ID = Guid.NewGuid();
                    tac.ActivityID = new Guid(activityId.Value);
                    tac.PlanStartDate = DateTime.Parse(hdStartDate.Value + " " + txtBeginTime.Text);
                    tac.PlanEndDate = DateTime.Parse(hdEndDate.Value + " " + txtEndTime.Text);
                    tac.ClassID = new Guid(hdClassId.Value);
                    tac.PlanHours = decimal.Parse(txtHours.Text.Trim());
                    tac.Budget = decimal.Parse(txtCost.Text.Trim());
                    tac.TrainPlace = txtAddress.Text.Trim();
                    // The training place is cut to its first 50 characters before saving.
                    if (tac.TrainPlace.Length > 50) tac.TrainPlace = tac.TrainPlace.Substring(0, 50);

                    if (cbCertificate.Checked)
                    {
                        tac.HasCertificate = true;
                    }
                    else
                    {
                        tac.HasCertificate = false;
                    }
                    if (cbContract.Checked)
                    {
                        tac.HasContract = true;
                    }
                    else
                    {
                        tac.HasContract = false;
                    }
                    // Organizer ids are set only when the hidden fields are non-blank, so an empty
                    // field leaves the record's existing value.
                    if (txtOrganizingDeptID.Value.Trim() != "")
                    {
                        tac.OrganizingDeptId = new Guid(txtOrganizingDeptID.Value.Trim());
                    }
                    if (txtOrganizingPrincipalID.Value.Trim() != "")
                    {
                        tac.OrganizingPrincipalId = new Guid(txtOrganizingPrincipalID.Value.Trim());
                    }
                    // The class character is set only for a non-empty, non-empty-Guid id, so a "no
                    // type" choice leaves the property untouched.
                    if (hdClassTypeId.Value != "")
                    {
                        if (hdClassTypeId.Value != Guid.Empty.ToString())
                        {
                            tac.ClassCharacter = new Guid(hdClassTypeId.Value);
                        }
                    }
                    if (hdTrainTypeId.Value != "")
                    {
                        if (hdTrainTypeId.Value != Guid.Empty.ToString())
                        {
                            tac.TrainCharacter = new Guid(hdTrainTypeId.Value);
                        }
                    }

                    tac.Remark = txtMemo.Text.Trim();
                    tac.CreateDate = DateTime.Now;
                    tac.IsSent = false;
                    // The grid XML is stored as-is, so a continue-adding save stores whatever rows
                    // the grids held at that moment.
                    tac.Teachers = xgTeacher.DataXml;
                    tac.Channels = xgChannel.DataXml;
                    // Runs inside the try block, so a failed save shows the exception message
                    // through the catch below.
                    tac.SaveWithTrans();
                    SaveSuccess.Value = "yes";
                    // Continue adding clears the course, text fields, grids and logid so the next
                    // submit creates another new record. Dates, times, type ids, organizer and
                    // checkboxes are kept for the next entry.
                    if (cbContinue.Checked)
                    {
                        hdClassId.Value = "";
                        txtClass.Text = "";
                        txtContent.Text = "";
                        txtPurpose.Text = "";
                        txtAddress.Text = "";
                        txtCost.Text = "";
                        txtHours.Text = "";
                        txtMemo.Text = "";
                        logid.Value = "";
                        xgTeacher.DataXml = "";
                        xgChannel.DataXml = "";
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                         ShowMessage.ShowMsg("warn", Common.HRResource.GetResource("保存成功！", "009039044259"), ""));
                    }
                    else
                    {
                        // Without continue adding, the output script sets m_dictReturn to true and
                        // closes the window.
                        ltscript.Text = "m_dictReturn=true;window.close();";
                    }
                }
                else
                {
                    // Edit: the stored record is loaded first, so tac.Budget still holds its saved
                    // amount when the budget check below runs.
                    TrainActivityClass tac = new TrainActivityClass(new Guid(logid.Value));
                    tac.ActivityID = new Guid(activityId.Value);
                    tac.PlanStartDate = DateTime.Parse(hdStartDate.Value + " " + txtBeginTime.Text);
                    tac.PlanEndDate = DateTime.Parse(hdEndDate.Value + " " + txtEndTime.Text);
                    tac.ClassID = new Guid(hdClassId.Value);
                    // The record's own stored budget is added back because the sum above already
                    // counted it. For example, with a budget of 10000, entries totaling 8500 and
                    // this record at 2500, up to 4000 is allowed.
                    if (decimal.Parse(txtCost.Text.ToString()) > (activityBudget - nmhybZCB + tac.Budget))
                    {
                        string title = HRResource.GetResource("本课程的课程费用不能超过活动的剩余预算费用！", "009039045023");
                        string message = HRResource.GetResource("活动课程总成本预算：", "009039045024") + Decimal.Round(activityBudget, 2).ToString();
                        message += HRResource.GetResource("\n活动剩余课程成本预算费用：", "009039045025") + Decimal.Round(activityBudget - nmhybZCB + tac.Budget, 2).ToString();
                        message += HRResource.GetResource("\n活动课程的课程费用：", "009039045022") + Decimal.Round(decimal.Parse(txtCost.Text.ToString()), 2).ToString();
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                             ShowMessage.ShowMsg("warn", title, message));
                        return;
                    }
                    tac.PlanHours = decimal.Parse(txtHours.Text.Trim());
                    // The new cost replaces the stored budget only after the check, and that order
                    // is what makes the add-back above correct.
                    tac.Budget = decimal.Parse(txtCost.Text.Trim());
                    tac.TrainPlace = txtAddress.Text.Trim();
                    if (tac.TrainPlace.Length > 50) tac.TrainPlace = tac.TrainPlace.Substring(0, 50);

                    if (cbCertificate.Checked)
                    {
                        tac.HasCertificate = true;
                    }
                    else
                    {
                        tac.HasCertificate = false;
                    }
                    if (cbContract.Checked)
                    {
                        tac.HasContract = true;
                    }
                    else
                    {
                        tac.HasContract = false;
                    }
                    if (txtOrganizingDeptID.Value.Trim() != "")
                    {
                        tac.OrganizingDeptId = new Guid(txtOrganizingDeptID.Value.Trim());
                    }
                    if (txtOrganizingPrincipalID.Value.Trim() != "")
                    {
                        tac.OrganizingPrincipalId = new Guid(txtOrganizingPrincipalID.Value.Trim());
                    }
                    if (hdClassTypeId.Value != "")
                    {
                        if (hdClassTypeId.Value != Guid.Empty.ToString())
                        {
                            tac.ClassCharacter = new Guid(hdClassTypeId.Value);
                        }
                    }
                    if (hdTrainTypeId.Value != "")
                    {
                        if (hdTrainTypeId.Value != Guid.Empty.ToString())
                        {
                            tac.TrainCharacter = new Guid(hdTrainTypeId.Value);
                        }
                    }
                    tac.Remark = txtMemo.Text.Trim();
                    // CreateDate is set to the current time on the edit path as well.
                    tac.CreateDate = DateTime.Now;
                    tac.Teachers = xgTeacher.DataXml;
                    tac.Channels = xgChannel.DataXml;
                    tac.SaveWithTrans();
                    // A successful edit always closes the window. The continue-adding option only
                    // applies to new entries.
                    ltscript.Text = "m_dictReturn=true;window.close();";
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown inside the try block, such as an unparsable hours or cost
                // box, an invalid Guid or a save error, is shown as a save failure with the
                // exception's message.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                     ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009039045009"), ex.Message));
            }
        }
        /// <summary>
        /// Asks the data layer whether a record already exists whose ClassID and ActivityID match
        /// the chosen course and the current activity.
        /// </summary>
        protected bool HasClass()
        {
            string[] fildName = new string[2];
            string[] fildValue = new string[2];
            fildName[0] = "ClassID";
            fildName[1] = "ActivityID";
            fildValue[0] = hdClassId.Value;
            fildValue[1] = activityId.Value;
            // For a new entry, any existing match counts as a duplicate.
            if (logid.Value == null || logid.Value == "")
            {
                if (TrainActivityClass.Exist(fildName, fildValue))
                {
                    return true;
                }
            }
            else
            {
                Guid Id = new Guid(logid.Value);
                TrainActivityClass tac = new TrainActivityClass(Id);
                // When editing, the lookup runs only if the course was changed. Keeping the same
                // course would otherwise find this record itself and block the save.
                if (tac.ClassID != new Guid(hdClassId.Value))
                {
                    if (TrainActivityClass.Exist(fildName, fildValue))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
