/*
 * Renders a questionnaire template as employees will see it, without saving anything. On the first
 * request, Page_Load reads qid, shows the questionnaire name and calls CreateTable. CreateTable
 * adds one numbered row per item with its score, name, content and empty score and comment fields.
 * The page has no submit handler.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
    public class QuestionnairePreview : KDBasePage
    {
        protected System.Web.UI.WebControls.Table tbContent;
        protected System.Web.UI.WebControls.Label lbTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden qid;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(QuestionnairePreview));
            MyBanner1.text = HRResource.GetResource("问卷预览", "009039044843");
            if (!IsPostBack)
            {
                // qid must be a Guid string; a missing value makes new Guid throw before anything
                // is rendered.
                qid.Value = Request["qid"];
                Questionnaire q = new Questionnaire(new Guid(qid.Value));
                lbTitle.Text = q.Name;
                CreateTable();
            }

        }



        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void CreateTable()
        {
            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = System.Web.UI.WebControls.Unit.Parse("100%");
            int records = 0;
            // Items are looked up by the questionnaire id itself, because this page shows a
            // template rather than an instance.
            ArrayList qiArr = Questionnaire.GetItemList(new Guid(qid.Value));
            foreach (QuestionnaireItem qi in qiArr)
            {
                records ++;
                TableRow tr = new TableRow();
                TableCell tc = new TableCell();
                tc.VerticalAlign = VerticalAlign.Top;
                tc.Text = records.ToString() + ". ";
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = Unit.Parse("100%");
                tc.Style.Add("wordWrap", "normal");
                // Only the content has its newlines turned into <br>; the name is encoded but kept
                // on one line. The field names follow the same Score and Evalute plus item number
                // pattern as the answering page.
                tc.Text = "(" + qi.Score.ToString() + HRResource.GetResource("分)", "009039044737") + HttpUtility.HtmlEncode(qi.Name) + "<br>" + HttpUtility.HtmlEncode(qi.Content).Replace("\n", "<br>") 
                    + "<br>" + HRResource.GetResource("您的评分：", "009039044865") + "<input type='text' name='Score" + qi.Number.ToString() + "' class='kdtext' value=''><br>"
                    + HRResource.GetResource("您的评价：", "009039044761") + "<textarea name='Evalute" + qi.Number.ToString() + "' class='textArea' style='width:400;height:60;' value=''></textarea><br><br>";
                tr.Cells.Add(tc);
                tbContent.Rows.Add(tr);
            }

        }

    }
}
