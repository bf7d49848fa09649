/*
 * Lists the grades of the organizational unit given by the unitid query value and picks which
 * client toolbar the parent frame shows. Every request reads the unit and its grade system ID,
 * sets the column headers and runs Init_ToolBar. The grid asks for data through its GetDataSource
 * event, which reads a sort flag kept in view state and toggled by the sort link. Init_ToolBar
 * uses the unit's category, the job system model, reference settings and the user's permission
 * ranges to decide whether grades are edited here or referenced from another unit. It writes the
 * title and a parent toolbar call into ltwinload, and two links switch grade control on and off,
 * swapping the toolbar to match.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;


namespace HrWebUIV92.OrganizationalManage
{	
	/// <summary>
	/// GradeSetting 的摘要说明。
	/// </summary>
	public class GradeSetting : KDBasePage
	{
		/// <summary>
		/// 是不是引用的情况
		/// </summary>
		protected bool IsRef
		{
			// Defaults to true when nothing is stored; every branch of Init_ToolBar assigns it.
			get 
			{
				if (ViewState["IsRef"] == null ) 
				{
					return true;
					}
				return (bool)ViewState["IsRef"];
			}
			set 
			{
				ViewState["IsRef"] = value;
			}
		}

		protected Guid GradeSystemID
		{
			get 
			{
				// Guid.Empty when unset; Page_Load sets it on every request from the unit ID.
				if (ViewState["GradeSystemID"] == null) 
				{
					return Guid.Empty;
					}
				return new Guid(ViewState["GradeSystemID"].ToString());
			}
			set 
			{
				ViewState["GradeSystemID"] = value;
			}
		}

		public GradeSetting()
		{
			Page.Init += new EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(GradeSetting));

			IniGrid();
			m_titleInfo = HRResource.GetResource("职等设置","009019029828");

			// unitid must be a valid GUID in the query string, or the Guid constructor throws. It
			// is read on every request because m_unitid is a plain field and is not kept between
			// requests.
			m_unitid = new Guid(this.Request.QueryString["unitid"]);
			GradeSystemID = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.GetGradeSystemID(m_unitid);
			if(!IsPostBack)
			{
				// The sort flag is created only on the first request; GetDatasource and
				// lbSort_Click cast it to bool and rely on it existing.
				this.ViewState["sort"]=false;
				this.dgItemList.AutoSort =true;
				this.dgItemList.DataBind();
				lbPsMsg.Text = "";		
			}
			// This runs on every load; click handlers run after Load, so lbOpenControl_Click and
			// lbLockControl_Click can replace the toolbar script set here.
			Init_ToolBar();
		}
		
		#region 初始化Grid

		private void IniGrid()
		{
			// Columns 1 and 2 get the order and name headers, so the grid must define at least
			// three columns.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职等顺序","009019029826");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职等名称","009019029827");
		}
		

		#endregion

		#region 初始化工具条

		/// <summary>
		/// 根据情况初始化工具条或者引用情况的工具条
		/// </summary>
		private void Init_ToolBar()
		{
			OrganizationalUnit org = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(this.m_unitid); 
			// include becomes true when the unit's code starts with any of the user's permission
			// ranges for this ID; for example, a range 01 matches the code 0103 but not 0201.
			string[] range=WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
			string code=org.Code;
			bool include=false;
			foreach (string rang in range)
			{
				if (code.StartsWith(rang))
				{
					include=true;
					break;
				}
			}
			//业务组，集团,营业
			if (org.Category==OrganizationalUnitCategory.Company)
			{
				//如果是默认职务体系
				if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystem.ManageModel == JobSystemType.GridManage)
				{
					// Under the GridManage model, every company sees the root unit's grades as
					// referenced, with the view toolbar.
					this.IsRef = true;
					this.m_titleInfo = HRResource.GetResource("引用“","009019029831")+Framework.BaseFramework.RootUnit.Name+HRResource.GetResource("”职务体系的职等","009019029832");
					this.ltwinload.Text="parent.showgradeviewtoolbar();";
                    
				}
				else
				{
					// The cast relies on every unit of category Company being a Company instance.
					Company com=(Company)org;
					if(com.PositionSystemIsReferrence)
					{
						//引用其他组织的职等
						this.IsRef = true;
						// A position system reference takes priority over the grade system flags
						// checked below.
						OrganizationalUnit orgUnit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystem.GetOrgUnitByJobSystemKey(com.PositionSystemKey);
						this.m_titleInfo = HRResource.GetResource("引用“","009019029831")+orgUnit.Name+HRResource.GetResource("”职务体系的职等","009019029832");
						this.ltwinload.Text="parent.showgradeviewtoolbar();";
					}
					else
					{
						if (include)
						{
							// With a matching permission range, a company whose grade system
							// references another unit gets the reference toolbar, titled with the
							// unit GetRefUnitID returns.
							if (com.GradeSystem.IsReferrence_GS)
							{
								//只有该单位有权限的才能设置是否引用
								OrganizationalUnit refOrg = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.GetRefUnitID(this.GradeSystemID));
								this.m_titleInfo = HRResource.GetResource("引用“","009019029831")+refOrg.Name+HRResource.GetResource("”职务体系的职等","009019029832");
                                this.IsRef = true;
								this.ltwinload.Text="parent.showgradereftoolbar();";
							}
							else
							{
								//引用其他组织的职等
								if (com.GradeSystem.IsReferrence_GS)
								{
									OrganizationalUnit orgUnit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.GetRefUnitID(this.GradeSystemID));
									this.m_titleInfo = "引用“"+orgUnit.Name+HRResource.GetResource("”职务体系的职等","009019029832");
									this.IsRef = true;
									this.ltwinload.Text="parent.showgradereftoolbar();";
								}
								else
								{
									// The company's own grades: not referenced, with the settings
									// toolbar.
									this.m_titleInfo = "“"+com.Name+HRResource.GetResource("”职务体系的职等","009019029832");
									this.IsRef = false;
                                    this.ltwinload.Text = "parent.showgradesettoolbar();";
								}
							}
						}

						else
						{
							// Without a matching permission range, the company sees the referenced
							// unit's grades with the view toolbar, whatever its own reference flag
							// says.
							OrganizationalUnit refOrg = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.GetRefUnitID(this.GradeSystemID));
							this.m_titleInfo = HRResource.GetResource("引用“","009019029831")+refOrg.Name+HRResource.GetResource("”职务体系的职等","009019029832");
							this.IsRef = true;
							this.ltwinload.Text="parent.showgradeviewtoolbar();";
						}
					}
				}

			}
			else //部门
			{
				// Non-company units always edit their own grades; the toolbar depends on whether
				// grade control is currently enabled.
				this.m_titleInfo = org.Name+HRResource.GetResource("职务体系的职等","009019029833");
				this.IsRef = false;
                if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsEnabledGradeControl())
                {
                    this.ltwinload.Text = "parent.showbusinessgroupgradesetLockGradeControltoolbar();";
                }
                else
                {
                    this.ltwinload.Text = "parent.showbusinessgroupgradesettoolbar();";
                }
			}
		}

		#endregion

		#region Property

		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.Literal ltwinload;
		protected System.Web.UI.WebControls.Literal lbPsMsg;
		protected Guid  m_unitid;
		protected System.Web.UI.WebControls.HyperLink hplNum;
		protected System.Web.UI.WebControls.HyperLink hplSubject;
		protected System.Web.UI.WebControls.LinkButton lbSort;
		protected System.Web.UI.WebControls.LinkButton lbOpenControl;
        protected System.Web.UI.WebControls.LinkButton lbLockControl;
		protected string m_titleInfo="";

		#endregion

		#region GetData

		protected System.Collections.ICollection GetDatasource()
		{
			// The sort flag becomes the first argument to Grade.List; casting a missing flag would
			// throw.
			if ((bool)this.ViewState["sort"]==true)
			{
				return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.List(true,m_unitid);
			}
			else
			{
				return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Grade.List(false,m_unitid);
			}
		}


		#endregion

		#region 页面初始化
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}
		#endregion 	

		#region 获取载体数据
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			System.Collections.ICollection itemList;

			//取Grid来源，形成DataSource，绑定数据到grid
			Kingdee.Web.UI.WebControls.KDGrid dgData = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			dgData.DisplayIndexColumn = false;

			itemList = GetDatasource();
			dgData.DataSource = itemList;
			// Grid rows are keyed by each grade's ID field.
			dgData.DataKeyField = "ID";

		}
		#endregion 


		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
			this.lbSort.Click += new System.EventHandler(this.lbSort_Click);
			this.lbOpenControl.Click+=new EventHandler(lbOpenControl_Click);
            this.lbLockControl.Click+=new EventHandler(lbLockControl_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// 处理排序按钮.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void lbSort_Click(object sender, System.EventArgs e)
		{
			//获取对象ID
			if ((bool)this.ViewState["sort"]==true)
			{
				// Each click flips the flag and rebinds, so the grid alternates between the two
				// orderings Grade.List returns.
				this.ViewState["sort"]=false;
			}
			else
			{
				this.ViewState["sort"]=true;
			}
			//绑定
			this.dgItemList.DataBind();
		}

		/// <summary>
		/// 启用职等控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbOpenControl_Click(object sender, EventArgs e)
		{
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.OpenGradeControl();
                // On success, the toolbar switches to the variant that Page_Load picks when grade
                // control is enabled.
                this.ltwinload.Text = "parent.showbusinessgroupgradesetLockGradeControltoolbar();";
            }
            catch (Exception ex)
            {
				string msgError;
				string msgdetail;
				string jsstring;
                // The message and detail are URL-encoded and joined with a tilde into ErrMsg, as
                // in DropSkill, but here the error page opens inside a dialog through MsgWindow.
                msgError = Server.UrlEncode("启用职等控制失败!");
                msgdetail = Server.UrlEncode(ex.Message);
                jsstring = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + msgError + "~" + msgdetail;
                this.ltwinload.Text = "MsgWindow(\"" + jsstring + "\",'操作失败');";
            }
        }

		/// <summary>
		/// 关闭职等控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbLockControl_Click(object sender, EventArgs e)
        {
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.LockGradeControl();
                // After locking, the plain settings toolbar returns, matching Page_Load's choice
                // when grade control is off.
                this.ltwinload.Text = "parent.showbusinessgroupgradesettoolbar();";
            }
            catch (Exception ex)
            {
				string msgError;
				string msgdetail;
				string jsstring;
                msgError = Server.UrlEncode("关闭职等控制失败!");
                msgdetail = Server.UrlEncode(ex.Message);
                jsstring = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + msgError + "~" + msgdetail;
                this.ltwinload.Text = "MsgWindow(\"" + jsstring + "\",'操作失败');";
            }
        }
    }
}
