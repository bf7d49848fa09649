/*
 * Shows and edits one employee training record, picked by the noteid query value. On first load
 * the page fills its lookup lists, reads the record's single row through
 * EmpTrainNote.GetEmpTrainNote and copies each column into text boxes, drop-downs and hidden
 * fields. Where the record has no dates of its own, it falls back to activity-plan or class dates.
 * Save reads those controls back, checks the time range, the attendance counts and an
 * overlapping-record rule, then writes the record, its extension fields and any linked exam class,
 * and redirects to the same URL. The noteid hidden field carries the record id across postbacks,
 * and changing the attendance drop-down writes the attended flag at once.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common.HRDatabaseSetting;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// Code-behind for the training-record edit form; every protected field below is bound to a
    /// server control of the same ID in the page markup.
    /// </summary>
    public class EmpTrainNoteEdit : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected TextBox txtActivityName;
        protected TextBox txtClassName;
        protected TextBox txtContent;
        protected TextBox txtPurpose;
        protected TextBox txtAppraisal;
        protected TextBox txtEmpType;
        protected TextBox txtEnter;
        protected TextBox txtInPos;
        protected TextBox txtJob;
        protected TextBox txtJobType;
        protected TextBox txtUnit;
        protected TextBox txtActivityStatus;
        protected TextBox txtClassCode;
        protected TextBox txtClassTypeCode;
        protected TextBox txtClassTypeName;
        protected TextBox txtTrainCost;
        protected TextBox txtTeacherCost;
        protected TextBox txtMaterialCost;
        protected TextBox txtPlaceCost;
        protected TextBox txtMachineCost;
        protected TextBox txtStationeryCost;
        protected TextBox txtBusinessCost;
        protected TextBox txtEaterCost;
        protected TextBox txtOtherCost;
        protected TextBox txtTeacherCode;
        protected TextBox txtTeacherName;
        protected TextBox txtChannelName;
        protected TextBox txtChannelTypeName;
        protected TextBox txtTrainPlace;
        protected TextBox txtClassHours;
        protected TextBox txtEmpName;
        protected TextBox txtPosition;
        protected TextBox txtMemo;
        protected TextBox txtNote;
        protected TextBox txtAttendRecord;
        protected TextBox txtAttendMemo;
        protected TextBox txtExam;
        protected TextBox txtExamScore;
        protected TextBox txtRTimes;
        protected TextBox txtRealTimes;
        /// <summary>
        /// hdStartDate and hdEndDate hold only the date part as yyyy-MM-dd; Save joins each with
        /// the H:mm text of starttime or endtime to rebuild the full start and end DateTime.
        /// </summary>
        protected HtmlInputHidden hdStartDate;
        protected HtmlInputHidden hdEndDate;
        /// <summary>
        /// Filled from WDate as yyyy-MM-dd; Save writes it back to WriteDate only when it is
        /// non-empty.
        /// </summary>
        protected HtmlInputHidden hdWriteDate;
        protected TextBox starttime;
        protected TextBox endtime;
        protected RegularExpressionValidator revStartTime;
        protected RegularExpressionValidator revEndTime;
        protected RegularExpressionValidator revScore;
        protected HtmlInputHidden hdNoteLogTime;
        /// <summary>
        /// Carries the record Guid from the query string across postbacks; Save and the attendance
        /// handler both build their EmpTrainNote objects from it, so an empty value makes new Guid
        /// throw.
        /// </summary>
        protected HtmlInputHidden noteid;
        /// <summary>
        /// Set from the refresh query value, which Save appends as refresh=true when it redirects.
        /// </summary>
        protected HtmlInputHidden hdSave;
        protected HtmlInputHidden hdChannelID;
        protected HtmlInputHidden hdTeacherID;
        /// <summary>
        /// Keeps the tabid query value across postbacks so Save can write it back into the redirect
        /// URL.
        /// </summary>
        protected HtmlInputHidden hdTabID;
        protected DropDownList drpAttendee;
        protected DropDownList drpStatus;
        protected DropDownList drpIsPass;
        protected DropDownList drpReason;
        protected DropDownList drpHasCertificate;
        protected DropDownList drpHasContract;
        protected DropDownList ddlMarkCode;
        protected LinkButton lbSave;
        protected Literal ltscript;
        /// <summary>
        /// Non-empty only when the record has an exam paper; Save then also updates the pass flag
        /// of this exam class.
        /// </summary>
        protected HtmlInputHidden hdExamClassID;
        /// <summary>
        /// Set to view when the page opens with flag=view; it is only read by client-side script.
        /// </summary>
        protected HtmlInputHidden vflag;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl NoteEx;
        protected TextBox txtClassType;
        protected TextBox txtTrainType;
        /// <summary>
        /// hdClassTypeId and hdTrainTypeId hold Guid text, or an empty string or the default Guid
        /// for "none"; Save turns empty into Guid.Empty and parses anything else.
        /// </summary>
        protected HtmlInputHidden hdClassTypeId;
        protected HtmlInputHidden hdTrainTypeId;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load, Save and attendance handlers
        /// are attached before the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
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
            this.lbSave.Click += new System.EventHandler(this.Save);
            this.drpAttendee.SelectedIndexChanged += new System.EventHandler(this.drpAttendee_SelectedIndexChanged);
        }

        #endregion

        /// <summary>
        /// Runs on every request. Each part that is guarded by IsPostBack runs only on the first
        /// GET, so the values posted back by the user are not overwritten.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpTrainNoteEdit));
            // Cleared on every request so that an alert written by an earlier postback is not
            // emitted again.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                this.revEndTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置", "009039044526");
                this.revStartTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置", "009039044526");
                // Validator texts and the grade list are set only on the first load; after that
                // the controls' view state keeps them.
                this.revScore.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试分数应该为大于等于0小于1000的数字，小数位最多两位！", "009039044536");
                DataTable AllScoreGradeCode = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetScoreGradeCode();
                // The blank first item stands for "no grade": Save stores a null ExamCode when
                // index 0 is selected.
                this.ddlMarkCode.Items.Add("");
                foreach (DataRow row in AllScoreGradeCode.Rows)
                {
                    this.ddlMarkCode.Items.Add(new ListItem(row["Description"].ToString(), row["Code"].ToString()));
                }
                this.ddlMarkCode.SelectedIndex = 0;
            }
            // The extension-field control is configured on every request, before its OID is set
            // below or in Save.
            this.NoteEx.TableID = new Guid("FA535440-4B90-47DD-A48F-CD66C060EF9C"); //tblTrainHistory
            this.NoteEx.FirstColWidth = "140px";
            this.NoteEx.keyItemName = "TrainningNoteID";
            this.NoteEx.itemType = 5;
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工培训记录", "009039044513");
            if (!this.IsPostBack)
            {
                if (base.Request["tabid"] != null)
                {
                    this.hdTabID.Value = base.Request["tabid"];
                }
                this.hdSave.Value = base.Request["refresh"];
                // Without a noteid nothing is loaded and the drop-downs stay empty; a value that
                // is not a valid Guid makes new Guid throw here, outside any catch.
                if (Request["noteid"] != null && Request["noteid"] != string.Empty)
                {
                    this.NoteEx.OID = new Guid(Request["noteid"]);
                    this.noteid.Value = Request["noteid"];
                    // The lists must be filled before InitTrainNote, because it selects values in
                    // them; selecting a value that is not in a list throws.
                    this.InitdrpAttendee();
                    this.InitDrpStatus();
                    this.InitDrpIsPass();
                    this.InitdrpHasOrNo(this.drpHasCertificate);
                    this.InitdrpHasOrNo(this.drpHasContract);
                    this.InitTrainNote();
                    // View mode locks the editable controls. The Enabled = true lines are followed
                    // later by Enabled = false for the same controls, so the final state is
                    // disabled.
                    if (Request["flag"] == "view")
                    {
                        this.drpAttendee.Enabled = true;
                        this.drpStatus.Enabled = true;
                        this.drpReason.Enabled = false;
                        this.starttime.ReadOnly = true;
                        this.endtime.ReadOnly = true;
                        this.drpStatus.Enabled = false;
                        this.ddlMarkCode.Enabled = false;
                        this.drpIsPass.Enabled = false;
                        this.txtAppraisal.ReadOnly = true;
                        this.drpAttendee.Enabled = false;
                        this.txtMemo.ReadOnly = true;
                        this.vflag.Value = "view";//弹出框查看状态
                    }
                }
            }
        }
        /// <summary>
        /// Items are blank (-1), not passed (0) and passed (1); Save parses the selected value
        /// straight into IsPass, so the blank item saves -1.
        /// </summary>
        private void InitDrpIsPass()
        {
            this.drpIsPass.Items.Clear();
            this.drpIsPass.Items.Add(new ListItem("", "-1"));
            this.drpIsPass.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("未通过", "009039044494"), "0"));
            this.drpIsPass.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("通过", "009039044495"), "1"));
        }
        /// <summary>
        /// The values 0 and 1 are saved as OnBusiness. Save reads them only while the list is
        /// enabled.
        /// </summary>
        private void InitDrpReason()
        {
            this.drpReason.Items.Clear();
            this.drpReason.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("因公", "009039044496"), "0"));
            this.drpReason.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("因私", "009039044497"), "1"));
        }

        /// <summary>
        /// NoteStatus values 0, 1 and 2. InitTrainNote treats 2 as the completed state and enables
        /// attendance and status editing for it.
        /// </summary>
        private void InitDrpStatus()
        {
            this.drpStatus.Items.Clear();
            this.drpStatus.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("未开始", "009039044498"), "0"));
            this.drpStatus.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("进行中", "009039044499"), "1"));
            this.drpStatus.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("已完成", "009039044500"), "2"));
        }

        /// <summary>
        /// Value 0 is "no" and 1 is "yes"; drpAttendee_SelectedIndexChanged branches on exactly
        /// these two strings.
        /// </summary>
        private void InitdrpAttendee()
        {
            this.drpAttendee.Items.Clear();
            this.drpAttendee.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009039044502"), "0"));
            this.drpAttendee.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009039044501"), "1"));
        }

        /// <summary>
        /// Shared no/yes list for the certificate and contract flags, with values 0 and 1 that Save
        /// parses into HasCertificate and HasContract.
        /// </summary>
        private void InitdrpHasOrNo(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009039044502"), "0"));
            ddl.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009039044501"), "1"));
        }

        /// <summary>
        /// Loads the record by the noteid hidden value and copies the first row into the form; an
        /// empty result leaves every control untouched. Any exception, including a failed parse or
        /// a selected value that is not in a list, is caught and shown as a warning script.
        /// </summary>
        private void InitTrainNote()
        {
            try
            {
                DataTable dtNote = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote.GetEmpTrainNote(new Guid(this.noteid.Value.ToString()));
                if (dtNote.Rows.Count > 0)
                {
                    this.txtEmpName.Text = dtNote.Rows[0]["EmployeeName"].ToString();
                    this.txtPosition.Text = dtNote.Rows[0]["PositionName"].ToString();
                    this.txtActivityName.Text = dtNote.Rows[0]["ActivityName"].ToString();
                    if (!(dtNote.Rows[0]["RequireTimes"] is DBNull))
                    {
                        this.txtRTimes.Text = dtNote.Rows[0]["RequireTimes"].ToString();
                    }
                    if (!(dtNote.Rows[0]["RealTimes"] is DBNull))
                    {
                        this.txtRealTimes.Text = dtNote.Rows[0]["RealTimes"].ToString();
                    }
                    if (!(dtNote.Rows[0]["NoteStatus"] is DBNull))
                    {
                        // Setting SelectedValue to a value that is not in drpStatus throws, so
                        // NoteStatus must be 0, 1 or 2.
                        this.drpStatus.SelectedValue = dtNote.Rows[0]["NoteStatus"].ToString().Trim();
                        if (dtNote.Rows[0]["NoteStatus"].ToString().Trim() == "2")
                        {
                            this.drpAttendee.Enabled = true;
                            this.drpStatus.Enabled = true;
                            this.drpReason.Enabled = false;
                        }
                    }
                    // A null or default-Guid BaseTrainClassID counts as no train type; the name is
                    // looked up in the page culture, lower-cased.
                    if (!(dtNote.Rows[0]["BaseTrainClassID"] is DBNull) && dtNote.Rows[0]["BaseTrainClassID"].ToString() != new Guid().ToString())
                    {
                        this.txtTrainType.Text = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainClass.GetClassTrainTypeNameById(
                            new Guid(dtNote.Rows[0]["BaseTrainClassID"].ToString()), this.CultureName.ToLower());
                        this.hdTrainTypeId.Value = dtNote.Rows[0]["BaseTrainClassID"].ToString();
                    }
                    else
                    {
                        this.txtTrainType.Text = "";
                        // The empty branch stores default-Guid text here but an empty string for
                        // the class type below; Save accepts both forms.
                        this.hdTrainTypeId.Value = new Guid().ToString();
                    }
                    if (!(dtNote.Rows[0]["BaseTypeID"] is DBNull) && dtNote.Rows[0]["BaseTypeID"].ToString() != new Guid().ToString())
                    {
                        this.txtClassType.Text = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainClass.GetClassTypeNameById(
                            new Guid(dtNote.Rows[0]["BaseTypeID"].ToString()), this.CultureName.ToLower());
                        this.hdClassTypeId.Value = dtNote.Rows[0]["BaseTypeID"].ToString();
                    }
                    else
                    {
                        this.txtClassType.Text = "";
                        this.hdClassTypeId.Value = "";
                    }
                    this.txtClassCode.Text = dtNote.Rows[0]["ClassCode"].ToString();
                    this.txtClassName.Text = dtNote.Rows[0]["ClassName"].ToString();
                    this.txtClassTypeCode.Text = dtNote.Rows[0]["ClassTypeCode"].ToString();
                    this.txtClassTypeName.Text = dtNote.Rows[0]["ClassTypeName"].ToString();
                    if (!(dtNote.Rows[0]["TeacherID"] is DBNull))
                    {
                        this.hdTeacherID.Value = dtNote.Rows[0]["TeacherID"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ChannelID"] is DBNull))
                    {
                        this.hdChannelID.Value = dtNote.Rows[0]["ChannelID"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ClassContent"] is DBNull))
                    {
                        this.txtContent.Text = dtNote.Rows[0]["ClassContent"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ClassAim"] is DBNull))
                    {
                        this.txtPurpose.Text = dtNote.Rows[0]["ClassAim"].ToString();
                    }
                    if (!(dtNote.Rows[0]["WDate"] is DBNull))
                    {
                        // Date-only yyyy-MM-dd strings are what Save later joins with the time
                        // boxes and parses back.
                        this.hdWriteDate.Value = DateTime.Parse(dtNote.Rows[0]["WDate"].ToString()).Date.ToString("yyyy-MM-dd");
                    }
                    // Start date order of precedence: the record's own SDate; otherwise the class
                    // StartDate when no activity is linked (empty ActivityName), or else the
                    // activity's PlanStartTime. The time box shows H:mm, for example 9:05 for five
                    // past nine.
                    if (!(dtNote.Rows[0]["SDate"] is DBNull))
                    {
                        this.hdStartDate.Value = DateTime.Parse(dtNote.Rows[0]["SDate"].ToString()).ToString("yyyy-MM-dd");
                        this.starttime.Text = DateTime.Parse(dtNote.Rows[0]["SDate"].ToString()).ToString("H:mm");
                    }
                    else
                    {
                        if (dtNote.Rows[0]["ActivityName"].ToString() == "")
                        {
                            if (!(dtNote.Rows[0]["StartDate"] is DBNull))
                            {
                                this.hdStartDate.Value = DateTime.Parse(dtNote.Rows[0]["StartDate"].ToString()).ToString("yyyy-MM-dd");
                                this.starttime.Text = DateTime.Parse(dtNote.Rows[0]["StartDate"].ToString()).ToString("H:mm");
                            }
                        }
                        else//首先以活动计划中的时间为主
                        {
                            if (!(dtNote.Rows[0]["PlanStartTime"] is DBNull))
                            {
                                this.hdStartDate.Value = DateTime.Parse(dtNote.Rows[0]["PlanStartTime"].ToString()).ToString("yyyy-MM-dd");
                                this.starttime.Text = DateTime.Parse(dtNote.Rows[0]["PlanStartTime"].ToString()).ToString("H:mm");
                            }
                        }
                    }
                    // End date follows the same order as the start date: EDate, then EndDate
                    // without an activity or PlanEndTime with one.
                    if (!(dtNote.Rows[0]["EDate"] is DBNull))
                    {
                        this.hdEndDate.Value = DateTime.Parse(dtNote.Rows[0]["EDate"].ToString()).Date.ToString("yyyy-MM-dd");
                        this.endtime.Text = DateTime.Parse(dtNote.Rows[0]["EDate"].ToString()).ToString("H:mm");
                    }
                    else
                    {
                        if (dtNote.Rows[0]["ActivityName"].ToString() == "")
                        {
                            if (!(dtNote.Rows[0]["EndDate"] is DBNull))
                            {
                                this.hdEndDate.Value = DateTime.Parse(dtNote.Rows[0]["EndDate"].ToString()).Date.ToString("yyyy-MM-dd");
                                this.endtime.Text = DateTime.Parse(dtNote.Rows[0]["EndDate"].ToString()).ToString("H:mm");
                            }
                        }
                        else
                        {
                            if (!(dtNote.Rows[0]["PlanEndTime"] is DBNull))
                            {
                                this.hdEndDate.Value = DateTime.Parse(dtNote.Rows[0]["PlanEndTime"].ToString()).Date.ToString("yyyy-MM-dd");
                                this.endtime.Text = DateTime.Parse(dtNote.Rows[0]["PlanEndTime"].ToString()).ToString("H:mm");
                            }
                        }
                    }
                    // The flag strings are passed as they are; SetValueForDropList skips -1, and
                    // any other value must be 0 or 1 or the selection throws.
                    string HasContract = dtNote.Rows[0]["HasContract"].ToString();
                    string HasCertificate = dtNote.Rows[0]["HasCertificate"].ToString();
                    this.SetValueForDropList(this.drpHasContract, HasContract);
                    this.SetValueForDropList(this.drpHasCertificate, HasCertificate);
                    if (!(dtNote.Rows[0]["TrainAttendence"] is DBNull))
                    {
                        // Calling the change handler here also saves HasAttended for this record,
                        // so opening the page writes the stored attendance value back to the
                        // record.
                        this.drpAttendee.SelectedValue = dtNote.Rows[0]["TrainAttendence"].ToString();
                        this.drpAttendee_SelectedIndexChanged(null, null);
                    }
                    if (!(dtNote.Rows[0]["TrainCost"] is DBNull))
                    {
                        this.txtTrainCost.Text = dtNote.Rows[0]["TrainCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["Remark"] is DBNull))
                    {
                        this.txtMemo.Text = dtNote.Rows[0]["Remark"].ToString();
                    }
                    if (!(dtNote.Rows[0]["AbilityAppraisal"] is DBNull))
                    {
                        this.txtAppraisal.Text = dtNote.Rows[0]["AbilityAppraisal"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TrainNoteDate"] is DBNull))
                    {
                        this.hdNoteLogTime.Value = DateTime.Parse(dtNote.Rows[0]["TrainNoteDate"].ToString()).Date.ToString();
                    }
                    if (!(dtNote.Rows[0]["TrainNote"] is DBNull))
                    {
                        this.txtNote.Text = dtNote.Rows[0]["TrainNote"].ToString();
                    }
                    // In both branches the reason list is rebuilt, because the handler call above
                    // clears it when attendance is 0. The stored OnBusiness is then shown,
                    // disabled when the employee did not attend.
                    if (dtNote.Rows[0]["TrainAttendence"].ToString() == "1")
                    {
                        this.InitDrpReason();
                        this.drpReason.SelectedValue = dtNote.Rows[0]["OnBusiness"].ToString();
                        this.txtRealTimes.ReadOnly = false;
                    }
                    else
                    {
                        this.InitDrpReason();
                        this.drpReason.Enabled = false;
                        this.txtRealTimes.ReadOnly = false;
                        this.drpReason.SelectedValue = dtNote.Rows[0]["OnBusiness"].ToString();
                    }

                    if (!(dtNote.Rows[0]["TrainAttendenceRecord"] is DBNull))
                    {
                        this.txtAttendRecord.Text = dtNote.Rows[0]["TrainAttendenceRecord"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TrainAttendenceRemark"] is DBNull))
                    {
                        this.txtAttendMemo.Text = dtNote.Rows[0]["TrainAttendenceRemark"].ToString();
                    }
                    // Without an exam paper no grade is preselected. With one, the paper name and
                    // exam class id are kept so that Save can update the exam class.
                    if (dtNote.Rows[0]["ExamPaperName"] is DBNull)
                    {
                        this.ddlMarkCode.SelectedIndex = 0;
                    }
                    else
                    {
                        this.txtExam.Text = dtNote.Rows[0]["ExamPaperName"].ToString();
                        this.hdExamClassID.Value = dtNote.Rows[0]["ExamClassID"].ToString();
                    }

                    if (!(dtNote.Rows[0]["ExamMark"] is DBNull))
                    {
                        this.txtExamScore.Text = dtNote.Rows[0]["ExamMark"].ToString();
                    }

                    if (dtNote.Rows[0]["ExamMarkGrade"] is DBNull)
                    {
                        this.ddlMarkCode.SelectedIndex = 0;
                    }
                    else
                    {
                        // Finds the grade item whose trimmed value equals the stored grade code;
                        // if none matches, the earlier selection stays in place.
                        for (int i = 0; i < this.ddlMarkCode.Items.Count; i++)
                        {
                            if (this.ddlMarkCode.Items[i].Value.Trim() == dtNote.Rows[0]["ExamMarkGrade"].ToString().Trim())
                            {
                                this.ddlMarkCode.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // Rebuilt here so that the pass value is selected in a known item set: a null
                    // IsPass picks the blank item (-1).
                    this.InitDrpIsPass();
                    if (dtNote.Rows[0]["IsPass"] is DBNull)
                    {
                        this.drpIsPass.SelectedIndex = 0;
                    }
                    else
                    {
                        string pass = dtNote.Rows[0]["IsPass"].ToString();
                        // IsPass must trim to -1, 0 or 1, or the selection throws.
                        this.drpIsPass.SelectedValue = pass.Trim();

                    }
                    if (!(dtNote.Rows[0]["ClassHours"] is DBNull))
                    {
                        this.txtClassHours.Text = dtNote.Rows[0]["ClassHours"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TrainPlace"] is DBNull))
                    {
                        this.txtTrainPlace.Text = dtNote.Rows[0]["TrainPlace"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TeacherCost"] is DBNull))
                    {
                        this.txtTeacherCost.Text = dtNote.Rows[0]["TeacherCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["MaterialCost"] is DBNull))
                    {
                        this.txtMaterialCost.Text = dtNote.Rows[0]["MaterialCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["MachineCost"] is DBNull))
                    {
                        this.txtMachineCost.Text = dtNote.Rows[0]["MachineCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["PlaceCost"] is DBNull))
                    {
                        this.txtPlaceCost.Text = dtNote.Rows[0]["PlaceCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["StationeryCost"] is DBNull))
                    {
                        this.txtStationeryCost.Text = dtNote.Rows[0]["StationeryCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["BusinessCost"] is DBNull))
                    {
                        this.txtBusinessCost.Text = dtNote.Rows[0]["BusinessCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["EateryCost"] is DBNull))
                    {
                        this.txtEaterCost.Text = dtNote.Rows[0]["EateryCost"].ToString();
                    }
                    if (!(dtNote.Rows[0]["OtherCost"] is DBNull))
                    {
                        this.txtOtherCost.Text = dtNote.Rows[0]["OtherCost"].ToString();
                    }
                    // These dates are shown in the server culture's short date format; they are
                    // display-only and Save never reads them back.
                    if (!(dtNote.Rows[0]["EnterDate"] is DBNull))
                    {
                        this.txtEnter.Text = DateTime.Parse(dtNote.Rows[0]["EnterDate"].ToString()).ToShortDateString();
                    }
                    if (!(dtNote.Rows[0]["InPositiondate"] is DBNull))
                    {
                        this.txtInPos.Text = DateTime.Parse(dtNote.Rows[0]["InPositiondate"].ToString()).ToShortDateString();
                    }
                    if (!(dtNote.Rows[0]["JobName"] is DBNull))
                    {
                        this.txtJob.Text = dtNote.Rows[0]["JobName"].ToString();
                    }
                    if (!(dtNote.Rows[0]["JobCategotyName"] is DBNull))
                    {
                        this.txtJobType.Text = dtNote.Rows[0]["JobCategotyName"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ActivityStatus"] is DBNull))
                    {
                        this.txtActivityStatus.Text = dtNote.Rows[0]["ActivityStatus"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TeacherCode"] is DBNull))
                    {
                        this.txtTeacherCode.Text = dtNote.Rows[0]["TeacherCode"].ToString();
                    }
                    if (!(dtNote.Rows[0]["TeacherName"] is DBNull))
                    {
                        this.txtTeacherName.Text = dtNote.Rows[0]["TeacherName"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ChannelName"] is DBNull))
                    {
                        this.txtChannelName.Text = dtNote.Rows[0]["ChannelName"].ToString();
                    }
                    if (!(dtNote.Rows[0]["ChannelTypeName"] is DBNull))
                    {
                        this.txtChannelTypeName.Text = dtNote.Rows[0]["ChannelTypeName"].ToString();
                    }
                    this.txtUnit.Text = dtNote.Rows[0]["UnitName"].ToString();
                    this.txtEmpType.Text = dtNote.Rows[0]["EmpType"].ToString();
                }
            }
            catch (Exception exp)
            {
                // A fresh Guid key lets every failure register its own script block instead of
                // being dropped as a duplicate key.
                this.Page.RegisterClientScriptBlock(
                    Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败!", "009039044445"), exp.Message));
            }
        }
        /// <summary>
        /// A flag of -1 leaves the list's current selection, the first item 0 after InitdrpHasOrNo,
        /// in place; any other value is selected as given.
        /// </summary>
        private void SetValueForDropList(DropDownList ddl, string flag)
        {
            if (flag != "-1")
            {
                ddl.SelectedValue = flag;
            }
        }

        /// <summary>
        /// Click handler of lbSave. It gathers the form into an EmpTrainNote, validates and saves;
        /// each failed check writes a client alert into ltscript and returns before anything is
        /// written to the record.
        /// </summary>
        private void Save(object sender, System.EventArgs e)
        {
            try
            {
                #region 计算培训费用
                // Reads the attendance value from the list; it is 0 or 1 whenever the list was
                // filled by InitdrpAttendee.
                int att = int.Parse(this.drpAttendee.SelectedItem.Value.ToString());
                string remark = this.txtMemo.Text.ToString();
                string appraisal = this.txtAppraisal.Text.ToString();
                decimal cost = 0;
                decimal teachercost = 0;
                decimal materialcost = 0;
                decimal machinecost = 0;
                decimal placecost = 0;
                decimal stationerycost = 0;
                decimal eatcost = 0;
                decimal businesscost = 0;
                decimal othercost = 0;

                // The breakdown costs are read only when the total training cost is filled in.
                // With an empty total, all nine amounts are saved as 0 even if breakdown boxes
                // hold values; with a total of 500 and only a teacher cost of 300, the other seven
                // stay 0.
                if (this.txtTrainCost.Text.Trim() != "")
                {
                    cost = decimal.Parse(this.txtTrainCost.Text.Trim());
                    if (this.txtTeacherCost.Text.Trim() != "")
                    {
                        teachercost = decimal.Parse(this.txtTeacherCost.Text.Trim());
                    }
                    if (this.txtPlaceCost.Text.Trim() != "")
                    {
                        placecost = decimal.Parse(this.txtPlaceCost.Text.Trim());
                    }
                    if (this.txtMaterialCost.Text.Trim() != "")
                    {
                        materialcost = decimal.Parse(this.txtMaterialCost.Text.Trim());
                    }
                    if (this.txtMachineCost.Text.Trim() != "")
                    {
                        machinecost = decimal.Parse(this.txtMachineCost.Text.Trim());
                    }
                    if (this.txtStationeryCost.Text.Trim() != "")
                    {
                        stationerycost = decimal.Parse(this.txtStationeryCost.Text.Trim());
                    }
                    if (this.txtEaterCost.Text.Trim() != "")
                    {
                        eatcost = decimal.Parse(this.txtEaterCost.Text.Trim());
                    }
                    if (this.txtBusinessCost.Text.Trim() != "")
                    {
                        businesscost = decimal.Parse(this.txtBusinessCost.Text.Trim());
                    }
                    if (this.txtOtherCost.Text.Trim() != "")
                    {
                        othercost = decimal.Parse(this.txtOtherCost.Text.Trim());
                    }
                }
                #endregion

                #region 保存实际参加日期和时间并判断是否有效
                // Rebuilds each DateTime from the hidden date and the H:mm time box, for example
                // yyyy-MM-dd plus a space plus 9:05. An empty or malformed part makes
                // DateTime.Parse throw, which the catch turns into a warning.
                DateTime begintime = DateTime.Parse(this.hdStartDate.Value + " " + this.starttime.Text);
                DateTime endtime = DateTime.Parse(this.hdEndDate.Value + " " + this.endtime.Text);
                // Equal start and end times are rejected as well, so the end must be strictly
                // later.
                if (begintime >= endtime)
                {
                    this.ltscript.Text = "alert('" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期时间要大于开始日期时间！", "009039044577") + "')";
                    return;
                }
                #endregion

                int status = int.Parse(this.drpStatus.SelectedItem.Value.Trim());
                Guid trainTypeId = this.hdTrainTypeId.Value.Trim() == "" ? Guid.Empty : new Guid(this.hdTrainTypeId.Value.Trim());
                Guid classTypeId = this.hdClassTypeId.Value.Trim() == "" ? Guid.Empty : new Guid(this.hdClassTypeId.Value.Trim());
                string attrecord = this.txtAttendRecord.Text.ToString();
                string attmemo = this.txtAttendMemo.Text.ToString();
                // The record is built from the stored id; its employee and class ids are what
                // IsEmpHasClassNote uses below.
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote trainNote = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote(new Guid(this.noteid.Value));
                trainNote.IsPass = int.Parse(this.drpIsPass.SelectedItem.Value.ToString().Trim());
                // The exam class is saved here, before the attendance-count and duplicate checks
                // below, so an early return from those checks does not undo this write.
                if (hdExamClassID.Value != null && hdExamClassID.Value != string.Empty)
                {
                    int pass = int.Parse(this.drpIsPass.SelectedItem.Value.ToString().Trim());
                    Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ExamClass examclass = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ExamClass(new Guid(this.hdExamClassID.Value));
                    examclass.IsPass = pass;
                    examclass.Save();
                }

                trainNote.HasCertificate = int.Parse(this.drpHasCertificate.SelectedValue);
                trainNote.HasContract = int.Parse(this.drpHasContract.SelectedValue);
                trainNote.HasAttended = att;
                trainNote.StartDate = begintime;
                // WriteDate is changed only when the record had a WDate when it was loaded.
                if (this.hdWriteDate.Value != "")
                {
                    trainNote.WriteDate = DateTime.Parse(this.hdWriteDate.Value);
                }
                if (this.txtExam.Text.Trim().Length > 0)
                {
                    trainNote.ExamPaperName = this.txtExam.Text.Trim();
                }
                trainNote.TrainType = trainTypeId;
                trainNote.ClassType = classTypeId;
                trainNote.EndDate = endtime;
                trainNote.Remark = remark;
                trainNote.AbilityAppraisal = appraisal;
                trainNote.TrainCost = cost;
                trainNote.TeacherCost = teachercost;
                trainNote.PlaceCost = placecost;
                trainNote.MaterialCost = materialcost;
                trainNote.MachineCost = machinecost;
                trainNote.StationeryCost = stationerycost;
                trainNote.EateryCost = eatcost;
                trainNote.BusinessCost = businesscost;
                trainNote.OtherCost = othercost;
                trainNote.NoteStatus = status;
                trainNote.TrainPlace = this.txtTrainPlace.Text;
                trainNote.AttendRecord = attrecord;
                trainNote.AttendMemo = attmemo;
                // Both counts must be filled for the check to run. For example, RealTimes 5
                // against RequireTimes 4 shows the alert and stops the save; 4 against 4 passes.
                if (this.txtRealTimes.Text.Trim() != "" && this.txtRTimes.Text.Trim() != "" &&
                    int.Parse(this.txtRealTimes.Text.Trim()) > int.Parse(this.txtRTimes.Text.Trim()))
                {
                    this.ltscript.Text = "alert('" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际出勤次数不能大于应出勤次数！", "009039044578") + "');";
                    return;
                }

                if (this.txtClassHours.Text.Trim() != "")
                {
                    trainNote.ClassHours = decimal.Parse(this.txtClassHours.Text.Trim());
                }
                if (this.txtRealTimes.Text.Trim() != "")
                {
                    trainNote.RealTimes = int.Parse(this.txtRealTimes.Text.Trim());
                }
                if (this.txtRTimes.Text.Trim() != "")
                {
                    trainNote.RequireTimes = int.Parse(this.txtRTimes.Text.Trim());
                }
                if (this.hdTeacherID.Value != "")
                {
                    trainNote.TeacherID = new Guid(this.hdTeacherID.Value);
                }
                if (this.hdChannelID.Value != "")
                {
                    trainNote.ChannelID = new Guid(this.hdChannelID.Value);
                }
                int reason = 0;
                // OnBusiness is written only while the reason list is enabled, that is when
                // attendance is 1; otherwise the record's reason is left as it was.
                if (this.drpReason.Enabled)
                {
                    reason = int.Parse(this.drpReason.SelectedItem.Value.Trim());
                    trainNote.OnBusiness = reason;
                }
                if (this.txtExamScore.Text.Trim() != "")
                {
                    trainNote.ExamPoint = decimal.Parse(this.txtExamScore.Text.Trim());
                }
                // Index 0 is the blank item added in Page_Load, so selecting it clears the grade
                // code.
                if (this.ddlMarkCode.SelectedIndex > 0)
                {
                    trainNote.ExamCode = this.ddlMarkCode.SelectedValue;
                }
                else
                {
                    trainNote.ExamCode = null;
                }
                // Rejects the save when the check finds a conflicting note for the same employee,
                // class and period (the note's own id is passed in); the page script f_AlertMess
                // shows the message.
                if (Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote.IsEmpHasClassNote(trainNote.ID, trainNote.EmployeeID,
                    trainNote.ClassID, trainNote.StartDate, trainNote.EndDate))
                {
                    this.ltscript.Text = "f_AlertMess();";
                    return;
                }
                // The record is saved first; the extension fields are then saved against its ID,
                // so they always follow the main save.
                trainNote.Save();
                //保存弹性域
                this.NoteEx.OID = trainNote.ID;
                this.NoteEx.Save();

                //刷新列表头
                string currentURL = Request.RawUrl;
                // A refresh flag is appended, so the URL always contains ? after this point, and
                // the & used for tabid below is valid.
                if (currentURL.IndexOf("?") > -1)
                    currentURL += "&refresh=true";
                else
                    currentURL += "?refresh=true";
                // Adds tabid when it is absent. Otherwise it replaces the value up to the next &:
                // for ...?noteid=x&tabid=2&refresh=true with hdTabID 5 the result is
                // ...?noteid=x&tabid=5&refresh=true.
                int j = currentURL.IndexOf("tabid");
                if (j == -1)
                {
                    currentURL = currentURL + "&tabid=" + this.hdTabID.Value;
                }
                else
                {
                    int k = currentURL.IndexOf("&", j);
                    currentURL = currentURL.Substring(0, j) + "tabid=" + this.hdTabID.Value + (k == -1 ? "" : currentURL.Substring(k));
                }
                // Redirects the browser to the rebuilt URL, so the form is reloaded as a fresh GET
                // with the saved values.
                Response.Redirect(currentURL);

                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009039044259") + "')";
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(
                    Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
            }
        }

        /// <summary>
        /// Fired by the attendance list and also called directly from InitTrainNote. Value 0 clears
        /// and disables the reason list, and 1 fills and enables it. Both values at once save
        /// HasAttended on a separate EmpTrainNote loaded from noteid, independently of the Save
        /// button; any other value does nothing.
        /// </summary>
        protected void drpAttendee_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string value = this.drpAttendee.SelectedItem.Value.Trim();
            if (value == "0")
            {
                this.drpReason.Items.Clear();
                this.drpReason.Enabled = false;
                this.txtRealTimes.ReadOnly = false;
                this.txtRTimes.ReadOnly = false;
                // Only the "no" branch re-enables the status list; the "yes" branch leaves it in
                // its current state.
                this.drpStatus.Enabled = true;
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote empNote = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote(new Guid(this.noteid.Value));
                empNote.HasAttended = 0;
                empNote.Save();
            }

            if (value == "1")
            {
                this.InitDrpReason();
                this.drpReason.Enabled = true;
                this.txtRealTimes.ReadOnly = false;
                this.txtRTimes.ReadOnly = false;
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote empNote = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.EmpTrainNote(new Guid(this.noteid.Value));
                empNote.HasAttended = 1;
                empNote.Save();
            }
        }
    }
}
