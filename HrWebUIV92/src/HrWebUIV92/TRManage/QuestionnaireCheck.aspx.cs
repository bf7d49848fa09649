/*
 * Shows a questionnaire instance to the current employee as a task opened from a message, and
 * records their scores and comments. Page_Load copies qiid and MsgID into hidden fields and closes
 * the page if the message cannot be loaded. It hides submit for handled messages and marks the
 * message handled when the instance is past its end date; otherwise CreateTable renders one input
 * block per item, prefilled from earlier answers. Submitting runs save through RunInTransaction:
 * it marks the log submitted, replaces this employee's answers, adds scores to each item's running
 * total, marks the message handled and, when tq is set, stores an average. The input names
 * CreateTable builds, Score or Evalute followed by the item number, are the keys save reads back
 * from the request.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
    public class QuestionnaireCheck : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Table tbContent;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSubmit;
        protected System.Web.UI.WebControls.Label lbTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden qiid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden msgid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden empid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hditemnumber;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(QuestionnaireCheck));
            MyBanner1.text = HRResource.GetResource("问卷调查", "009039044759");
            if (!IsPostBack)
            {
                qiid.Value = Request["qiid"];
                msgid.Value=Request["MsgID"];
                try
                {
                    // A missing MsgID makes new Guid throw, and so does any failure to load the
                    // message. Both cases land in the catch, which alerts and closes the window.
                    Message msg = new Message(new Guid(msgid.Value.ToString()));
                    // A handled message can still be opened to view the earlier answers, but the
                    // submit button is hidden.
                    if (msg.IsDeal)
                    {
                        imgBtnSubmit.Visible = false;//隐藏提交按钮
                    }
                }
                catch 
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("当前调查任务已删除，可能是您已被取消调查资格！", "009039044762") + "');close();";
                    return;
                }
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                // The employee id is kept in a hidden field so that save can find this employee's
                // log on postback.
                empid.Value = user.Owner.ID.ToString();
                QuestionnaireInstance qi = new QuestionnaireInstance(new Guid(qiid.Value.ToString()));
                lbTitle.Text = qi.Name;
                // Only an end date strictly before today counts as expired, so the instance can
                // still be answered on its end date.
                if (qi.EndDate < DateTime.Today)//当前日期大于结束日期，说明问卷已经过期不允许做了。
                {
                    imgBtnSubmit.Visible = false;
                    // Marking the message handled here means later openings will also hide the
                    // submit button.
                    Message.UpdateDealStatus(new Guid(msgid.Value));//将这条任务变成已处理任务,
                    ltscript.Text = "alert('"+HRResource.GetResource("该任务已经过期不能再处理了，点击确定系统将把这条任务转移成为“已处理”任务。", "009039044629") +"');window.close();";
                    return;
                }
                CreateTable(qi);//生成表格
            }
        }

        private void GetEmpReplyRecordTest()
        {
            string SQLString = @"
						select * 
						from HR_TR_QuestionEmpReply 					
						";

            DataTable W;
            DbUtils.RunSelectCommand(SQLString, out W);
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.imgBtnSubmit.Click += new System.EventHandler(this.imgBtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSubmit.Text = HRResource.GetResource("提交", "009039044628");
        }

        /// <summary>
        /// Passes save to RunInTransaction as a delegate. Any exception that save throws reaches
        /// imgBtnSubmit_Click.
        /// </summary>
        private void Save_Score()
        {
            RunInTransaction run = new RunInTransaction();
            RunInTransactionDelegate rid = new RunInTransactionDelegate(save);
            run.Run(rid);
        }

        private void save()
        {
            Message dealMsg = new Message(new Guid(msgid.Value.ToString()));
            // Checking the message again at save time stops a second submission from adding the
            // same scores to the item totals twice.
            if (dealMsg.IsDeal)//已处理的任务不再重复累计分数
                return;
            QuestionnaireInstance qi = new QuestionnaireInstance(new Guid(qiid.Value.ToString()));
            // Items come from the questionnaire template (qi.QnID). Their Number values therefore
            // match the field names CreateTable rendered.
            ArrayList _items = Questionnaire.GetItemList(qi.QnID);
            decimal _sum = 0;

            #region 更新LOG状态和删除之前提交的记录
            QuestionnaireLog log = QuestionnaireLog.GetQuestionnaireLog(new Guid(qiid.Value), new Guid(empid.Value));
            log.Status = 1;//已提交状态
            log.Save();
            // Clears this employee's earlier answers before the loop writes one new
            // QuestionEmpReply per item, so each log holds a single set.
            DeleteReplyOfEmp(log.QInstanceID, log.EmpID);
            #endregion
            string _evalute = "";
            string _enName = "";
            decimal _score = -999;
            foreach (QuestionnaireItem item in _items)
            {
                #region  保存实际回复记录
                QuestionnaireItemReply reply = QuestionnaireItemReply.GetItemReply(new Guid(qiid.Value.ToString()), item.ID);//问卷试卷每一项的答复
                #region 更新分数
                // Updating the running total needs both a posted Score field and an item reply
                // row. An item without a reply row adds nothing to _sum.
                if (Request["Score" + item.Number.ToString()] != null && reply != null)//如果管理员分配任务至群体时选择了问卷调查且选择了截止时间，则分数为0。
                {
                    string strScore = Request["Score" + item.Number.ToString()].ToString().Trim();
                    // A blank field counts as zero. Non-numeric text makes decimal.Parse throw,
                    // which ends the submission in the catch of imgBtnSubmit_Click.
                    if (strScore == "" || strScore == string.Empty)
                    {
                        strScore = "0";
                    }                    
                    _score = decimal.Parse(strScore);
                    // TotalScore accumulates across every employee who submits, and _sum adds up
                    // the updated totals. For example, item totals of 30 and 45 after this
                    // submission give a _sum of 75.
                    reply.TotalScore += _score;
                    reply.Save();
                    _sum += reply.TotalScore;
                }
                #endregion
                //保存新的记录
                QuestionEmpReply emReply = new QuestionEmpReply();
                emReply.ID = Guid.NewGuid();
                emReply.QnLogID = log.ID;
                // Matches the textarea name that CreateTable rendered for this item.
                _enName = "Evalute" + item.Number.ToString();
                if (Request[_enName] != null)
                {
                    _evalute = Request[_enName];
                    emReply.Evalute = _evalute;
                }
                // QnItemID is set only when an item reply row exists.
                if (reply != null)
                    emReply.QnItemID = item.ID;//调查问卷试卷每组评分项目的ID
                if (Request["Score" + item.Number.ToString()] != null)
                    emReply.Score = _score;
                emReply.Save();
                #endregion
            }
            #region 添加虚拟消息记录
            // Marks the task handled within the same save, so the IsDeal check at the top blocks
            // repeats.
            Message.UpdateDealStatus(new Guid(msgid.Value));//将这条任务变成已处理任务
            #endregion
            #region 查看是否是评估类型任务，是则更新相关任务评估状况
            // Only requests with tq=true update the activity questionnaire.
            if (Request["tq"] == "true")
            {
                // Counts the logs in status 1, the submitted status this log was given above. A
                // count of zero skips the division.
                int total = QuestionnaireInstance.GetStatusAmount(new Guid(qiid.Value), 1);
                if (total > 0)
                {
                    ActivityQuestionnaire aq = new ActivityQuestionnaire(new Guid(qiid.Value));
                    // The result is the summed item totals divided by that count. For example, a
                    // _sum of 75 with 5 submitted logs gives 15.
                    aq.SurveyResult = _sum / total;
                    aq.Save();
                }
            }
            #endregion

        }
        /// <summary>
        /// Removes every QuestionEmpReply row that belongs to one employee's log for one instance.
        /// </summary>
        private void DeleteReplyOfEmp(Guid qnId, Guid emid)
        {

            // A subquery compared with = must return at most one row, so this assumes one log per
            // instance and employee. The parameters fill the ? placeholders in the order passed:
            // instance id first, then employee id.
            string strSql = @"
						delete HR_TR_QuestionEmpReply 
						where qnlogId=
						(
							select id from HR_TR_QuestionnaireLog 
							where QInstanceID=? and EmpId=?
						)   
						";

            DbUtils.RunCommand(strSql,
                        DbUtils.MakeGuidInParam("qnId", qnId),
                        DbUtils.MakeGuidInParam("emid", emid));

        }
        private void imgBtnSubmit_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save_Score();
                // The success alert and close are emitted only when Save_Score returns without
                // throwing.
                ltscript.Text = "alert('" + HRResource.GetResource("提交成功!", "009039044763") + "');window.close();";
            }
            catch(Exception e1)
            {
                // On failure, the notice carries the exception stack trace and the window stays
                // open.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), e1.StackTrace));
                return;
            }
           
        }


        /// <summary>
        /// Builds one row per questionnaire item: a cell with the sequence number, and a cell with
        /// the item's score, name, content, a score input and a comment textarea. The current
        /// employee's earlier answers are looked up by item id and written back into the inputs.
        /// </summary>
        private void CreateTable(QuestionnaireInstance qi)
        {
            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = System.Web.UI.WebControls.Unit.Parse("100%");
            int records = 0;
            #region 生成Tabel的行和列
            string numberPool = "";
            string score = "";
            string evalute = "";
            string filter="";
            try
            {
                // Loads the current employee's earlier answers for this instance, which are used
                // to prefill the inputs.
                DataTable dt = QuestionEmpReply.GetEmpReplyRecord(WebUtils.CurrentEmployee.ID, qi.ID);
                ArrayList qiArr = Questionnaire.GetItemList(qi.QnID);
                foreach (QuestionnaireItem item in qiArr)
                {

                    // Collects the item numbers into a comma list, which ends up in hditemnumber.
                    // For example, items numbered 3, 5 and 7 give "3,5,7".
                    if (numberPool != "")
                        numberPool += "," + item.Number;
                    else
                        numberPool += item.Number;
                    records ++;
                    TableRow tr = new TableRow();
                    TableCell tc = new TableCell();
                    tc.VerticalAlign = VerticalAlign.Top;
                    tc.Text = records.ToString() + ".";
                    tr.Cells.Add(tc);

                    tc = new TableCell();
                    tc.Width = Unit.Parse("100%");
                    tc.Style.Add("wordWrap", "normal");
                    // A DataTable.Select filter on the item's id, with the Guid written into a
                    // quoted string literal.
                    filter = "QnItemID='" + item.ID + "'";
                    DataRow[] dr  = dt.Select(filter);
                    score = "";
                    evalute = "";
                    // Only the first matching row is used; if none matches, the inputs start
                    // empty.
                    if (dr.Length > 0)
                    {
                        score = dr[0]["Score"].ToString();
                        evalute = HttpUtility.HtmlEncode(dr[0]["Evalute"].ToString());
                    }
                    // The item name and content are HTML-encoded, and their newlines become <br>.
                    // The input names are what save reads back, and CheckScore receives the item's
                    // score on blur.
                    tc.Text = "(" + item.Score.ToString() + HRResource.GetResource("分)", "009039044623") + HttpUtility.HtmlEncode(item.Name).Replace("\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(item.Content).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("您的评分：", "009039044626") + "<input type='text' name='Score" + item.Number.ToString() + "' class='kdtext' value='" + score + "'"
                        + " onblur=CheckScore(this,'" + item.Score.ToString() + "')>"
                        + "<br>" + HRResource.GetResource("您的评价：", "009039044761") + "<textarea name='Evalute" + item.Number.ToString() + "' class='textArea' style='width:400;height:60;'>" + evalute + "</textarea><br><br>";
                    tr.Cells.Add(tc);
                    tbContent.Rows.Add(tr);
                }
                hditemnumber.Value = numberPool;
            }
            catch(Exception e1)
            {
                // Any failure while building keeps the rows already added and shows a warning with
                // the stack trace.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), e1.StackTrace));
                return;
            }
            #endregion
        }
    }
}
