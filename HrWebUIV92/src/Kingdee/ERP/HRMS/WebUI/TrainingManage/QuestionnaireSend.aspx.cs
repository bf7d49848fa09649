/*
 * Sends a questionnaire, given by the qid query value, to chosen employees as a dated survey
 * instance. The user picks a unit to fill the member list, then moves people into the selected
 * list with the image buttons. lbSend runs send in a transaction. Send checks the dates and the
 * selection, saves a QuestionnaireInstance with one zero-score reply row per item, and sends each
 * employee a task linking to QuestionnaireCheck with a status 0 log. Last, it marks the
 * questionnaire used. A rejected send sets sendRejected, which stops the redirect to the list
 * page.
 */
using System;
using System.Collections;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System.Data.SqlClient;
namespace Kingdee.ERP.HRMS.WebUI.TrainingManage
{
    using Message = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
	/// <summary>
	/// QuestionnaireSend 的摘要说明。
	/// </summary>
	public class QuestionnaireSend : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.ListBox lbMemberSelected;
		protected System.Web.UI.WebControls.ListBox lbMemberList;
		protected System.Web.UI.HtmlControls.HtmlImage Img2;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.WebControls.LinkButton lbEmp;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EmpIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EmpNames;
		protected System.Web.UI.HtmlControls.HtmlInputText lbShowText;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartTime;

        protected System.Web.UI.HtmlControls.HtmlInputHidden rangeCodes;
		/// <summary>
		/// Holds the questionnaire GUID from the query string; send reads it back on postback.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden qid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hunitid;
		protected System.Web.UI.WebControls.TextBox txtunitname;

