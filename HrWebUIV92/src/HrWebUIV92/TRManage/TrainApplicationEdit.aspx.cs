/*
 * Code-behind for creating or editing a learning requirement, which can name existing courses in
 * the xgClass grid, a suggested course typed into the form, or both. The id parameter selects edit
 * mode, which loads the application and its course rows; without id the form starts with today's
 * dates and the current user's employee as applier. The hrapply parameter switches to a department
 * mode: appliers must fall within the user's permission ranges, and its value decides the saved
 * Status. Both the OK button and the lbSave link go through imgBtnOk_Click, which validates the
 * form, checks CanSaveFor and saves. The msgid parameter only sets MsgStatus.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 修改学习需求，包括申请课程和建议课程
	/// </summary>
	public class TrainApplicationEdit : KDBasePage
	{
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator revCost;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtUnitPos;
		protected System.Web.UI.WebControls.TextBox txtClassName;
		protected System.Web.UI.WebControls.TextBox txtClassType;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.TextBox txtAim;
		protected System.Web.UI.WebControls.TextBox txtChannel;
		protected System.Web.UI.WebControls.TextBox txtTeacher;
		protected System.Web.UI.WebControls.TextBox txtPlanHours;
		protected System.Web.UI.WebControls.TextBox txtCost;
		protected System.Web.UI.WebControls.TextBox txtContactWay;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgClass;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplyDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdApplicationId;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// 课部申请人
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtApplier;
		protected System.Web.UI.WebControls.Literal ltScript;
        /// <summary>
        /// 保存
        /// </summary>
        protected LinkButton lbSave;

        /// <summary>
        /// 传递的学习计划ID
        /// </summary>
        protected string Id;

		/// <summary>
		/// 标识ID
		/// </summary>
		protected string View;
		/// <summary>
		/// 课部审批需求单
		/// </summary>
		protected string HRApply;
		/// <summary>
		/// Comma-joined permission ranges built by CheckPermission and available to the markup. It
		/// stays null unless that method has run in this request.
		/// </summary>
		protected string Code;
		/// <summary>
		/// Becomes "0" only when msgid names a message that has not been dealt with; otherwise it
		/// stays empty.
		/// </summary>
		protected string MsgStatus="";  // 消息状态标志

		/// <summary>
		/// Captions are set by index on columns 0 to 3 of the first header, so the grid must define
		/// at least four columns in this order: code, name, type, suggested date. FillXGrid writes
		/// its cells in the same order.
		/// </summary>
		private void InitialXGrid()
		{
			this.xgClass.Headers[0].Columns[0].Caption= HRResource.GetResource("课程编号", "009039044395");
			this.xgClass.Headers[0].Columns[1].Caption= HRResource.GetResource("课程名称", "009039044396");
			this.xgClass.Headers[0].Columns[2].Caption= HRResource.GetResource("课程类型", "009039044910");
			this.xgClass.Headers[0].Columns[3].Caption= HRResource.GetResource("建议时间", "009039044911");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof (TrainApplicationEdit));
			this.cbxContinueAdd.Text= HRResource.GetResource("连续添加", "009039044254");
            btnOk.Text = HRResource.GetResource("确定", "009039045151");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");

			// These are read on every request, postbacks included, because imgBtnOk_Click uses Id
			// to choose between edit and add and HRApply to decide permissions and status.
			Id = Request["id"];
			View = Request["view"];
			HRApply = Request["hrapply"];
			
			if (!this.IsPostBack)
			{
				this.Regularexpressionvalidator1.ErrorMessage= HRResource.GetResource("费用输入不正确！", "009039045440");
				this.revCost.ErrorMessage= HRResource.GetResource("计划学时输入不正确！", "009039045438");
				rfvName.ErrorMessage= HRResource.GetResource("必填项", "009039045422");

				InitialXGrid();
				if(Id != null)
				{
					// 编辑时
					TrainApplication objApplication = new TrainApplication(new Guid(Id));
					if(objApplication!=null)
					{
						txtName.Text = objApplication.Name;
						txtClassName.Text = objApplication.ClassName;
						Guid classTypeId = objApplication.ClassType;
						// Guid.Empty is stored as an empty string, so imgBtnOk_Click treats it as
						// no type chosen.
						this.hdClassTypeId.Value = (System.Guid.Empty == classTypeId ) ? "" : classTypeId.ToString();
						txtContent.Text = objApplication.Content;
						txtAim.Text = objApplication.Aim;
						txtAddress.Text = objApplication.Address;
						txtContactWay.Text = objApplication.ContactWay;
						// This hidden field holds the applier's employee ID (Sender), not the
						// application's ID. It is parsed below to look up the applier, and it is
						// saved back as Sender.
						hdApplicationId.Value = objApplication.Sender.ToString();
						txtChannel.Text = objApplication.AdviceChannel;
						txtTeacher.Text = objApplication.AdviceTeacher;
						txtCost.Text = objApplication.Cost.ToString();
						txtPlanHours.Text = objApplication.PlanHours.ToString();
						hdApplyDate.Value = objApplication.ApplyDate.ToShortDateString();
						hdBeginDate.Value = objApplication.StartDate.ToShortDateString();
						hdEndDate.Value = objApplication.EndDate.ToShortDateString();
						txtRemark.Text = objApplication.Remark;
						txtClassType.Text = TrainClassType.GetFullName(objApplication.ClassType);                        
						Employee employee=new Employee(new Guid(hdApplicationId.Value));
						if(employee!=null)
						{
							txtApplier.Text=employee.Name;	
							// If the unit or primary position cannot be read, the unit/position
							// box stays blank and loading continues.
							try
							{
								txtUnitPos.Text = employee.OrganizationalUnit.FullName + "/" + employee.PrimaryPosition.Name;
							}
							catch{}
						}
						FillXGrid(objApplication.ID.ToString());
						// Continue-add is hidden when editing, so it only applies to new
						// requirements.
						this.cbxContinueAdd.Visible = false;

					}
				}
				else
				{
					// 新增时

					this.hdApplyDate.Value = DateTime.Now.ToShortDateString();
					this.hdBeginDate.Value = this.hdApplyDate.Value;
					this.hdEndDate.Value = this.hdApplyDate.Value;

                    User objUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()); 
                    Employee employee = objUser.Owner;
					if(employee!=null)
					{
						OrganizationalUnit org = employee.OrganizationalUnit;
						// In hrapply mode, if the user's own unit code is outside their permission
						// ranges, the method returns before the applier is filled in. A later save
						// then stops at the required-applier check.
						if(HRApply!=null && !CheckPermission(org.Code))
						{
							return;
						}
						
						this.txtApplier.Text=employee.Name;
						this.hdApplicationId.Value = employee.ID.ToString();
						try
						{
							txtUnitPos.Text = org.FullName + "/" + employee.PrimaryPosition.Name;
						}
						catch{}
					}
				}
			}
            // 待办中的页面状态
            if (Request["msgid"] != null)
            {
                Message msg = new Message(new Guid(Request["msgid"]));
                if (msg != null && msg.IsDeal == false)
                {
                    MsgStatus = "0";
                }
            }
		}

		/// <summary>
		/// Joins the ranges into Code; for example, ranges A01 and A02 give "A01,A02". Access is
		/// granted when the given unit code starts with any range, so A0105 passes under A01. An
		/// empty range list returns false.
		/// </summary>
		private bool CheckPermission(string permission)
		{
            string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("ffc89eac-7c94-49ee-bbdf-b23c1e6489cc"));
			for(int i=0;i<ranges.Length;i++)
			{
				if(i==ranges.Length-1)
				{
					Code += ranges[i];
				}
				else
				{
					Code += ranges[i] + ",";
				}
			}
			foreach(string t in ranges)
			{
				if(permission.StartsWith(t))
				{
					return true;
				}
			}
			return false;
		}

		private void FillXGrid(string applicationId)
		{
			// A null table leaves the grid's DataXml as it was. An empty table yields XML with an
			// empty row group.
			System.Data.DataTable theTable= RequirementClass.GetClassListByApplication(applicationId);
			if(theTable!=null)
			{
				StringBuilder xmldata=new StringBuilder("<DATA><ROWGROUP>");
				foreach(DataRow row in theTable.Rows)
				{
					// The first cell carries the requirement class row ID as its value. Text cells
					// are escaped with XmlUtils.ConvertXmlTag before being put into the
					// single-quoted attributes.
					xmldata.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(row["ClassCode"].ToString()) + "' value='" + row["ID"].ToString() + "' tag=''></CELL>");
					xmldata.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["ClassName"].ToString()) + "' value='' tag=''></CELL>");
					xmldata.Append("<CELL text='" + XmlUtils.ConvertXmlTag(row["ClassTypeName"].ToString()) + "' value='' tag=''></CELL>");
					// AdviceDate must parse as a date; a null or empty value makes DateTime.Parse
					// throw.
					xmldata.Append("<CELL text='" + DateTime.Parse(row["AdviceDate"].ToString()).ToShortDateString() + "' value='' tag=''></CELL></ROW>");
				}
				xmldata.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
				xgClass.DataXml = xmldata.ToString();
			}
		}
		

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
            this.btnOk.Click += new System.EventHandler(imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
		}
		#endregion

		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			// The limits count characters: for example, a 251-character aim stops the save with a
			// red status message before anything else is checked.
			if(txtAim.Text.Length>250)
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("课程目的过长，请控制在250个字以内，保存失败！", "009039045411");
				return;
			}

			if(txtContent.Text.Length>250)
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("课程内容说明过长，请控制在250个字以内，保存失败！", "009039045412");
				return;
			}
			
			if(txtRemark.Text.Length>250)
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("备注过长，请控制在250个字以内，保存失败！", "009039045413");
				return;
			}

			// These parses come before the try block below, so an empty or malformed date is not
			// turned into a status-label message.
			DateTime beginDate = DateTime.Parse(this.hdBeginDate.Value);
			DateTime endDate = DateTime.Parse(this.hdEndDate.Value);

			if(beginDate > endDate)
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("开始时间不能大于结束时间，保存失败！", "009039045414");
				return;
			}

			// A suggested course needs a type. With no suggested course, the grid must hold at
			// least one cell, which is detected by searching its XML for CELL in upper or lower
			// case.
			if(txtClassName.Text.Trim().Length > 0)
			{
				if(hdClassTypeId.Value == "")
				{
					lblStatus.ForeColor=Color.Red;
					lblStatus.Text = HRResource.GetResource("您输入了建议课程，请再选择课程类型，保存失败！", "009039045415");
					return;
				}
			}
			else if(xgClass.DataXml.IndexOf("CELL")== -1 && xgClass.DataXml.IndexOf("cell")== -1)
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("您既没有选择已有课程，也没有输入建议课程，保存失败！", "009039045416");
				return;
			}

			if(hdApplicationId.Value == "")
			{
				lblStatus.ForeColor=Color.Red;
				lblStatus.Text = HRResource.GetResource("必须指定申请人，保存失败！", "009039045417");
				return;
			}

			//save according to view or add status
			try
			{
				TrainApplication objApplication;
				if(Id!= null)		
				{
					objApplication = new TrainApplication(new Guid(Id));
				}
				else		
				{
					objApplication = new TrainApplication();
					objApplication.ID = System.Guid.NewGuid(); 
				}
				// Both the applier being saved and, when editing, the applier already stored must
				// pass CanSaveFor. An edit therefore cannot take an application from, or give it
				// to, an applier the user may not save for.
				if(!CanSaveFor(new Guid(this.hdApplicationId.Value)) || (Id != null && !CanSaveFor(objApplication.Sender)))
				{
					lblStatus.ForeColor=Color.Red;
					lblStatus.Text = "没有权限，保存失败！";
					return;
				}
				// The grid XML is stored unchanged as the application's class list.
				objApplication.Classes = this.xgClass.DataXml;
				objApplication.Name = this.txtName.Text;
				objApplication.ClassName = this.txtClassName.Text;
				// With no type chosen, an edited application keeps its existing ClassType.
				if(hdClassTypeId.Value != "")
				{
					objApplication.ClassType = new Guid(hdClassTypeId.Value);
				}
				objApplication.Content = this.txtContent.Text;
				objApplication.Aim = txtAim.Text;
				objApplication.Address = this.txtAddress.Text;
				objApplication.ContactWay = this.txtContactWay.Text;
				objApplication.Sender = new Guid(this.hdApplicationId.Value);
				objApplication.AdviceChannel = this.txtChannel.Text;
				objApplication.AdviceTeacher = this.txtTeacher.Text;
				// A blank cost or hours box keeps the existing value on edit. Non-blank text must
				// parse as a decimal, or the catch shows the parse error.
				if(this.txtCost.Text.Trim().Length > 0)
				{
					objApplication.Cost = decimal.Parse(this.txtCost.Text);
				}
				if(this.txtPlanHours.Text.Trim().Length > 0)
				{
					objApplication.PlanHours = decimal.Parse(this.txtPlanHours.Text);
				}
				objApplication.ApplyDate = DateTime.Parse(this.hdApplyDate.Value);
				objApplication.StartDate = beginDate;
				objApplication.EndDate = endDate;
				objApplication.Remark = this.txtRemark.Text;
				// Status changes only in hrapply mode: "1" gives 2 and any other value gives 0.
				// Without hrapply the stored status is left as it is.
				if(HRApply != null)
				{
					objApplication.Status = HRApply == "1" ? (short) 2 : (short) 0;
				}

				// The operator is recorded only when hrapply is exactly "1".
				if(HRApply == "1")
				{
					User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()); 
					objApplication.OperaterID = user.Owner.ID;
				}

				objApplication.SaveWithTrans();
				
				// Set only after SaveWithTrans returns without throwing.
				hdRefresh.Value = "1";
				// With continue-add checked, only the name box is cleared and the page stays open.
				// Otherwise the window closes only when the OK button raised the event; lbSave
				// passes its LinkButton as sender, so saving through it leaves the window open.
				if (this.cbxContinueAdd.Checked)
				{
					this.lblStatus.ForeColor=Color.Green;
					lblStatus.Text = HRResource.GetResource("保存成功！", "009039045418");
					this.txtName.Text = "";
				}
				else if(sender is Kingdee.ERP.Web.UI.WebControls.KDErpButton)
				{
					ltScript.Text = "window.close();";
				}
			}
			catch(Exception ex)
			{
				lblStatus.ForeColor=Color.Red;
				 lblStatus.Text = ex.Message;
			}
		}

		/// <summary>
		/// In hrapply mode the applier's unit code must start with a range of either permission
		/// item, so a range 0102 admits unit 010203. An applier with no unit returns false. Outside
		/// hrapply mode, users may save only for their own employee ID.
		/// </summary>
		private bool CanSaveFor(Guid applierId)
		{
			if(HRApply != null)
			{
				Employee applier = new Employee(applierId);
				if(applier == null || applier.OrganizationalUnit == null)
					return false;
				//培训通知权限项（本页 CheckPermission 所用）或培训申请单管理权限项（以 hrapply 打开本页的 TrainAllRequirementList 所用）
				foreach(string item in new string[]{"ffc89eac-7c94-49ee-bbdf-b23c1e6489cc", "{8615616C-1401-4648-B416-9EDF43CC5481}"})
				{
					foreach(string t in WebUtils.GetUserPermissionRanges(new Guid(item)))
					{
						if(applier.OrganizationalUnit.Code.StartsWith(t))
							return true;
					}
				}
				return false;
			}
			User objUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
			return objUser != null && objUser.Owner != null && objUser.Owner.ID == applierId;
		}

        /// <summary>
        /// 保存
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Passes the LinkButton as sender and null EventArgs; imgBtnOk_Click reads only the
            // sender's type.
            imgBtnOk_Click(sender, null);
        }		
	}
}
