/*
 * Shows the courses scheduled under one training activity in a grid and lets the user delete a
 * course or send its participants a notice. The activity id arrives in the query string on first
 * load and is then kept in hdActivityId. The grid asks for rows through its GetDataSource event,
 * and that read uses hdActivityId and hdCondition as they are at that moment. Delete and send both
 * work on the course whose id client script has put in hdClassId, run through RunInTransaction,
 * and then rebind the grid. Page_Load also sets MsgStatus and display for the markup to read.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using HRPermission=Kingdee.ERP.HRMS.BusinessFacade.OrgStructure.Permission;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructure;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using HRWebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;


namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 人事培训活动分类课程列表
    /// </summary>
    public class TrainActivityClassList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton lbnQuery;
        protected System.Web.UI.WebControls.LinkButton lbnDelete;

        protected System.Web.UI.WebControls.LinkButton lbnSend;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsReSendMessage;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Runs whenever KDGrid1.DataBind is called, so every rebind re-reads hdCondition and
        /// hdActivityId. The "ID" key field makes each row keyed by its activity-course id.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid1.DataSource = GetDatasource(hdCondition.Value);
            KDGrid1.DataKeyField = "ID";
        }

		/// <summary>
		/// Only columns 1 to 6 are retitled and column 0 keeps its markup header, so these indexes
		/// must match the column order in the markup.
		/// </summary>
		private void InitialGrid()
		{
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("课程名称","009039044396");
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("课程类别","009039044404");
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("需用课时","009039045055");

			KDGrid1.Columns[4].HeaderText = HRResource.GetResource("课程开始日期","009039045056");
			KDGrid1.Columns[5].HeaderText = HRResource.GetResource("课程结束日期","009039045057");
            KDGrid1.Columns[6].HeaderText = HRResource.GetResource("是否已发送", "009039045058");
		}

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TrainActivityClassList));

            this.MyBanner1.text = HRResource.GetResource("培训课程管理","009039045054");
            // Read on every request, postbacks included, so the markup always sees the current
            // approvestatus value.
            ApproveStatus = Request["approvestatus"];
            if (!Page.IsPostBack)
            {
                this.InitialGrid();
                // Copied only on first load. After that the hidden field carries the activity id
                // across postbacks for GetDatasource, delete and send.
                hdActivityId.Value = Request["ActivityID"];
                // Registers two row attributes, itemName and isSent, with the ClassName and IsSent
                // columns as their sources.
                KDGrid1.RequireGenerateAttributes.Add("itemName", "ClassName"); 
                KDGrid1.RequireGenerateAttributes.Add("isSent", "IsSent");
                KDGrid1.AutoSort = true;
                KDGrid1.DataBind();
            }
            // MsgStatus stays empty unless a non-empty msgid is given and that message's IsDeal is
            // false, in which case it becomes "0".
            if (Request["msgid"] != null && Request["msgid"] != "")
            {
                Message m = new Message(new Guid((string)Request["msgid"]));
                if (m != null)
                {
                    if (m.IsDeal == false)
                    {
                        MsgStatus = "0";//未处理过
                    }
                }
            }
			// Only in view mode without viewbill does display get set: 1 when the activity has at
			// least one "Trainactivity" attachment, 0 when it has none. Otherwise it keeps its
			// default of 0.
			if(Request["view"]=="1" && Request["viewbill"] == null)
			{
				DataTable dt=null;
				string sourceType = "Trainactivity";
				dt=PubAttachmentFile.GetListBySourceId(sourceType,hdActivityId.Value);

				if(dt.Rows.Count != 0)
				{
					this.display=1;
				}
				else
				{
					this.display=0;
				}
			}

		}
		#region 本页面的子函数
        protected string MsgStatus = "";
		/// <summary>
		/// A null condition becomes an empty string before it is passed with the activity id, so
		/// GetItemList never receives null conditions.
		/// </summary>
		protected DataTable GetDatasource(string conditions)
		{
			if (conditions ==null)
			{
				conditions= string.Empty;
			}
			return TrainActivityClass.GetItemList(hdActivityId.Value,conditions);
		}
		#endregion
		#region Web 窗体设计器生成的代码

        protected string ApproveStatus;
        protected int display;
		/// <summary>
		/// The handlers, Load included, are attached before base.OnInit, so Page_Load is wired
		/// before the page raises Load.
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
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbnQuery.Click += new System.EventHandler(this.lbnQuery_Click);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            this.lbnSend.Click += new System.EventHandler(this.lbnSend_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// AutoSort is off only for this bind and is switched back on afterwards, so later binds
        /// sort as usual.
        /// </summary>
        private void lbnQuery_Click(object sender, System.EventArgs e)
        {
            KDGrid1.AutoSort = false;
            KDGrid1.DataBind();
            KDGrid1.AutoSort = true;
        }
        /// <summary>
        /// 事件处理：删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            // An exception from DoDelete, such as a malformed hdClassId or a failed send or
            // delete, is caught and shown as a warning script. The grid rebinds only when no
            // exception occurred.
            try
            {
                RunInTransaction runner = new RunInTransaction();
                RunInTransactionDelegate deleGate = new RunInTransactionDelegate(DoDelete);
                runner.Run(deleGate);
                KDGrid1.DataBind();
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetJSResource("操作失败！","009039044790"), ex.Message));
            }
        }

        /// <summary>
        /// The cancellation notice is sent before Delete so ReSendMessage can still load the course
        /// and its participants. The flag is then reset to "no", so a later delete only notifies
        /// again if client script sets it back to "yes".
        /// </summary>
        private void DoDelete()
        {
            TrainActivityClass tclass = new TrainActivityClass(new Guid(hdClassId.Value));
            if (hdIsReSendMessage.Value == "yes")
            {
                ReSendMessage();
                hdIsReSendMessage.Value = "no";
            }
            tclass.Delete();
        }
        /// <summary>
        /// 当下学员参加培训后取消发布，需重新给学员发送通知
        /// </summary>
        private void ReSendMessage()
        {
            // Participants are mapped to employees and then to their linked user accounts.
            // Employees with no User are skipped, so the receiver list can be shorter than the
            // participant table, or empty.
            Guid ClassID = new Guid(hdClassId.Value);
            //根据ClassID获取课程培训信息
            TrainActivityClass tclass = new TrainActivityClass(ClassID);
            //根据ClassID,获取此课程的参训人员
            DataTable dtParticipator = ClassParticipator.GetEmployeeListByActivityClass(ClassID);
            Guid userID;
            ArrayList messageReceiversID = new ArrayList();
            for (int i = 0; i < dtParticipator.Rows.Count; i++)
            {
                userID = new Guid(dtParticipator.Rows[i]["EmployeeId"].ToString());
                Employee emp = new Employee(userID);
                if (emp.User != null)
                {
                    messageReceiversID.Add(emp.User.ID);
                }
            }
            // 加载消息发送者
            User messageSender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

            string messageBody, messageSubject;

            // tclass.ClassID is the basic course record, which is different from the
            // activity-course id in hdClassId. Its Name is used next to the activity name in the
            // subject.
            TrainClass tClassBasic = new TrainClass(tclass.ClassID);
            messageSubject = HRResource.GetResource("取消培训通知：原计划请您参加的”", "009039045105") + tclass.TrainActivity.Name + HRResource.GetResource("”活动”", "009039044962") + tClassBasic.Name + HRResource.GetResource("”课程培训现已取消！", "009039044963");
            // The body is only the subject with a leading break, and the message is sent against
            // the activity-course id.
            messageBody = "<br>" + messageSubject;
            Message.SendMessages(messageReceiversID, messageSender.ID, messageSubject, messageBody, ClassID);
        }

        /// <summary>
        /// Unlike delete, the grid here rebinds even after a failure, so the IsSent column always
        /// shows the stored state.
        /// </summary>
        private void lbnSend_Click(object sender, EventArgs e)
        {
            try
            {
                RunInTransaction runner = new RunInTransaction();
                RunInTransactionDelegate deleGate = new RunInTransactionDelegate(DoSend);
                runner.Run(deleGate);
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("发送失败！","009039045106"), ex.Message));
            }
            KDGrid1.DataBind();
        }

        /// <summary>
        /// Loads the activity-course, its activity and its basic course, then builds the subject
        /// and an HTML body of course details. An adjusted activity gets a correction notice; any
        /// other state gets an invitation with a leave-request link. The notice goes to every
        /// participant who has a user account. Only after SendMessages returns is IsSent set and
        /// saved, so an exception before that point leaves the flag unset.
        /// </summary>
        private void DoSend()
        {
            Guid ClassID = new Guid(hdClassId.Value);
            //根据ClassID获取课程培训信息
            TrainActivityClass tclass = new TrainActivityClass(ClassID);
            //根据课程培训的活动ID获取此活动的详细信息
            TrainActivity obj = new TrainActivity(tclass.ActivityID);
            //根据课程培训的基本信息ID获取此活动的基本信息
            TrainClass tClassBasic = new TrainClass(tclass.ClassID);

            //根据ClassID,获取此课程的参训人员
            DataTable dtParticipator = ClassParticipator.GetEmployeeListByActivityClass(ClassID);
            //发送通知
            string messageBody, messageSubject,hrefURL;
            // 加载消息发送者
            User messageSender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            // These three are assigned and used only in the non-adjusted branch.
            string linkURL, urlFeatures,buttonText;
            ArrayList messageReceiversID = new ArrayList();
            //如果活动是调整的，则发送的通知格式为调整及不参加培训的联系和时间信息
            if (obj.RunStatus == (int)TrainActivityRunState.Adjuste)
            {
                // The correction notice lists the same details as the invitation below but has no
                // leave-request note or link.
                messageSubject = HRResource.GetResource("更正培训通知：请您参加", "009039045103") + obj.Name + HRResource.GetResource("”活动", "009039045004") + tclass.PlanStartDate.Date.ToShortDateString() + HRResource.GetResource("开始的“", "009039045060") + tClassBasic.Name + HRResource.GetResource("”课程培训！", "009039045061");
                hrefURL = "<br>" + HRResource.GetResource("培训内容：", "009039044530") + tClassBasic.Content;
                hrefURL = hrefURL + "<br><br>" + HRResource.GetResource("培训目的：", "009039044531") + tClassBasic.Aim;
                // The time range is written as start date and time, a dash, then end date and
                // time, all in the server culture's short formats.
                hrefURL = hrefURL + "<br><br>" + HRResource.GetResource("实施时间：", "009039044997") + tclass.PlanStartDate.ToShortDateString() + " " + tclass.PlanStartDate.ToShortTimeString() + "-" + tclass.PlanEndDate.ToShortDateString() + " " + tclass.PlanEndDate.ToShortTimeString();
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("需用课时：", "009039045108") + tclass.PlanHours;
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("培训渠道：", "009039044999") + TrainActivityClass.GetChannelName(ClassID);
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("培训讲师：", "009039045000") + TrainActivityClass.GetTeacherName(ClassID);
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("培训地点：", "009039044558") + tclass.TrainPlace;
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("组织部门：", "009039045062") + tclass.OrganizingDeptName;
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("组织人员：", "009039045063") + tclass.OrganizingPrincipalName;
            }
            else
            {

                // The leave page gets the activity-course id, the sender id and a literal "@@@ID"
                // as MsgID. urlFeatures already carries single quotes so that it lands as a string
                // argument in the showDialogBox call.
                linkURL = "TRManage/TrainActivityLeave.aspx?activityClassId=" + tclass.ID + "&SenderID=" + messageSender.ID + "&MsgID=@@@ID";
                urlFeatures = "'dialogWidth:450px;dialogHeight:350px;center:yes;help:no;resizable:no;status:no;'";
                buttonText = "showDialogBox('../DialogBox.aspx','" + linkURL + "','" + HRResource.GetResource("培训请假","009039054112") + "'," + urlFeatures + ");";

                messageSubject = HRResource.GetResource("请您参加“", "009039045059") + obj.Name + HRResource.GetResource("”活动", "009039045004") + tclass.PlanStartDate.Date.ToShortDateString() + HRResource.GetResource("开始的“", "009039045060") + tClassBasic.Name + HRResource.GetResource("”课程培训！", "009039045061");
                hrefURL = "<br>" + HRResource.GetResource("培训内容：", "009039044530") + tClassBasic.Content;
                hrefURL = hrefURL + "<br><br>" + HRResource.GetResource("培训目的：", "009039044531") + tClassBasic.Aim;
                hrefURL = hrefURL + "<br><br>" + HRResource.GetResource("实施时间：", "009039044997") + tclass.PlanStartDate.ToShortDateString() + " " + tclass.PlanStartDate.ToShortTimeString() + "-" + tclass.PlanEndDate.ToShortDateString() + " " + tclass.PlanEndDate.ToShortTimeString();
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("需用课时：", "009039045108") + tclass.PlanHours;
                hrefURL = hrefURL+ "<br>" + HRResource.GetResource("培训渠道：", "009039044999") + TrainActivityClass.GetChannelName(ClassID);
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("培训讲师：", "009039045000") + TrainActivityClass.GetTeacherName(ClassID);
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("培训地点：", "009039044558") + tclass.TrainPlace;
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("组织部门：", "009039045062") + tclass.OrganizingDeptName;
                hrefURL = hrefURL + "<br>" + HRResource.GetResource("组织人员：", "009039045063") + tclass.OrganizingPrincipalName;
                // The closing note holds an anchor whose onclick runs buttonText, which lets the
                // recipient open the leave form in a dialog straight from the message.
                hrefURL = hrefURL + "<br><br>" + HRResource.GetResource("注：原则上要求所有收到此培训通知的员工都要参加。如您确实不便参加，", "009039045064") + HRResource.GetResource("可单击", "009039045065") + "<a href=\"#\" onclick=\"javascript:" + buttonText + "\"> <span class='LinkFont'>" + HRResource.GetResource(" 此处", "009039045066") + "</span> </a>" + HRResource.GetResource("填写请假单；否则按缺席处理！", "009039045067") + "<br>";
            }



            // Same receiver rule as ReSendMessage: participants whose employee has no User get no
            // message.
            foreach (DataRow dr in dtParticipator.Rows)
            {
                Guid em_id = new Guid(dr["EmployeeId"].ToString());
                Employee emp = new Employee(em_id);
                if (emp.User != null)
                {
                    messageReceiversID.Add(emp.User.ID);
                }
            }
            Message.SendMessages(messageReceiversID, messageSender.ID, messageSubject, hrefURL, ClassID);

            //修改IsSend的值为true,保存Class实体
            tclass.IsSent = true;
            // Saved inside the same delegate as the send, so IsSent turns true only when
            // SendMessages did not throw.
            tclass.Save();
            // The alert script is put into ltscript and reaches the client when the page renders.
            ltscript.Text = "alert('" + HRResource.GetResource(" 发送成功！", "009039045068") + "')";
        }

    }
}