        protected System.Web.UI.WebControls.ImageButton ImageAdd;
        protected System.Web.UI.WebControls.ImageButton ImageDel;
        protected System.Web.UI.WebControls.ImageButton ImageAddAll;
        protected System.Web.UI.WebControls.ImageButton ImageDelAll;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit so Load and the click events reach them.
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
			lbEmp.Click += new System.EventHandler(this.lbEmp_Click);
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.ImageAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAdd_Click);
			this.ImageDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDel_Click);
			this.ImageAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAddAll_Click);
			this.ImageDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDelAll_Click);
			

		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request sets up permissions, default dates and the questionnaire
			// name; postbacks keep these values in the hidden fields.
			base.PrepareResources(typeof(QuestionnaireSend));
			MyBanner1.text=HRResource.GetResource("问卷发送", "009039044875");
            #region ======= 数据库操作 =======

            if (!IsPostBack)
            {
                string[] rangeCodes;
                rangeCodes = WebUtils.GetPermissionCode(new Guid("36bae236-d7d5-4b5e-b8da-fd61735944ff"));
                string cStr = string.Empty;
                // Joins the permission codes with commas, for example ["A","B"] gives "A,B".
                foreach (string str in rangeCodes)
                {
                    if (cStr != string.Empty)
                    {
                        cStr += ",";
                    }
                    cStr += str;
                }
                txtName.ReadOnly = true;
                this.rangeCodes.Value = cStr;
                qid.Value = Request["qid"];
                // The default window runs from today to seven days later; for example, a start of
                // the 1st gives a stop of the 8th.
                hdStartTime.Value = System.DateTime.Today.ToString();
                hdStopTime.Value = System.DateTime.Today.AddDays(7).ToString();

                Questionnaire question = new Questionnaire(new Guid(Request["qid"].ToString()));
                txtName.Text = question.Name;
            }
            #endregion
		}
	
		/// <summary>
		/// hunitid must hold a unit GUID. Only company and department units fill the list, and any
		/// other category leaves it unchanged.
		/// </summary>
		private void lbEmp_Click(object sender, System.EventArgs e)
		{
			//根据输入的部门或者公司id加载相应的用户
			OrganizationalUnit o=OrganizationalUnit.GetOrganizationalUnit(new Guid(hunitid.Value));
			if(o.Category==OrganizationalUnitCategory.Company)
			{
				Company c=Company.GetCompany(o.ID);
				lbMemberList_DataBind(c.Members);
			}
			if(o.Category==OrganizationalUnitCategory.Department)
			{
				Department d=Department.GetDepartment(o.ID);
				lbMemberList_DataBind(d.Members);
			}
		}
		/// <summary>
		/// Replaces the member list with one entry per employee, using the name as text and the
		/// employee ID as value.
		/// </summary>
		protected void lbMemberList_DataBind(System.Collections.ICollection list)
		{
			lbMemberList.Items.Clear();
			foreach(Employee e in list)
			{
				lbMemberList.Items.Add(new System.Web.UI.WebControls.ListItem(e.Name, e.ID.ToString()));
			}
		}
		/// <summary>
		/// ListItem equality compares both Text and Value, so an employee already in the selected
		/// list counts as present.
		/// </summary>
		protected bool HasSelected(System.Web.UI.WebControls.ListItem item)
		{
			foreach (System.Web.UI.WebControls.ListItem li in lbMemberSelected.Items)
			{
				if (li.Equals(item))
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Adds copies of the highlighted members that are not yet selected, so nobody is added
        /// twice.
        /// </summary>
        private void ImageAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (System.Web.UI.WebControls.ListItem li in lbMemberList.Items)
			{
				if (li.Selected && !HasSelected(li))
				{
					lbMemberSelected.Items.Add(new System.Web.UI.WebControls.ListItem(li.Text, li.Value));
				}
			}
		}

        /// <summary>
        /// Removes highlighted entries from the selected list.
        /// </summary>
        private void ImageDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for (int i = 0; i < lbMemberSelected.Items.Count; i++)
			{
				if (lbMemberSelected.Items[i].Selected)
				{
					lbMemberSelected.Items.RemoveAt(i);
					// Stepping back re-checks the item that shifted into slot i; for example, with
					// A and B both highlighted, A goes at 0, then B moves to 0 and is removed too.
					i--;
				}
			}
		}

        /// <summary>
        /// Adds every listed member not already selected, whether highlighted or not.
        /// </summary>
        private void ImageAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach (System.Web.UI.WebControls.ListItem li in lbMemberList.Items)
			{
				if (!HasSelected(li))
				{
					lbMemberSelected.Items.Add(li);
				}
			}
		}

        private void ImageDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lbMemberSelected.Items.Clear();
		}
		
		/// <summary>
		/// Set only by send's validation exits; a fresh page per request starts it as false.
		/// </summary>
		private bool sendRejected;

		/// <summary>
		/// Both checks return before anything is saved, so a rejected send leaves the transaction
		/// with no writes.
		/// </summary>
		private void send()
		{
			//验证时间
			DateTime start=DateTime.Parse(hdStartTime.Value);
			DateTime sDate=start.Date;
			DateTime stop=DateTime.Parse(hdStopTime.Value);
			DateTime sTime=stop.Date;
			// Only the date parts are compared, so start and stop on the same day are accepted.
			if(sDate>sTime)
			{	
				string strResource = HRResource.GetResource("启动时间不能大于截止时间！发送不成功！", "009039044881");
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",strResource,strResource));
				sendRejected = true;
				return;
			}
			if(lbMemberSelected.Items.Count==0)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请选择发送对象！", "009039044739"), HRResource.GetResource("请选择发送对象！", "009039044739")));
				sendRejected = true;
				return;
			}
			// The current user becomes the sender of every task message.
			User curruser=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
			
			string subject=HRResource.GetResource("请填写对调查问卷【 ", "009039044882") + txtName.Text.ToString()+HRResource.GetResource("】 的反馈", "009039044883");

                        string content = "<br><br>" + HRResource.GetResource("调查问卷：", "009039044886") + txtName.Text.ToString()+"<br>"+ HRResource
                            .GetResource("开始日期：", "009039044523") + sDate.ToShortDateString() + "<br>" + HRResource
                            .GetResource("结束时间：", "009039044527") + sTime.ToShortDateString() + "<br>" + HRResource
                            .GetResource("请及时反馈！谢谢！", "009039044884") + "<br><br>";

			// One instance ID ties together the reply rows, the task links and the log rows below.
			Guid qiid=Guid.NewGuid();
                        QuestionnaireInstance qi = new 
                            QuestionnaireInstance();
                        qi.ID = qiid;
                        qi.QnID = new Guid(qid.Value.ToString());

                        qi.StartDate = sDate;
                        qi.EndDate = sTime;
                        qi.Name = txtName.Text;

                        qi.Save();


                        ArrayList list =
                            Questionnaire.GetItemList(new Guid(qid.Value.ToString() 
                            ));
                        // One reply row per questionnaire item is created for the instance, each
                        // starting at a total score of 0.
                        foreach (QuestionnaireItem ite in list)
                        {
                            QuestionnaireItemReply qan = new QuestionnaireItemReply();
                            qan.ID = Guid.NewGuid();
                            qan.QInstanceID = qiid;
                            qan.QnItemID = ite.ID;
                            qan.TotalScore = 0;

                            qan.Save();
                        }



                        // Each selected value must be an employee GUID; the task goes to that
                        // employee's user account.
                        foreach (System.Web.UI.WebControls.ListItem li in lbMemberSelected.Items)
                        {
                            Employee e =
                                new Employee(new Guid(li.Value.ToString() 
                                ));
                            User user = e.User;
                             
                            // The link carries the instance ID, so the recipient opens this
                            // particular sending.
                            string sURL = "../TRManage/QuestionnaireCheck.aspx?qiid=" +qiid.ToString();
                            Message.SendTaskForSingle(user.ID, curruser.ID, subject, content, sURL, qiid);

                            QuestionnaireLog qlog = new QuestionnaireLog();
                            qlog.ID = Guid.NewGuid();
                            qlog.QInstanceID = qiid;
                            qlog.EmpID = new Guid(li.Value.ToString());
                            // Every recipient starts with a log status of 0 for this instance.
                            qlog.Status = 0;
                            qlog.Save();
                        }

                        // Marking the questionnaire used makes the list page show it as used.
                        Questionnaire qn = new 
                            Questionnaire(new Guid(qid.Value.ToString() 
                            ));
                        qn.IsUsed = 1;
                        qn.Save();
		}

		/// <summary>
		/// On success the user is sent back to the questionnaire list. A validation rejection keeps
		/// the page, and any exception shows a warning with its message.
		/// </summary>
		private void lbSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				RunInTransaction rt = new RunInTransaction();
				RunInTransactionDelegate rtd = new RunInTransactionDelegate(send);
				rt.Run(rtd);

                if (!sendRejected)
                {
                    Response.Redirect("QuestionnaireList2.aspx");
                }
			}
			catch (Exception err)
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), err.Message));
			}
    
		}

	}
}
