/*
 * Runs the first step of arranging interviews for applicants whose IDs arrive as a comma-separated
 * ItemsID value. On the first request the page fills the flow list with nine levels, checks every
 * applicant and lists their names. It then sets the interview dates either from the query string,
 * when coming back from a later step, or to today. The Next button passes the applicant IDs, flow
 * level, dates, interview status and any fromAction value to InterViewStep2.aspx in the query
 * string.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
    public class InterViewStep1 : KDBasePage
    {
        protected KDErpButton imgCancel;
        protected DropDownList ddlDefinedFlow;
        protected RequiredFieldValidator rfvPlave;
        protected TextBox txtSelectedApp;
        protected TextBox txtPostionName;
        protected KDErpButton btnNextStep;
        protected HtmlInputHidden hdInterviewStartDate;
        protected HtmlInputHidden hdInterviewCloseDate;
        protected HtmlInputHidden hdInterviewStatus;
        protected Literal ltScript;

        /// <summary>
        /// Read from the request on every load, including postbacks, so btnNextStep_Click always
        /// forwards the same ItemsID the page was opened with.
        /// </summary>
        string _id;

        private void Page_Load(object sender, EventArgs e)
        {
            try
            {
                PrepareResources(typeof(InterViewStep1), true);
                _id = Request["ItemsID"];
                if (!IsPostBack)
                {

                    #region 设置流程
                    // Item values run 1 to 9 in list order, so each level's value is its index
                    // plus one; the SelectType handling below relies on this.
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("一级流程", "009039047065"), "1"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("二级流程", "009039047066"), "2"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("三级流程", "009039047067"), "3"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("四级流程", "009039047068"), "4"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("五级流程", "009039047069"), "5"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("六级流程", "009039047070"), "6"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("七级流程", "009039047071"), "7"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("八级流程", "009039047072"), "8"));
                    ddlDefinedFlow.Items.Add(new ListItem(HRResource.GetResource("九级流程", "009039047073"), "9"));
                    #endregion
                        

                    #region 根据应聘者主键首先检查应聘者的状态，如果应聘者的状态为已经安排面试，抛出异常。
                    if (_id != "")
                    {
                        CheckStatusAndShowApplicantName(_id.Split(','));
                    }
                    else
                    {
                        // With no applicant IDs, the script sets m_dictReturn to true and closes
                        // the window instead of showing the form.
                        ltScript.Text = "m_dictReturn = true;window.close();";
                    }
                    #endregion

                    // A present InterviewStartDate marks a return from a later step: the names are
                    // rebuilt and the earlier flow level and dates restored. For example,
                    // SelectType "3" selects index 2, the third level. A non-numeric SelectType
                    // makes int.Parse throw, which the catch below reports.
                    if (Request["InterviewStartDate"] != null)
                    {
                        CheckStatusAndShowApplicantName(_id.Split(','));

                        string selecttype = Request["SelectType"];
                        ddlDefinedFlow.SelectedIndex = int.Parse(selecttype) - 1;
                        hdInterviewStartDate.Value = Request["InterviewStartDate"];
                        hdInterviewCloseDate.Value = Request["InterviewCloseDate"];
                    }
                    else
                    {
                        hdInterviewStartDate.Value = DateTime.Today.ToShortDateString();
                        hdInterviewCloseDate.Value = DateTime.Today.ToShortDateString();
                    }
                    
                    //  面试安排状态
                    if (Request["interviewStatus"] != null)
                    {
                        this.hdInterviewStatus.Value = Request["interviewStatus"];
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an applicant whose interview is already arranged, is
                // shown as an error message box rather than an error page; whatever was filled
                // before the failure stays on the form.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
            }
        }

        /// <summary>
        /// 根据拖拽应聘者主键集合检查应聘者状态并显示应聘者名称
        /// </summary>
        /// <param name="idAry"></param>
        private void CheckStatusAndShowApplicantName(string[] idAry)
        {
            // Resets both dates to today, so a caller that restores dates from the query string
            // must do it after this call.
            hdInterviewStartDate.Value = DateTime.Today.ToShortDateString();
            hdInterviewCloseDate.Value = DateTime.Today.ToShortDateString();
            #region 检查应聘者状态
            if (idAry.Length < 1)
            {
                throw new Exception(HRResource.GetResource("参数错误！", "009039047081"));
            }
            string applicants = "";
            foreach (string appidstring in idAry) //20090918 在面试设置之前对这些应聘者的状态进行检查
            {
                // Each ID must be a GUID string or new Guid throws. A status of 6 aborts the whole
                // check with the already-arranged message, so one such applicant blocks the entire
                // batch.
                InterView p_iview = new InterView(new Guid(appidstring));
                if (p_iview != null && p_iview.Status == 6)
                {
                    throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("面试已安排！", "009039047079"));
                }
                // Names are joined one per line; two applicants give "Name1\nName2\n" in the text
                // box.
                applicants += (p_iview.ApplicantName + "\n");
            }
            //  显示应聘者名称
            txtSelectedApp.Text = applicants;
            #endregion
        }

        #region 事件代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.btnNextStep.Click += new System.EventHandler(this.btnNextStep_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            btnNextStep.Text = HRResource.GetResource("下一步", "009039047080");
        }

        private void btnNextStep_Click(object sender, EventArgs e)
        {
            // The selected item's value is the level number from 1 to 9.
            string selecttype = ddlDefinedFlow.SelectedItem.Value;
            string start = hdInterviewStartDate.Value;
            string close = hdInterviewCloseDate.Value;

            string url = "InterViewStep2.aspx?ApplicantId=" + _id + "&AppName=txtSelectedApp.Text&SelectType=" + selecttype +
                "&InterviewStartDate=" + start + "&InterviewCloseDate=" + close;

            url += "&interviewStatus=" + this.hdInterviewStatus.Value;

            if (Request["fromAction"] != null)
            {
                url += "&fromAction=" + Request["fromAction"].ToString();
            }

            Response.Redirect(url);
        }

        private void WindowCloseWithRefresh()
        {
            ltScript.Text = "window.close();";
        }
        #endregion
    }
}
