/*
 * Lets a user set a grade control rule: pick a company or business group, then a first and a last
 * grade from its grade system, and create a new rule or change an existing one. On the first
 * request the page reads the mode from the query string. It then fills the company list, limited
 * by the user's permission ranges, and fills both grade lists for the selected company. The
 * last-grade list is narrowed past the highest grade that existing rules already cover. In modify
 * mode every load, postbacks included, checks that the rule's range unit code starts with one of
 * the user's permission prefixes, or redirects to the error page. The confirm link runs create or
 * modify according to Mode, which ViewState keeps across postbacks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 功能描述： 职等控制规则设置
    /// 创建日期	： 2008-9-18
    /// </summary>
    public class GradeControlSet : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgsure;
        protected System.Web.UI.WebControls.DropDownList dllCompany;		//公司
        protected System.Web.UI.WebControls.DropDownList dllFirstGrade;		//左闭区职位
        protected System.Web.UI.WebControls.DropDownList dllLastGrade;		//右闭区职位
        protected System.Guid _unitid;

        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.WebControls.Literal lberrmsg;

        protected System.Guid m_JobCategoryid;	//职等体系ID
        protected System.Guid m_unitid;			//企业ID

        // 标志模式，添加或修改
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdfirstGradeID;
        /// <summary>
        /// With hdfirstGradeID this holds a grade ID that CreateGradeControl parses as a Guid,
        /// while ModifyGradeControl reads the two dropdowns instead.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdlastGradeID;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Label SuccessMsg;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// After a create, if checked, the page stays open and rebuilds its lists so another rule
        /// can be added; modify mode hides and unchecks it.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox inputRepeat;
        /// <summary>
        /// Stored in ViewState so the value read from the query string on the first request
        /// survives postbacks; returns an empty string when never set, and only the exact value
        /// "modify" selects the edit path.
        /// </summary>
        protected string Mode
        {
            get
            {
                if (ViewState["Mode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["Mode"].ToString();
            }
            set
            {
                ViewState["Mode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(GradeControlSet));
            if (!IsPostBack)
            {
                // Mode is taken from the query string only on the first request; later postbacks
                // rely on the ViewState copy.
                if (Request["mode"] != null && Request["mode"] != string.Empty)
                {
                    Mode = Request["mode"];
                }
                inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");	// "连续添加";
                // Order matters: Init_GradeDDL reads dllCompany.SelectedValue, so the company list
                // must be filled first.
                Init_companyDDL();			//初始化公司下拉列表
                Init_GradeDDL();			//初始化职等下拉列表
            }
            // This block is outside the IsPostBack test, so the permission check runs again on
            // every submit in modify mode.
            if (Mode == "modify")
            {
                // unitID must be a valid GUID string here, because an empty value makes the Guid
                // constructor throw before any check is done.
                string unitIDstr = "";
                if (Request["unitID"] != null && Request["unitID"] != "")
                {
                    unitIDstr = Request["unitID"];
                }
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl gradeControl = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.GetGradeControl(new Guid(unitIDstr));
                //校验的是要修改的那条职等控制规则的范围
                if (Request["GradeControlID"] != null && Request["GradeControlID"] != string.Empty)
                {
                    // This lookup replaces the one by unit, but the unit lookup above has already
                    // run, so unitID is still parsed even when GradeControlID is given.
                    gradeControl = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.GetGradeControlByGradeControlID(new Guid(Request["GradeControlID"]));
                }
                // Range is the ID of an organizational unit; its Code is a hierarchical code, so
                // it is compared by prefix with the user's permission codes.
                OrganizationalUnit prmOU = OrganizationalUnit.GetOrganizationalUnit(gradeControl.Range);
                string orderCode = prmOU.Code;
                string subSupPermissionOrgIDs = "64384594-B5F7-444A-96FE-7A6C53624186";
                string[] userOrgs = WebUtils.GetUserPermissionRanges(new Guid(subSupPermissionOrgIDs));
                bool isOrderMember = false; //改动该记录的管理员是否拥有所选择的权限
                // Example: a permission code "001" matches unit code "001003" but not "002001";
                // the comparison is ordinal, so culture settings don't affect it.
                foreach (string permissionOrder in userOrgs)
                {
                    if (orderCode.StartsWith(permissionOrder, StringComparison.Ordinal))
                    {
                        isOrderMember = true;
                        break;
                    }
                }
                if (!isOrderMember)
                {
                    string strErrMsg = Server.UrlEncode(HRResource.GetResource("职等控制选择有误！", "009019029797"));	// "职等控制选择有误！");
                    string detailErr = Server.UrlEncode(HRResource.GetResource("必须是拥有“", "009019029690") + prmOU.Name + HRResource.GetResource("”权限的职员才能修改该职等控制规则！", "009019029799"));	// "必须是拥有“" + prmOU.Name + "”权限的职员才能修改该职等控制规则！");
                    // The summary and the detail are joined by a tilde into the single ErrMsg
                    // query value.
                    string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + detailErr;
                    Response.Redirect(strRedirect);
                    return;
                }
                else
                {
                    // A modified rule keeps its company and is edited one at a time, so repeat
                    // adding and changing the company are both switched off.
                    inputRepeat.Visible = false;
                    inputRepeat.Checked = false;
                    dllCompany.Enabled = false;
                }
            }
        }
        #region 初始化下拉列表
        /// <summary>
        /// 初始化企业下拉列表
        /// </summary>
        private void Init_companyDDL()
        {
            // Fills the company list from companies and business groups in the given framework
            // with StatusID 1, filtered by the permission fragment from MakeRangeCode and ordered
            // by ordercode. The unitID query value picks the selected item; with no unitID the
            // first row is selected.
            dllCompany.Items.Clear();
            //设置模式时传来的企业ID
            string unitIDstr = "";
            if (Request["unitID"] != null && Request["unitID"] != "")
            {
                unitIDstr = Request["unitID"];
            }
            //用权限范围限定可选择的企业
            string rangeCode = MakeRangeCode();
            // The range fragment is appended to both halves of the union, because it refers to
            // alias B, which each half defines for ORG_Unit; UNION also drops duplicate rows.
            string sql =
                @"Select A.PositionSystemKey As JobSystemID, A.UnitID, B.Name As UnitName,
                                    B.orderCode
                                    From ORG_Company A 	
                                    INNER JOIN ORG_Unit B ON A.UnitID = B.ID	
                                    left join org_jobgradecontrol c on c.companyid <> b.id
                                    Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                                    AND B.StatusID = 1 "
                + rangeCode +
                @"
                            union 
                            Select PositionSytemKey As JobSystemID, UnitID, B.Name As UnitName,
                                    B.orderCode
                                    From ORG_BusinessGroup A 	
                                    INNER JOIN ORG_Unit B ON A.UnitID = B.ID
                                    left join org_jobgradecontrol c on c.companyid <> b.id
                                    Where B.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B' 
                                    And B.StatusID = 1 "
                                    + rangeCode +
                @"
                                    Order by B.ordercode";
            DataTable unitTable;
            DbUtils.RunSelectCommand(sql, out unitTable);
            // With no rows the list stays empty, and Init_GradeDDL then leaves both grade lists
            // empty as well.
            if (unitTable != null && unitTable.Rows.Count > 0)
            {
                for (int i = 0; i < unitTable.Rows.Count; i++)
                {
                    ListItem listitem = new ListItem();
                    listitem.Text = unitTable.Rows[i]["unitName"].ToString();
                    listitem.Value = unitTable.Rows[i]["UnitID"].ToString();
                    // If unitID is given but matches no row, no item is marked, and a DropDownList
                    // with items then reports its first item as selected.
                    if (unitIDstr == "")
                    {
                        if (i == 0)
                            listitem.Selected = true;
                    }
                    else
                    {
                        if (unitIDstr == unitTable.Rows[i]["UnitID"].ToString())
                            listitem.Selected = true;
                    }
                    dllCompany.Items.Add(listitem);
                }
            }
        }

        /// <summary>
        /// 初始化职等下拉列表（级别）
        /// </summary>
        private void Init_GradeDDL()
        {
            // Both lists are cleared first so that the reload after a repeat add doesn't duplicate
            // items.
            dllFirstGrade.Items.Clear();
            dllLastGrade.Items.Clear();
            if (dllCompany.Items.Count > 0)
            {
                DataTable dt = new DataTable();
                //在选择器选择了某企业的时候
                if (dllCompany.SelectedValue != null && dllCompany.SelectedValue != string.Empty)
                {
                    // Single quotes are doubled because the ID is placed inside quoted SQL
                    // literals below.
                    string companyID = dllCompany.SelectedValue.Replace("'", "''");					//当前企业ID
                    // Selects the grades, excluding deleted ones, of the grade system linked to
                    // the company's or business group's position system, sorted by index_ so list
                    // order follows grade order.
                    string sql = @"select a.id,a.index_,a.name,a.gradesystemid  from org_jobgrade a
	                                join org_jobGradeSystem b on a.gradesystemid = b.gradesystemid
                                    join org_company c on c.positionsystemkey = b.positionsystemkey
                                    join org_unit d on d.id = c.unitid and d.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
	                                where a.isdelete = 0 and d.statusID=1 and d.id ='" + companyID + @"' 
                                union 
                                   select a.id,a.index_,a.name,a.gradesystemid from org_jobgrade a
	                                join org_jobGradeSystem b on a.gradesystemid = b.gradesystemid
                                    join ORG_BusinessGroup c on c.PositionSytemKey = b.positionsystemkey
                                    join org_unit d on d.id = c.unitid and d.FrameWorkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'
	                                where a.isdelete = 0 and d.statusID=1 and d.id ='" + companyID + @"'
                                 order by a.index_";

                    DbUtils.RunSelectCommand(sql, out dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        //提取用户权限范围
                        string[] rngPermission = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
                        // The result is read as rows with a gradesystemid and a maxIndex column,
                        // built from the company ID and the user's permission ranges.
                        DataTable dtCn = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.GetGradeListInControl(companyID, rngPermission);
                        if (dtCn != null && dtCn.Rows.Count > 0)
                        {
                            DataRow[] drs;
                            // Only the grade system of the first grade row is looked up in the
                            // existing control data.
                            drs = dtCn.Select("gradesystemid = '" + dt.Rows[0]["gradesystemid"].ToString() + "'");
                            if (drs.Length > 0)
                            {
                                // Example: if maxIndex is 5 and the grades have index_ 1 to 7, the
                                // last-grade list gets only the grades with index_ 6 and 7, while
                                // the first-grade list still gets all seven.
                                drs = dt.Select(" index_ > " + drs[0]["maxIndex"].ToString());
                                InitGradeDDLByDataRows(drs, dt);
                            }
                            else
                            {
                                // No existing rule for this grade system, so both lists offer
                                // every grade.
                                InitGradeDDLByDataTable(dt);
                            }
                        }
                        else
                        {
                            InitGradeDDLByDataTable(dt);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fills both grade lists with every row of dt and preselects the grades named by the
        /// FirstGradeID and lastGradeID query values.
        /// </summary>
        private void InitGradeDDLByDataTable(DataTable dt)
        {
            string firstGradeStr = "";
            string lastGradeStr = "";
            if (Request["FirstGradeID"] != null && Request["FirstGradeID"] != "")
            {
                firstGradeStr = Request["FirstGradeID"];
            }
            if (Request["lastGradeID"] != null && Request["lastGradeID"] != "")
            {
                lastGradeStr = Request["lastGradeID"];
            }

            // With neither ID given, the same ListItem instance is added to both lists, so both
            // start on the first grade.
            if (firstGradeStr == "" && lastGradeStr == "")
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem listitem = new ListItem();
                    listitem.Text = dt.Rows[i]["Name"].ToString();
                    listitem.Value = dt.Rows[i]["ID"].ToString();
                    if (i == 0)
                    {
                        listitem.Selected = true;
                    }
                    dllFirstGrade.Items.Add(listitem);
                    dllLastGrade.Items.Add(listitem);
                }
            }
            else
            {
                // If only one of the two IDs is given, the other list gets no marked item and
                // falls back to its first item.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem listitem = new ListItem();
                    listitem.Text = dt.Rows[i]["Name"].ToString();
                    listitem.Value = dt.Rows[i]["ID"].ToString();
                    if (firstGradeStr == dt.Rows[i]["ID"].ToString())
                    {
                        listitem.Selected = true;
                    }
                    dllFirstGrade.Items.Add(listitem);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem listitem = new ListItem();
                    listitem.Text = dt.Rows[i]["Name"].ToString();
                    listitem.Value = dt.Rows[i]["ID"].ToString();
                    if (lastGradeStr == dt.Rows[i]["ID"].ToString())
                    {
                        listitem.Selected = true;
                    }
                    dllLastGrade.Items.Add(listitem);
                }
            }
        }
        /// <summary>
        /// Fills the first-grade list from all of dt and the last-grade list only from drs, the
        /// grades above the covered maxIndex. A query ID selects its item; otherwise the first item
        /// is selected.
        /// </summary>
        private void InitGradeDDLByDataRows(DataRow[] drs, DataTable dt)
        {
            string firstGradeStr = "";
            string lastGradeStr = "";
            if (Request["FirstGradeID"] != null && Request["FirstGradeID"] != "")
            {
                firstGradeStr = Request["FirstGradeID"];
            }
            if (Request["lastGradeID"] != null && Request["lastGradeID"] != "")
            {
                lastGradeStr = Request["lastGradeID"];
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem listitem = new ListItem();
                listitem.Text = dt.Rows[i]["Name"].ToString();
                listitem.Value = dt.Rows[i]["ID"].ToString();
                if (firstGradeStr != "")
                {
                    if (firstGradeStr == dt.Rows[i]["ID"].ToString())
                    {
                        listitem.Selected = true;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        listitem.Selected = true;
                    }
                }
                dllFirstGrade.Items.Add(listitem);
            }
            // If no grade lies above maxIndex, drs is empty and the last-grade list stays empty.
            for (int i = 0; i < drs.Length; i++)
            {
                ListItem listitem = new ListItem();
                listitem.Text = drs[i]["Name"].ToString();
                listitem.Value = drs[i]["ID"].ToString();
                if (lastGradeStr != "")
                {
                    if (lastGradeStr == drs[i]["ID"].ToString())
                    {
                        listitem.Selected = true;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        listitem.Selected = true;
                    }
                }
                dllLastGrade.Items.Add(listitem);
            }
        }

        #endregion

        #region 私有方法和事件

        /// <summary>
        /// Builds a SQL fragment that limits ORG_Unit rows, aliased B by the caller, to codes
        /// starting with one of the user's permission codes; quotes in each code are doubled.
        /// </summary>
        private string MakeRangeCode()
        {
            string[] rngPermission = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
            string rangeCode = "";
            for (int i = 0; i < rngPermission.Length; i++)
            {
                if (i == 0)
                {
                    rangeCode = " AND (";
                }
                else
                {
                    rangeCode += " OR ";
                }
                // Example: codes "01" and "0203" give " AND ( ( B.Code Like '01%')  OR  ( B.Code
                // Like '0203%') )".
                rangeCode += " ( B.Code Like '" + rngPermission[i].Replace("'", "''") + "%') ";
            }
            if (rangeCode != "")
            {
                rangeCode += ")";
            }
            else
            {
                // With no permission ranges the condition 1=2 is always false, so the company
                // query returns no rows.
                rangeCode = " AND (1=2)";
            }
            return rangeCode;
        }

        #endregion

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Any Mode other than "modify", including the empty default, creates a new rule.
            if (Mode != "modify")
            {
                CreateGradeControl();
            }
            else
            {
                ModifyGradeControl();
            }
        }
        /// <summary>
        /// 创建职等控制
        /// </summary>
        private void CreateGradeControl()
        {
            try
            {
                // The company comes from the dropdown, while both grade IDs come from the hidden
                // inputs; none of the three may be empty, or the Guid constructor throws into the
                // catch below.
                Guid companyID = new Guid(dllCompany.SelectedValue);
                Guid FirstGradeID = new Guid(hdfirstGradeID.Value);
                Guid lastGradeID = new Guid(hdlastGradeID.Value);
                // Stays Guid.Empty, and is passed on as the range, when none of the user's
                // permission codes is a prefix of the company code.
                Guid rangOrgID = new Guid();
                //提取用户权限范围
                string[] rngPermission = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
                //提取特定企业
                string orderCode = OrganizationalUnit.GetCode(companyID);
                // The first matching permission code wins, and its unit is looked up by that code
                // within the same framework used by the queries.
                foreach (string strRange in rngPermission)
                {
                    if (orderCode.StartsWith(strRange, StringComparison.Ordinal))
                    {
                        rangOrgID = OrganizationalUnit.GetID(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), strRange);
                        break;
                    }
                }
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.CreateGradeControl(companyID, FirstGradeID, lastGradeID, rangOrgID);
                // When not adding repeatedly, the script flags a change and closes the window;
                // otherwise the lists are rebuilt from current data and a success message is
                // shown.
                if (!inputRepeat.Checked)
                {
                    lbscript.Text = "m_dictReturn=true;window.close();";
                }
                else
                {
                    //重新加载新建项目的下拉菜单
                    Init_companyDDL();
                    Init_GradeDDL();
                    SuccessMsg.Text = HRResource.GetResource("保存成功！", "009019028271");
                    SuccessMsg.ForeColor = Color.FromArgb(9999);
                    lbscript.Text = "m_dictReturn=true;";
                    // Kept in ViewState so the change flag is remembered across later postbacks of
                    // this page.
                    ViewState["m_dictReturn"] = "true";
                }
            }
            catch (Exception ex)
            {
                // On any failure the user is redirected to the shared error page with a localized
                // summary and the exception message as detail.
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("职等控制设置有误！", "009019029800"));	// "职等控制设置有误！");
                string detailErr = ex.Message;
                string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + detailErr;
                Response.Redirect(strRedirect);
                if (ViewState["m_dictReturn"].ToString() == "true")
                {
                    lbscript.Text = "m_dictReturn=true;";
                }
            }
        }
        /// <summary>
        /// 修改职等控制
        /// </summary>
        private void ModifyGradeControl()
        {
            try
            {
                Guid gradeControlID = Guid.Empty;
                // Unlike create, the grade IDs are read from the dropdown selections.
                Guid firsGradeID = new Guid(dllFirstGrade.SelectedValue);
                Guid lastGradeID = new Guid(dllLastGrade.SelectedValue);
                // Without GradeControlID nothing is saved; an alert script is written to lberrmsg
                // and the window is closed.
                if (Request["GradeControlID"] != null && Request["GradeControlID"] != string.Empty)
                {
                    gradeControlID = new Guid(Request["GradeControlID"]);
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.ModifyGradeControl(gradeControlID, firsGradeID, lastGradeID);
                    // The script shows the success message, flags the change for the caller and
                    // closes the window.
                    lbscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019028271") + "');m_dictReturn=true;window.close();";
                }
                else
                {
                    lberrmsg.Text = "alert('" + HRResource.GetResource("请选择要修改的职等控制规则！", "009019029801") + "');window.close();";
                }
            }
            catch (Exception ex)
            {
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("职等控制设置有误！", "009019029800"));	// "职等控制设置有误！");
                string detailErr = ex.Message;
                string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + detailErr;
                Response.Redirect(strRedirect);
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires the confirm click and Page_Load and sets the localized button texts before the
        /// base class initializes.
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            //资源初始化
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgsure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
        }
        #endregion
    }
}
