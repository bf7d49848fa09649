/*
 * Backs a dialog page that edits one detail record of a recruitment applicant through an
 * OrganizationalSingletonInputControl and then rewrites a text summary stored on the applicant.
 * Page_Init wires the handlers, and Page_Load copies TableID and ApplicantID from the query string
 * into the control and two hidden fields. lbsave_Click passes dosave to RunInTransaction.Run.
 * dosave saves the control, then SaveToBaseinfo picks a detail table by its id, reads back every
 * row of that applicant and writes them as one backslash-separated string through an Applicant
 * update method. Results reach the browser as script in ltscript, and a session flag carries the
 * continued state across requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Global;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using System.Text;

namespace HrWebUIV92.RCManage
{
    public class ApplicantMultInputEdit : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl singletoninput;
        /// <summary>
        /// Its checked state decides whether lbsave_Click closes the dialog with 'true' or with
        /// 'continue'; Page_Load hides it when a RowId is present.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox continueflag;
        protected System.Web.UI.WebControls.Label SuccessMsg;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyFrame1;
        /// <summary>
        /// These hold the raw ApplicantID and TableID query values so that dosave can read the
        /// applicant and choose the summary case on the save postback.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden happlicantid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden htableid;

        public string tagName = "";
        /// <summary>
        /// Parsed from the TableID query value in Page_Load on every request and handed to
        /// singletoninput.
        /// </summary>
        protected System.Guid tableid;
        /// <summary>
        /// Starts as "false" and becomes "true" at the start of lbsave_Click, before the save is
        /// tried, so it is "true" whether or not the save succeeds.
        /// </summary>
        protected string submit="false";

        /// <summary>
        /// Page_Init is hooked from the constructor instead of by overriding OnInit. Page_Init
        /// calls InitializeComponent, which attaches Page_Load and lbsave_Click, so without this
        /// hookup neither handler would run.
        /// </summary>
        public ApplicantMultInputEdit()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        /// <summary>
        /// Stored in Session under "continued", so the value outlives this request and is seen by
        /// later requests in the same session. The getter returns "false" when the entry is missing
        /// or empty and otherwise returns the stored string unchanged; in this class only
        /// lbsave_Click sets it, to "true".
        /// </summary>
        protected string continued
        {
            get
            {
                if (Session["continued"] != null && Session["continued"].ToString() != string.Empty)
                {
                    return Session["continued"].ToString();
                }
                return "false";
            }
            set
            {
                Session["continued"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ApplicantMultInputEdit));

            //连续添加
            this.continueflag.Text = HRResource.GetResource("连续添加", "009039044254");
            // bool.Parse accepts only "true" or "false" in any letter case, so the session value
            // must be one of those. Once a continued save has stored "true", later loads in that
            // session show the success text.
            if (bool.Parse(continued) == true)
            {
                //主要是区分错误信息
                this.SuccessMsg.Text = HRResource.GetResource("保存成功！", "009039045418");
            }
            //如果为修改状态，不连续添加，如果为新增状态则连续添加
            if (Request["RowId"] != null && Request["RowId"] != string.Empty)
            {
                this.continueflag.Visible = false;
            }
            // Page_Load has no IsPostBack check, so the ids are read and the control is configured
            // again on every request, including the save postback. TableID and ApplicantID must
            // both be GUID strings, because new Guid throws on a null or malformed value.
            tableid = new Guid(this.Request.QueryString["TableID"]);
            htableid.Value = this.Request.QueryString["TableID"];
            happlicantid.Value = this.Request.QueryString["ApplicantID"];
            this.singletoninput.TableID = tableid;
            this.singletoninput.keyItemName = "ApplicantID";
            this.singletoninput.itemType = 4;
            this.singletoninput.OID = new Guid(this.Request.QueryString["ApplicantID"]);
            this.singletoninput.FirstColWidth = "121px";
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_sure_1.Text = HRResource.GetResource("确定", "009039044261");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009039044262");
        }

        /// <summary>
        /// Builds the client script that reports the outcome: on success it closes the dialog with
        /// a return value, and on failure it shows an alert.
        /// </summary>
        private void lbsave_Click(object sender, EventArgs e)
        {
            this.submit = "true";
            try
            {
                // dosave is passed to RunInTransaction.Run as a delegate. Anything thrown out of
                // Run, from the control save or from a summary update, goes to the catch below,
                // and then no close script is written.
                RunInTransaction runTransaction = new RunInTransaction();
                RunInTransactionDelegate deleg = new RunInTransactionDelegate(dosave);
                runTransaction.Run(deleg);
                // On success the script sets m_dictReturn and closes the window: 'true' for a
                // plain save and 'continue' when continueflag is checked. Only the continue path
                // sets the session flag.
                if (this.continueflag.Checked == false)
                {
                    this.ltscript.Text = "m_dictReturn ='true';window.close();";
                }
                else
                {
                    this.ltscript.Text = "m_dictReturn='continue';window.close();";
                    this.continued = "true";
                }
            }
            catch (Exception ex)
            {
                // The alert shows the exception message followed by a localized resource text. The
                // message goes through JsStringEncode so quotes, backslashes or line breaks in it
                // cannot end the script string. For the "en" culture a space separates the two
                // parts; for other cultures they run together.
                if (this.CultureName.ToLower() == "en")
                {
                    this.ltscript.Text = "alert(\"" + JsStringEncode(ex.Message) + " " + HRResource.GetResource("不能为空.", "009039046625") + "\");";
                }
                else
                {
                    this.ltscript.Text = "alert(\"" + JsStringEncode(ex.Message) + HRResource.GetResource("不能为空.", "009039046625") + "\");";
                }

                // When the session flag is already "true" from an earlier continued save,
                // m_dictReturn=true is appended after the alert.
                if (this.continued == "true")
                {
                    this.ltscript.Text += "m_dictReturn=true;";
                }
            }
        }

        private static string JsStringEncode(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == ',' || c == ':' || c == '-' || c == '_')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Saves the control's record first and only then rebuilds the summary, so the summary is
        /// built from rows read after that save. If the control save throws, no summary is written.
        /// </summary>
        private void dosave()
        {
            this.singletoninput.Save();
            this.SaveToBaseinfo(htableid.Value.ToString(), happlicantid.Value.ToString());
        }
        #region 保存到相应IT明细
        /// <summary>
        /// 保存到相应IT明细
        /// </summary>
        /// <param name="tableid">表单Id</param>
        /// <param name="applicantid">简历Id</param>
        private void SaveToBaseinfo(string tableid, string applicantid)
        {
            // Compares the TableID text exactly and case-sensitively with upper-case GUID strings,
            // so an id in another letter case, or a table that is not listed, matches no case and
            // nothing is written. Each case reads all of the applicant's rows for one detail table
            // and builds one entry per row, ending every entry, the last included, with a
            // backslash. It then hands the whole string to an Applicant update method; with no
            // rows an empty string is still passed on.
            switch (tableid)
            {

                //最高学历
                case "21679441-71B8-4ED9-97B9-B48EE2A705F8":
                    // Before the course summary, the first row from GetHighDiploma supplies
                    // school, speciality code and diploma code. UpdateEducourseFileds takes them
                    // in the order school, diploma, speciality, and the call is skipped when there
                    // are no rows.
                    System.Data.DataTable highDiploma = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetHighDiploma(applicantid);
                    if (highDiploma.Rows.Count > 0)
                    {
                        string graduateschool= highDiploma.Rows[0]["graduateschool"].ToString();
                        string specialitycode=highDiploma.Rows[0]["specialitycode"].ToString();
                        string diplomacode=highDiploma.Rows[0]["diplomacode"].ToString();
                        Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateEducourseFileds(graduateschool, diplomacode, specialitycode, applicantid);
                    }
                    System.Data.DataTable dtedu = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantEduCourse(new Guid(applicantid));
                    StringBuilder edocourses = new StringBuilder();
                    for (int i = 0; i < dtedu.Rows.Count; i++)
                    {
                        // Each entry starts with begindate and "--", then the end. A DBNull
                        // enddate is written as a localized resource text, and any other enddate
                        // must be a DateTime because of the cast. For example begin B, no end,
                        // school S, empty speciality and diploma D gives "B--<text> S D\".
                        edocourses.Append(dtedu.Rows[i]["begindate"].ToString() + "--");
                        edocourses.Append(dtedu.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtedu.Rows[i]["enddate"]).ToShortDateString());
                        // Optional columns are compared after ToString, so a DBNull value becomes
                        // an empty string and is skipped like empty text; each column that is kept
                        // gets a leading space.
                        if (dtedu.Rows[i]["graduateschool"].ToString() != "")
                        {
                            edocourses.Append(" " + dtedu.Rows[i]["graduateschool"].ToString());
                        }
                        if (dtedu.Rows[i]["Speciality"].ToString() != "")
                        {
                            edocourses.Append(" " + dtedu.Rows[i]["Speciality"].ToString());
                        }
                        if (dtedu.Rows[i]["Diploma"].ToString() != "")
                        {
                            edocourses.Append(" " + dtedu.Rows[i]["Diploma"].ToString());
                        }

                        if (dtedu.Rows[i]["SpecialityDesc"].ToString() != "")
                        {
                            edocourses.Append(" " + dtedu.Rows[i]["SpecialityDesc"].ToString());
                        }
                        edocourses.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateEducourseField(edocourses.ToString(), applicantid);
                    break;
                //个人培训经历
                case "8913DA06-BE95-4D85-81F5-EB2D3CE53D50":
                    // Same entry layout as the education case over the training rows: dates, then
                    // organization, place, courses and certificate, in that order.
                    System.Data.DataTable dtt = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantTrainingCourse(new Guid(applicantid));
                    StringBuilder trainingcourse = new StringBuilder();
                    for (int i = 0; i < dtt.Rows.Count; i++)
                    {
                        trainingcourse.Append(dtt.Rows[i]["begindate"].ToString() + "--");
                        trainingcourse.Append(dtt.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtt.Rows[i]["enddate"]).ToShortDateString());
                        if (dtt.Rows[i]["organization"].ToString() != "")
                        {
                            trainingcourse.Append(" " + dtt.Rows[i]["organization"].ToString());
                        }
                        if (dtt.Rows[i]["place"].ToString() != "")
                        {
                            trainingcourse.Append(" " + dtt.Rows[i]["place"].ToString());
                        }
                        if (dtt.Rows[i]["courses"].ToString() != "")
                        {
                            trainingcourse.Append(" " + dtt.Rows[i]["courses"].ToString());
                        }
                        if (dtt.Rows[i]["certificate"].ToString() != "")
                        {
                            trainingcourse.Append(" " + dtt.Rows[i]["certificate"].ToString());
                        }

                        if (dtt.Rows[i]["detaildesc"].ToString() != "")
                        {
                            trainingcourse.Append(dtt.Rows[i]["detaildesc"].ToString());
                        }
                        trainingcourse.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateTrainingField(trainingcourse.ToString(), applicantid);
                    break;
                //项目经验
                case "6DEFE3FF-1F6E-477E-B89C-A86A9F1C5BE7":
                    // Same entry layout over the project rows; the order of the blocks below is
                    // the order of the parts in the stored text.
                    System.Data.DataTable dtp = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantPrjExperience(new Guid(applicantid));
                    StringBuilder prjEx = new StringBuilder();
                    for (int i = 0; i < dtp.Rows.Count; i++)
                    {
                        prjEx.Append(dtp.Rows[i]["begindate"].ToString() + "--");
                        prjEx.Append(dtp.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtp.Rows[i]["enddate"]).ToShortDateString());
                        if (dtp.Rows[i]["projectname"].ToString() != "")
                        {
                            prjEx.Append(" " + dtp.Rows[i]["projectname"].ToString());
                        }
                        if (dtp.Rows[i]["softwareenv"].ToString() != "")
                        {
                            prjEx.Append(" " + dtp.Rows[i]["softwareenv"].ToString());
                        }
                        if (dtp.Rows[i]["hardwareenv"].ToString() != "")
                        {
                            prjEx.Append(" " + dtp.Rows[i]["hardwareenv"].ToString());
                        }
                        if (dtp.Rows[i]["devtools"].ToString() != "")
                        {
                            prjEx.Append(" " + dtp.Rows[i]["devtools"].ToString());
                        }
                        if (dtp.Rows[i]["projectdesc"].ToString() != "")
                        {
                            prjEx.Append(" " + dtp.Rows[i]["projectdesc"].ToString());
                        }
                        if (dtp.Rows[i]["dutydesc"].ToString() != "")
                        {
                            prjEx.Append(dtp.Rows[i]["dutydesc"].ToString());
                        }
                        prjEx.Append(@"\");
                    }
                    //结果集开始日栏位为:begindate 结束日栏位为:enddate 其它项目分别为:projectname(项目名称) softwareenv(软件环境) hardwareenv(硬件环境) devtools(开发工具) projectdesc(项目描述) dutydesc(个人职责描述)
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateProjectField(prjEx.ToString(), applicantid);
                    break;
                //工作经历
                case "80D96740-BC6D-4D33-AB9F-7000CB49FF04":
                    // Same layout over the work rows, with ten optional columns after the dates,
                    // written in the order they are read here, so moving a block changes the
                    // stored text.
                    System.Data.DataTable dtw = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantWorkCourse(new Guid(applicantid));
                    StringBuilder workcourse = new StringBuilder();
                    for (int i = 0; i < dtw.Rows.Count; i++)
                    {
                        workcourse.Append(dtw.Rows[i]["begindate"].ToString() + "--");
                        workcourse.Append(dtw.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtw.Rows[i]["enddate"]).ToShortDateString());
                        if (dtw.Rows[i]["companyname"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["companyname"].ToString());
                        }
                        if (dtw.Rows[i]["tradename"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["tradename"].ToString());
                        }
                        if (dtw.Rows[i]["deptname"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["deptname"].ToString());
                        }
                        if (dtw.Rows[i]["position"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["position"].ToString());
                        }

                        if (dtw.Rows[i]["positiondesc"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["positiondesc"].ToString());
                        }
                        if (dtw.Rows[i]["reporttarget"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["reporttarget"].ToString());
                        }
                        if (dtw.Rows[i]["underingempcount"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["underingempcount"].ToString());
                        }
                        if (dtw.Rows[i]["attestor"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["attestor"].ToString());
                        }
                        //工作业绩
                        if (dtw.Rows[i]["achievement"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["achievement"].ToString());
                        }

                        if (dtw.Rows[i]["dimissionreason"].ToString() != "")
                        {
                            workcourse.Append(" " + dtw.Rows[i]["dimissionreason"].ToString());
                        }
                        workcourse.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateWorkCourseField(workcourse.ToString(), applicantid);
                    break;
                //个人擅长技能记录
                case "FB5CED21-9081-42C2-B864-61B760DE8C66":
                    // Skill entries have no dates: skill comes first with no leading space, then
                    // grade and duration with one. For example skill S, grade G and duration D
                    // give "S G D\", and an empty skill makes the entry start with a space.
                    System.Data.DataTable dts = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantITSkills(new Guid(applicantid));
                    StringBuilder skilldesc = new StringBuilder();
                    for (int i = 0; i < dts.Rows.Count; i++)
                    {
                        if (dts.Rows[i]["skill"].ToString() != "")
                        {
                            skilldesc.Append(dts.Rows[i]["skill"].ToString());
                        }
                        if (dts.Rows[i]["skillgrade"].ToString() != "")
                        {
                            skilldesc.Append(" " + dts.Rows[i]["skillgrade"].ToString());
                        }
                        if (dts.Rows[i]["duration"].ToString() != "")
                        {
                            skilldesc.Append(" " + dts.Rows[i]["duration"].ToString());
                        }
                        skilldesc.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateSkillField(skilldesc.ToString(), applicantid);
                    break;
                //取得资格证书
                case "92E075DD-DA87-417C-B4F3-07535D49877D":
                    System.Data.DataTable dtc = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantCertificates(new Guid(applicantid));
                    StringBuilder certificate = new StringBuilder();
                    for (int i = 0; i < dtc.Rows.Count; i++)
                    {
                        // The gain date and its "--" are written only when gaindate is non-empty,
                        // so a row with certificate C and score P but no date gives " C P\".
                        if (dtc.Rows[i]["gaindate"].ToString() != "")
                        {
                            certificate.Append(dtc.Rows[i]["gaindate"].ToString() + "--");
                        }
                        if (dtc.Rows[i]["Certificate"].ToString() != "")
                        {
                            certificate.Append(" " + dtc.Rows[i]["Certificate"].ToString());
                        }
                        if (dtc.Rows[i]["score"].ToString() != "")
                        {
                            certificate.Append(" " + dtc.Rows[i]["score"].ToString());
                        }
                        certificate.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateCertificateField(certificate.ToString(), applicantid);
                    break;
                //语言能力
                case "D8CEB032-97A4-4D9A-AC2C-DF07BAC9C73E":
                    System.Data.DataTable dtl = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicantLanguageAbility(new Guid(applicantid));
                    StringBuilder language = new StringBuilder();
                    for (int i = 0; i < dtl.Rows.Count; i++)
                    {
                        // Both language columns are appended with no emptiness check, so a row
                        // with language L and an empty ability still gives "L \".
                        language.Append(dtl.Rows[i]["language"].ToString());
                        language.Append(" " + dtl.Rows[i]["LanguageAbility"].ToString());
                        language.Append(@"\");
                    }
                    Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.UpdateLanguageField(language.ToString(), applicantid);
                    break;
            }
        }
        #endregion
    }
}
