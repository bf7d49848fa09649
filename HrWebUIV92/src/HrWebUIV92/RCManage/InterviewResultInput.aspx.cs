/*
 * Lets a user enter or change the written score, interview score, overall comment and appraisal
 * grade of one interview record, and shows a grid of the rows InterViewProcess.GetTableList
 * returns for that interview. On the first request the record named by the interviewid query value
 * is loaded into the inputs, and the grade drop-down is filled from
 * CodeClass.GetAppraiseGradeList. The grid is rebuilt on every request. All three buttons go
 * through save(); the two status buttons then also call InterView.UpdateStatus. The per-request
 * saveOk flag, set only after a successful save, decides whether closewindow writes the script
 * that closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;


namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// interviewresultinput1 的摘要说明。
	/// </summary>
    public partial class InterviewResultInput : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected System.Web.UI.WebControls.TextBox txtpenscore;
        protected System.Web.UI.WebControls.TextBox txtinterviewscore;
        protected System.Web.UI.WebControls.TextBox txtsynappraise;
        protected System.Web.UI.WebControls.DropDownList drpinterviewappraise;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        /// <summary>
        /// Holds the interview id taken from the query string on the first request, so that
        /// postbacks can reload the same record.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hinterviewid;
        /// <summary>
        /// Assigned only in the first-load branch of Page_Load, so on postbacks this field stays
        /// null.
        /// </summary>
        protected DataTable dt;
        /// <summary>
        /// Starts false on every request and becomes true only at the end of a save() call that
        /// threw no exception.
        /// </summary>
        private bool saveOk = false;
        protected System.Web.UI.WebControls.LinkButton lbnCanBeHire;
        protected System.Web.UI.WebControls.LinkButton lbnNotHire;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// Kept in view state so it survives postbacks; returns an empty string when it has never
        /// been set.
        /// </summary>
        protected string ViewStatus
        {
            get { return ViewState["ViewStatus"] != null ? (string)(ViewState["ViewStatus"]) : ""; }
            set { ViewState["ViewStatus"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(InterviewResultInput));

            // Runs only on the first request; on postbacks the inputs keep their posted values,
            // which this block would otherwise overwrite.
            if (!IsPostBack)
            {
                hinterviewid.Value = Request["interviewid"];
                // Must run before Init_drpAppraise, which reads the rows of dt.
                dt = CodeClass.GetAppraiseGradeList();

                Init_drpAppraise();

                // A missing or malformed interviewid makes the Guid constructor throw, and the
                // page fails here.
                InterView m = new InterView(new Guid(Request["interviewid"]));
                ViewStatus = m.Status.ToString();

                txtpenscore.Text = m.PenScore.ToString();
                txtinterviewscore.Text = m.InterviewScore.ToString();
                txtsynappraise.Text = m.Comment;
                // Defaults to the blank first item. The loop selects the first item whose value
                // text equals AppraiseID's text exactly; if none matches, the blank item stays
                // selected.
                drpinterviewappraise.SelectedIndex = 0;
                for (int i = 0; i < drpinterviewappraise.Items.Count; i++)
                {
                    if (drpinterviewappraise.Items[i].Value.ToString() == m.AppraiseID.ToString())
                    {
                        drpinterviewappraise.SelectedIndex = i;
                        break;
                    }
                }
            }

            // Outside the first-load check, so the grid is configured and its data fetched again
            // on every request.
            Init_Spread();
        }

        private void Init_Spread()
        {

            //展示数据
            this.KDSpread1.ExtentX = 7;
            KDSpread1.ExtentY = 60;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;

            KDSpread1.CtrlID = "KDSpread1"; //必须设置
            KDSpread1.ScrollDisplay = 2; //必须设置
            // Workflow mode (isuseworkflow equal to "1") drops the StatusName column. The
            // pipe-separated HeaderText, FieldText, CellTypes and ColsWidth lists must keep the
            // same count and order: five entries here, six in the else branch.
            if (Request["isuseworkflow"] != null && Request["isuseworkflow"] == "1")
            {
                KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("面试人|笔试成绩|面试成绩|面试评价|综合评语", "009039056870");
                KDSpread1.FieldText = "CheckName|Score|InterViewScore|GradeName|Remark"; //来自取到表中的列名
                KDSpread1.CellTypes = "CheckName|Score|InterViewScore|GradeName|Remark";
                KDSpread1.ColsWidth = "7|5|5|8|25";

            }
            else
            {
                KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("面试人|笔试成绩|面试成绩|面试评价|综合评语|通过情况", "009039056869");
                KDSpread1.FieldText = "CheckName|Score|InterViewScore|GradeName|Remark|StatusName"; //来自取到表中的列名
                KDSpread1.CellTypes = "CheckName|Score|InterViewScore|GradeName|Remark|StatusName";
                KDSpread1.ColsWidth = "7|5|5|8|25|8";
            }



            // Set after the column settings above.
            KDSpread1.DataSource = GetDataSource();
        }

        private DataTable GetDataSource()
        {
            // Passes the raw query value. This local dt hides the page's dt field.
            DataTable dt = InterViewProcess.GetTableList(Request["interviewid"]);
            return dt;
        }

        /// <summary>
        /// Reads the page's dt field, so it can only run after dt has been filled.
        /// </summary>
        private void Init_drpAppraise()
        {
            // The blank entry has an empty value; save() maps that value to Guid.Empty, meaning no
            // grade.
            drpinterviewappraise.Items.Add(new ListItem("", ""));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                drpinterviewappraise.Items.Add(new ListItem(dt.Rows[i]["name"].ToString(), dt.Rows[i]["id"].ToString()));
            }
        }

        /// <summary>
        /// Searches dt linearly for a row whose id text equals code and returns its name. Returns
        /// an empty string when nothing matches.
        /// </summary>
        private string GetAppraiseName(string code)
        {
            string returnvalue = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["id"].ToString() == code)
                {
                    returnvalue = dt.Rows[i]["name"].ToString();
                    break;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// The window closes only when save() succeeded; otherwise the warning script stays and the
        /// window remains open.
        /// </summary>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            save();
            if (saveOk)
                closewindow();
        }

        /// <summary>
        /// Reloads the interview by the id in the hidden field and overwrites only its four
        /// editable fields, so other stored values are kept.
        /// </summary>
        private void save()
        {
            try
            {
                decimal penscore = 0;
                decimal interviewscore = 0;
                // An empty box saves 0. Otherwise the text is parsed with trailing whitespace
                // removed, then passed through "0.00" to round to two places: "85.456" becomes
                // 85.456, which formats as "85.46" and parses back as 85.46. Text that is not a
                // number throws, and the catch below handles it.
                if (txtpenscore.Text != "")
                {
                    penscore = decimal.Parse(txtpenscore.Text.ToString().TrimEnd(null));
                    penscore = decimal.Parse(penscore.ToString("0.00"));
                }
                if (txtinterviewscore.Text != "")
                {
                    interviewscore = decimal.Parse(txtinterviewscore.Text.ToString().TrimEnd(null));
                    interviewscore = decimal.Parse(interviewscore.ToString("0.00"));
                }
                string comment = txtsynappraise.Text;
                Guid appraiseid;
                // The blank first item carries an empty value and maps to Guid.Empty.
                if (drpinterviewappraise.SelectedItem.Value != "")
                {
                    appraiseid = new Guid(drpinterviewappraise.SelectedItem.Value.ToString());
                }
                else
                {
                    appraiseid = System.Guid.Empty;
                }
                InterView itm = new InterView(new Guid(hinterviewid.Value));
                itm.PenScore = penscore;
                itm.InterviewScore = interviewscore;
                itm.Comment = comment;
                itm.AppraiseID = appraiseid;
                itm.Save();
                // Reached only when Save() did not throw.
                saveOk = true;
            }
            catch (Exception ex)
            {
                // Any failure is shown as a warning script block carrying the exception message,
                // and saveOk stays false. A fresh Guid key keeps each registration distinct.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009039044860"), ex.Message));
            }
        }

        /// <summary>
        /// Saves first and leaves the status unchanged if the save failed. A result of 0 sets
        /// status 7; any other value sets status 9.
        /// </summary>
        private void dohandle(int result)
        {
            this.save();
            if (!saveOk)
                return;
            try
            {
                if (result == 0)
                {
                    InterView.UpdateStatus(hinterviewid.Value, 7);
                }
                else
                {
                    InterView.UpdateStatus(hinterviewid.Value, 9);
                }
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009039044860"), ex.Message));
            }
        }

        /// <summary>
        /// Passes 1, so dohandle sets status 9.
        /// </summary>
        private void lbnCanBeHire_Click(object sender, System.EventArgs e)
        {
            dohandle(1);
            if (saveOk)
                closewindow();
        }

        /// <summary>
        /// Passes 0, so dohandle sets status 7.
        /// </summary>
        private void lbnNotHire_Click(object sender, System.EventArgs e)
        {
            dohandle(0);
            if (saveOk)
                closewindow();
        }

        /// <summary>
        /// Writes script into the literal that sets pagereturnvalue to true and then closes the
        /// browser window.
        /// </summary>
        private void closewindow()
        {
            ltscript.Text = "pagereturnvalue=true;window.close();";
        }


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and button Click handlers here, during Init.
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
