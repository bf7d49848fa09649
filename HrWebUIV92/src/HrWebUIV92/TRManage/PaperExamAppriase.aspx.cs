/*
 * Lets a grader score one employee's online exam paper. On the first request it reads the exam,
 * message and optional training-class ids from the query string into hidden inputs. If the exam's
 * end date has passed, it marks the message handled and closes the window. Otherwise it builds one
 * table row per paper item with the question, the employee's answer, the reference answer and a
 * score box. Saving reads the posted scores back inside a transaction, totals them into the exam
 * mark and copies the mark to the training class when one is given. Submitting saves first, then
 * stores the status and recomputes ranking and grade.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
    public class PaperExamAppriase : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgSubmit;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Literal ltscript;
        protected Table tbContent;
        protected Label lbTitle;
        protected HtmlInputHidden examid;
        protected HtmlInputHidden msgid;
        protected HtmlInputHidden empid;
        protected HtmlInputHidden examclassid;
        /// <summary>
        /// Holds the paper's item numbers joined by commas in display order, e.g. "3,5,8"; it is
        /// filled only when the table is built.
        /// </summary>
        protected HtmlInputHidden hditemnumber;
        protected LinkButton LbSave;
        protected LinkButton LbSubmit;
        /// <summary>
        /// Plain string field, not a hidden input, so it is set only during the first request and
        /// holds no value on postback.
        /// </summary>
        protected string hdisdeal;

        /// <summary>
        /// Raised when the page loads.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //资源初始化
            this.PrepareResources(typeof(PaperExamAppriase));
            this.MyBanner1.text = HRResource.GetResource("在线考试", "009039044621");

            // The ids are copied into hidden inputs only on the first request. The save and submit
            // handlers read them back from those inputs on postback.
            if (!IsPostBack)
            {
                this.examid.Value = Request["examid"];
                this.msgid.Value = Request["MsgID"];
                //培训班ID
                if (Request["examclassid"] != null && Request["examclassid"] != string.Empty)
                {
                    this.examclassid.Value = Request["examclassid"].ToString();
                }
                // A missing or malformed MsgID, and likewise examid below, makes the Guid
                // constructor throw. There is no try here, so the page fails to load.
                Message msg = new Message(new Guid(this.msgid.Value.ToString()));
                if (msg.IsDeal == true)
                {
                    this.hdisdeal = "true";
                }
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                this.empid.Value = user.Owner.ID.ToString();
                OnLineExam exam = new OnLineExam(new Guid(this.examid.Value.ToString()));
                Paper pap = new Paper(exam.PaperID);
                this.lbTitle.Text = pap.Name;
                // Only an unhandled message is closed here. Comparing with Today keeps an exam
                // that ends today open; one that ended yesterday gets an alert, is marked handled
                // and has no table built.
                if (msg.IsDeal == false && exam.EndDate < DateTime.Today)
                {
                    this.hdisdeal = "true";
                    Message.UpdateDealStatus(new Guid(this.msgid.Value));
                    ltscript.Text = "alert('" + HRResource.GetResource("截止时间已到，考试不能进行！", "009039044622") + "');" + GetCloseWindowScript();
                    return;
                }
                CreateTable(exam);
            }
        }


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
        /// before the framework raises those events.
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
            this.LbSubmit.Click += new System.EventHandler(this.LbSubmit_Click);
            this.LbSave.Click += new System.EventHandler(this.LbSave_Click);
            this.imgSave.Text = HRResource.GetResource("保存", "009039044538");
            this.imgSubmit.Text = HRResource.GetResource("提交", "009039044628");
        }
        #endregion
        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="exam"></param>
        private void CreateTable(OnLineExam exam)
        {
            this.tbContent.CssClass = "content";
            this.tbContent.CellPadding = 1;
            this.tbContent.CellSpacing = 3;
            this.tbContent.Width = Unit.Parse("100%");
            string resultContent;
            string score;
            PaperExamReply reply;
            string itemnumber = "";
            int itemnum = 0;
            try
            {
                // itemnum is the 1-based position shown to the grader. item.Number, not the
                // position, is what names the score input and is read back on save.
                ArrayList itemlist = Paper.GetItemList(exam.PaperID);
                foreach (PaperItem item in itemlist)
                {
                    // Adds a separator only after the first number, so the result never starts
                    // with a comma.
                    if (itemnumber != "")
                        itemnumber = itemnumber + "," + item.Number;
                    else
                        itemnumber = itemnumber + item.Number;
                    itemnum++;
                    TableRow resultrow = new TableRow();
                    TableCell cellNumber = new TableCell();
                    cellNumber.VerticalAlign = VerticalAlign.Top;
                    cellNumber.Text = itemnum.ToString() + ".";
                    resultrow.Cells.Add(cellNumber);
                    cellNumber = new TableCell();
                    cellNumber.Width = Unit.Parse("100%");
                    cellNumber.Style.Add("wordWrap", "normal");

                    // A null reply means the employee gave no answer, so both the answer and the
                    // prefilled score stay empty.
                    reply = PaperExamReply.GetPaperExamReply(exam.ID, item.ID);
                    resultContent = "";
                    score = "";
                    if (reply != null)
                    {
                        if (reply.Answer == null)
                        {
                            resultContent = "";
                        }
                        else
                        {
                            // The answer is HTML-encoded before newlines become <br>, so markup
                            // typed by the employee is shown as text.
                            resultContent = HttpUtility.HtmlEncode(reply.Answer.ToString());
                        }
                        score = reply.Score.ToString();
                    }
                    cellNumber.Text = "(" + item.Score.ToString() + HRResource.GetResource("分)", "009039044623") + HttpUtility.HtmlEncode(item.Name).Replace("\n", "<br>") +
                        "<br>" + HttpUtility.HtmlEncode(item.Content).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("答案：", "009039044624") + resultContent.Replace("\n", "<br>") +
                        "<br>" + HRResource.GetResource("参考答案：", "009039044625") + "<font color='blue'>" + HttpUtility.HtmlEncode(item.Answer).Replace("\n", "<br>") + "</font><br>" + HRResource.GetResource("您的评分：", "009039044626") +
                        "<input type='text' name='Score" + item.Number.ToString() + "' class='kdtext' Score='" + item.Score.ToString() + "' value='" + score.ToString() + "' onchange=CheckScore(this,'"+item.Score+"')>";
                    resultrow.Cells.Add(cellNumber);
                    tbContent.Rows.Add(resultrow);
                }
                this.hditemnumber.Value = itemnumber;

            }
            catch (Exception exp)                   // 操作错误
            {
                // A failure partway through keeps the rows already added and leaves hditemnumber
                // unset.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), exp.StackTrace));
            }
        }

        /// <summary>
        /// 保存评分
        /// </summary>
        private void Save_Score()
        {
            try
            {
                // The delegate runs inside RunInTransaction, so every reply, exam and class update
                // in save() is stored together or not at all.
                RunInTransaction run = new RunInTransaction();
                RunInTransactionDelegate rundelegate = new RunInTransactionDelegate(save);
                run.Run(rundelegate);
            }
            catch (Exception exp)                   // 操作错误
            {
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), exp.StackTrace));
            }
            // This is set after the catch, so the window closes whether or not the save succeeded.
            this.ltscript.Text = GetCloseWindowScript();
        }

        private void save()
        {
            OnLineExam exam = new OnLineExam(new Guid(examid.Value.ToString()));
            ArrayList itemlist = Paper.GetItemList(exam.PaperID);
            PaperExamReply reply;
            decimal mark = 0;
            decimal sc;
            foreach (PaperItem item in itemlist)
            {
                // A missing field skips the item. A blank field leaves the stored score unchanged
                // and adds nothing, so mark totals only the scores posted in this request.
                if (Request["Score" + item.Number.ToString()] != null)
                {
                    reply = PaperExamReply.GetPaperExamReply(exam.ID, item.ID);
                    if (reply != null)
                    {
                        if (Request["Score" + item.Number.ToString()].ToString().Trim() != "")
                        {
                            // Rounds to two places through formatting, e.g. "7.456" becomes 7.46.
                            // Text that is not a number throws here and aborts the transaction.
                            sc = decimal.Parse(decimal.Parse(Request["Score" + item.Number.ToString()].ToString().Trim()).ToString("0.00"));
                            reply.Score = sc;
                            mark += sc;
                            reply.Save();
                        }
                    }
                }
            }
            // The total replaces the stored mark, even when some items were left blank.
            exam.Mark = mark;
            exam.Save();
            if (Request["examclassid"] != null && Request["examclassid"] != string.Empty)
            {
                ExamClass examclass = new ExamClass(new Guid(Request["examclassid"].ToString()));
                // The int cast drops the fraction, so a total of 12.75 is stored on the class as
                // 12. exam.Mark keeps 12.75 for UpdateExamPoint.
                examclass.Mark = (decimal)(int)mark;
                examclass.Save();
                EmpTrainNote.UpdateExamPoint(Request["examclassid"], exam.Mark);
            }
        }

        /// <summary>
        /// 提交评分
        /// </summary>
        private void LbSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction run = new RunInTransaction();
                RunInTransactionDelegate rundelegate = new RunInTransactionDelegate(submit);
                run.Run(rundelegate);
            }
            catch (Exception exp)                   // 操作错误
            {
                // The return keeps the next line from replacing the alert with a bare close
                // script.
                this.ltscript.Text = "alert('" + exp.Message + "');" + GetCloseWindowScript();
                return; ;
            }
            this.ltscript.Text = GetCloseWindowScript();
        }

        private void submit()
        {
            // save() runs first and the exam is reloaded afterwards, so ranking and grading below
            // see the new total.
            save();

            OnLineExam exam = new OnLineExam(new Guid(examid.Value.ToString()));
            exam.Status = 2;
            exam.Save();
            // Both helpers read Mark from the reloaded instance and act on all results for the
            // same paper instance.
            SetScoresort(exam);
            SetGrade(exam);
            if (Request["examclassid"] != null && Request["examclassid"] != string.Empty)
            {
                EmpTrainNote.UpdateExamPoint(Request["examclassid"], exam.Mark);
            }           
            Message msgdeal = new Message(new Guid(msgid.Value));
            msgdeal.IsDeal = true;
        }

        /// <summary>
        /// 设置考试成绩排序
        /// </summary>
        /// <param name="exam"></param>
        private void SetScoresort(OnLineExam exam)
        {
            // Passes the paper instance, the employee and the final mark so the ranking can be
            // stored.
            OnLineExam.SetScoresort(exam.PaperInstanceID, exam.EmpID, exam.Mark);
        }

        /// <summary>
        /// 设置考试成绩等级
        /// </summary>
        /// <param name="exam"></param>
        private void SetGrade(OnLineExam exam)
        {
            // Each grade row supplies a code with upper and lower score bounds. These go into
            // three parallel lists, one index per grade, which are passed together. A non-decimal
            // or null bound makes the cast throw.
            DataTable dt = OnLineExam.GetPaperGrade(exam.PaperInstanceID);
            if (dt.Rows.Count > 0)
            {
                ArrayList codearr = new ArrayList();
                ArrayList uarr = new ArrayList();
                ArrayList darr = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    codearr.Add(dr["gradecode"].ToString());
                    // uscore and dscore must be decimal columns. Unboxing any other numeric type
                    // throws InvalidCastException.
                    uarr.Add((decimal)dr["uscore"]);
                    darr.Add((decimal)dr["dscore"]);
                }
                OnLineExam.SetPaperEmpGrade(exam.PaperInstanceID, uarr, darr, codearr);
            }
        }
        /// <summary>
        /// 保存评分
        /// </summary>
        private void LbSave_Click(object sender, System.EventArgs e)
        {
            // Saves the scores without changing the exam's status, ranking or grade; only the
            // submit handler does that.
            Save_Score();
        }
        /// <summary>
        /// 返回关闭窗口的客户端脚本。
        /// </summary>
        private string GetCloseWindowScript()
        {
            // For a portal login, window.top.opener is cleared before the close call; otherwise
            // only window.close() is sent.
            if (IsLoginFromPortal == true)
            {
                return "window.top.opener=null;window.close();";
            }
            else
            {
                return "window.close();";
            }
        }

    }
}
