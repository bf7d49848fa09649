/*
 * Sends an online exam paper to chosen participants of a training activity's class. On the first
 * request the activity, paper and class lists are bound, and the first activity and class are
 * preselected with their members listed. The add and remove buttons move employees into
 * lbMemberSelected. lbSend_Click checks every input in turn, then runs Send in a RunInTransaction.
 * Send writes one activity-exam record and a paper instance with the same ID. For each selected
 * employee it writes an exam class, an online exam, one zero-score reply per paper item and a task
 * message, and finally marks the paper as used.
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructure;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
 
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainExamSend 培训活动课程考试先择页面.
	/// </summary>
	public class TrainExamSend : KDBasePage
	{
		protected System.Web.UI.HtmlControls.HtmlImage Img3;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.RadioButton rbCheck1;
		protected System.Web.UI.WebControls.RadioButton rbCheck2;
		protected System.Web.UI.WebControls.RadioButton rbCheck3;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.WebControls.ImageButton ImageAdd;
		protected System.Web.UI.WebControls.ImageButton ImageDel;
		protected System.Web.UI.WebControls.ImageButton ImageAddAll;
		protected System.Web.UI.WebControls.ImageButton ImageDelAll;
		protected System.Web.UI.WebControls.ListBox lbMemberList;
		protected System.Web.UI.WebControls.ListBox lbMemberSelected;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EmpID;
		protected System.Web.UI.WebControls.TextBox txtEmp;
		/// <summary>
		/// Holds the deadline as text; it is parsed with DateTime.Parse both in the validation and
		/// in Send.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopTime;
		/// <summary>
		/// Refilled on every request, postbacks included, from a fixed permission item so the
		/// client-side picker gets the current range.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden RangesCode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden PositionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pid;
		protected System.Web.UI.WebControls.DropDownList drpActivity;
		protected System.Web.UI.WebControls.DropDownList drpPaper;
		protected System.Web.UI.WebControls.DropDownList drpClass;

		/// <summary>
		/// Loads the captions of the three evaluator options from resources by key, falling back to
		/// the given text.
		/// </summary>
		private void InitialRadioButton()
		{
			rbCheck1.Text = HRResource.GetResource("直接上级", "009039044748");
			rbCheck2.Text = HRResource.GetResource("间接上级", "009039045701");
			rbCheck3.Text = HRResource.GetResource("指定人：", "009039044750");
		}
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(TrainExamSend));

            // 得到选择者权限计算范围
            Guid[] permitPermissionItem = { new Guid("2abdbdb6-5188-45a4-868b-8420b215d0bb") };
            // Unlike the list setup below, this runs on postbacks as well.
            RangesCode.Value = WebUtils.GetPermissionCode(permitPermissionItem);

			if(!IsPostBack)
			{
                InitialRadioButton();

				InitDrpActivity();
				InitDrpPaper();				

				// The pid query value and today's date are stored only on the first request; later
				// requests read them back from the hidden fields.
				pid.Value=Request["pid"];
				//截至时间
				hdStopTime.Value= DateTime.Today.ToString();
			}
        }

		/// <summary>
		/// 选择培训活动后,初始化培训课程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void drpActivity_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both member lists are cleared first, because the old selection belongs to the
			// previous activity.
			lbMemberSelected.Items.Clear();
			lbMemberList.Items.Clear();

			Guid activityId=new Guid(drpActivity.SelectedItem.Value.ToString());
			DataTable dtClass=TrainActivity.GetActivityClassList(activityId);
			InitDrpClass(dtClass);

			// Members are reloaded only when the activity has at least one class. They are loaded
			// for the first class row, which is the item the freshly bound class dropdown shows.
			if(dtClass.Rows.Count>=1)
			{
				DataTable dt=TrainActivity.GetActivityEmpList(activityId,new Guid(dtClass.Rows[0]["ID"].ToString()));
				InitlbMemberlist(dt);
			}
		}

		/// <summary>
		/// Reloads the candidates for the chosen activity and class, and clears the selected list
		/// so no one from another class is sent the exam.
		/// </summary>
		protected void drpClass_SelectedIndexChanged(object sender, EventArgs e)
		{
			Guid activityID=new Guid(drpActivity.SelectedItem.Value.ToString());
			Guid classID=new Guid(drpClass.SelectedItem.Value.ToString());
			DataTable dt=TrainActivity.GetActivityEmpList(activityID,classID);
			InitlbMemberlist(dt);
			lbMemberSelected.Items.Clear();
		}

		/// <summary>
		/// Binds the Name column as the shown text and the ID column as the value; Send later
		/// parses each value as an employee Guid.
		/// </summary>
		private void InitlbMemberlist(DataTable dt)
		{
			lbMemberList.DataSource=dt;
			lbMemberList.DataTextField="Name";
			lbMemberList.DataValueField="ID";
			lbMemberList.DataBind();
		}

		/// <summary>
		/// Uses ListItem.Equals, which compares text and value, so the copies added by
		/// ImageAdd_Click still match their source items.
		/// </summary>
		protected bool HasSelected(ListItem item)
		{
			foreach(ListItem i in lbMemberSelected.Items)
				if(i.Equals(item))return true;

			return false;
		}

		/// <summary>
		/// Fills the candidate list from Employee objects instead of a DataTable; it fails on any
		/// element that is not an Employee.
		/// </summary>
		protected void lbMemberList_DataBind(ICollection list)
		{
			lbMemberList.Items.Clear();
			foreach(Employee m in list)
			{
				lbMemberList.Items.Add(new ListItem(m.Name,m.ID.ToString()));
			}
		}

		/// <summary>
		/// The direct and indirect superior options need no named person, so the image next to the
		/// person picker is disabled.
		/// </summary>
		private void rbCheck1_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled=true;		
		}

		private void rbCheck2_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled=true;		
		}

		/// <summary>
		/// Only the specified-person option enables the picker, matching Send, which reads EmpID
		/// only for ExamAppriaserType.Special.
		/// </summary>
		private void rbCheck3_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled=false;
		}

		/// <summary>
		/// Checks the inputs in a fixed order: activity, class, paper, paper questions, deadline
		/// present, deadline not before today, at least one recipient, and no earlier exam for the
		/// class. The first failure registers a warning script and returns, so nothing is written.
		/// </summary>
		private void lbSend_Click(object sender, System.EventArgs e)
		{
            if (drpActivity.Items.Count == 0 || drpActivity.SelectedItem.Value=="")
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置培训活动！", "009039045703"), HRResource.GetResource("没有培训活动，不能进行培训考试！", "009039045704")));
				return;
            }

			if(drpClass.Items.Count==0 ||drpClass.SelectedItem.Value=="")
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置培训课程！", "009039045705"), HRResource.GetResource("没有培训课程，不能进行培训考试！", "009039045706")));
                return;
            }

			if(drpPaper.Items.Count==0 || drpPaper.SelectedItem.Value=="")
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置试卷！", "009039045707"), HRResource.GetResource("没有试卷，不能进行培训考试！", "009039045708")));
                return;
			}




			// A paper with zero questions is refused here; otherwise Send would create exams with
			// no reply rows.
			Paper paper=new Paper(new Guid(drpPaper.SelectedValue.ToString()));
			if(paper.ItemAmount<=0)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置试卷题目！", "009039045713"), HRResource.GetResource("所选考试试卷没有设置题目，不能发送！", "009039045714")));
					return;
			}
                
			if(hdStopTime.Value == null || hdStopTime.Value =="")
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", 
					HRResource.GetResource("截至时间不能为空！", "009039044738"), 
					HRResource.GetResource("截至时间不能为空！", "009039044738")));
				return;
			}

			// The deadline is compared with today's date at midnight, so the default written on
			// the first load, today, passes; yesterday is refused.
			if(hdStopTime.Value != null && hdStopTime.Value !="" && DateTime.Parse(hdStopTime.Value) < DateTime.Today)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", 
					HRResource.GetResource("截至时间不能早于当前日期！", "009039045709"), 
					HRResource.GetResource("截至时间不能早于当前日期！", "009039045709")));
				return;
			}
			
			if(lbMemberSelected.Items.Count==0)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", 
					HRResource.GetResource("请选择发送对象！", "009039044739"), 
					HRResource.GetResource("请选择发送对象！", "009039044739")));
				return;
			}

			// At most one exam per activity and class: once any exam exists for the pair, sending
			// again is refused whoever the recipients are.
			if(ActivityExam.IsHasExam(new Guid(drpActivity.SelectedItem.Value),new Guid(drpClass.SelectedItem.Value)))
			{
				string errClass = drpActivity.SelectedItem.Text + "--" + drpClass.SelectedItem.Text;
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", 
					HRResource.GetResource("对该培训课程已经发送过试卷，不能再次发送！", "009039045710"), 
					errClass));
				return;
			}
			try
			{
				// Send runs through RunInTransaction. Any exception reaches the catch below, which
				// shows its message and leaves the window open.
				RunInTransaction trans = new RunInTransaction();
				RunInTransactionDelegate ts = new RunInTransactionDelegate(Send);
				trans.Run(ts);
				// Reached only when Send returns without throwing.
				this.closewindow();
			}
			catch (Exception ex)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", 
					HRResource.GetResource("操作失败!", "009039044445"), 
					ex.Message));
			}
			
		}

		private void closewindow()
		{
			// The literal writes script that sets pagereturnvalue and closes the window once the
			// page renders.
			this.ltscript.Text = "pagereturnvalue=true;window.close();";
		}


		/// <summary>
		/// Must run after lbSend_Click's checks, since it reads the selected items and the deadline
		/// without checking them again. The activity exam and the paper instance are saved once,
		/// before the loop; each selected employee then gets its own records and task.
		/// </summary>
		private void Send()
		{
			string title,content;
			User CurrentUser=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

            string paperName = drpPaper.SelectedItem.Text.ToString();
			string activityName=drpActivity.SelectedItem.Text.ToString();
			Guid classID=new Guid(drpClass.SelectedItem.Value.ToString());
			Guid activityID=new Guid(drpActivity.SelectedItem.Value.ToString());
			Guid paperID=new Guid(drpPaper.SelectedItem.Value.ToString());
			Paper paper=new Paper(paperID);
			
			ArrayList arrPaperItem=Paper.GetItemList(paperID);

			PaperExamReply reply;
			
			DateTime stopTime=System.DateTime.Parse(hdStopTime.Value);
			// The task title pairs the activity name with the paper name, joined by "--".
			string fullClassName=activityName +"--" + paperName;
            title = string.Format(HRResource.GetResource("请参加培训考试【{0}】", "009039045711"), fullClassName);

            content = "<br><br>" + HRResource.GetResource("培训考试：", "009039044519") + paperName + "<br>" + HRResource.GetResource("截至时间：", "009039045712") + stopTime.ToShortDateString() + "<br>" + HRResource.GetResource("请及时参加考试！谢谢！", "009039044754") + "<br><br>";
			
			OnLineExam newExam;
			Guid newExamID;

			// Stays 0 if no option is checked. If several are checked, the last matching test
			// wins: Special over IndirectSuperior over DirectSuperior.
			int appriaserType=0;

			if(rbCheck1.Checked)
				appriaserType=(int) ExamAppriaserType.DirectSuperior;
			if(rbCheck2.Checked)
				appriaserType=(int) ExamAppriaserType.IndirectSuperior;
			if(rbCheck3.Checked)
				appriaserType=(int) ExamAppriaserType.Special;


			ActivityExam activityExam=new ActivityExam();
			Guid activityExamID=Guid.NewGuid();
			activityExam.ID=activityExamID;
			activityExam.ActivityID=activityID;
			activityExam.ExamPaperID=paperID;
			activityExam.CreateDate=DateTime.Now.Date;
			activityExam.EndDate=stopTime;
			activityExam.ClassID=classID;
			activityExam.Save();

			ExamPaperInstance paperInstance=new ExamPaperInstance();
			// The paper instance reuses the activity exam's ID, so the two records share one key.
			Guid paperInstanceID=activityExamID;
			paperInstance.ID=paperInstanceID;
			paperInstance.PaperID=paperID;
			paperInstance.EndDate=stopTime;
			paperInstance.Name=paper.Name;
			paperInstance.IsActivity=(int)YesOrNo.Yes;
			paperInstance.CreateDate=DateTime.Now.Date;
			paperInstance.Save();
			string paperName2=paper.Name;

			Guid examClassID;
			ExamClass examClass;
			foreach (ListItem li in this.lbMemberSelected.Items)
			{
				//新建考试班次
				examClass=new ExamClass();
				examClassID=Guid.NewGuid();					
				examClass.ID=examClassID;
				examClass.ActivityExamID=activityExamID;
				examClass.EmployeeID=new Guid(li.Value.ToString());//empID
				examClass.Mark=0;
				// Each exam class starts with mark 0 and IsPass -1 until the exam is graded.
				examClass.IsPass=-1;
				examClass.ClassID=classID;
				examClass.ExamDate=DateTime.Now.Date;
				examClass.Save();

				// Links the employee's training note for this activity and class to the new exam
				// class and the paper name.
				EmpTrainNote.SetEmpTrainNoteExamClassid(activityID,classID,new Guid(li.Value.ToString()),examClassID);
				EmpTrainNote.SetEmpTrainNoteExamPaperName(activityID,classID,new Guid(li.Value.ToString()),paperName2);

				//考试试卷复用表
				newExam=new OnLineExam();
				newExamID=Guid.NewGuid();
				newExam.ID=newExamID;
				newExam.ExamClassID=examClassID;
				newExam.EmpID=new Guid(li.Value.ToString());//empID
				newExam.PaperID=paperID;
				newExam.PaperInstanceID=paperInstanceID;
				newExam.AppriaserType=appriaserType;
				newExam.ExamClassID=examClassID;
				newExam.EndDate=stopTime;

				// With the specified-person option, EmpID must hold a Guid string; an empty value
				// makes new Guid throw, and lbSend_Click then shows that error.
				if(appriaserType==(int) ExamAppriaserType.Special)
					newExam.AppriaserID=new Guid(EmpID.Value);

				newExam.AppriaserType=appriaserType;
				newExam.CreateDate=System.DateTime.Now;
				newExam.Status=(int)ExamStatus.NotExam;
				newExam.Save();

				//考试试卷回复表
				foreach(PaperItem item in arrPaperItem)
				{

					reply=new PaperExamReply();
					reply.ID=Guid.NewGuid();
					reply.ExamID=newExamID;
					reply.PaperItemID=item.ID;
					reply.Score=0;
					reply.Save();
				}

				//发送任务消息
				Employee emp=new Employee(new Guid(li.Value.ToString()));
				User user=emp.User;
				// The task link opens PaperExamCheck with this employee's exam ID and exam class
				// ID.
				string url="../TRManage/PaperExamCheck.aspx?examid="
					+ newExamID.ToString()
					+ "&examclassid="+examClassID;
                
				// Sends one task per employee, from the current user, tied to the activity exam
				// ID.
				Message.SendTaskForSingle(
					 user.ID,
					 CurrentUser.ID,
					 title,
                     content,
                     url, activityExamID);
			}

			//回写已使用状态 置为已使用
			paper.IsUsed=(int)YesOrNo.Yes;
			// Written once after the loop, so the paper is marked used only after every recipient
			// has been processed.
			paper.Save();
		}

		/// <summary>
		/// Lists activities in Assess status within the user's permission ranges. It preloads the
		/// classes of the first activity and the members of its first class, so the page matches
		/// the default selection without a postback.
		/// </summary>
		private void  InitDrpActivity()
		{ 
			Guid permitPermissionItem=new Guid("1b254a16-90d0-480a-9bbd-d4a1f1bcf5a7");
			string[] rangeCodes=WebUtils.GetUserPermissionRanges(permitPermissionItem);

			DataTable dt=TrainActivity.GetActivityListByStatus(rangeCodes,(int)TrainActivityStatus.Assess);

			this.drpActivity.DataSource=dt;
			this.drpActivity.DataTextField="Name";
			this.drpActivity.DataValueField="ID";
			this.drpActivity.DataBind();
			if(dt.Rows.Count>0)
			{
				Guid activityId=new Guid(dt.Rows[0]["ID"].ToString());
				DataTable dtClass=TrainActivity.GetActivityClassList(activityId);
				InitDrpClass(dtClass);

				if(dtClass.Rows.Count>0)
				{
					DataTable dtEmp=TrainActivity.GetActivityEmpList(activityId,new Guid(dtClass.Rows[0]["ID"].ToString()));
					InitlbMemberlist(dtEmp);
				}
			}
		}

		/// <summary>
		/// Uses the same permission item as the activity list and passes empty strings for the
		/// other two filters.
		/// </summary>
		private void InitDrpPaper()
		{
			Guid permitPermissionItem=new Guid("1b254a16-90d0-480a-9bbd-d4a1f1bcf5a7");
			string[] rangeCodes=WebUtils.GetUserPermissionRanges(permitPermissionItem);

			ArrayList list=Paper.GetPaperList(rangeCodes,"","");
			this.drpPaper.DataSource=list;
			this.drpPaper.DataTextField="Name";
			this.drpPaper.DataValueField="ID";
			this.drpPaper.DataBind();
		}

		private void InitDrpClass(DataTable dt)
		{
			this.drpClass.DataSource=dt;
			this.drpClass.DataTextField="Name";
			this.drpClass.DataValueField="ID";
			this.drpClass.DataBind();
		}

		/// <summary>
		/// Adds a new copy of each selected candidate that is not already chosen, leaving the
		/// candidate list unchanged.
		/// </summary>
		private void ImageAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (ListItem item in lbMemberList.Items)
				if (item.Selected && !HasSelected(item))
				{
					this.lbMemberSelected.Items.Add(new ListItem(item.Text, item.Value));
				}
		}

		/// <summary>
		/// The index steps back after each removal because the next item moves into the removed
		/// slot. For example, with A and B both selected, A is removed at 0, i returns to 0, and B
		/// is then removed there too.
		/// </summary>
		private void ImageDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for (int i = 0; i < lbMemberSelected.Items.Count; i++)
			{
				if (lbMemberSelected.Items[i].Selected)
				{
					lbMemberSelected.Items.RemoveAt(i); 
					i --;
				}
			}
		}

		/// <summary>
		/// Unlike ImageAdd_Click, this adds the candidate ListItem objects themselves rather than
		/// copies, skipping any already chosen.
		/// </summary>
		private void ImageAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (ListItem item in lbMemberList.Items)
				if (!HasSelected(item))
				{
					this.lbMemberSelected.Items.Add(item);
				}			
		}

		
		private void ImageDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMemberSelected.Items.Clear();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Event handlers are attached before base.OnInit, so Page_Load and the control events are
		/// wired before the page's Load event fires.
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
			this.drpActivity.SelectedIndexChanged += new System.EventHandler(this.drpActivity_SelectedIndexChanged);
			this.drpClass.SelectedIndexChanged += new System.EventHandler(this.drpClass_SelectedIndexChanged);
			this.ImageAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAdd_Click);
			this.ImageDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDel_Click);
			this.ImageAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAddAll_Click);
			this.ImageDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDelAll_Click);
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
		}
		#endregion
	}
}
