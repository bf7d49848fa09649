/*
 * Renders an online exam paper as numbered questions, each with a textarea prefilled from any
 * saved reply, and stores the candidate's answers. On the first request the page reads the exam
 * and message ids from the query string. If an undealt task's exam has already ended, it shows an
 * alert and closes the window; otherwise it builds the question table. Saving runs save inside a
 * transaction that writes one reply per posted textarea. Submitting first saves; only if that
 * succeeded does it run submit in a second transaction, which sends a review task to the chosen
 * reviewer and sets the exam status to 1, with saveFailed carrying the save outcome between the
 * two steps.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage {
    public class PaperExamCheck : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSubmit;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Table tbContent;
        protected System.Web.UI.WebControls.Label lbTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden examid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden msgid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden empid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden examclassid;
        /// <summary>
        /// Receives the comma-separated item numbers written by CreateTable, for example "3,7,9"
        /// for items numbered 3, 7 and 9.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hditemnumber;
        /// <summary>
        /// Set to "true" when the task message is already dealt with or the exam has expired;
        /// otherwise it stays null.
        /// </summary>
        protected string hdisdeal;
        protected System.Web.UI.WebControls.LinkButton LbSave;
        protected System.Web.UI.WebControls.LinkButton LbSubmit;
        /// <summary>
        /// Set only in Save_Score's catch; LbSubmit_Click checks it so a failed save never goes on
        /// to submit.
        /// </summary>
        private bool saveFailed = false;
        
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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

        // 按钮设置
        imgBtnSave.Text = HRResource.GetResource("保存", "009039044538");
        imgBtnSubmit.Text = HRResource.GetResource("提交", "009039044628");

    }
    #endregion

    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        PrepareResources(typeof(PaperExamCheck));
        MyBanner1.text = HRResource.GetResource("在线考试", "009039044621");

        // Parameter handling and table building run only on the first request; on postbacks, save
        // reads answers straight from the posted form fields named Question<number> rather than
        // from controls.
        if(!IsPostBack)
        {
            // 参数处理
            examid.Value=Request["examid"];
            // MsgID is required: the Guid parse below throws if it is missing or malformed.
            msgid.Value = Request["MsgID"];
            if (Request["examclassid"] != null && Request["examclassid"] != string.Empty)
            {
                this.examclassid.Value = Request["examclassid"].ToString();
            }
            // A message that is already dealt with only sets hdisdeal; the paper is still
            // rendered.
            Message msg = new Message(new Guid(msgid.Value.ToString()));
            if (msg.IsDeal == true)
            {
                hdisdeal = "true";
            }

            User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            empid.Value=user.Owner.ID.ToString(); 

            // An empty examid falls back to a freshly generated Guid instead of failing in the
            // Guid parse.
            OnLineExam exam = new OnLineExam(examid.Value.ToString() == "" ? Guid.NewGuid() : new Guid(examid.Value.ToString()));//用来获取paperID

            Paper paper=new Paper(exam.PaperID);

            lbTitle.Text=paper.Name;
            // The expiry check applies only to undealt tasks and uses a strict comparison, so an
            // exam ending yesterday is expired while one ending today is still open. When it is
            // expired, the message is marked dealt, an alert and close-window script is emitted
            // through ltscript, and the method returns before CreateTable.
            if (msg.IsDeal == false)
            {
                if (exam.EndDate < DateTime.Today)
                {
                    hdisdeal = "true";
                    Message.UpdateDealStatus(new Guid(msgid.Value));
                    ltscript.Text = "alert('"+HRResource.GetResource("该任务已经过期不能再处理了，点击确定系统将把这条任务转移成为“已处理”任务。", "009039044629")+"');" + GetCloseWindowScript();
                    return;
                }
            }

            CreateTable(exam);
        }
    }

        #region 加载方法

        /// <summary>
        /// 保存分数
        /// </summary>
        /// <returns></returns>
        private void Save_Score()
        {
            // Runs save through RunInTransaction. On success it queues the close-window script; on
            // any exception it sets saveFailed and registers a warning carrying the exception
            // message, so the window stays open.
            try
            {
                //在事务中保存
                RunInTransaction rit = new RunInTransaction();
                RunInTransactionDelegate ritd = new RunInTransactionDelegate(save);
                rit.Run(ritd);
                ltscript.Text=GetCloseWindowScript();
            }
            catch (Exception ex)
            {
                saveFailed = true;
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
            }
        }

        /// <summary>
        /// 具体执行保存方法
        /// </summary>
        private void save()
        {
            // Re-reads the exam from the hidden examid and walks every item of its paper, touching
            // only items whose Question<number> field was posted.
            OnLineExam exam=new OnLineExam(new Guid(examid.Value.ToString()));
            ArrayList items=Paper.GetItemList(exam.PaperID);
            PaperExamReply reply;

            foreach(PaperItem item in items)
            {
                if(Request["Question"+item.Number.ToString()]!=null)
                {
                    // An answer longer than 250 characters after trimming throws
                    // ApplicationException, which ends the loop and reaches Save_Score's catch.
                    if(Request["Question"+item.Number.ToString()].ToString().Trim().Length>250)
                    {
                        throw new ApplicationException(HRResource.GetResource("答案长度不能超过250字节!", "009039044630"));
                    }
                    // Expects GetPaperExamReply to return a reply for each posted item; its Answer
                    // is replaced with the trimmed text and saved.
                    reply=PaperExamReply.GetPaperExamReply(new Guid(examid.Value),item.ID);
                    reply.Answer=Request["Question"+item.Number.ToString()].ToString().Trim();
                    reply.Save();
                }
            }
        }

        //提交
        private void submit()
        {
            string sTitle;
            string sContent;
            User user;
            User reviewer;

           		//发送任务
			OnLineExam exam=new OnLineExam(new Guid(examid.Value)); 
			Paper paper=new Paper(exam.PaperID); 
			Employee emp=new Employee(exam.EmpID);
			user=emp.User ;

			// The task title names the candidate, and the HTML content lists the paper name and
			// the exam's end date.
			sTitle=HRResource.GetResource("请评阅 【", "009039044635") + user.Owner.Name+HRResource.GetResource("】 的在线考试试卷", "009039044631");
            sContent = "<br><br>" + HRResource.GetResource("在线考试", "009039044621") + paper.Name + "<br>" + HRResource.GetResource("截至时间：", "009039044632") + exam.EndDate.ToShortDateString() + "<br>" + HRResource.GetResource("请及时评阅！谢谢！", "009039044634") + "<br><br>";
			
			Employee analyst;
			// AppriaserType picks the reviewer. Type 0, and any unknown value, takes the first
			// owner of the position directly above the candidate's primary position; type 1 goes
			// two levels up; type 2 uses the employee given by AppriaserID. The positional cases
			// need those superior positions and an Owners[0] to exist.
			switch(exam.AppriaserType)
			{
				case 0:
					reviewer=emp.PrimaryPosition.HigherUp.Owners[0].User;
					break;
				case 1:
					reviewer=emp.PrimaryPosition.HigherUp.HigherUp.Owners[0].User;
					break;
				case 2:
					analyst=new Employee(exam.AppriaserID);
					reviewer=analyst.User;
					break;
				default:
					reviewer=emp.PrimaryPosition.HigherUp.Owners[0].User;
					break;
			}


			string sLink="../TRManage/PaperExamAppriase.aspx?examid="+exam.ID.ToString();

			// When the request carried examclassid, it is appended, giving for example
			// "../TRManage/PaperExamAppriase.aspx?examid=<id>&examclassid=<class>".
			if (Request["examclassid"] != null && Request["examclassid"] != string.Empty)
			{
				sLink="../TRManage/PaperExamAppriase.aspx?examid="+exam.ID.ToString()+"&examclassid="+Request["examclassid"].ToString();
			}
			// The task goes from the candidate's user to the reviewer and is tied to the exam id;
			// afterwards the exam status is set to 1 and saved.
			Message.SendTaskForSingle(reviewer.ID,user.ID,sTitle,sContent,sLink,exam.ID);
			
			exam.Status = 1;
			exam.Save();
			Message msg = new Message(new Guid(msgid.Value));
			msg.IsDeal = true;
        }
        #endregion
        /// <summary>
        /// Saving and submitting use two separate transactions, so answers are already stored even
        /// when submit later fails; a submit failure registers a warning carrying the exception's
        /// stack trace.
        /// </summary>
        private void LbSubmit_Click(object sender, System.EventArgs e)
        {
            Save_Score();
            if (saveFailed)
            {
                return;
            }
            try
            {
                //在事务中插入
                RunInTransaction rit = new RunInTransaction();
                RunInTransactionDelegate ritd = new RunInTransactionDelegate(submit);
                rit.Run(ritd);

                ltscript.Text = GetCloseWindowScript();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.StackTrace));
            }
        }

        /// <summary>
        /// Only saves; success closes the window through ltscript.
        /// </summary>
        private void LbSave_Click(object sender, System.EventArgs e)
        {
            Save_Score();
        }


        /// <summary>
        /// Builds one row per paper item: a "n." cell from a running counter, so numbering follows
        /// list order rather than item.Number, and a full-width cell holding the question and its
        /// answer textarea.
        /// </summary>
        private void CreateTable(OnLineExam exam)
        {
            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width=System.Web.UI.WebControls.Unit.Parse("100%");

            string answer="";
            string number="";
            PaperExamReply reply;
            int count=0;


            try
            {
                ArrayList items=Paper.GetItemList(exam.PaperID);

                foreach(PaperItem item in items)
                {
                    count++;
              
                    System.Web.UI.WebControls.TableRow row=new System.Web.UI.WebControls.TableRow();
                    System.Web.UI.WebControls.TableCell cell=new System.Web.UI.WebControls.TableCell();
						
                    cell.VerticalAlign=System.Web.UI.WebControls.VerticalAlign.Top;
                    cell.Text=count.ToString()+".";
                    row.Cells.Add(cell);

                    cell=new System.Web.UI.WebControls.TableCell();
                    cell.Width=System.Web.UI.WebControls.Unit.Parse("100%");
                    cell.Style.Add("wordWrap","normal");

                    reply = PaperExamReply.GetPaperExamReply(exam.ID, item.ID);
                    // Joins item numbers with commas, adding no separator before the first.
                    if (number != "")
                    {
                        number = number + "," + item.Number.ToString();
                    }
                    else
                    {
                        number = number + item.Number.ToString();
                    }
	
					if (reply != null)
					{
                        if (reply.Answer == string.Empty)
                        {
                            answer = "";
                        }
                        else
                        {
                            answer = reply.Answer.ToString();
                        }
					}
                    // Name, content and answer are HTML-encoded because cell.Text is emitted as
                    // raw HTML. Newlines are converted after encoding so the <br> tags survive.
                    // The textarea name Question<item.Number> is the key save reads back.
                    cell.Text = "(" + item.Score.ToString() + HRResource.GetResource("分)", "009039044623") + HttpUtility.HtmlEncode(item.Name).Replace("\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(item.Content).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("您的答案：", "009039044638") + "<br><textarea name='Question" + item.Number.ToString() + "' class='textArea'  style='WIDTH: 80%; HEIGHT: 50px' >" + HttpUtility.HtmlEncode(answer) + "</textarea>";
                    row.Cells.Add(cell);
                
                    tbContent.Rows.Add(row);
                }
                hditemnumber.Value = number;
            }
            catch(Exception ex)
            {
                // Any failure stops row building; rows already added remain, hditemnumber is left
                // unset, and a warning with the stack trace is registered.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.StackTrace));
            }
        }

        /// <summary>
        /// When IsLoginFromPortal is set, window.top.opener is cleared before closing; otherwise
        /// the script is a plain window.close().
        /// </summary>
        private string GetCloseWindowScript()
        {
            if (IsLoginFromPortal)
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
