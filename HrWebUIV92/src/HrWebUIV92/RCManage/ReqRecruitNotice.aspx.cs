/*
 * Sends a staffing-request solicitation (ReqRecruit) to the principals of chosen organizational
 * units. On first load, the request ID is taken from logid and a comma-joined permission code list
 * is stored in hidden fields. lbDept_Click fills lbMemberList from the unit IDs in the DeptID
 * hidden field. The image buttons move units into or out of lbMemberSelected, keeping only units
 * that have a principal. lbSend_Click records each not-yet-notified unit against the request and
 * sends its principal a task message with reply links. It then marks the request as sent and moves
 * on to ReqRecruitList.aspx.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ReqNotice 的摘要说明。
	/// </summary>
	public class ReqNotice : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.ListBox lbMemberList;
		protected System.Web.UI.WebControls.ListBox lbMemberSelected;
		protected System.Web.UI.WebControls.ImageButton ibnAdd;
		protected System.Web.UI.WebControls.ImageButton ibnDel;
		protected System.Web.UI.WebControls.ImageButton ibnAddAll;
		protected System.Web.UI.WebControls.ImageButton ibnDelAll;
		protected System.Web.UI.WebControls.LinkButton lbDept;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.HtmlControls.HtmlImage Img1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden checkid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SaveSuccess;
		protected System.Web.UI.HtmlControls.HtmlInputHidden SubPageSize;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden DeptID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden RangesCode;
	
		private void InitialServerImg() 
		{
			ibnAdd.ImageUrl ="../" + base.ImagePackURL +"/btn_right_1.gif";
			ibnDel.ImageUrl = "../" + base.ImagePackURL +"/btn_left_1.gif";
			ibnAddAll.ImageUrl = "../" + base.ImagePackURL +"/btn_allright_1.gif";
			ibnDelAll.ImageUrl = "../" + base.ImagePackURL +"/btn_allleft_1.gif";
		}
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(ReqNotice), true);
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("征集通知","009039047526");//设置当前的功能名称
			if (!IsPostBack)
			{
				// checkid holds the request ID. The send and selected-list handlers parse it with
				// new Guid, so it must be a GUID.
				checkid.Value = Request["logid"];
				string[] rangesCodes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("73a6f418-1121-4756-a04f-fbae8d854c4a"));
				string sRangesCode = string.Empty;
				// A comma is put only between codes. For example, codes A and B become "A,B", and
				// an empty array leaves the field empty.
				foreach(string code in rangesCodes)
				{
					if(sRangesCode != string.Empty)
						sRangesCode +=",";
					sRangesCode += code;
				}
				this.RangesCode.Value = sRangesCode;
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.ibnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibnAdd_Click);
			this.ibnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibnDel_Click);
			this.ibnAddAll.Click += new System.Web.UI.ImageClickEventHandler(this.ibnAddAll_Click);
			this.ibnDelAll.Click += new System.Web.UI.ImageClickEventHandler(this.ibnDelAll_Click);
			this.lbDept.Click += new EventHandler(this.lbDept_Click);
			this.lbSend.Click +=new EventHandler(this.lbSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Despite its name, this returns true when the item's value is not yet in lbMemberSelected
		/// and false when it already is. The add handlers rely on that.
		/// </summary>
		protected bool HasSelected(System.Web.UI.WebControls.ListItem item)//判断是否已经选择了该单位
		{
			foreach(System.Web.UI.WebControls.ListItem oItem in this.lbMemberSelected.Items)
			{
				if(oItem.Value==item.Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Loads the unit by the item's GUID value. Returns false only when the principal's ID is
		/// Guid.Empty.
		/// </summary>
		protected bool HasPrincipal(System.Web.UI.WebControls.ListItem item)//判断是否有负责人
		{
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit orgUnit= Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department.GetDepartment(new Guid(item.Value));
			Employee principal=orgUnit.Principal;
			if(principal.ID == Guid.Empty)
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Adds each highlighted unit that has a principal and is not already chosen. The entry
		/// text is "UnitName(PrincipalName)" and its value is the unit ID, so a repeated click adds
		/// no duplicates.
		/// </summary>
		private void ibnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach(System.Web.UI.WebControls.ListItem item in this.lbMemberList.Items)
			{
				if(item.Selected && HasPrincipal(item) && HasSelected(item))//如果被选中并且拥有负责人并且还没被选过
				{
					OrganizationalUnit orgUnit=OrganizationalUnit.GetOrganizationalUnit(new Guid(item.Value.ToString()));//获从单位
					this.lbMemberSelected.Items.Add(new System.Web.UI.WebControls.ListItem(orgUnit.Name+"("+orgUnit.Principal.Name+")",orgUnit.ID.ToString()));//将选中的单位添加到以选中单位中的列表里
				}
			}
		}

		/// <summary>
		/// Items are copied to a separate collection first, then the list is cleared and refilled,
		/// leaving only the unselected items.
		/// </summary>
		private void ibnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//构建新的列表
			System.Web.UI.WebControls.ListItemCollection newItems=new System.Web.UI.WebControls.ListItemCollection();
			foreach(System.Web.UI.WebControls.ListItem item in this.lbMemberSelected.Items)
			{
				if(item.Selected==false)
				{
					newItems.Add(item);
				}
			}
			//通过新的列表重新构建
			this.lbMemberSelected.Items.Clear();
			foreach(System.Web.UI.WebControls.ListItem item in newItems)
			{
				this.lbMemberSelected.Items.Add(item);
			}
		}

		private void ibnAddAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			foreach(System.Web.UI.WebControls.ListItem item in this.lbMemberList.Items)
			{
				// Same as ibnAdd_Click, except the highlight state is ignored. Every listed unit
				// with a principal that is not yet chosen is added.
				if(HasSelected(item) && HasPrincipal(item) && HasSelected(item))//如果被选中并且拥有负责人并且还没被选过
				{
					OrganizationalUnit orgUnit=OrganizationalUnit.GetOrganizationalUnit(new Guid(item.Value.ToString()));//获从单位
					this.lbMemberSelected.Items.Add(new System.Web.UI.WebControls.ListItem(orgUnit.Name+"("+orgUnit.Principal.Name+")",orgUnit.ID.ToString()));//将选中的单位添加到以选中单位中的列表里
				}
			}
		}

		private void ibnDelAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		this.lbMemberSelected.Items.Clear();
		}

		/// <summary>
		/// DeptID must hold comma-separated unit GUIDs. An empty value splits to one empty string,
		/// which makes new Guid throw.
		/// </summary>
		protected void lbMemberList_DataBind()
		{
			string deptids = DeptID.Value;
			foreach(string deptid in deptids.Split(new char[]{','}))
			{
				OrganizationalUnit orgUnit=OrganizationalUnit.GetOrganizationalUnit(new Guid(deptid));//根据部门ID获得一个组织单元对象
				// For a company, only its sub-departments are listed, not the company itself.
				if(orgUnit.Category==OrganizationalUnitCategory.Company)	//如果是公司
				{
					Company company=Company.GetCompany(orgUnit.ID);
					foreach(Department department in company.SubDepartments)
					{
						AddToList(department);
					}
				}
				else
				{
					bool isMember=false;
					// A department already in the list is skipped along with its sub-departments.
					// Otherwise the department and its direct sub-departments are added.
					if(orgUnit.Category==OrganizationalUnitCategory.Department)	//如果是部门
					{
						Department department=Department.GetDepartment(orgUnit.ID);
						foreach(System.Web.UI.WebControls.ListItem item in this.lbMemberList.Items)
						{
							Guid id=department.ID;
							if(id.ToString()==item.Value)
							{
								isMember=true;
								break;
							}
						}
						if(!isMember)
						{
							this.lbMemberList.Items.Add(new System.Web.UI.WebControls.ListItem(department.Name,department.ID.ToString()));
							foreach(Department dept in department.SubDepartments)
							{
								AddToList(dept);
							}
						}

					}
				}
			}
		}

		

		/// <summary>
		/// ListItemCollection.Contains compares both text and value, so a department already listed
		/// under the same name and ID is not added twice.
		/// </summary>
		private void AddToList(Department department)
		{
			System.Web.UI.WebControls.ListItem item=new System.Web.UI.WebControls.ListItem(department.Name,department.ID.ToString());
			if(!this.lbMemberList.Items.Contains(item))
			{
				this.lbMemberList.Items.Add(item);
			}
		}

		/// <summary>
		/// Rebuilds lbMemberSelected from the units already recorded for this request, using the
		/// same "Name(PrincipalName)" format as the add handlers.
		/// </summary>
		protected void lbMemberSelected_DataBind()
		{
			DepartmentCollection collection=new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.DepartmentCollection(Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruitNotice.GetUnitList(new Guid(checkid.Value)));
			this.lbMemberSelected.Items.Clear();
			foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department item in collection)
			{
				this.lbMemberSelected.Items.Add(new System.Web.UI.WebControls.ListItem(item.Name+"("+item.Principal.Name+")",item.ID.ToString()));
			}
		}

		private void lbDept_Click(object sender, System.EventArgs e)
		{
			lbMemberList_DataBind();
		}

		/// <summary>
		/// Does nothing unless at least one unit is chosen. The message body, title and task
		/// content are built once and reused for every recipient. Only the per-unit reply links
		/// differ.
		/// </summary>
		private void lbSend_Click(object sender, EventArgs e)
		{
			if(this.lbMemberSelected.Items.Count <= 0)
			{
				return;
			}
			//(1)获取单位申请基本信息
			ReqRecruit req = new ReqRecruit(new Guid(checkid.Value));
			//(2)获取当前操作人的基本信息
			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName());
			//(3)构造消息
			string dateFormat = Kingdee.ERP.HRMS.Common.HRResource.GetResource("yyyy年MM月dd日","009039044633");
			string msg;
			msg = req.Content + "<br><br>";
			msg = msg + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间：","009039044525")+ req.StartDate.ToString( dateFormat ) + "<br>";
			msg = msg + Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间：","009039047530")+ req.EndDate.ToString( dateFormat ) + "<br>";
			string title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请填写对用工征集【","009039047531") + req.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("】 的反馈","009039047532");
			string content,strLog,links;
			content = "<br><br>" + 
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("用工征集：","009039047533")+ 
				req.Name + 
				"<br>" + 
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期：","009039044523") + 
				req.StartDate.ToString( dateFormat ) + 
				"<br>" + 
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间：","009039047530") + 
				req.EndDate.ToString( dateFormat ) + 
				"<br>" + 
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("请及时反馈！谢谢！","009039044884") + 
				"<br><br>";

			//(4)进行消息发送
			foreach(System.Web.UI.WebControls.ListItem item in this.lbMemberSelected.Items)//明细里面没有发送的人员
			{
				// Units already recorded for this request are skipped, so sending again notifies
				// only newly added units.
				if(!ReqRecruitNotice.IsSend(new Guid(checkid.Value),new Guid(item.Value)))
				{
					// The unit is recorded before its principal and User are checked. A unit whose
					// principal has no User is therefore recorded without a message, and later
					// sends skip it.
					ReqRecruitNotice.AddUnit(new Guid(checkid.Value),new Guid(item.Value));
					OrganizationalUnit orgUnit=Department.GetDepartment(new Guid(item.Value));//获得部门的信息
					Employee principal=orgUnit.Principal;//部门的负责人
					if(principal.ID != Guid.Empty)//负责人不为空
					{
						Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User toUser=principal.User;//取负责人对应的User
						// The "need" and "no need" links carry the request ID, the unit ID and the
						// @@@ID token. They differ only in req=yes or req=no.
						links = msg + "<br>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("若有用人申请请单击","009039047534")+
							"&nbsp;&nbsp;<a href=\"../RCManage/ReqNoticeInfo.aspx?req=yes&noticeid="+checkid.Value+"&MsgID=@@@ID&DeptID="+item.Value +"\">" +
							Kingdee.ERP.HRMS.Common.HRResource.GetResource("有需求","009039047535") + "</a><br>";
						links = links + "<br>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("若无用人申请请单击","009039047536") +
							"&nbsp;&nbsp;<a href=\"../RCManage/ReqNoticeInfo.aspx?req=no&noticeid="+checkid.Value+"&MsgID=@@@ID&DeptID="+item.Value +"\">" +
							Kingdee.ERP.HRMS.Common.HRResource.GetResource("无需求","009039046082") + "</a><br>";

						// strLog is passed to SendTaskForSingle together with the request ID. It
						// is the req=yes link without MsgID.
						strLog = "../RCManage/ReqNoticeInfo.aspx?req=yes&noticeid="+checkid.Value+"&DeptID="+item.Value;
						if(toUser!=null)//用户不为空
						{
							Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendTaskForSingle(toUser.ID,user.ID,title,links + content,strLog, req.ID);
						}
					}
				}
			}
			//(5)将申请状态修改为"已发送"
			req.SendStatus = 1;
			req.Save();
			//(6)给以发送消息提示，并返回到接收查询页面
			string strScript="<script language=javascript>alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("发送成功","009039047537")+"')</script>";
			Response.Write( strScript );
			Response.Redirect("ReqRecruitList.aspx");
		}
	}
}
