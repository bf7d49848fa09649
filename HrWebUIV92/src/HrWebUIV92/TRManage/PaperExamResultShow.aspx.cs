/*
 * Shows a read-only result view of an online exam, listing each paper item with its points, name,
 * content, the candidate's answer, the reference answer and the score awarded. Page_Load runs only
 * on the first request: it parses examid from the query string, titles the page with the paper
 * name and calls CreateTable.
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
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage {
	public class PaperExamResultShow : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Table tbContent;
		protected System.Web.UI.WebControls.Label lbTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden examid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden empid;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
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

		}
		#endregion

		/// <summary>
		/// 初始化页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PaperExamResultShow));
            MyBanner1.text = HRResource.GetResource("在线考试", "009039044621");

			if(!IsPostBack)
			{
				examid.Value = Request["examid"];
				// examid must be a valid GUID; a missing or malformed value throws here, outside
				// any catch.
				OnLineExam exam=new OnLineExam(new Guid(examid.Value.ToString())); 
				Paper paper=new Paper(exam.PaperID); 
				lbTitle.Text=paper.Name;
				//显示信息

				CreateTable(exam);
			}
		}

		/// <summary>
		/// Builds one row per item, numbered by a running counter in list order. Any exception
		/// stops row building, keeps the rows already added and registers a warning with the stack
		/// trace.
		/// </summary>
		private void CreateTable(OnLineExam exam)
		{
            tbContent.CssClass = "content";

			tbContent.CellPadding = 1;
			tbContent.CellSpacing = 3;
			tbContent.Width=System.Web.UI.WebControls.Unit.Parse("100%");

			string answer="";
			string score="";
			string paperanswer="";

			PaperExamReply reply;

			int number=0;
			try
			{
				ArrayList items=Paper.GetItemList(exam.PaperID);
				foreach(PaperItem item in items)
				{ 
					number++;

	
					System.Web.UI.WebControls.TableRow row=new System.Web.UI.WebControls.TableRow();
					System.Web.UI.WebControls.TableCell cell=new System.Web.UI.WebControls.TableCell();
						
					cell.VerticalAlign=System.Web.UI.WebControls.VerticalAlign.Top;
					cell.Text=number.ToString()+".";
					row.Cells.Add(cell);

					cell=new System.Web.UI.WebControls.TableCell();
					cell.Width=System.Web.UI.WebControls.Unit.Parse("100%");
					cell.Style.Add("wordWrap","normal");

                    reply = PaperExamReply.GetPaperExamReply(exam.ID, item.ID);
                    // Cleared for every item, so an item without a reply shows an empty answer and
                    // a blank score.
                    answer = "";
                    score = "";
					if (reply != null)
					{
                        if (reply.Answer != null)
                        {
                            answer = reply.Answer.ToString();
                        }
                        else
                        {
                            answer = "";
                        }
					}

					if (reply != null)
					{
						score=reply.Score.ToString();
					}
                    // A null reference answer throws here and is caught below, ending the table at
                    // that item.
                    paperanswer = item.Answer.ToString();
					// Text values are HTML-encoded because cell.Text is rendered as raw HTML; only
					// the content has its newlines turned into <br>.
					cell.Text="("+item.Score.ToString()+ HRResource.GetResource("分)", "009039044682") + HttpUtility.HtmlEncode(item.Name)+"<br>"+HttpUtility.HtmlEncode(item.Content).Replace("\n","<br>")+"<br>" + HRResource.GetResource("答案：", "009039044624") + HttpUtility.HtmlEncode(answer)+"<br>"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("参考答案：","009039044625")+ HttpUtility.HtmlEncode(paperanswer)+"<br>" + HRResource.GetResource("得分：", "009039044683") + score;
					row.Cells.Add(cell);

					tbContent.Rows.Add(row);
				}
			}
			catch(Exception ex)
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.StackTrace));
			}
		}

	}
}
