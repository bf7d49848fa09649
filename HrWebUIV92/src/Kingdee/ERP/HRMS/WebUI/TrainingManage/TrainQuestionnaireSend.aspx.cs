/*
 * A page for sending a training questionnaire to chosen participants of one course in a training
 * activity. The first load fills the activity list (limited by the current user's permission
 * ranges), the courses and participants of the first activity and first course, and the
 * questionnaire list, and sets the hidden stop date to today. Changing the activity or course
 * reloads the dependent lists, and the four image buttons move participants between the available
 * and selected list boxes. The send link checks every input, then runs send through
 * RunInTransaction. send creates the questionnaire instance and its records, gives each selected
 * participant a task, and marks the questionnaire as used. Only after that is the window-closing
 * script set.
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
using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI.TrainingManage.TrainPlanDef;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.WebUI.Common;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.TrainingManage
{
    using Message = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
	public partial class TrainQuestionnaireSend : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.ListBox lbMemberSelected;
        protected System.Web.UI.WebControls.ListBox lbMemberList;
        protected System.Web.UI.WebControls.LinkButton lbSend;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden EmpIDs;
        protected System.Web.UI.WebControls.DropDownList drpActivity;
        protected System.Web.UI.WebControls.DropDownList drpClass;
        protected System.Web.UI.WebControls.DropDownList drpQuestionnaire;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.ImageButton ImageAdd;
        protected System.Web.UI.WebControls.ImageButton ImageDel;
        protected System.Web.UI.WebControls.ImageButton ImageAddAll;
        protected System.Web.UI.WebControls.ImageButton ImageDelAll;
		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Resources are prepared on every request, postbacks included, before any list is
			// filled. Later postbacks keep the lists that were filled when the page first loaded.
			base.PrepareResources(typeof(TrainQuestionnaireSend));
			if (! IsPostBack)
			{
				InitDrpActivity();
                InitDrpQuestionnaire();
                // The value is kept as text in the current culture's format. lbSend_Click and send
                // read it back with DateTime.Parse.
                hdStopTime.Value = DateTime.Today.ToString();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load and the control handlers
			// are attached before the Load and postback events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAdd_Click);
            this.ImageDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDel_Click);
            this.ImageAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAddAll_Click);
            this.ImageDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDelAll_Click);
            this.drpActivity.SelectedIndexChanged += new System.EventHandler(this.drpActivity_SelectedIndexChanged);
            this.drpClass.SelectedIndexChanged += new System.EventHandler(this.drpClass_SelectedIndexChanged);
        }
		#endregion
        private void closewindow()
        {
            // Once rendered, the script sets pagereturnvalue to true and closes the window. It is
            // set only after a send succeeds.
            ltscript.Text = "pagereturnvalue=true;window.close();";
        }
		#endregion

        #region 控件事件
        protected void drpActivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both boxes are cleared first. If the new activity has no courses, the member list
            // then stays empty, and drpClass is bound to an empty table that the send check
            // rejects.
            lbMemberSelected.Items.Clear();
            lbMemberList.Items.Clear();
            Guid activityID = new Guid(this.drpActivity.SelectedItem.Value.ToString());
            DataTable dt = TrainActivity.GetActivityClassList(activityID);
            InitDrpClass(dt);
            if (dt.Rows.Count >= 1)
            {
                // Row 0 matches the course that the freshly bound drpClass shows as selected, so
                // the member list fits what the user sees.
                DataTable empDt = TrainActivity.GetActivityEmpList(activityID, new Guid(dt.Rows[0]["ID"].ToString()));
                InitlbMemberlist(empDt);
            }
        }

        protected void drpClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            Guid activityID = new Guid(drpActivity.SelectedItem.Value.ToString());
            Guid trainClassID = new Guid(drpClass.SelectedItem.Value.ToString());
            DataTable dtEmp = TrainActivity.GetActivityEmpList(activityID, trainClassID);
            InitlbMemberlist(dtEmp);
            // The earlier selections belonged to the previous course, so they are dropped.
            lbMemberSelected.Items.Clear();
        }

        //初始化员工列表
        private void InitlbMemberlist(DataTable dt)
        {
            lbMemberList.DataSource = dt;
            lbMemberList.DataTextField = "Name";
            lbMemberList.DataValueField = "ID";
            lbMemberList.DataBind();
        }

        //培训活动初始化
        private void InitDrpActivity()
        {
            // The same fixed ID is passed in InitDrpQuestionnaire, so activities and
            // questionnaires are filtered by the same permission ranges.
            Guid rd = new Guid("163afc07-cd19-40ba-bd9f-0742ae089c82");
            string[] ranges = WebUtils.GetUserPermissionRanges(rd);

            // Only activities returned for status value 4 are listed.
            DataTable dt = TrainActivity.GetActivityListByStatus(ranges, 4);
            drpActivity.DataSource = dt;
            drpActivity.DataTextField = "Name";
            drpActivity.DataValueField = "ID";
            drpActivity.DataBind();
            // With no activities, the course dropdown and member list stay unbound, and
            // lbSend_Click later reports the missing activity.
            if (dt.Rows.Count > 0)
            {
                Guid activityID = new Guid(dt.Rows[0]["ID"].ToString());
                DataTable trainClassDt = TrainActivity.GetActivityClassList(activityID);
                InitDrpClass(trainClassDt);
                if (trainClassDt.Rows.Count > 0)
                {
                    DataTable empDt = TrainActivity.GetActivityEmpList(activityID, new Guid(trainClassDt.Rows[0]["ID"].ToString()));
                    InitlbMemberlist(empDt);
                }
            }         
        }

        //调查问卷初始化
        private void InitDrpQuestionnaire()
        {
            Guid rd = new Guid("163afc07-cd19-40ba-bd9f-0742ae089c82");
            string[] ranges = WebUtils.GetUserPermissionRanges(rd);

            DataTable dt = Questionnaire.GetQuestionnireList(ranges);
            drpQuestionnaire.DataSource = dt;
            drpQuestionnaire.DataTextField = "Name";
            drpQuestionnaire.DataValueField = "ID";
            drpQuestionnaire.DataBind();
        }

        #endregion

        //初始化培训课程
        private void InitDrpClass(DataTable dt)
        {
            drpClass.DataSource = dt;
            drpClass.DataTextField = "Name";
            drpClass.DataValueField = "ID";
            drpClass.DataBind();
        }

		/// <summary>
		/// Clears the list and rebuilds it from Employee objects, with the name as text and the ID
		/// as value. Any element of another type throws InvalidCastException.
		/// </summary>
		protected void lbMemberList_DataBind(System.Collections.ICollection list)
		{
			lbMemberList.Items.Clear();
			foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp in list)
			{
                lbMemberList.Items.Add(new ListItem(emp.Name, emp.ID.ToString()));
			}
		}
		
		//判断item是否处于选中列表
		protected bool HasSelected(ListItem item)
		{
			// ListItem.Equals compares Text and Value. A separate item with the same name and ID
			// therefore counts as already selected, which keeps duplicates out.
			foreach(ListItem i in lbMemberSelected.Items) 
			{
				if (i.Equals(item))
				{
					return true;
				}
			}

			return false;
		}

		private void ImageAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach(ListItem item in lbMemberList.Items)
			{
				if ((item.Selected) && (! HasSelected(item)))
				{
                    // A new ListItem is added, so the selected list does not share item objects
                    // with lbMemberList.
                    lbMemberSelected.Items.Add(new ListItem(item.Text, item.Value));
				}
			}
		}

		private void ImageDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for(int i = 0; i < lbMemberSelected.Items.Count;i++)
			{
                ListItem item = lbMemberSelected.Items[i];
				if (item.Selected)
				{
					lbMemberSelected.Items.RemoveAt(i);
					// For example, when items 1 and 2 are both selected, removing 1 moves the old
					// item 2 to index 1. Without i--, the loop would skip it.
					i--;   //因为移除后索引值会发生改变
				}
			}
		}

		private void ImageAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//班级中的所有学员添加到已添加列表
			foreach(ListItem item in lbMemberList.Items)
			{
				if(!HasSelected(item))
				{
					// Unlike ImageAdd_Click, this adds the available list's item object itself
					// rather than a copy.
					lbMemberSelected.Items.Add(item);
                }
			}
		}

		private void ImageDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMemberSelected.Items.Clear();
		}

        private void send()
        {
            // The checks in lbSend_Click guarantee that all three dropdowns have a non-empty
            // selection before this runs.
            Guid classID = new Guid(drpClass.SelectedItem.Value);
            TrainClass trainClass = new TrainClass(classID);
            Guid activityID = new Guid(drpActivity.SelectedItem.Value);
            Guid qnID = new Guid(drpQuestionnaire.SelectedItem.Value);

            DateTime stopTime = DateTime.Parse(hdStopTime.Value);
            // Any time part is dropped. A posted value with 15:30 becomes midnight of that day,
            // which is stored as EndDate.
            stopTime = stopTime.Date;

            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            // The first subject and body are for the questionnaire task. The second pair, with the
            // same stop date, is for the training-notes task. The text comes from resource keys
            // joined with the course name.
            string theme = HRResource.GetResource("请填写对培训问卷【 培训课程（", "009039046020") + trainClass.Name.ToString() + HRResource.GetResource("）】 的反馈", "009039046021");
            string strContent = "<br><br>" + HRResource.GetResource("培训问卷：", "009039044814") + trainClass.Name.ToString() + "<br>" + HRResource.GetResource("截止时间：", "009039045699") + stopTime.ToShortDateString() + "<br>" + HRResource.GetResource("请及时反馈！谢谢！", "009039044884") + "<br><br>";

            string theme1 = HRResource.GetResource("请填写对【 培训课程（", "009039046022") + trainClass.Name.ToString() + HRResource.GetResource("）】 的培训心得", "009039046023");
            string strContent1 = "<br><br>" + HRResource.GetResource("培训课程：", "009039044936") + trainClass.Name.ToString() + "<br>" + HRResource.GetResource("截止时间：", "009039045699") + stopTime.ToShortDateString() + "<br>" + HRResource.GetResource("请及时反馈！谢谢！", "009039044884") + "<br><br>";

            Questionnaire qn = new Questionnaire(qnID);

            // qiID is shared by the questionnaire instance, the ActivityQuestionnaire record,
            // every item reply row, every log row, the survey task and its URL.
            Guid qiID = Guid.NewGuid();
            QuestionnaireInstance ab = new QuestionnaireInstance();
            ab.ID = qiID;
            ab.QnID = qnID;
            ab.StartDate = DateTime.Today;
            ab.EndDate = stopTime;
            ab.IsActivity = 1;
            ab.Name = qn.Name;
            ab.Save();

            ActivityQuestionnaire qna = new ActivityQuestionnaire();
            // The activity record takes the instance's ID as its own ID and also stores it as
            // QnInstanceID.
            qna.ID = qiID;
            qna.ActivityID = activityID;
            qna.SurveyType = 2;
            qna.SurveyResult = 0;
            qna.SourceID = classID;
            qna.CreateDate = DateTime.Today;
            qna.EndDate = stopTime;
            qna.QuestionnaireID = qnID;
            qna.QnInstanceID = qiID;
            qna.Save();


            // One reply row is created per questionnaire item, each starting at TotalScore 0.
            // lbSend_Click has already rejected questionnaires whose ItemAmount is 0 or less.
            ArrayList al = Questionnaire.GetItemList(qnID);
            foreach (QuestionnaireItem item in al)
            {
                QuestionnaireItemReply itemReply = new QuestionnaireItemReply();
                itemReply.ID = Guid.NewGuid();
                itemReply.QInstanceID = qiID;
                itemReply.QnItemID = item.ID;
                itemReply.TotalScore = 0;
                itemReply.Save();
            }

            // Every selected participant gets the survey task and its QuestionnaireLog row. The
            // training-notes task is created only when the participant has an EmpTrainNote for
            // this activity and course.
            foreach (ListItem li in lbMemberSelected.Items)
            {
                Employee emp = new Employee(new Guid(li.Value.ToString()));
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user2 = emp.User;
                // The tq=true query flag is fixed here, and qiID tells QuestionnaireCheck which
                // instance to open.
                string url = "../TRManage/QuestionnaireCheck.aspx?qiid=" + qiID.ToString() + "&tq=true";
                // The task is created with the participant's user ID and the current user's ID,
                // and it carries qiID as its link.
                Message.SendTaskForSingle(user2.ID, user.ID, theme, strContent, url, qiID);

                //问卷的答卷记录随问卷任务写入（QuestionnaireCheck 提交时按它记录回复），与有无培训心得无关
                QuestionnaireLog qLog = new QuestionnaireLog();
                qLog.ID = Guid.NewGuid();
                qLog.QInstanceID = qiID;
                qLog.EmpID = new Guid(li.Value.ToString());
                qLog.Status = 0;
                qLog.Save();

                //向员工填写培训心得反馈界面发送消息
                EmpTrainNote note = EmpTrainNote.GetEmpTrainNote(activityID, classID, new Guid(li.Value.ToString()));
                if (note != null)
                {
                    url = "../TRManage/TrainQuestionnaireStat.aspx?trainnoteid=" + note.ID.ToString();
                    // The notes task passes Guid.Empty instead of qiID, so it carries no link to
                    // the questionnaire instance.
                    Message.SendTaskForSingle(user2.ID, user.ID, theme1, strContent1, url, Guid.Empty);
                }
            }

            // Runs once, after every participant has been handled.
            qn.IsUsed = 1;
            qn.Save();
        }

		private void lbSend_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Items.Count is tested first because SelectedItem is null on an empty list, and
                // reading Value from it would throw.
                if (drpActivity.Items.Count == 0 || drpActivity.SelectedItem.Value == "")
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置培训活动！", "009039045703"), HRResource.GetResource("没有培训活动，不能进行培训调查！", "009039046024")));
                    return;
                }

				if(drpClass.Items.Count== 0||drpClass.SelectedItem.Value=="")
				{	
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置培训课程！", "009039045705"), HRResource.GetResource("没有培训课程，不能进行培训调查！", "009039046025")));
					return;
				}

                if (drpQuestionnaire.Items.Count == 0 || drpQuestionnaire.SelectedItem.Value == "")
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置问卷！", "009039046026"), HRResource.GetResource("没有问卷，不能进行培训调查！", "009039046027")));
                    return;
                }

                // The questionnaire is loaded here so that one with no items is rejected before
                // anything is written.
                Questionnaire qn = new Questionnaire(new Guid(drpQuestionnaire.SelectedValue.ToString()));
                if (qn.ItemAmount <= 0)
                {
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("请设置问卷题目！", "009039046030"), HRResource.GetResource("所选调查问卷没有设置题目，不能发送！", "009039046031")));
                    return;
                }

                // An unparsable value throws FormatException, which the catch below reports. A
                // stop date equal to today passes, because only dates before today are refused.
                DateTime stopTime = DateTime.Parse(hdStopTime.Value);
                if (DateTime.Today > stopTime)
                {
                    string err = HRResource.GetResource("截止时间不能小于当前日期！", "009039046028");
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", err, err));
                    return;
                }

				if (lbMemberSelected.Items.Count == 0)
				{
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("请选择发送对象！", "009039044739"), HRResource.GetResource("请选择发送对象！", "009039044739")));
					return;
				}

                // The check covers the activity and course pair, not the questionnaire. Once any
                // questionnaire has been sent for a course, no other can be sent for it.
                if (ActivityQuestionnaire.IsHasQuestionnaire(new Guid(drpActivity.SelectedItem.Value), new Guid(drpClass.SelectedItem.Value)))
                {
                    String tName = drpActivity.SelectedItem.Text + "--" + drpClass.SelectedItem.Text;
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", HRResource.GetResource("对该培训课程已经发送过问卷，不能再次发送！", "009039046029"), tName));
                    return;
                }

                RunInTransaction ca = new RunInTransaction();
                RunInTransactionDelegate rd = new RunInTransactionDelegate(this.send);
                // send is passed as a delegate, so all of its saves and messages run inside
                // ca.Run.
                ca.Run(rd);

                // This is reached only if Run returned without throwing. On failure the window
                // stays open and shows the error instead.
                closewindow();
			}
            catch (Exception ex)
            {
                // Every exception in the checks or in send ends here. Its message is shown in a
                // warning box.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
            }

		}
	}
}
