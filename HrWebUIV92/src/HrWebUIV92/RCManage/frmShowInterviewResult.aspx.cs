/*
 * Edits the scores and overall appraisal of one interview, given by the interviewid query value,
 * and shows that interview's process records in a spread. The first load copies the interview into
 * the text boxes, selects its appraisal grade and stores the ID in a hidden field, while
 * Init_Spread runs on every request. Save writes the edited values back. The two decision buttons
 * save first and then set the interview status to 9 or 7. After a successful save the page writes
 * script that sets pagereturnvalue and closes the window.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// frmShowInterviewResult 的摘要说明。
    /// </summary>

    public class frmShowInterviewResult : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected System.Web.UI.WebControls.TextBox txtpenscore;
        protected System.Web.UI.WebControls.TextBox txtinterviewscore;
        protected System.Web.UI.WebControls.TextBox txtsynappraise;
        protected System.Web.UI.WebControls.DropDownList drpinterviewappraise;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hinterviewid;
        protected System.Web.UI.WebControls.LinkButton lbnCanBeHire;
        protected System.Web.UI.WebControls.LinkButton lbnNotHire;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        #region protected string ViewStatus
        /// <summary>
        /// Holds the interview's status as text after the first load; an empty string when it was
        /// never set.
        /// </summary>
        protected string ViewStatus
        {
            get
            {
                if (this.ViewState["ViewStatus"] != null)
                    return (string)this.ViewState["ViewStatus"];
                return "";
            }
            set
            {
                this.ViewState["ViewStatus"] = (object)value;
            }
        }
        #endregion

        /// <summary>
        /// Appraisal grade rows with id and name columns; filled only during the first load, since
        /// a field is not kept across postbacks.
        /// </summary>
        protected DataTable dt = null;

        /// <summary>
        /// Starts false on each request and becomes true only after InterView.Save returns; the
        /// click handlers close the window only when it is true.
        /// </summary>
        private bool saveOk = false;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(InterviewResultInput));

            if (!IsPostBack)
            {
                this.hinterviewid.Value = this.Request["interviewid"];
                // dt must be loaded before Init_drpAppraise, which reads it.
                this.dt = CodeClass.GetAppraiseGradeList();
                this.Init_drpAppraise();
                InterView InterView = new InterView(new Guid(this.Request["interviewid"]));
                this.ViewStatus = InterView.Status.ToString();

                this.txtpenscore.Text = InterView.PenScore.ToString();
                this.txtinterviewscore.Text = InterView.InterviewScore.ToString();
                this.txtsynappraise.Text = InterView.Comment;
                // Selects the grade whose value equals the interview's AppraiseID text; if none
                // matches, the blank first item added by Init_drpAppraise stays selected.
                for (int i = 0; i < this.drpinterviewappraise.Items.Count; i++)
                {
                    if (this.drpinterviewappraise.Items[i].Value.ToString() == InterView.AppraiseID.ToString())
                    {
                        this.drpinterviewappraise.SelectedIndex = i;
                        break;
                    }
                }
            }
            // Runs on postbacks too, so the spread is configured and given data on every request.
            this.Init_Spread();
        }

        private void Init_Spread()
        {
            this.KDSpread1.ExtentX = 7;
            this.KDSpread1.ExtentY = 40;
            this.KDSpread1.Width = "102%";
            this.KDSpread1.Height = "270%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            this.KDSpread1.ScrollDisplay = 2;
            // With isuseworkflow "1" the spread shows the interview date instead of the pass
            // status column. The pipe-separated header, field, cell type and width lists each have
            // six entries and must stay aligned.
            if (this.Request["isuseworkflow"] != null && this.Request["isuseworkflow"] == "1")
            {
                this.KDSpread1.HeaderText = HRResource.GetResource("面试人|面试日期|笔试成绩|面试成绩|面试评价|综合评语", "009039056871");
                this.KDSpread1.FieldText = "CheckName|InterViewDate1|Score|InterViewScore|GradeName|Remark";
                this.KDSpread1.CellTypes = "CheckName|InterViewDate1|Score|InterViewScore|GradeName|Remark";
                this.KDSpread1.ColsWidth = "7|15|5|5|8|25";
            }
            else
            {
                this.KDSpread1.HeaderText = HRResource.GetResource("面试人|笔试成绩|面试成绩|面试评价|综合评语|通过情况", "009039056869");
                this.KDSpread1.FieldText = "CheckName|Score|InterViewScore|GradeName|Remark|StatusString";
                this.KDSpread1.CellTypes = "CheckName|Score|InterViewScore|GradeName|Remark|StatusString";
                this.KDSpread1.ColsWidth = "7|5|5|8|25|8";
            }
            this.KDSpread1.DataSource = this.GetDataSource();
        }

        private DataTable GetDataSource()
        {
            DataTable tabl = null;
            // Reads the query value rather than the hidden field, so interviewid must also be in
            // the URL on postbacks.
            tabl = InterViewProcess.GetTableList(this.Request["interviewid"]);
            return tabl;
        }

        private void Init_drpAppraise()
        {
            // The blank first item has an empty value, which save turns into Guid.Empty.
            this.drpinterviewappraise.Items.Add(new ListItem("", ""));
            for (int i = 0; i < this.dt.Rows.Count; i++)
            {
                this.drpinterviewappraise.Items.Add(new ListItem(this.dt.Rows[i]["name"].ToString(), this.dt.Rows[i]["id"].ToString()));
            }
        }

        /// <summary>
        /// Linear search of dt by id; returns an empty string when no row matches.
        /// </summary>
        private string GetAppraiseName(string code)
        {
            string result = "";
            for (int i = 0; i < this.dt.Rows.Count; i++)
            {
                if (this.dt.Rows[i]["id"].ToString() == code)
                {
                    result = this.dt.Rows[i]["name"].ToString();
                    break;
                }
            }
            return result;
        }

        private void lbsave_Click(object sender, System.EventArgs e)
        {
            this.save();
            if (this.saveOk)
                this.closewindow();
        }
        private void save()
        {
            try
            {
                decimal penscore = 0;
                decimal interviewscore = 0;
                // Blank text gives 0 and trailing spaces are trimmed, so "85.5 " becomes 85.5;
                // text that is not a number throws and lands in the catch.
                if (this.txtpenscore.Text != "")
                    penscore = decimal.Parse(this.txtpenscore.Text.ToString().TrimEnd());
                if (this.txtinterviewscore.Text != "")
                    interviewscore = decimal.Parse(this.txtinterviewscore.Text.ToString().TrimEnd());
                string synappraise = this.txtsynappraise.Text;
                Guid inappraisecode;
                if (this.drpinterviewappraise.SelectedItem.Value != "")
                    inappraisecode = new Guid(this.drpinterviewappraise.SelectedItem.Value.ToString());
                else
                    inappraisecode = Guid.Empty;
                // Loaded by the ID kept in the hidden field, which survives postbacks.
                InterView InterView = new InterView(new Guid(this.hinterviewid.Value));
                InterView.PenScore = penscore;
                InterView.InterviewScore = interviewscore;
                InterView.Comment = synappraise;
                InterView.AppraiseID = inappraisecode;
                InterView.Save();
                this.saveOk = true;
            }
            catch (Exception exc)
            {
                // On failure the message is shown as a warning script block and saveOk stays
                // false.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败", "009039044860"), exc.Message));
            }
        }

        /// <summary>
        /// Saves first and changes the status only after a successful save: result 0 sets status 7,
        /// any other value sets 9.
        /// </summary>
        private void dohandle(int result)
        {
            this.save();
            if (!this.saveOk)
                return;
            try
            {
                if (result == 0)
                {
                    InterView.UpdateStatus(this.hinterviewid.Value, 7);
                }
                else
                {
                    InterView.UpdateStatus(this.hinterviewid.Value, 9);
                }
            }
            catch (Exception exc)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("操作失败", "009039044860"), exc.Message));
            }
        }

        /// <summary>
        /// Passes 1, so the status becomes 9.
        /// </summary>
        private void lbnCanBeHire_Click(object sender, System.EventArgs e)
        {
            this.dohandle(1);
            if (this.saveOk)
                this.closewindow();
        }

        /// <summary>
        /// Passes 0, so the status becomes 7.
        /// </summary>
        private void lbnNotHire_Click(object sender, System.EventArgs e)
        {
            this.dohandle(0);
            if (this.saveOk)
                this.closewindow();
        }

        private void closewindow()
        {
            // Script text placed in the literal; it sets pagereturnvalue to true and closes the
            // window.
            this.ltscript.Text = "pagereturnvalue=true;window.close();";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit so the Load and click events reach this page.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.lbnCanBeHire.Click += new System.EventHandler(this.lbnCanBeHire_Click);
            this.lbnNotHire.Click += new System.EventHandler(this.lbnNotHire_Click);

        }
        #endregion
    }
}
