/*
 * Shows the rows of one multi-row table for an applicant through
 * OrganizationalMultiInputShowControl, with the table and applicant chosen by the TableID and
 * ApplicantID query values. The constructor hooks Page_Init, which wires the button handlers and
 * Page_Load. Page_Load then hands the table ID, applicant ID and key name to the control on every
 * request, so they are set before any click handler runs. Deleting removes the selected rows and,
 * for some table IDs, rebuilds a text summary field on the applicant from the remaining rows.
 * Modify and delete both redirect back to this page with the query values carried along.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kdtable = Kingdee.ERP.HRMS.WebControls;


namespace HrWebUIV92.RCManage
{
    public class ApplicantMultInputViewer : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Table tbInfo;
        protected LinkButton lbAdd;
        protected LinkButton lbDelete;
        protected LinkButton lbModify;
        protected Literal ltTitle;
        protected Kdtable.OrganizationalMultiInputShowControl MultiViewerControl;
        protected Literal ltscript;

        /// <summary>
        /// Page_Init is attached here instead of in an OnInit override. It is what runs
        /// InitializeComponent, so without this hook Page_Load and the click handlers would never
        /// be attached.
        /// </summary>
        public ApplicantMultInputViewer()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        /// <summary>
        /// Reads false when nothing has been stored; otherwise it parses the stored value, so a
        /// stored true becomes "True" and parses back to true.
        /// </summary>
        public bool CreatRows
        {
            set { ViewState["CreatRows"] = value; }
            get
            {
                if (ViewState["CreatRows"] == null)
                {
                    return false;
                }

                return bool.Parse(ViewState["CreatRows"].ToString());
            }
        }
        /// <summary>
        /// ://Put user code to initialize the page here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ApplicantMultInputViewer), true);

            // Runs on postbacks too, so a missing or malformed TableID makes new Guid throw before
            // anything else happens.
            TableFactory.GetTableType(new Guid(Request.QueryString["TableID"]));

            if (!IsPostBack)
            {

                Guid tableid = new Guid(Request.Params["TableID"]);
                Guid appid = new Guid(Request.Params["ApplicantID"]);
                new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableid);
            }
            // Set on every request, postbacks included, because ASP.NET raises click events after
            // Load, and the control needs these values before a handler such as lbDelete_Click
            // runs.
            MultiViewerControl.TableID = new Guid(Request.Params["TableID"]);
            MultiViewerControl.OID = new Guid(Request.Params["ApplicantID"]);
            MultiViewerControl.keyItemName = "ApplicantID";
            MultiViewerControl.itemType = 4; 
        }

        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        #region Web ´°ÌåÉè¼ÆÆ÷Éú³ÉµÄ´úÂë
        /// <summary>
        /// Éè¼ÆÆ÷Ö§³ÖËùÐèµÄ·½·¨ - ²»Òª
        /// ÓÃ´úÂë±à¼­Æ÷ÐÞ¸Ä´Ë·½·¨µÄÄÚÈÝ¡£
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
            this.lbModify.Click += new System.EventHandler(this.lbModify_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lbAdd_Click(object sender, EventArgs e)
        {

        }

        private void lbDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // dodelete is wrapped in a RunInTransactionDelegate and passed to
                // RunInTransaction.Run, so the row deletion and the summary rebuild happen in one
                // Run call. If either throws, the catch below shows a warning with the exception
                // message.
                RunInTransaction tran = new RunInTransaction();

                RunInTransactionDelegate de = new RunInTransactionDelegate(dodelete);

                tran.Run(de);
                string displayAll = this.Page.Request.QueryString["DisplayAll"];
                // On success the page reloads itself with the same ApplicantID and TableID, the
                // current DisplayAll value and IsApplicant=true; a missing DisplayAll leaves an
                // empty value in the URL.
                Response.Redirect("ApplicantMultInputViewer.aspx?ApplicantID=" + Request.Params["ApplicantID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll + "&IsApplicant=true");
            }
            catch (Exception ee)
            {

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString()
                            , Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", "操作失败!"
                            , ee.Message));
            }


        }
        /// <summary>
        /// The selected rows are deleted before SaveToBaseinfo reads the table again, so the
        /// summary is built only from the rows that remain.
        /// </summary>
        private void dodelete()
        {
            MultiViewerControl.DeleteSelected();
            SaveToBaseinfo(Request.Params["TableID"].ToString(), Request.Params["ApplicantID"].ToString());
        }
        private void lbModify_Click(object sender, EventArgs e)
        {
            // Only a non-empty "continued" value is reset to "false"; a missing or empty one is
            // left as it is.
            if (Session["continued"] != null && Session["continued"].ToString() != string.Empty)
                Session["continued"] = "false";
            string displayAll = this.Page.Request.QueryString["DisplayAll"];
            Response.Redirect("ApplicantMultInputViewer.aspx?ApplicantID=" + Request.Params["ApplicantID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll + "&IsApplicant=true");

        }
        /// <summary>
        /// Rebuilds a one-line summary of an applicant's multi-row records and writes it back
        /// through the matching Applicant update method. The table ID picks which record set and
        /// which fields are used, and any other ID does nothing. Each row is written as its fields
        /// joined by spaces and ended by a single backslash, so two rows give "row1\row2\" and a
        /// table with no rows gives an empty string.
        /// </summary>
        private void SaveToBaseinfo(string tableid, string applicantid)
        {
            DataTable table;
            // The switch compares exact strings, so the ID must arrive in the same upper-case,
            // hyphenated form as the case labels; any other casing matches no case and nothing is
            // rebuilt.
            switch (tableid)
            {
                case "21679441-71B8-4ED9-97B9-B48EE2A705F8":
                    // When a highest-diploma row exists, it first updates the school, diploma code
                    // and speciality code fields. The course summary below is rebuilt even when no
                    // such row exists.
                    table = Applicant.GetHighDiploma(applicantid);
                    if (table.Rows.Count > 0)
                    {
                        string school = table.Rows[0]["graduateschool"].ToString();
                        string special = table.Rows[0]["specialitycode"].ToString();
                        string diplom = table.Rows[0]["diplomacode"].ToString();
                        Applicant.UpdateEducourseFileds(school, diplom, special, applicantid);
                    }

                    table = Applicant.GetApplicantEduCourse(new Guid(applicantid));
                    StringBuilder sb = new StringBuilder();

                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // Each row starts with the begin date text, then "--", then the end date,
                        // or the localized open-end text when enddate is DBNull, giving for
                        // example "<begin>--<end> SchoolA MajorB\".
                        sb.Append(table.Rows[i]["begindate"].ToString() + "--");

                        // The end date goes through ToShortDateString, so its form follows the
                        // current culture, while begindate uses its plain ToString.
                        sb.Append(table.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : (((DateTime)table.Rows[i]["enddate"]).ToShortDateString()));

                        // Empty fields are skipped, so a row holding only dates and a diploma
                        // gives "<begin>--<end> Diploma\" without doubled spaces.
                        if (table.Rows[i]["graduateschool"].ToString() != "")
                        {
                            sb.Append(" " + table.Rows[i]["graduateschool"].ToString());
                        }
                        if (table.Rows[i]["Speciality"].ToString() != "")
                        {
                            sb.Append(" " + table.Rows[i]["Speciality"].ToString());
                        }
                        if (table.Rows[i]["Diploma"].ToString() != "")
                        {
                            sb.Append(" " + table.Rows[i]["Diploma"].ToString());
                        }
                        if (table.Rows[i]["SpecialityDesc"].ToString() != "")
                        {
                            sb.Append(" " + table.Rows[i]["SpecialityDesc"].ToString());
                        }
                        sb.Append("\\");

                    }
                    Applicant.UpdateEducourseField(sb.ToString(), applicantid);

                    break;

                case "8913DA06-BE95-4D85-81F5-EB2D3CE53D50":

                    // Training rows use the same date prefix, then organization, place, courses
                    // and certificate, each preceded by a space when it is present.
                    table = Applicant.GetApplicantTrainingCourse(new Guid(applicantid));

                    StringBuilder sbt = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        sbt.Append(table.Rows[i]["begindate"].ToString() + "--");
                        sbt.Append(table.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : (((DateTime)table.Rows[i]["enddate"]).ToShortDateString()));

                        if (table.Rows[i]["organization"].ToString() != "")
                        {
                            sbt.Append(" " + table.Rows[i]["organization"].ToString());
                        }
                        if (table.Rows[i]["place"].ToString() != "")
                        {
                            sbt.Append(" " + table.Rows[i]["place"].ToString());
                        }
                        if (table.Rows[i]["courses"].ToString() != "")
                        {
                            sbt.Append(" " + table.Rows[i]["courses"].ToString());
                        }
                        if (table.Rows[i]["certificate"].ToString() != "")
                        {
                            sbt.Append(" " + table.Rows[i]["certificate"].ToString());
                        }
                        if (table.Rows[i]["detaildesc"].ToString() != "")
                        {
                            sbt.Append(table.Rows[i]["detaildesc"].ToString());
                        }
                        sbt.Append("\\");
                    }
                    Applicant.UpdateTrainingField(sbt.ToString(), applicantid);
                    break;

                case "6DEFE3FF-1F6E-477E-B89C-A86A9F1C5BE7":

                    // Project rows use the same date prefix, followed by the project name,
                    // software and hardware environment, tools and descriptions when present.
                    table = Applicant.GetApplicantPrjExperience(new Guid(applicantid));

                    StringBuilder sbp = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        sbp.Append(table.Rows[i]["begindate"].ToString() + "--");

                        sbp.Append(table.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : (((DateTime)table.Rows[i]["enddate"]).ToShortDateString()));
                        if (table.Rows[i]["projectname"].ToString() != "")
                        {
                            sbp.Append(" " + table.Rows[i]["projectname"].ToString());
                        }
                        if (table.Rows[i]["softwareenv"].ToString() != "")
                        {
                            sbp.Append(" " + table.Rows[i]["softwareenv"].ToString());
                        }
                        if (table.Rows[i]["hardwareenv"].ToString() != "")
                        {
                            sbp.Append(" " + table.Rows[i]["hardwareenv"].ToString());
                        }
                        if (table.Rows[i]["devtools"].ToString() != "")
                        {
                            sbp.Append(" " + table.Rows[i]["devtools"].ToString());
                        }
                        if (table.Rows[i]["projectdesc"].ToString() != "")
                        {
                            sbp.Append(" " + table.Rows[i]["projectdesc"].ToString());
                        }
                        if (table.Rows[i]["dutydesc"].ToString() != "")
                        {
                            sbp.Append(table.Rows[i]["dutydesc"].ToString());
                        }
                        sbp.Append("\\");

                    }
                    Applicant.UpdateProjectField(sbp.ToString(), applicantid);
                    break;


                case "80D96740-BC6D-4D33-AB9F-7000CB49FF04":


                    // After the dates, work-history rows add company, trade, department, position,
                    // position description, report target, staff count, attestor, achievement and
                    // leaving reason, each only when non-empty.
                    table = Applicant.GetApplicantWorkCourse(new Guid(applicantid));
                    StringBuilder sbw = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {

                        sbw.Append(table.Rows[i]["begindate"].ToString() + "--");

                        sbw.Append(table.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : (((DateTime)table.Rows[i]["enddate"]).ToShortDateString()));
                        if (table.Rows[i]["companyname"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["companyname"].ToString());
                        }
                        if (table.Rows[i]["tradename"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["tradename"].ToString());
                        }
                        if (table.Rows[i]["deptname"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["deptname"].ToString());
                        }
                        if (table.Rows[i]["position"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["position"].ToString());
                        }
                        if (table.Rows[i]["positiondesc"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["positiondesc"].ToString());
                        }
                        if (table.Rows[i]["reporttarget"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["reporttarget"].ToString());
                        }
                        if (table.Rows[i]["underingempcount"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["underingempcount"].ToString());
                        }
                        if (table.Rows[i]["attestor"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["attestor"].ToString());
                        }
                        if (table.Rows[i]["achievement"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["achievement"].ToString());
                        }
                        if (table.Rows[i]["dimissionreason"].ToString() != "")
                        {
                            sbw.Append(" " + table.Rows[i]["dimissionreason"].ToString());
                        }
                        sbw.Append("\\");


                    }
                    Applicant.UpdateWorkCourseField(sbw.ToString(), applicantid);
                    break;

                case "FB5CED21-9081-42C2-B864-61B760DE8C66":
                    // Skill rows have no dates, for example "SkillA Grade Duration\"; an empty
                    // skill leaves the row starting with a space.
                    table = Applicant.GetApplicantITSkills(new Guid(applicantid));

                    StringBuilder sbi = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        if (table.Rows[i]["skill"].ToString() != "")
                        {
                            sbi.Append(table.Rows[i]["skill"].ToString());
                        }
                        if (table.Rows[i]["skillgrade"].ToString() != "")
                        {
                            sbi.Append(" " + table.Rows[i]["skillgrade"].ToString());
                        }
                        if (table.Rows[i]["duration"].ToString() != "")
                        {
                            sbi.Append(" " + table.Rows[i]["duration"].ToString());
                        }
                        sbi.Append("\\");
                    }
                    Applicant.UpdateSkillField(sbi.ToString(), applicantid);
                    break;

                case "92E075DD-DA87-417C-B4F3-07535D49877D":
                    table = Applicant.GetApplicantCertificates(new Guid(applicantid));

                    StringBuilder sbc = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // A certificate row starts with its gain date and "--" only when the date
                        // is present, then the certificate name and the score.
                        if (table.Rows[i]["gaindate"].ToString() != "")
                        {
                            sbc.Append(table.Rows[i]["gaindate"].ToString() + "--");
                        }
                        if (table.Rows[i]["Certificate"].ToString() != "")
                        {
                            sbc.Append(" " + table.Rows[i]["Certificate"].ToString());
                        }
                        if (table.Rows[i]["score"].ToString() != "")
                        {
                            sbc.Append(" " + table.Rows[i]["score"].ToString());
                        }
                        sbc.Append("\\");

                    }
                    Applicant.UpdateCertificateField(sbc.ToString(), applicantid);
                    break;

                case "D8CEB032-97A4-4D9A-AC2C-DF07BAC9C73E":

                    table = Applicant.GetApplicantLanguageAbility(new Guid(applicantid));

                    StringBuilder sbl = new StringBuilder();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {

                        // Language rows always append both fields, even empty ones, so a row with
                        // no ability reads "Language \".
                        sbl.Append(table.Rows[i]["language"].ToString());

                        sbl.Append(" " + table.Rows[i]["LanguageAbility"].ToString());
                        sbl.Append("\\");

                    }
                    Applicant.UpdateLanguageField(sbl.ToString(), applicantid);
                    break;
            }
        }

    }
}
