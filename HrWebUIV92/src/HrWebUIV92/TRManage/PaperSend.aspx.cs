/*
 * Sends an exam paper, given by the pid query value, to a list of employees that the user builds
 * on the page. Employees are picked by department or by position into lbMemberList and then moved
 * into lbMemberSelected with the add and remove buttons. lbSend checks the stop date and then runs
 * Send inside a RunInTransaction call. Send saves one exam paper instance for the whole send. For
 * each selected employee it saves one exam record, one zero-score reply row per paper item, and a
 * task message linking to that exam. On success the page redirects to the paper list; exceptions
 * are shown as a warning message.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base ;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

namespace HrWebUIV92.TRManage
{
	public class PaperSend : KDBasePage 
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlImage Img1;
		protected System.Web.UI.HtmlControls.HtmlImage Img2;
		protected System.Web.UI.HtmlControls.HtmlImage Img3;
		protected System.Web.UI.WebControls.RadioButton rbType1;
		protected System.Web.UI.WebControls.RadioButton rbType2;
		protected System.Web.UI.WebControls.RadioButton rbCheck1;
		protected System.Web.UI.WebControls.RadioButton rbCheck2;
		protected System.Web.UI.WebControls.RadioButton rbCheck3;
		protected System.Web.UI.WebControls.LinkButton lbDept;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.WebControls.ImageButton ImageAdd;
		protected System.Web.UI.WebControls.ImageButton ImageDel;
		protected System.Web.UI.WebControls.ImageButton ImageAddAll;
		protected System.Web.UI.WebControls.ImageButton ImageDelAll;
		protected System.Web.UI.WebControls.TextBox txtPosition;
		protected System.Web.UI.WebControls.ListBox lbMemberList;
		protected System.Web.UI.WebControls.ListBox lbMemberSelected;
		protected System.Web.UI.HtmlControls.HtmlInputHidden EmpID;
		protected System.Web.UI.WebControls.TextBox txtEmp;
		protected System.Web.UI.HtmlControls.HtmlInputHidden DeptID;
		protected System.Web.UI.WebControls.TextBox txtDept;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopTime;
		/// <summary>
		/// Holds the comma-joined permission codes for the page's client script; unlike pid and
		/// hdStopTime it is refreshed on every request.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden RangesCode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pid;

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(PaperSend));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("试卷发送", "009039044742");

            // 进行多级权限控制
			string[] strID = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("ab9001a8-9911-4224-b148-0057906b36a1"));
			// For example, codes {"A","B","C"} become "A,B,C"; the comma is added only before the
			// second and later items, so there is no leading separator.
			string strRangesCode = string.Empty;
			foreach (string strItem in strID)
			{
				if (strRangesCode != string.Empty)
				{
					strRangesCode += ",";
				}
				strRangesCode += strItem;
			}
			this.RangesCode.Value = strRangesCode;


			// The paper id and default stop date are set only on the first request; later
			// postbacks read them back from the hidden fields.
			if (!IsPostBack)
			{
				this.pid.Value = Request["pid"];
				//设置默认截止时间,考试、阅卷时间。
				hdStopTime.Value =DateTime.Today.ToString();		
  
				//设置空间可用性
				Img2.Disabled = true;
				// Position picking starts disabled, and the designated-appraiser picker starts
				// enabled.
				Img3.Disabled = false;

                rbCheck1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("直接上级", "009039044748");
                rbCheck2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("间接上级", "009039044749");
                rbCheck3.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("指定人：", "009039044750");
                rbType1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("按工作部门：", "009039044743");
                rbType2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("按工作职位：", "009039044744");
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.rbType1.CheckedChanged += new System.EventHandler(this.rbType1_CheckedChanged);
			this.rbType2.CheckedChanged += new System.EventHandler(this.rbType2_CheckedChanged);
			this.ImageAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAdd_Click);
			this.ImageDel.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDel_Click);
			this.ImageAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageAddAll_Click);
			this.ImageDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ImageDelAll_Click);
			this.lbDept.Click += new System.EventHandler(this.lbDept_Click);
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Uses ListItem.Equals, which matches on value and text, so the add buttons do not put the
		/// same employee in the selected list twice.
		/// </summary>
		protected bool HasSelected(ListItem item)
		{
			foreach(ListItem  selectedItem in this.lbMemberSelected.Items)
			{
				if (selectedItem.Equals(item))
					return true;
			}
			return false;

		
		}




		/// <summary>
		/// Switches to picking by department: the position input is cleared and disabled, and the
		/// candidate list is emptied so it holds no members from the other mode.
		/// </summary>
		private void rbType1_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtDept.Text="";
			this.txtPosition.Text="";

			this.txtPosition.Enabled=false;
			Img2.Disabled = true;
			this.txtDept.Enabled=true;
			Img1.Disabled = false;
			this.lbMemberList.Items.Clear();

		}

		/// <summary>
		/// The mirror of rbType1_CheckedChanged, enabling the position input and disabling the
		/// department input.
		/// </summary>
		private void rbType2_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtDept.Text="";
			this.txtPosition.Text="";

			this.txtDept.Enabled=false;
			Img1.Disabled = true;
			this.txtPosition.Enabled=true;
			Img2.Disabled = false;
			this.lbMemberList.Items.Clear();

		}

		/// <summary>
		/// Replaces the candidate list with one item per employee, using the name as text and the
		/// id as value; the items in the list must be Employee objects.
		/// </summary>
		protected void lbMemberList_DataBind(ICollection list)
		{
			lbMemberList.Items.Clear();
			foreach(Employee emp in list)
			{
				this.lbMemberList.Items.Add(new ListItem(emp.Name,emp.ID.ToString()));
			}
		}

		private void lbDept_Click(object sender, System.EventArgs e)
		{
			// DeptID is filled on the client side; an empty or non-Guid value makes the Guid
			// constructor throw before any members load.
			OrganizationalUnit objUnit = OrganizationalUnit.GetOrganizationalUnit(new Guid(DeptID.Value));			
			lbMemberList_DataBind(objUnit.Members);
		}


		private void rbCheck1_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled = true;
		}

		private void rbCheck2_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled = true;
		}

		private void rbCheck3_CheckedChanged(object sender, System.EventArgs e)
		{
			Img3.Disabled = false;
		}

		private void lbSend_Click(object sender, System.EventArgs e)
		{

            // The stop date comes back as text from the hidden field. A date of today passes and
            // yesterday is rejected, because the comparison is against today's date with no time
            // part.
            DateTime objDateTime = DateTime.Parse(this.hdStopTime.Value);
            if (objDateTime < DateTime.Today)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("截止时间不能早于当前日期！", "009039044751"),
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("截止时间不能早于当前日期！", "009039044751")));
                return;
            }
			//免中断运行
			RunInTransaction runTiT;
			RunInTransactionDelegate objDelegate;
			// Send runs through RunInTransaction, so the instance, exam, reply and message writes
			// are made as one unit of work. The redirect follows only if Run returns without
			// throwing.
			try
			{
				runTiT = new RunInTransaction();
				objDelegate = new RunInTransactionDelegate(Send);
				runTiT.Run(objDelegate);
				Response.Redirect("PaperList.aspx");
			}
			catch (Exception ex)
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn", 
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
			}
		}

		private void Send()
		{
			//获取信息
			string strTitle,strContent;
			User orgUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
			User user;
			Employee emp;
			Paper objPaper = new Paper(new Guid(this.pid.Value));
			ArrayList list = Paper.GetItemList(new Guid(this.pid.Value));
			OnLineExam objExam;
			PaperExamReply objPaperExamReply;
			DateTime objDateTime = DateTime.Parse(this.hdStopTime.Value) ;
			strTitle = HRResource.GetResource("请参加在线考试【","009039044752") + objPaper.Name + HRResource.GetResource("】","009039044756"); 


			strContent = "<br><br>" +HRResource.GetResource("在线考试：","009039044637") + objPaper.Name + "<br>" +
           HRResource.GetResource("考试与阅卷截止日期：", "009039044753") + objDateTime.ToShortDateString() + "<br>" +
           HRResource.GetResource("请及时参加考试！谢谢！", "009039044754") + "<br><br>";
			// The appraiser type defaults to 0 (direct superior). If more than one radio button
			// were checked, the last check below would win: 0, 1 or 2 for designated person.
			int appraiserType = 0;
            if (this.rbCheck1.Checked)
                appraiserType = 0;
            if (this.rbCheck2.Checked)
                appraiserType = 1;
            if (this.rbCheck3.Checked)
                appraiserType = 2;

            // This check comes before any record is saved, so an empty selection writes nothing.
            if (this.lbMemberSelected.Items.Count == 0)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                    HRResource.GetResource("请选择发送人员！", "009039044755"),
                    HRResource.GetResource("请选择发送人员！", "009039044755")));
                return;
            }

            //生成试卷,为每一个被考试人生成试卷。
            ExamPaperInstance instance = new ExamPaperInstance();
            // One instance id is shared by every exam created in this send and is also passed with
            // each task message.
            Guid instanceID = Guid.NewGuid();
            instance.ID = instanceID;
            instance.PaperID = new Guid(this.pid.Value);
            instance.EndDate = objDateTime;
            instance.CreateDate = DateTime.Now.Date;
            instance.Name = objPaper.Name;
            instance.Save();

            // Each selected item's value is an employee id, and each selected employee gets its
            // own exam record, status 0, with the shared end date.
            foreach (ListItem item in this.lbMemberSelected.Items)
            {
                objExam = new OnLineExam();
                Guid examID = Guid.NewGuid();
                objExam.ID = examID;
                objExam.EmpID = new Guid(item.Value.ToString());
                objExam.PaperID = new Guid(this.pid.Value.ToString());
                objExam.PaperInstanceID = instanceID;
                objExam.AppriaserType = appraiserType;
                objExam.EndDate = objDateTime;
                // Only a designated appraiser uses the EmpID hidden field, which must then hold a
                // Guid.
                if (appraiserType == 2)
                    objExam.AppriaserID = new Guid(this.EmpID.Value);
                objExam.AppriaserType = appraiserType;
                objExam.CreateDate =DateTime.Now;
                objExam.Status = 0;
                objExam.Save();
                //明细
                foreach (PaperItem objItem in list)
                {
                    // Every paper item gets a reply row with score 0 under this exam, so there are
                    // employees × items rows. For example, 3 employees and 10 items give 30 rows.
                    objPaperExamReply = new PaperExamReply();
                    objPaperExamReply.ID = Guid.NewGuid();
                    objPaperExamReply.ExamID = examID;
                    objPaperExamReply.PaperItemID = objItem.ID;
                    objPaperExamReply.Score = 0;
                    objPaperExamReply.Save();
                }

                // The message goes to the employee's user account, with the current user as
                // sender. The link carries the new exam id so the recipient opens that exam.
                emp = new Employee(new Guid(item.Value.ToString()));
                user = emp.User;
                //发送消息			
                string type = "../TRManage/PaperExamCheck.aspx?examid=" + examID.ToString();
                Message.SendTaskForSingle(user.ID, orgUser.ID, strTitle, strContent, type, instanceID);
            }
            // Set after all exams are created, which marks the paper as used.
            objPaper.IsUsed = 1;
            objPaper.Save();
		}
		private void ImageAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach(ListItem item in this.lbMemberList.Items) 
			{
				if (item.Selected && !HasSelected(item))
				{
					// A new ListItem is created so the copy does not carry the candidate list's
					// selected state.
					this.lbMemberSelected.Items.Add(new ListItem(item.Text,item.Value));

				}
			}
		}

		private void ImageDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for(int i=0;i<this.lbMemberSelected.Items.Count;i++)
			{
				if 	(this.lbMemberSelected.Items[i].Selected)
				{
					this.lbMemberSelected.Items.RemoveAt(i);
					// RemoveAt shifts the later items down one place, so i is stepped back to
					// check the item that now sits at the same index. For example, with items 1
					// and 2 both selected, removing index 0 moves item 2 to index 0, which is then
					// checked again.
					i--;

				}
			}

		}

		private void ImageAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach(ListItem item in this.lbMemberList.Items) 
			{
				
				// Adds every candidate not already present, whether or not it is selected in the
				// list.
				if (!HasSelected(item))
				{
					this.lbMemberSelected.Items.Add(item);
	
				}
			}
		
		}

		private void ImageDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only the selected list is cleared; the candidate list is left as it is.
			this.lbMemberSelected.Items.Clear();
		}
	}
}
