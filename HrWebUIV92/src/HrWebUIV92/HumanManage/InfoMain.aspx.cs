/*
 * Builds the two-level navigation page for one employee's records. Page_Load reads the employee,
 * any applicant interview and the requested table from the query string. On the first request it
 * checks that the user may view the employee, decides whether data-right control applies, and
 * fills both drop-down lists. The first list picks a group (HR file or business history). The
 * second list holds the entries of that group, each with the URL of a detail page. The event
 * handlers rebuild the second list and store the chosen URL in m_IframeSrc. The rights flags live
 * in ViewState. The employee fields are recomputed on every request, so handlers can use them on
 * postbacks too.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;


using AdminTypeEnum = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.HumanManage
{
  	/// <summary>
  	/// Page class. Load runs before the control events, so every handler can rely on the fields
  	/// Page_Load sets on each request.
  	/// </summary>
  	public class InfoMain : KDBasePage
	{
		/// <summary>
		/// ddl_info1 is the group list; ddl_info2 is rebuilt for the selected group, and its item
		/// values are detail-page URLs.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddl_info1;
		protected System.Web.UI.WebControls.DropDownList ddl_info2;
		/// <summary>
		/// These hidden inputs are only cleared on the first request; nothing else here reads them.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden complexSearchResult;
		protected System.Web.UI.HtmlControls.HtmlInputHidden newEmployeeName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden newEmployeeType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden newEmployeeCode;
		/// <summary>
		/// Holds client script, currently only alert calls, emitted with the page; it is reset at
		/// the start of each load that has an employee ID.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		/// <summary>
		/// Loaded by name on every request that carries an employee ID; its Owner is the employee
		/// linked to the user and may be null.
		/// </summary>
		protected Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User _user;
		protected HRMSUIV92.UserControls.framebase MyFrame1;
		/// <summary>
		/// Employee ID taken from the emid query value; the methods below parse it as a Guid, so it
		/// must be in Guid format whenever it is set.
		/// </summary>
		protected string m_emid;
		protected string m_sourceType;
		/// <summary>
		/// Table requested through the TableID query value, or Guid.Empty when none is given;
		/// DDL_Init uses it to preselect an entry.
		/// </summary>
		protected Guid m_tableid;
		protected string m_titleInfo;
		/// <summary>
		/// URL chosen for the detail view; it stays null if no branch sets it, for example when no
		/// menu entry matches.
		/// </summary>
		protected string m_IframeSrc;
		/// <summary>
		/// Filled from the first interview row for this ID; they stay at their defaults when there
		/// is no such row, and they feed the hire-opinion URL.
		/// </summary>
		protected string ApplicantType;
		protected Guid interViewID;
		protected Guid ApplicantPosID;
		/// <summary>
		/// True only when an interview row exists; the handlers check it before opening the
		/// hire-opinion entry.
		/// </summary>
		protected bool IsExistRecord;
		public string m_empName;

		#region ViewState中读出来的变量
        /// <summary>
        /// 申请表中的职位，用于电子签名
        /// </summary>
        public string m_position
        {
            // Backed by ViewState so it survives postbacks; reads as an empty string until
            // HasRight sets it.
            get { if (ViewState["m_position"] != null) { return ViewState["m_position"].ToString(); } return string.Empty; }
            set { ViewState["m_position"] = value; }
        }
        /// <summary>
        /// 是否带有职位分类属性管理授权
        /// 权限类型  true 编辑权限 false 浏览权限
        /// </summary>
        protected bool PositionTypePropertyRightType
        {
            get
            {
                // Missing or empty ViewState reads as false, so the position-property entry is
                // read-only until CreateChangingHistory stores a value.
                if (ViewState["PositionTypePropertyRightType"] == null || ViewState["PositionTypePropertyRightType"].ToString() == string.Empty)
                {
                    return false;
                }
                else
                {
                    return bool.Parse(ViewState["PositionTypePropertyRightType"].ToString());
                }
            }
            set
            {
                ViewState["PositionTypePropertyRightType"] = value;
            }
        }
        protected bool IsDataRightControl
        {
            // Unlike IsAdminGroup, a missing value reads as true, so restriction is assumed until
            // Page_Load stores the real setting on the first request.
            get { return (ViewState["IsDataRightControl"] == null || ViewState["IsDataRightControl"].ToString() == string.Empty ? true : bool.Parse(ViewState["IsDataRightControl"].ToString())); }
            set { ViewState["IsDataRightControl"] = value; }
        }
        protected bool IsAdminGroup
        {
            // Missing or empty reads as false; Page_Load only ever stores true, so ordinary users
            // keep the default.
            get { return (ViewState["IsAdminGroup"] != null && ViewState["IsAdminGroup"].ToString() != string.Empty && bool.Parse(ViewState["IsAdminGroup"].ToString())); }
            set { ViewState["IsAdminGroup"] = value; }
        }


        /// <summary>
        /// 记录的用户是否关联员工
        /// </summary>
        protected bool IsExistEmployee
        {
            get 
            {
                // True when the current web user is linked to an employee record.
                if (WebUtils.CurrentEmployee != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
		#endregion

		public InfoMain()
		{
			// Subscribes Page_Init, which calls InitializeComponent; that in turn attaches
			// Page_Load and the control handlers, so the handler wiring depends on this line.
			Page.Init += new System.EventHandler(Page_Init);
		}

		#region 窗体初始化
        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
            // Resource
            PrepareResources(typeof(InfoMain));

			// The index returned here is passed back to LogEnd at the end of the method.
			int iStartIndex = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);     

            // The name is looked up only when a non-blank emid is given; a value that is not in
            // Guid format makes the Guid constructor throw.
            if (Request["emid"] != null && Request["emid"].Trim() != string.Empty)
            {
                m_emid = Request["emid"].ToString();
                Employee emp = new Employee(new Guid(m_emid));
                m_empName = emp.Name;
            }

            // Interview data is looked up under the same ID, so an employee created from an
            // applicant can show recruitment entries.
            if (!string.IsNullOrEmpty(m_emid))
            {
                DataTable InterViewInfo = new DataTable();
                InterViewInfo = Applicant.GetInterViewInfo(new Guid(m_emid));
                // Only the first row is used; empty interviewID or PositionID cells leave the
                // matching fields at their default value.
                if (InterViewInfo != null && InterViewInfo.Rows.Count > 0)
                {
                    ApplicantType = InterViewInfo.Rows[0]["ApplicantType"].ToString();
                    if (InterViewInfo.Rows[0]["interviewID"].ToString() != string.Empty)
                    {
                        interViewID = new Guid(InterViewInfo.Rows[0]["interviewID"].ToString());
                    }
                
                    if (InterViewInfo.Rows[0]["PositionID"].ToString() != string.Empty)
                    {
                        ApplicantPosID = new Guid(InterViewInfo.Rows[0]["PositionID"].ToString());
                    }
               
                    IsExistRecord = true;
                }
            }

            MyFrame1.text = HRResource.GetResource("职员维护", "009019028416");
            m_titleInfo = HRResource.GetResource("员工信息", "009019029762");
            if (this.Page.Request.Params["SourceType"] != null && this.Page.Request.Params["SouceType"] != string.Empty)
            {
                m_sourceType = this.Page.Request.Params["SourceType"];
            }
            else
            {
                m_sourceType = string.Empty;
            }

            // A supplied TableID must be in Guid format; when it is absent, Guid.Empty tells
            // DDL_Init to open the first HR-file entry.
            if (this.Page.Request.Params["TableID"] != null && this.Page.Request.Params["TableID"].ToString() != string.Empty)
            {
                m_tableid = new Guid(this.Page.Request.Params["TableID"]);
            }
            else
            {
                m_tableid = Guid.Empty;
            }
            // With no employee the page only shows the welcome view; none of the rights or menu
            // logic below runs.
            if (m_emid == string.Empty||m_emid==null) //如果没有EmployeenID返回欢迎页面
            {
                m_IframeSrc = "EmpWelcome.aspx";
                return;
            }
          
            // The literal keeps its text in ViewState, so it is cleared here; otherwise an alert
            // from an earlier response would appear again on every postback.
            ltscript.Text = ""; 
            
            // The user is loaded on every request, including postbacks, because the menu builders
            // called from event handlers need _user.Owner.
            string userName = WebUtils.GetCurrentUserName();  //当前用户名
            //model_user是当前用户名对应的表里的一条记录就是一个User对象
            _user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

			// ---------当页面不是PostBack的时候---------
			if (!IsPostBack)
			{
                // The rights check and menu building run only on the first request; on postbacks
                // the lists come back from ViewState and the handlers rebuild them.
                if (this.HasRight() == false)
				{
                    ltscript.Text = "alert('" + HRResource.GetResource(" 你没有权限查看此员工！ ", "009019029241") + "');";
                    return;
				}
				// Clears the three hidden fields so nothing is carried over into a fresh view.
				newEmployeeName.Value="";
				newEmployeeType.Value="";
				newEmployeeCode.Value="";

                //数据权限是否控制
                bool isDataRightControl = false;

                // Data-right control is switched on only when the EmpDataRight system parameter's
                // FValue is exactly "1", ignoring case and surrounding spaces; a missing row
                // leaves it off.
                DataTable dtParValue = BaseInfo.GetSysParamValue("EmpDataRight");
                if (dtParValue != null && dtParValue.Rows.Count > 0)
                {
                    isDataRightControl = ((dtParValue.Rows[0]["FValue"].ToString().ToLower().Trim() == "1") ? true : false);
                }

                // Any admin type other than Normal counts as an administrator group, which lifts
                // data-right control.
                if (SysManager.GetAdminType(userName) != AdminTypeEnum.Normal)
                {
                    //超级管理组、一般管理组
                    IsAdminGroup = true;
                }

                // Restriction applies only when the parameter is on and the user is not an
                // administrator, so IsDataRightControl being true always means IsAdminGroup is
                // false.
                if (isDataRightControl && (!IsAdminGroup))
                {
                    IsDataRightControl = true;
                }
                else
                {
                    IsDataRightControl = false;
                }


                // Must run after IsDataRightControl and IsAdminGroup are stored, because the menu
                // builders read both.
                DDL_Init();
			}
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(iStartIndex, 0);
		}

        /// <summary>
        /// 清除session
        /// </summary>
        private void ClearSession()
        {
            Session["SingleModifyDT"] = null;
            Session["SingleModifyFields"] = null;
            Session["BatchCopyDT"] = null;
            Session["BatchCopyFields"] = null;

            Session["MultiDT"] = null;
            Session["MultiFields"] = null;
            Session["MultiTables"] = null;
            Session["FIRSTINDEX"] = null;
            Session["LASTINDEX"] = null;
            Session["PAGES"] = null;
            Session["CURRENTPAGENUMBER"] = null;
            Session["BatchSql"] = null;
        }
        /// <summary>
        /// 判断一个员工是否在 部门范围内
        /// </summary>
        /// <returns></returns>
        private bool HasRight()
        {
            // Loads the employee again and records the primary position's name in m_position
            // before any return, so it is set whether or not access is granted.
            Guid empGuid = new Guid(m_emid);
            Employee emp = new Employee(empGuid);

            m_position = emp.PrimaryPosition.Name;

            // A user linked to this very employee may always view them, without any range check.
            if (_user.Owner != null)
            {
                if (_user.Owner.ID == empGuid)//如果是同一个
                {
                    return true;
                }
            }

            // Users reaching the page from a report on former or not-yet-active staff are checked
            // against that report's permission point, and against the unit stored for the person
            // out of position.
            string[] permissionCode = null;
            string outOfPositionReportName = "";
            string outOfPositionUnitCode = "";

            //解决离职、未到职员工权限不充分的问题
            if (Request["outOfPositionReportName"] != null && Request["outOfPositionReportName"].ToString() != string.Empty)
            {
                outOfPositionReportName = Request["outOfPositionReportName"].ToString();
                // The unit code comes from the out-of-position record only when a report name is
                // supplied; an empty result falls back below to the employee's current unit.
                outOfPositionUnitCode = Employee.GetOutOfPostionUnitCode(empGuid);
            }

            // Only the three listed report names choose a report-specific permission point; any
            // other name, including an empty one, uses the user's general permission ranges.
            switch (outOfPositionReportName)
            {
                case "RetireEmployeeReport":
                    permissionCode = WebUtils.GetPermissionCode(new Guid("4B4EF567-B65B-4C24-8AD9-D8755DC05558"));
                    break;
                case "InUnactivatedServiceEmployeeReport":
                    permissionCode = WebUtils.GetPermissionCode(new Guid("36428A67-FB66-418D-8BC4-69BBC3DF0A63")); 
                    break;
                case "DimissionEmployeeReport":
                    permissionCode = WebUtils.GetPermissionCode(new Guid("736FC811-3103-4A42-9392-4A7205DA60A6"));
                    break;
                default:
                    permissionCode = WebUtils.GetUserPermissionRanges(new Guid("D6388136-CC5E-43D9-B5A2-393FF0D2D10C"));
                    break;
            }
            // Without a report name, or when no out-of-position unit is found, the employee's
            // current organizational unit code is used.
            if (outOfPositionUnitCode == "")
            {
                outOfPositionUnitCode = emp.OrganizationalUnit.Code;
            }


            bool hasRight = false;

            // Units are matched by code prefix, so a permission on a parent unit covers all units
            // below it. For example, code "01.02" grants unit "01.02.05" but not "01.03".
            foreach (string code in permissionCode)
            {
                if (code == null || code == string.Empty)
                {
                    continue;
                }
                // Empty or null codes are skipped above; here the first prefix match ends the
                // search with access granted, and no match at all means no access.
                if (outOfPositionUnitCode.StartsWith(code))
                {
                    hasRight = true;
                    break;
                }
            }

            return hasRight;
        }
		/// <summary>
		/// 根据当前用户的权限列表，生成导航菜单
		/// </summary>
		private void DDL_Init()
		{
            // Both lists are emptied first because CreateHumanFile and CreateChangingHistory only
            // append entries.
            ddl_info1.Items.Clear();
            ddl_info2.Items.Clear();

            ListItem li0 = new ListItem();
            li0.Text = HRResource.GetResource("人事档案", "009019029219");
          
            // The HR-file group is always entry 0; the business-history group is entry 1 when it
            // is present.
            ddl_info1.Items.Add(li0);

            
            // Under data-right control the history group appears only if the linked employee has
            // at least one alternate-right table; a user with no linked employee never sees it.
            if (IsDataRightControl)
            {
                TableFactory tableFactory = new TableFactory();
                DataTable dt = (_user.Owner != null) ? tableFactory.GetAlterateRightTables(_user.Owner.ID) : null;
                if (dt != null && dt.Rows.Count > 0)
                {                  
                    ddl_info1.Items.Add(new ListItem(HRResource.GetResource("职员业务信息表", "009019028017")));
                   
                }
            }
            else
            {
                ddl_info1.Items.Add(new ListItem(HRResource.GetResource("职员业务信息表", "009019028017")));
            }
            // Entry 0 starts selected; the history branches below switch to entry 1 through
            // CreateChangingHistory.
            ddl_info1.Items[0].Selected=true;
            // A known history table ID opens that history page directly; any other table ID is
            // looked up in the HR-file entries by its display text.
            if (m_tableid != Guid.Empty)
            {
                string tmp=m_tableid.ToString().ToUpper().Trim();
                switch(tmp)
                {
                    // Each history case builds the history list first and then selects the same
                    // URL it sets as the frame source, so the list and the view stay in step.
                    case "DE2090CE-1024-4876-A70E-5E78B79B882F"://任职历史
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../HumanManage/EmpPositionHistoryInfo.aspx?EmployeeID=" + m_emid;
                        m_IframeSrc = "../HumanManage/EmpPositionHistoryInfo.aspx?EmployeeID=" + m_emid;
                        break;
                    case "693130A7-1605-4AB0-A564-235A5DA75223"://培训历史
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../TRManage/EmpTrainingLogList.aspx?EmployeeID=" + m_emid;
                        m_IframeSrc = "../TRManage/EmpTrainingLogList.aspx?EmployeeID=" + m_emid;
                        break;
                    case "DD3538C6-2895-4589-BD80-004000E1AB6D"://绩效评估
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../Appraisal/EmployeeEvaluationHistory.aspx?EmployeeID=" + m_emid;
                        m_IframeSrc = "../Appraisal/EmployeeEvaluationHistory.aspx?EmployeeID=" + m_emid;
                        break;
                    case "53FF67B3-8749-48B4-8828-11D2357E078A"://社保账户基本信息表
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../INSSystem/INSAccountList.aspx?mode=HumanManage&EM_ID=" + m_emid;
                        m_IframeSrc = "../INSSystem/INSAccountList.aspx?mode=HumanManage&EM_ID=" + m_emid;
                        break;
                    case "94FFD886-0349-464A-A06E-88C09FDF8671"://社保账户年度汇总表
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../INSSystem/INSAccountItemMonthRecRpt.aspx?mode=HumanManage&EM_ID=" + m_emid;
                        m_IframeSrc = "../INSSystem/INSAccountItemMonthRecRpt.aspx?mode=HumanManage&EM_ID=" + m_emid;
                        break;
                    case "C295298B-B877-4946-9FBE-D1DB3DD24EF6"://应聘时简历,需要查询的ID是应聘人id
                        CreateChangingHistory();
                        ddl_info2.SelectedValue = "../RCManage/ApplicantInfo.aspx?ApplicantID=" + m_emid;
                        m_IframeSrc = "../RCManage/ApplicantInfo.aspx?ApplicantID=" + m_emid;
                        break;
                    case "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98"://笔试面试录用评价表
                        CreateChangingHistory();
                        // The hire-opinion URL carries the interview, applicant type and position
                        // read in Page_Load; the same string has to be built in
                        // CreateChangingHistory for SelectedValue to find it.
                        ddl_info2.SelectedValue = "../RCManage/HireOpinionEdit.aspx?mode=HumanManage&ApplicantID=" + m_emid +
                            "&interviewid=" + interViewID.ToString() +
                            "&applicanttype=" + ApplicantType + 
                            "&positionid=" + ApplicantPosID.ToString(); 
                        m_IframeSrc = "../RCManage/HireOpinionEdit.aspx?mode=HumanManage&ApplicantID=" + m_emid +
                            "&interviewid=" + interViewID.ToString() +
                            "&applicanttype=" + ApplicantType +
                            "&positionid=" + ApplicantPosID.ToString();
                        
                        break;
                    case "44FA8026-BA52-4C08-8B8B-BFBD559720D6"://职位分类属性管理
                        CreateChangingHistory();
                        // The Enable flag is read after CreateChangingHistory has stored
                        // PositionTypePropertyRightType, so this URL matches the one just added to
                        // the list.
                        ddl_info2.SelectedValue = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid + 
                                                  "&TableID=44FA8026-BA52-4C08-8B8B-BFBD559720D6&DisplayAll=true&Enable=" 
                                                  + PositionTypePropertyRightType.ToString().ToLower()+"&SourceType="+HttpUtility.UrlEncode(m_sourceType);
                        m_IframeSrc = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid + 
                                      "&TableID=44FA8026-BA52-4C08-8B8B-BFBD559720D6&DisplayAll=true&Enable="
                                      +PositionTypePropertyRightType.ToString().ToLower()+"&SourceType="+HttpUtility.UrlEncode(m_sourceType);
                        break;
                    case "AF693B3D-6967-40F1-99D0-3EB6F6D4B604"://薪酬变更记录表
                        CreateChangingHistory();
                        // The salary history page is set only for non-admin users coming from the
                        // in-position source; in any other case the frame source stays unset.
                        if (IsAdminGroup == false && m_sourceType == "inposition")
                        {
                            ddl_info2.SelectedValue = "../SLSystem/SLHistoryRpt.aspx?source=myslview&SourceType=isFromEmployeeManage&EmpIds=" + m_emid;
                            m_IframeSrc = "../SLSystem/SLHistoryRpt.aspx?source=myslview&SourceType=isFromEmployeeManage&EmpIds=" + m_emid;
                        }           
                        break;
                    default:
                        // For a table that is not a history table, the table's system name decides
                        // which menu caption to look for.
                        Table table=new Table(m_tableid);
                        CreateHumanFile();
                        string str_Item = ""; //导航菜单中的Item
                        // The two built-in tables are shown under fixed localized captions, the
                        // same ones CreateHumanFile gives its first two entries; every other table
                        // is matched by its own Name.
                        if (table.SysName.Trim() == "HM_Employees")
                        {
                            str_Item = HRResource.GetResource("基本信息", "009019027648");
                           
                        }
                        else if (table.SysName.Trim() == "HM_Em_WorkInfo")
                        {
                            str_Item = HRResource.GetResource("任职信息", "009019029156");
                        }
                        else
                        {
                            str_Item = table.Name;
                        }

                        // Matching is by display text, so the first entry with that caption wins;
                        // with no match the frame source stays unset.
                        if (ddl_info2.Items.Count > 0)
                        {
                            for (int i = 0; i < ddl_info2.Items.Count; i++)
                            {
                                if (ddl_info2.Items[i].Text == str_Item)
                                {
                                    m_IframeSrc = ddl_info2.Items[i].Value.ToString();
                                    ddl_info2.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // Without a TableID, the first HR-file entry opens, which is the basic-information
                // page whenever the user has rights to it.
                CreateHumanFile();
            
                if (ddl_info2.Items.Count > 0)
                {
                    m_IframeSrc = ddl_info2.Items[0].Value.ToString();
                }
               
            }
		}
        #region 人事档案
		/// <summary>
		/// 从本地数据库中取，记录了哪些表纳入导航菜单的，生成本人事档案
		/// </summary>
		private void CreateHumanFile()
		{
            /////写表头
            DataTable dtMenu = new DataTable(); 
            // The working table holds a caption and a URL per entry; its rows are copied into
            // ddl_info2 in order at the end.
            dtMenu.Columns.Add(new DataColumn("text", typeof(string))); //导航菜单Text
            dtMenu.Columns.Add(new DataColumn("value", typeof(string))); //导航菜单Value

            //// 读取具体的内容
            TableFactory tableFactory = new TableFactory();
            
			DataTable dt=null;

            // Under data-right control the tables come from the linked employee's rights, or from
            // the out-of-position report's rights when a report name is given; otherwise the
            // administrator table list is used.
            if (IsDataRightControl)
            {
                // A restricted user with no linked employee gets no HR-file entries at all.
                if (_user.Owner == null)
                {
                    return;
                }
                if (Request["outOfPositionReportName"] != null && Request["outOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
                {
                    BaseOutOfPosition btmp = OutOfPositionFactory.CreateOutOfPosition(Request["outOfPositionReportName"].ToString());
                    dt = btmp.GetRightTables(_user.Owner.ID, Request["outOfPositionReportName"].ToString());
                }
                else
                {
                    dt = tableFactory.GetRightTables(_user.Owner.ID);
                }
                
            }
            else
            {
                dt = tableFactory.GetAdministratorRightTables();
            }

            // With no permitted tables, nothing is appended and ddl_info2 stays as it was.
            if (dt == null || dt.Rows.Count <= 0)
            {
                return;
            }
            


            //表名与编号之间的对应关系
            bool ifemployeeown = false;

            // The first pass only sets flags. Each flag pair marks whether the basic or work
            // tables are visible at all, and whether any of their rows grants edit rights
            // (RightType "2").
            bool ifemployeewriterown = false;
            bool ifemployeeown2 = false;
            bool ifemployeewriterown2 = false;
            string str_Request = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string strCaption = dr["Name"].ToString();
                string strTable = dr["sys_table_name"].ToString().Trim();
                string strTableID = dr["ID"].ToString();

                Guid tabID = new Guid(strTableID);

                // The query suffix does not depend on the row, so it ends with the same value on
                // every iteration and the two fixed entries below can use it.
                if (Request["isFromOutOfPosition"] != null && Request["isFromOutOfPosition"].ToString() != string.Empty && Request["isFromOutOfPosition"].ToString().ToLower().Trim() == "true")
                {
                    str_Request = "&IsFromOutOfPosition=true";
                }
                else
                {
                    str_Request = "&IsFromOutOfPosition=false";
                }
                if (Request["outOfPositionReportName"] != null && Request["outOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
                {
                    str_Request = str_Request + "&OutOfPositionReportName=" + HttpUtility.UrlEncode(Request["outOfPositionReportName"].ToString());

                }

                // Either the main employee table or its add-info table makes the basic-information
                // entry appear; if either one has edit rights, the entry is editable.
                if (strTable == ("HM_EmployeesAddInfo")||(strTable=="HM_Employees"))
                {
                    ifemployeeown2 = true;
                    if (dr["RightType"].ToString() == "2")
                    {
                        ifemployeeown = true;
                    }
                    
                }
                else if (strTable == "HM_Em_WorkAddInfo" || strTable == "HM_Em_WorkInfo")
                {
                    ifemployeewriterown2 = true;
                    if (dr["RightType"].ToString() == "2")
                    {
                        ifemployeewriterown = true;
                    }
                }
            }
            // The basic and work information entries are always added before any other table,
            // whatever order the rights rows come in.
            if (ifemployeeown2)
            {
                DataRow drNew = dtMenu.NewRow();
                drNew[0] = HRResource.GetResource("基本信息", "009019027648");
                // The entry uses a fixed table ID and passes the edit flag as True or False, as
                // produced by bool.ToString.
                drNew[1] = "EditBaseInfo.aspx?emid=" + m_emid +
                                      "&TableID=" + "66BB2DD9-05EA-4E0D-9592-11FC78D99F77" +
                                      "&EmployeeID=" + m_emid + "&DisplayAll=True" + "&Enable=" + ifemployeeown.ToString()+str_Request;
                dtMenu.Rows.Add(drNew);
            }
            
            if (ifemployeewriterown2)
            {
                DataRow drNew = dtMenu.NewRow();
                drNew[0] = HRResource.GetResource("任职信息", "009019029156");
                drNew[1] = "EmployeeWorkInfo.aspx?emid=" + m_emid +
                                      "&TableID=" + "88D5C1CD-43AE-430E-B3A8-720F97D559E4" +
                                      "&EmployeeID=" + m_emid + "&DisplayAll=True" + "&Enable=" + ifemployeewriterown.ToString()+str_Request;
                dtMenu.Rows.Add(drNew);
            }
            // The second pass adds one entry per remaining table; the ID column must hold a Guid
            // string, since it is parsed on each row.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string strCaption = dr["Name"].ToString();
                string strTable = dr["sys_table_name"].ToString().Trim();
                string strTableID = dr["ID"].ToString();

                Guid tabID = new Guid(strTableID);

                string enableRight = "";
                // RightType "2" means edit; any other value gives a read-only page.
                if (dr["RightType"].ToString() == "2")
                {
                    enableRight = "&Enable=true";
                }
                else
                {
                    enableRight = "&Enable=false";
                }
                if (Request["isFromOutOfPosition"] != null && Request["isFromOutOfPosition"].ToString() != string.Empty && Request["isFromOutOfPosition"].ToString().ToLower().Trim() == "true")
                {
                    str_Request = "&IsFromOutOfPosition=true";
                }
                else
                {
                    str_Request = "&IsFromOutOfPosition=false";
                }
                if (Request["outOfPositionReportName"] != null && Request["outOfPositionReportName"].ToString().ToLower().Trim() != string.Empty)
                {
                    str_Request = str_Request + "&OutOfPositionReportName=" + HttpUtility.UrlEncode(Request["outOfPositionReportName"].ToString());
                    
                }
                DataRow drNew;  //临时存放一行数据
                drNew = dtMenu.NewRow();

                // Tables shown by the fixed entries above, plus the listed attendance, speciality,
                // position-history and position-property-history tables, get no entry of their own
                // here.
                if (strTable != ("HM_EM_Attendance_Records")
                     && strTable != ("HM_EM_Speciality_Employee")
                    && strTable != "HM_EM_PositionHistory"
                    && strTable != ("HM_EmployeesAddInfo")
                    && strTable != ("HM_Employees")
                    && strTable != "HM_Em_WorkAddInfo"
                    && strTable != "HM_Em_WorkInfo"
                    && strTable != "HR_EM_PositionPropertyHistory")
                {
                    // Contracts and competency tables have dedicated pages; the two table IDs
                    // checked next open the multi-record viewer with InputFile=true.
                    if (strTable == "HM_EM_Contracts")
                    {
                        drNew[0] = strCaption;
                        drNew[1] = "../HumanManage/ContractManage.aspx?EmployeeID=" + m_emid +
                                       "&TableID=" + strTableID + "&DisplayAll=True" + enableRight + str_Request;
                        dtMenu.Rows.Add(drNew);
                    }
                    else if (strTable == "HR_CMP_EmployeeCompetency")
                    {
                        drNew[0] = strCaption;
                        drNew[1] = "../HumanManage/EmployeeCompetencyList.aspx?Mode=employee&EmployeeID=" + m_emid +
                                       "&TableID=" + strTableID + "&DisplayAll=True" + enableRight + str_Request;
                        dtMenu.Rows.Add(drNew);
                    }
                    else if (tabID == new Guid("ABDBF650-145C-40E6-A683-E62359185E0A")
                        || tabID == new Guid("B2A2F391-1D23-4AC9-A778-78E463979CED"))//外聘人员档案信息
                    {
                        drNew[0] = strCaption;
                        drNew[1] = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid +
                                       "&TableID=" + strTableID + "&InputFile=true&DisplayAll=True" + enableRight + str_Request
                                       + "&SourceType=" + HttpUtility.UrlEncode(m_sourceType);
                        dtMenu.Rows.Add(drNew);
                    }
                    else if (dr["TableType"].ToString() == "1")
                    {
                        // TableType "1" opens the single-record input page and "2" the
                        // multi-record viewer; rows with any other type add no entry.
                        drNew[0] = strCaption;
                        drNew[1] = "../SysSetting/EmployeeTableSingletonInput.aspx?EmployeeID=" + m_emid +
                                       "&TableID=" + strTableID + "&DisplayAll=True" + enableRight + str_Request 
                                       + "&SourceType=" + HttpUtility.UrlEncode(m_sourceType);
                        dtMenu.Rows.Add(drNew);
                    }
                    else if (dr["TableType"].ToString() == "2")
                    {
                        drNew[0] = strCaption;
                        drNew[1] = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid +
                                       "&TableID=" + strTableID + "&DisplayAll=True" + enableRight + str_Request 
                                       + "&SourceType=" + HttpUtility.UrlEncode(m_sourceType);
                        dtMenu.Rows.Add(drNew);
                    }
                }
            }

            // Entries are appended, not replaced, so callers must clear ddl_info2 first; DDL_Init
            // and ddl_info1_SelectedIndexChanged both do.
            for (int i = 0; i < dtMenu.Rows.Count; i++)
			{
                ListItem li = new ListItem();
                li.Text = dtMenu.Rows[i][0].ToString();
                li.Value = dtMenu.Rows[i][1].ToString();
                ddl_info2.Items.Add(li);
            }
		}
        #endregion
        /// <summary>
        /// 变动历史数据表中填数据
        /// </summary>
        private void CreateChangingHistory()
        {
            // Switches the group list to the history group when it exists, so the two lists match
            // the entries built here.
            if (ddl_info1.Items.Count > 1)
            {
                ddl_info1.SelectedIndex = 1;
            }
            // Under data-right control the user's alternate-right tables are read; if there is no
            // linked employee the empty table leaves the list empty.
            ddl_info2.Items.Clear();

            TableFactory tableFactory = new TableFactory();
            DataTable dt = new DataTable();
           
            //是否有任职历史
            ListItem liPositionHistory = null;
            //是否有培训历史
            ListItem liTrainHistory = null;
            //是否有绩效评估历史
            ListItem liEvaluationHistory = null;
            //是否有社保账户基本信息表
            ListItem liINSAccountList = null;
            //是否有社保账户年度汇总表
            ListItem liINSStatement = null;
            //是否拥有应聘时简历权限
            ListItem liResume = null;
            //是否拥有笔试面试录用评价表权限
            ListItem liHireOpinion = null;
            //是否拥有职位分类属性管理表权限
            ListItem lipositionpropertyhistory = null;
            //是否拥有薪酬变更记录表权限
            ListItem liSLHistory = null;
            if (IsDataRightControl)
            {
                if (_user.Owner != null)
                {
                    dt = tableFactory.GetAlterateRightTables(_user.Owner.ID);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // RightType "0" grants nothing, so those rows are skipped.
                    if (dr["RightType"].ToString() == "0")
                    {
                        continue;
                    }

                    // Rows are matched by the TableID column in upper case. Each known table fills
                    // its own slot, so a duplicate row simply replaces the same item.
                    string strTableID = dr["TableID"].ToString();
                    string checkStr = strTableID.ToUpper();
                    switch (checkStr)
                    {
                        case "DE2090CE-1024-4876-A70E-5E78B79B882F": //任职历史
                            liPositionHistory = new ListItem(HRResource.GetResource("任职历史", "009019028003"), "../HumanManage/EmpPositionHistoryInfo.aspx?EmployeeID=" + m_emid);
                            break;
                        case "693130A7-1605-4AB0-A564-235A5DA75223": //培训历史
                            liTrainHistory = new ListItem(HRResource.GetResource("培训历史", "009019028002"), "../TRManage/EmpTrainingLogList.aspx?EmployeeID=" + m_emid);
                            break;
                        case "DD3538C6-2895-4589-BD80-004000E1AB6D"://绩效评估历史
                            liEvaluationHistory = new ListItem(HRResource.GetResource("绩效评估历史", "009019028004"), "../Appraisal/EmployeeEvaluationHistory.aspx?EmployeeID=" + m_emid);
                            break;
                        case "53FF67B3-8749-48B4-8828-11D2357E078A"://社保账户基本信息表
                            liINSAccountList = new ListItem(HRResource.GetResource("社保账户基本信息表", "009019029252"), "../INSSystem/INSAccountList.aspx?mode=HumanManage&EM_ID=" + m_emid);
                            break;
                        case "94FFD886-0349-464A-A06E-88C09FDF8671"://社保账户年度汇总表
                            liINSStatement = new ListItem(HRResource.GetResource("社保账户信息表", "009019028006"), "../INSSystem/INSAccountItemMonthRecRpt.aspx?mode=HumanManage&EM_ID=" + m_emid);
                            break;
                        case "C295298B-B877-4946-9FBE-D1DB3DD24EF6":
                            liResume = new ListItem(HRResource.GetResource("应聘时简历", "009019028007"), "../RCManage/ApplicantInfo.aspx?ApplicantID=" + m_emid);
                            break;
                        case "CA52B95D-41B3-482E-8BE1-E0F9D8C4DF98":
                            liHireOpinion = new ListItem(HRResource.GetResource("笔试面试录用评价表", "009019028008"), "../RCManage/HireOpinionEdit.aspx?mode=HumanManage&ApplicantID=" + m_emid +
                                                             "&interviewid=" + interViewID.ToString() +
                                                            "&applicanttype=" + ApplicantType +
                                                            "&positionid=" + ApplicantPosID.ToString());
                            break;
                        case "44FA8026-BA52-4C08-8B8B-BFBD559720D6"://职位分类属性管理
                            // The edit right for position-property history is stored in ViewState,
                            // and it is stored before the URL is built, so the Enable flag and
                            // later reads agree.
                            if (dr["RightType"].ToString() == "2")
                            {
                                PositionTypePropertyRightType = true;
                            }
                            else
                            {
                                PositionTypePropertyRightType = false;
                            }

                            lipositionpropertyhistory = new ListItem(HRResource.GetResource("职位分类属性历史", "009019031661"),
                                                                      "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid +
                                                                      "&TableID=44FA8026-BA52-4C08-8B8B-BFBD559720D6&DisplayAll=true&Enable="
                                                                      + PositionTypePropertyRightType.ToString().ToLower()+"&SourceType="+HttpUtility.UrlEncode(m_sourceType));
                            break;
                        case "AF693B3D-6967-40F1-99D0-3EB6F6D4B604"://功能点为薪酬变更记录表
                            // Restricted users never belong to the admin group, so checking the
                            // source type alone matches the condition used in the unrestricted
                            // branch.
                            if (m_sourceType == "inposition")
                            {
                               liSLHistory = new ListItem(HRResource.GetResource("薪酬变更记录表", "009019028010"),
                                                 "../SLSystem/SLHistoryRpt.aspx?source=myslview&SourceType=isFromEmployeeManage&EmpIds=" + m_emid);
                            }
                            break;

                        default:
                            break;
                    }
                }
                // Items are added in a fixed order whatever order the rights rows arrive in, and
                // only for slots that were filled.
                if (liPositionHistory != null)
                {
                    ddl_info2.Items.Add(liPositionHistory);
                }
                if (liTrainHistory != null)
                {
                    ddl_info2.Items.Add(liTrainHistory);
                }
                if (liEvaluationHistory != null)
                {
                    ddl_info2.Items.Add(liEvaluationHistory);
                }
                if (liINSAccountList != null)
                {
                    ddl_info2.Items.Add(liINSAccountList);
                }
                if (liINSStatement != null)
                {
                    ddl_info2.Items.Add(liINSStatement);
                }
                if (liResume != null)
                {
                    ddl_info2.Items.Add(liResume);
                }
                if (liHireOpinion != null)
                {
                    ddl_info2.Items.Add(liHireOpinion);
                }
                if (lipositionpropertyhistory != null)
                {
                    ddl_info2.Items.Add(lipositionpropertyhistory);
                }
                if (liSLHistory != null)
                {
                    ddl_info2.Items.Add(liSLHistory);
                }
            }
            else
            {
                // Without data-right control every history entry is offered.
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("任职历史", "009019028003"), "../HumanManage/EmpPositionHistoryInfo.aspx?EmployeeID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("培训历史", "009019028002"), "../TRManage/EmpTrainingLogList.aspx?EmployeeID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("绩效评估历史", "009019028004"), "../Appraisal/EmployeeEvaluationHistory.aspx?EmployeeID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("社保账户基本信息表", "009019029252"), "../INSSystem/INSAccountList.aspx?mode=HumanManage&EM_ID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("社保账户信息表", "009019028006"), "../INSSystem/INSAccountItemMonthRecRpt.aspx?mode=HumanManage&EM_ID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("应聘时简历", "009019028007"), "../RCManage/ApplicantInfo.aspx?ApplicantID=" + m_emid));
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("笔试面试录用评价表", "009019028008"), "../RCManage/HireOpinionEdit.aspx?mode=HumanManage&ApplicantID=" + m_emid +
                                                         "&interviewid=" + interViewID.ToString() +
                                                        "&applicanttype=" + ApplicantType +
                                                        "&positionid=" + ApplicantPosID.ToString()));
                // This URL always passes Enable=true, and PositionTypePropertyRightType is set to
                // match after the list is built.
                ddl_info2.Items.Add(new ListItem(HRResource.GetResource("职位分类属性历史", "009019031661"), "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid +
                                                                      "&TableID=44FA8026-BA52-4C08-8B8B-BFBD559720D6&DisplayAll=true&Enable=true&SourceType=" + HttpUtility.UrlEncode(m_sourceType)));
                // Salary history is offered only to non-admin users coming from the in-position
                // source.
                if (IsAdminGroup == false && m_sourceType == "inposition")
                {
                  ddl_info2.Items.Add(new ListItem(HRResource.GetResource("薪酬变更记录表", "009019028010"), "../SLSystem/SLHistoryRpt.aspx?source=myslview&SourceType=isFromEmployeeManage&EmpIds=" + m_emid));
                }              
                PositionTypePropertyRightType = true;
            }
        }

        /// <summary>
        /// 创建 党员信息
        /// </summary>
        private void CreatePartyMember()
        {
            // The tables come from the HM party-info category, split by two sub-categories. The
            // first gives single-record input pages and the second gives multi-record viewers;
            // entries are appended to ddl_info2.
            Guid groupTableID = new Guid("{6E1D1B8A-127D-4F92-AD56-3646A8CF0215}");
            Guid categoryID1 = new Guid("{A0BD2295-E955-488E-AE6B-974918722F77}");
            Guid categoryID2 = new Guid("{3D8926E5-AF3E-4F51-82F8-8665FAA2488D}");

            TableCategory category0 = new TableCategory(groupTableID);
            TableCategory category1 = new TableCategory(categoryID1);
            TableCategory category2 = new TableCategory(categoryID2);

            TableCollection tabs;

            tabs = Table.GetTableList(BuiltInTableCategory.HMPartyInfoTables, category1);
            foreach (Table tab in tabs)
            {
                ListItem li = new ListItem();
                li.Text = tab.Name;
                string value = "../SysSetting/EmployeeTableSingletonInput.aspx?EmployeeID=" + m_emid 
                    + "&TableID=" + tab.ID.ToString() + "&DisplayAll=True";
                li.Value = value;
                ddl_info2.Items.Add(li);
            }

            tabs = Table.GetTableList(BuiltInTableCategory.HMPartyInfoTables, category2);
            foreach (Table tab in tabs)
            {
                ListItem li = new ListItem();
                li.Text = tab.Name;
                string value = "../SysSetting/EmployeeTableInfoMultiViewer.aspx?EmployeeID=" + m_emid 
                    + "&TableID=" + tab.ID.ToString() + "&DisplayAll=True&SourceType=" + HttpUtility.UrlEncode(m_sourceType);
                li.Value = value;
                ddl_info2.Items.Add(li);
            }
        }
	    #endregion

		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddl_info1.SelectedIndexChanged += new System.EventHandler(this.ddl_info1_SelectedIndexChanged);
            this.ddl_info2.SelectedIndexChanged += new System.EventHandler(this.ddl_info2_SelectedIndexChanged);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        #region 选择下拉菜单该变Iframe的Src不容改变
        /// <summary>
        /// 选择左边下拉菜单该变右边Iframe的Src，改变了互相切换的方法
        /// </summary>
        protected void ddl_info1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The group is identified by the selected item's display text, compared below against
            // the same localized captions DDL_Init used.
            string strddl_info1 = "";
            //变量SelectItemSelected 作 ddl_info1中那个item被选中的标志
            for (int i = 0; i < ddl_info1.Items.Count; i++)
            {
                if (ddl_info1.Items[i].Selected == true)
                {
                    strddl_info1 = ddl_info1.Items[i].Text;
                    break;
                }
            }
            // The second list is cleared before the builder for the chosen group appends its
            // entries.
            ddl_info2.Items.Clear();
            if (strddl_info1 == HRResource.GetResource("职员业务信息表", "009019028017"))
            {
                CreateChangingHistory();
                if (ddl_info2.Items.Count > 0)
                {
                    // The list was just rebuilt, so this checks the first entry. If it is the
                    // resume or hire-opinion page and there is no data for it, an alert is shown
                    // instead.
                    int item_index = ddl_info2.SelectedIndex;
                    if (ddl_info2.Items[item_index].Text == HRResource.GetResource("应聘时简历", "009019028007"))
                    {
                        if (!IsExistsApplicantResume())
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("对不起，该职员无应聘时简历！", "009019029253") + "');";
                            m_IframeSrc = "Welcome.aspx";
                            return;
                        }
                    }
                    else if (ddl_info2.Items[item_index].Text == HRResource.GetResource("笔试面试录用评价表", "009019028008"))
                    {
                        if (!IsExistRecord)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("对不起，该职员无笔试面试录用评价表！", "009019029254") + "');";
                            m_IframeSrc = "Welcome.aspx";
                            return;
                        }
                    }
                    // Otherwise the first entry of the rebuilt list opens.
                    m_IframeSrc = ddl_info2.Items[0].Value.ToString();
                }
            }
            else if (strddl_info1 == HRResource.GetResource("党员信息", "009019029245"))
            {
                // The party-information group is rebuilt from the party-info table categories, and
                // its first entry opens.
                CreatePartyMember();
                if (ddl_info2.Items.Count > 0)
                {
                    m_IframeSrc = ddl_info2.Items[0].Value.ToString();
                }
            }
            else if (strddl_info1 == HRResource.GetResource("人事档案", "009019029219"))
            {
                CreateHumanFile();
                if (ddl_info2.Items.Count > 0)
                {
                    m_IframeSrc = ddl_info2.Items[0].Value.ToString();
                }
            }
        }
        /// <summary>
        /// 选择左边左侧下拉菜单该变右边Iframe的Src
        /// </summary>
        protected void ddl_info2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Finds the selected entry and, for the two recruitment pages, checks that data exists
            // before opening its URL.
            for (int i = 0; i < ddl_info2.Items.Count; i++)
            {
                if (ddl_info2.Items[i].Selected == true)
                {
                    // The resume entry needs an applicant record under this employee ID; without
                    // one, an alert is shown and the welcome page opens instead.
                    if (ddl_info2.Items[i].Text == HRResource.GetResource("应聘时简历", "009019028007"))
                    {
                        if (!IsExistsApplicantResume())
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("对不起，该职员无应聘时简历！", "009019029253") + "');";
                            m_IframeSrc = "Welcome.aspx";
                            return;
                        }
                    }
                    else if (ddl_info2.Items[i].Text == HRResource.GetResource("笔试面试录用评价表", "009019028008"))
                    {
                        // The hire-opinion entry needs the interview row found in Page_Load.
                        if(!IsExistRecord)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("对不起，该职员无笔试面试录用评价表！", "009019029254") + "');";
                            m_IframeSrc = "Welcome.aspx";
                            return;
                        }
                    }

                    m_IframeSrc = ddl_info2.Items[i].Value.ToString();
                    break;    
                }
            }
        }
        #endregion

        /// <summary>
        /// 刷新历史记录
        /// </summary>
        protected void lbRefresh_Click(object sender, System.EventArgs e)
        {
            // Empties both lists and shows the welcome page. The lists are not rebuilt here;
            // Page_Load fills them only on a first request.
            ddl_info1.Items.Clear();
            ddl_info2.Items.Clear();
            m_IframeSrc = "Welcome.aspx";
        }
        #region 是否存在应聘时简历
        /// <summary>
        /// 是否存在应聘时简历
        /// </summary>
        private bool IsExistsApplicantResume()
        {
            // Asks the applicant store whether an applicant exists under the current employee ID.
            return Applicant.IsApplicantExist(m_emid);
        }
        #endregion 
    }
}
