/*
 * Shows the employees of one organizational unit in a grid, with a drop-down that sets how many
 * code levels below the unit to include. On first load, Page_Load reads the unit ID from the query
 * string and checks that the unit is not revoked. It then matches the unit code against the user's
 * permission ranges before filling the level list and binding the grid. The unit ID, the unit's
 * own level and its total levels are kept in ViewState, and the chosen level is kept in a hidden
 * input, so that postbacks can rebind the grid without the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.CommonFacility;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// UnitEmployeeList 的摘要说明。
	/// </summary>
	public class UnitEmployeeList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid	KDGrid1;
		protected string unitID ; //传进来的组织单元ID
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.DropDownList drpunitlevel;
		/// <summary>
		/// Set from the drop-down value when the selection changes.
		/// </summary>
		protected int drpunitlevel_selected;
		protected int currentlevel; //当前所点击部门的编码级数
		protected System.Web.UI.HtmlControls.HtmlInputHidden choosedlevel;
        protected string tb;
        protected System.Web.UI.WebControls.Literal ltscript;
        //判断是职位类别还是组织结构可调用
        protected string type;
     

	  

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(OrganizationalManage.UnitEmployeeList));
			MyBanner1.text = HRResource.GetResource("职员列表","009019027985");
			// These two values are read on every request, postbacks included.
			tb = Request.QueryString["tb"].ToString();
			type = Request.QueryString["type"].ToString();
			if( !IsPostBack) //如果没有回发时做以下操作
			{
				InitialGrid();
				unitID = Request.QueryString["unitID"];
				// The field is lost on postback, so GetDataSource reads the ID back from
				// ViewState.
				this.ViewState["unitid"] = unitID;
				Guid id = new Guid(unitID);
				OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(id);
				if(unit.Status !=HRResource.GetResource("已撤消","009019030235"))
				{
                    //判断当前点击的部门是否是当前用户的有权限的部门
                    string permissionCode = "";

                    // When the session flag is missing or "true", the permission code depends on
                    // whether type is "org". Any other flag value uses a fixed code instead.
                    if (Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
                    {
                        permissionCode = (type == "org" ? "AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC" : "203D5E11-F06B-4EA2-8835-1638C341E534");
                    }
                    else
                    {
                        permissionCode = "7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33";
                    }

                    string[] permission = WebUtils.GetUserPermissionRanges(new Guid(permissionCode));

					bool IsCompany = false;

					string strUnitCode = unit.Code;

					// Access is granted by prefix: a range "01.02" admits unit code "01.02.03".
					// The loop keeps running after a match, so the result is unaffected by the
					// order of ranges.
					for(int j=0;j<permission.Length;j++)
					{
						if(strUnitCode.StartsWith(permission[j]))
						{
							IsCompany = true;
						}
					}
                    //来自统计模块的查看，须在员工管理权限范围内
                    if (Request.QueryString["urlSource"] != null)
                    {
                        string temValue = Request.QueryString["urlSource"].ToString().Trim();
                        if (temValue.ToLower() == "myhrstatistic")
                        {
                            // Requests from the statistics source also accept the ranges of the
                            // fixed code used above, in addition to the code chosen earlier.
                            foreach (string range in WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33")))
                            {
                                if (strUnitCode.StartsWith(range))
                                {
                                    IsCompany = true;
                                }
                            }
                        }
                    }
				    
					if(IsCompany)
					{
						string strLevel = unit.Code;
						string[] strstlevel = strLevel.Split('.');
						// For unit code "01.02.03", Split gives three parts, so currentlevel is 3.
						currentlevel = strstlevel.Length ; //现有的级数
						this.ViewState["currentlevel"] = currentlevel;
						this.ViewState["totallevel"] = unit.UnitTotalLevels;
						// "0" means no extra levels. It is the value the hidden input carries
						// until the drop-down changes it.
						choosedlevel.Value= "0";
						Inidrpunitlevel();
						// 如果有权限才进入
						this.KDGrid1.RequireGenerateAttributes.Add("positionid","PositionID");

						// Rows come from the KDGrid1_GetDataSource handler wired in
						// InitializeComponent.
						KDGrid1.DataBind();
					}				
					else
					{
						// The emitted script shows the message and then closes the window.
						ltscript.Text="alert('"+HRResource.GetResource("对不起，您没有查看权限！","009019030939")+"');window.close();";
					}
				}
				else
				{
					ltscript.Text="alert('"+HRResource.GetResource("该组织单元已被删除或信息不存在！","009019030940")+"');window.close();";
				}
			}
		}

		private void InitialGrid()
		{

			// 设置列的标题语言
			this.KDGrid1.Columns[1].HeaderText = HRResource.GetResource("姓名","009019027988");
			this.KDGrid1.Columns[2].HeaderText = HRResource.GetResource("职位","009019030943");
			this.KDGrid1.Columns[3].HeaderText = HRResource.GetResource("所属公司","009019030944");
			
		}

		
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid=(Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource=this.GetDataSource();
			// EM_ID is the key column of the table returned by Employee.GetEmployeeListByUnitID.
			grid.DataKeyField="EM_ID";
		}
		private DataTable GetDataSource()
		{
			Guid gid = new Guid(this.ViewState["unitid"].ToString());
            // The level comes from the hidden input, not the drop-down, so the value chosen on an
            // earlier postback still applies.
            DataTable dt = Employee.GetEmployeeListByUnitID(gid, Int32.Parse(choosedlevel.Value));
			return dt;
		}

		//初始化组织级数下拉框
		private void Inidrpunitlevel()
		{
			drpunitlevel.Items.Clear();
			int level  = Int32.Parse(this.ViewState["currentlevel"].ToString());
			DataTable unitleveltb  = new DataTable();
			unitleveltb.Columns.Add(new DataColumn("value",typeof(string)));
			unitleveltb.Columns.Add(new DataColumn("text",typeof(string)));
			// With currentlevel 3 and totallevel 5, resultNum is 2. Items then get values 0..2
			// with texts 1..3, so the displayed text is always the value plus one.
			int resultNum=Int32.Parse(this.ViewState["totallevel"].ToString()) - level;
			for(int i =0;i<resultNum+1;i++)
			{
				DataRow dr = unitleveltb.NewRow();
				dr["value"] = i;
				dr["text"] = i+1;
				unitleveltb.Rows.Add(dr);
			}

			for(int j = 0;j<unitleveltb.Rows.Count;j++)
			{
				ListItem di = new  ListItem();
				di.Text = unitleveltb.Rows[j]["text"].ToString();
				di.Value = unitleveltb.Rows[j]["value"].ToString();
				drpunitlevel.Items.Add(di);
			}

		}
		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that the Load and grid handlers are attached
			// before the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.drpunitlevel.SelectedIndexChanged += new System.EventHandler(this.drpunitlevel_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion	
	

		private void drpunitlevel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The level is updated only when a non-empty item is selected. The grid is rebound in
			// every case, using whatever level the hidden input holds.
			if(drpunitlevel.Items.Count !=0 && drpunitlevel.SelectedItem.Value !="")
			{
				drpunitlevel_selected = Int32.Parse(drpunitlevel.SelectedItem.Value);
				choosedlevel.Value = drpunitlevel.SelectedItem.Value.ToString();
			}
			this.KDGrid1.DataBind();	//采用数据绑定grid			
		}


	}
}
