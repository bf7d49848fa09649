/*
 * Three ASP.NET pages for viewing organizational positions. UnitPositionList reads a unit ID on
 * first load and checks the user's permission ranges against the unit code by prefix. It then
 * stores the unit's depth and total depth in ViewState, fills a depth drop-down and binds a grid.
 * The grid fetches its rows through its GetDataSource event, which combines the stored depth with
 * a hidden chosen offset. QueryUnitEmp turns the guid and cate query parameters into a target URL
 * for a unit, position or list page, choosing the page by unit category. PositionTitleLevelList
 * shows all special levels in a grid.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{   
	/// <summary>
	/// Page that lists the positions under one organizational unit, down to a depth the user picks
	/// from a drop-down.
	/// </summary>
	public class UnitPositionList : KDBasePage
	{        				
		/// <summary>
		/// Set by the drop-down handler; the grid query itself reads the depth from choosedlevel.
		/// </summary>
		protected int drppositionlevel_selected = 0;
		/// <summary>
		/// Depth of the unit, counted as the number of dot-separated segments in its code; also
		/// kept in ViewState so postbacks can read it.
		/// </summary>
		protected int currentlevel = 0;
		protected bool flag = false;		
		#region Web 窗体设计器生成的代码
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        /// <summary>
        /// Filled from the query string only on the first load; the same value is saved in
        /// ViewState under "unitid".
        /// </summary>
        protected string unitID;
        protected DropDownList drppositionlevel;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Read from the query string on every request, postbacks included.
		/// </summary>
		protected string tb;
		/// <summary>
		/// Read from the query string on every request; it picks which permission GUID is checked.
		/// </summary>
		protected string type;  //type有 depart和org  两种，类型为部门和组织                

        
		#endregion
        /// <summary>
        /// Hidden field holding the extra depth chosen in the drop-down, as a string offset. It is
        /// reset to "0" on first load and added to the stored depth in GetDataSource.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden choosedlevel;
        /// <summary>
        /// Hidden field holding the unit code so postbacks can still query positions without
        /// reloading the unit.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;

		/// <summary>
		/// Only the first load checks the unit and permissions; postbacks rely on the hidden fields
		/// and ViewState set here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(UnitPositionList));
			// Both "tb" and "type" must be present in the query string, because calling ToString
			// on a missing (null) parameter throws.
			tb=Request.QueryString["tb"].ToString();
			type=Request.QueryString["type"].ToString();
			this.MyBanner1.text=HRResource.GetResource("职位列表","009019030247"); //职位列表
			if(!IsPostBack)
			{
                InitialGrid();
				unitID =Request.QueryString["unitID"];
                ViewState["unitid"] = unitID;
                // The Guid constructor throws a FormatException if unitID is missing or not a
                // GUID.
                Guid unitguid = new Guid(unitID);
                OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(unitguid);
                unitcode.Value = ou.Code;
				// The status is compared with localized text, so a revoked unit is recognised only
				// when the resource returns the same string as the stored status.
				if(ou.Status!=HRResource.GetResource("已撤消","009019030235"))  //已撤消
				{
					/*判断是否具有权限查看该组织单元*/
					string userguid=string.Empty;
                    // The permission GUID depends on the session flag: a missing flag or "true"
                    // picks one of two GUIDs by type, and any other value picks the GUID below.
                    if (Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
					{
						userguid=(type=="org")? "AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC":"203D5E11-F06B-4EA2-8835-1638C341E534"; //组织插入\修改、部门插入\修改
					}
					else
					{
						userguid="7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33"; //员工的管理权限

					}
					// Each range is a code prefix; a unit is visible when its code starts with any
					// range.
					string[] ranges=WebUtils.GetUserPermissionRanges(new Guid(userguid));
					bool hasRight=false;
					string newou=ou.Code;
					// The loop does not stop at the first hit; any match sets hasRight. Example:
					// ranges {"01.02"} and code "01.02.03" gives true.
					for(int i=0;i<ranges.Length;i++)
					{
						if(newou.StartsWith(ranges[i]))
						{
							hasRight=true;
						}
					}
					/*根据webSite的需求添加的代码，以达到客户的需求*/
					if(Request.QueryString["urlSource"]!=null)
					{
						string urlsource=Request.QueryString["urlSource"].ToString().Trim();
						if(urlsource.ToLower()=="myhrstatistic")
						{
							//来自统计模块的查看，须在员工管理权限范围内
							foreach(string range in WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33")))
							{
								if(newou.StartsWith(range))
								{
									hasRight=true;
								}
							}
						}
					}
                    if (hasRight)
                    {
                        //新增加，限制列出组织单元下职位级数下拉列表
                        string unitCode = ou.Code;
                        // Example: code "01.02.03" splits into 3 segments, so currentlevel is 3.
                        string[] _levels = unitCode.Split('.');
                        currentlevel = _levels.Length;
                        ViewState["currentlevel"] = currentlevel;
                        ViewState["totallevel"] = ou.UnitTotalLevels;
                        // Offset 0 means the first drop-down item, matching the list built next.
                        choosedlevel.Value = "0";
                        Inidrppositionlevel();
                        KDGrid1.DataBind();
                    }
                    else
                    {
                        // The script in ltscript shows the message and closes the window; the grid
                        // stays unbound.
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，您没有查看权限！", "009019030927") + "');window.close();";//对不起，您没有查看权限！
                    }			
				}
				else
				{
					ltscript.Text="alert('"+ HRResource.GetResource("该组织单元已删除或信息不存在！","009019030928")+"');window.close();";
				}
			}
		}

		#region 职位列表
       
        /// <summary>
        /// 初始化DataGrid中的标头信息。
        /// </summary>
		private void InitialGrid()
		{
            // Columns 1 to 4 are relabelled and column 0 is left alone, so the grid markup must
            // define at least five columns.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("职位名称", "009019029850");                        //职位名称
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("组织单元名称", "009019030573");                       //组织单元名称
			KDGrid1.Columns[3].HeaderText=HRResource.GetResource("编制","009019030248");                          //编制
			KDGrid1.Columns[4].HeaderText=HRResource.GetResource("现有人数","009019030249");                        //现有人数
		}
        /// <summary>
        /// 取数事件
        /// </summary>
		private void KDGrid1_GetDataSource(object sender, EventArgs e)
		{
			// The grid raises this event whenever it binds. DataKeyField "ID" requires the
			// returned table to have an ID column.
			KDGrid dg=(KDGrid)sender;
			dg.DataSource=this.GetDataSource();
			dg.DataKeyField="ID";
		}

		private DataTable GetDataSource()
		{
			// Example: stored depth 3 and chosen offset "2" pass an absolute depth of 5, together
			// with the unit code, to the position query.
			int tocurrentlevel= int.Parse(ViewState["currentlevel"].ToString()) + int.Parse(choosedlevel.Value);//当前选择的级次数=原组织树级次数+下级次数
			DataTable dt= Position.GetUnitSubPositionList(this.unitcode.Value,tocurrentlevel);
			return dt;
		}

		private void Inidrppositionlevel()
		{
			//取得当前组织单元编码所在级次
			//去掉原有数据项
			drppositionlevel.Items.Clear();
			// Rebuilt only on first load; on postbacks the drop-down keeps its items through view
			// state.
			int unitcurlevel= int.Parse(ViewState["currentlevel"].ToString());//当前组织的级次
			DataTable dt= new DataTable();
			DataColumn dc1= new DataColumn("value",typeof(string));
			DataColumn dc2= new DataColumn("text",typeof(string));
			dt.Columns.Add(dc1);
			dt.Columns.Add(dc2);
			// Example: total depth 5 and current depth 3 give limitlevel 2. The loop then makes
			// values 0,1,2 shown as 1,2,3. If the total is below the current depth, no items are
			// added.
			int limitlevel= int.Parse(ViewState["totallevel"].ToString()) -unitcurlevel;
			//级次=下级级次数+当前选择的组织单元级次
			for(int i=0;i<limitlevel+1;i++)
			{
				DataRow dr= dt.NewRow();
				dr["value"]=i;
				int j=i+1;
				dr["text"]=j;
				dt.Rows.Add(dr);
			}
			// The temporary table only carries value/text pairs; each row becomes one ListItem in
			// the same order.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				ListItem li= new ListItem();
				li.Text=dt.Rows[i]["text"].ToString();
				li.Value=dt.Rows[i]["value"].ToString();
				drppositionlevel.Items.Add(li);
			}
		}

		private void drppositionlevel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The hidden offset is updated only when an item with a non-empty value is selected,
			// but the grid is rebound in every case.
			if(drppositionlevel.Items.Count!=0 && drppositionlevel.SelectedItem.Value!="")
			{
				drppositionlevel_selected=int.Parse(drppositionlevel.SelectedItem.Value);
				choosedlevel.Value=drppositionlevel.SelectedItem.Value.ToString();//选择第几次级数
			}
			KDGrid1.DataBind();
		}

        #endregion

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// 初始化ASPX窗体
        /// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Event handlers, including Load, are wired in InitializeComponent before base
			// initialization runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
            this.drppositionlevel.SelectedIndexChanged += new EventHandler(this.drppositionlevel_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}

    /// <summary>
    /// 查看职位人员的跳转页面
    /// </summary>
    public class QueryUnitEmp : KDBasePage
    {
        /// <summary>
        /// Empty unless urlSource is given; forwarded only on the two list-page URLs.
        /// </summary>
        protected string _urlSource = "";
        protected System.Web.UI.WebControls.Literal ltscript;
        //添加一个跳转页面地址
        protected string url;

        /// <summary>
        /// Computes the target URL into url from guid and cate. Unknown cate values or unit
        /// categories leave url empty.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QueryUnitEmp));
            //guid是人员或职位的id,cate是e2u,e2p,p2u,u2p=标准,u2p=loading
            Guid id = new Guid(Request.QueryString["guid"].ToString());
            // "guid" and "cate" are required; a missing one throws when ToString or the Guid
            // constructor runs.
            string cate = Request.QueryString["cate"].ToString();

            //增加urlSource判断
            if (Request.QueryString["urlSource"] != null && Request.QueryString["urlSource"].Length > 0)
            {
                this._urlSource = Request.QueryString["urlSource"];
            }

            // An explicit positionid is used only in the "e2p" branch, where it takes precedence
            // over the employee's primary position.
            string positionid;
            //是否选中了
            if (Request.QueryString["positionid"] != null
                && Request.QueryString["positionid"].Length > 0)
            {
                positionid = Request.QueryString["positionid"].ToString();
            }
            else
            {
                positionid = "";
            }


            // Stays empty when no branch below sets it.
            url = "";
 
            string type;  //type有 depart和org  两种
            int CategoryID; //分类=1（团体），2（组织），3（单位）, 4（部门）
            //业务组
            string busiGroupIDGuid = "C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6";
            //部门
            string depIDGuid = "2CAABC99-56F9-47FA-AA23-734C5A350044";
            string busiDetailIDGuid = "F001F1DF-66BC-41B0-85D0-F49805E0F1CD";
            // "type" is read only in the branches that need it, so "e2p" works without it.
            switch (cate)
            {
                // Employee to unit: the unit's category picks the detail page, each with its own
                // TableID constant.
                case "e2u":
                    Employee e2u = new Employee(id);
                    string unitid = e2u.OrganizationalUnit.ID.ToString();
                    CategoryID = e2u.OrganizationalUnit.CategoryID;
                    type = Request.QueryString["type"].ToString();  //type有 depart和org  两种
                    switch (CategoryID)
                    {
                        case (int)OUCategory.BusinessGroup:
                            //业务组
                            url = "BusinessGroupDetail.aspx?TableID=" + busiGroupIDGuid
                                    + "&unitid=" + unitid
                                    + "&type=" + type;
                            break;
                        case (int)OUCategory.OrgUnit:
                            //组织单元
                            url = "OrgUnitDetailInfo.aspx?TableID=" + busiDetailIDGuid
                                    + "&unitid=" + unitid
                                    + "&type=" + type;
                            break;
                        case (int)OUCategory.Department:
                            //部门
                            url = "DepartmentDetail.aspx?TableID=" + depIDGuid
                                    + "&unitid=" + unitid
                                    + "&type=" + type;
                            break;
                        default: 
                            break;
                    }
                    break;
                // Employee to position: with no positionid supplied, the employee's primary
                // position is used.
                case "e2p":
                    //去职位详细信息
                    Employee emp = new Employee(id);
                    if (positionid == "")
                    { 
                        positionid = emp.PrimaryPosition.ID.ToString();
                    }
                    url = "UnitPositionDetail.aspx?positionid=" + positionid;
                    break;
                // Position to unit: same category mapping as "e2u", but taken from the position's
                // unit.
                case "p2u":
                    //组织机构-职位列表-查询
                    type = Request.QueryString["type"].ToString();
                    Position pos = new Position(id);
                    string unitid1 = pos.OrganizationalUnit.ID.ToString();
                    CategoryID = pos.OrganizationalUnit.CategoryID;
                    switch (CategoryID)
                    {
                        case (int)OUCategory.BusinessGroup:
                            //业务组
                            url = "BusinessGroupDetail.aspx?TableID=" + busiGroupIDGuid
                                       + "&unitid=" + unitid1
                                       + "&type=" + type;
                            break;
                        case (int)OUCategory.OrgUnit:
                            //组织单元
                            url = "OrgUnitDetailInfo.aspx?TableID=" + busiDetailIDGuid
                                    + "&unitid=" + unitid1
                                    + "&type=" + type;
                            break;
                        case (int)OUCategory.Department:
                            //部门
                            url = "DepartmentDetail.aspx?TableID=" + depIDGuid
                                    + "&unitid=" + unitid1
                                    + "&type=" + type;
                            break;
                        default: break;
                    }
                    break;
                // Unit to position list: passes tb=1 and forwards urlSource. UnitPositionList
                // reads urlSource for its extra "myhrstatistic" permission check.
                case "u2pl":
                    //组织机构-单位-职位列表
                    OrganizationalUnit ou2pl = OrganizationalUnit.GetOrganizationalUnit(id);
                    string unitid2 = ou2pl.ID.ToString();
                    type = Request.QueryString["type"].ToString();
                    url = "UnitPositionList.aspx?unitID=" + unitid2 + "&tb=1&type=" + type;
                    url = url + "&urlSource=" + _urlSource;
                    break;
                // Unit to employee list: builds the same query shape as "u2pl" for the employee
                // list page.
                case "u2el":
                    //组织机构-单位-人员列表
                    OrganizationalUnit ou2el = OrganizationalUnit.GetOrganizationalUnit(id);
                    string unitid3 = ou2el.ID.ToString();
                    type = Request.QueryString["type"].ToString();
                    url = "UnitEmployeeList.aspx?unitID=" + unitid3 + "&tb=1&type=" + type;
                    url = url + "&urlSource=" + _urlSource;
                    break;
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }

    /// <summary>
    ///	PositionTitleLevel 的摘要说明。
    /// </summary>
    public class PositionTitleLevelList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Grid of special levels, filled through its GetDataSource event.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Headers are set on every request, postbacks included; the data is bound only on the
        /// first load.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionTitleLevelList));
            MyBanner1.text = HRResource.GetResource("职称级别", "009019029615"); //职称级别
            IniDataGrid();
            if (!Page.IsPostBack)
            {
                dgItemList.DataBind();
            }
        }
        //表格数据的初始化
        public void IniDataGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("名称", "009019027872");         //名称
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("详细描述", "009019030129");              //详细描述

        }

        //从数据库里取得需要绑定到表中的记录
        protected System.Collections.ArrayList GetDatasource()
        {
            // Returns an ArrayList, so each item must expose an ID member for DataKeyField below.
            return SpecialLevel.GetAllLevels();

        }
        //当数据服务器控件绑定到数据源时发生
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = this.GetDatasource();
            // "ID" becomes the key of each grid row.
            dg.DataKeyField = "ID";
        }



        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // Resolving the type by name returns null if the name doesn't match a type
            // Type.GetType can find. Page_Load calls PrepareResources again with typeof.
            PrepareResources(Type.GetType("HrWebUIV92.OrganizationalManage.PositionTitleLevelList"));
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
