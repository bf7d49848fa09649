/*
 * Edits the start and end dates of a questionnaire instance and lists its assigned members. On the
 * first request, Page_Load loads the instance named by qiid, shows its name, puts both dates into
 * hidden fields and binds the member list. lbSave_Click parses the hidden dates and rejects a
 * start date later than the end date. It then saves the instance and copies the end date onto the
 * matching activity questionnaire before closing the popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.TRManage
{
    public class QuestionnairePropery : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.ListBox lbMemberSelected;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartTime;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden qiid;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;

        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(QuestionnairePropery));
            MyBanner1.text = HRResource.GetResource("问卷属性", "009039044869");
            if (!IsPostBack)
            {
                qiid.Value = Request["qiid"];
                QuestionnaireInstance qi = new QuestionnaireInstance(new Guid(qiid.Value));
                txtName.Text = qi.Name;
                // Dates are written in the current culture's format and read back by
                // DateTime.Parse in the same culture. .Date drops the time part.
                hdStartTime.Value = qi.StartDate.Date.ToString();
                hdStopTime.Value = qi.EndDate.Date.ToString();
                // The bound source must supply empid and name columns.
                lbMemberSelected.DataSource = QuestionnaireInstance.GetObject(new Guid(qiid.Value));
                lbMemberSelected.DataValueField = "empid";
                lbMemberSelected.DataTextField = "name";
                lbMemberSelected.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            //保存到问卷实例中
            DateTime sDateTime = DateTime.Parse(hdStartTime.Value);
            DateTime sDate = sDateTime.Date;
            DateTime eData = DateTime.Parse(hdStopTime.Value).Date;
            // Equal dates pass. Only a start later than the end is rejected, and in that case
            // nothing is saved.
            if (sDate > eData)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("启动时间不能大于截止时间!", "009039044873"), HRResource.GetResource("启动时间不能大于截止时间!", "009039044873")));
                return;
            }
            // Only the two dates are written to the instance.
            QuestionnaireInstance qi = new QuestionnaireInstance(new Guid(qiid.Value));
            qi.StartDate = sDate;
            qi.EndDate = eData;
            qi.Save();

            //保存活动问卷
            try
            {
                // Any exception while updating the activity questionnaire is ignored, so the
                // instance keeps its new dates and the window still closes.
                ActivityQuestionnaire aq = new ActivityQuestionnaire(new Guid(qiid.Value));
                aq.EndDate = eData;
                aq.Save();
            }
            catch
            {
            }

            // Sets m_dictReturn to the string 'true' rather than a boolean before closing.
            ltscript.Text = "m_dictReturn = 'true';window.close();";
        }       
    }
}
