/*
 * Renders one record of a configurable information table as a two-column HTML table of field label
 * and formatted value, keyed by an employee, organizational unit, position or applicant id.
 * CreateChildControls does all the work in a single pass: it raises DoDataSourceChange, takes ids
 * from the request and then lets the ViewState-backed properties override them, and finds the
 * table's key column by trying system names first and display names second. It then loads the
 * first matching data row and picks the fields to show from query-string flags and a system
 * permission parameter. Each value is formatted by its data type, and for one fixed table id extra
 * rows are appended for the employee's positions, service years, job, level and grade.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;
namespace Kingdee.ERP.HRMS.WebControls
{
	public class OrganizationalSingletonInfoControl:Control
	{
        /// <summary>
        /// Field category ids paired by record kind; the view id chosen in the itemType switch
        /// filters which fields appear when neither IsFromEmpBaseInfo nor DisplayAll is set.
        /// </summary>
        readonly Guid unitViewId = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");
        readonly Guid unitInputId = new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F");
        readonly Guid PositionViewId = new Guid("398583E1-C162-4332-B318-811D61C41917");
        readonly Guid PositionInputId = new Guid("4FE4242C-8A4E-4AFF-9473-5A0A9B182F3F");
        readonly Guid EmployeeInputId = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");
        readonly Guid EmployeeViewId = new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}");
        /// <summary>
        /// Applicants have only a view category, so case 4 of the switch leaves fieldcategoryID
        /// untouched.
        /// </summary>
        readonly Guid applicantViewId = new Guid("{ED39E5DD-FB48-4409-9734-703D9AFB51F5}");
        /// <summary>
        /// Created in CreateChildControls and added as the control's only child; every header and
        /// data row is appended to it.
        /// </summary>
        private System.Web.UI.WebControls.Table tbInfo;
        /// <summary>
        /// Raised with null EventArgs at the very start of CreateChildControls, before any id is
        /// read, so a handler can still assign TableID, EmployeeID and the other properties and
        /// have them take effect.
        /// </summary>
        public event EventHandler DoDataSourceChange;
        /// <summary>
        /// Per-request working copies of the ids; CreateChildControls fills them from
        /// Request.Params and then overwrites them with any non-empty ViewState property.
        /// </summary>
        private Guid tableid;
        private Guid emid;
        private Guid unitid;
        private Guid positionid;
        private Guid applicantId;

        /// <summary>
        /// Stays null until UserName is set; null means the getter falls back to the current HTTP
        /// identity.
        /// </summary>
        private string userName;
        /// <summary>
        /// 当前操作的用户名称
        /// </summary>
        public string UserName 
        {
            // An explicitly assigned value wins even when it is an empty string; only null falls
            // through to HttpContext.Current.User.Identity.Name.
            get
            {
                if (this.userName != null)
                {
                    return userName;
                }
                else
                {
                    return HttpContext.Current.User.Identity.Name;
                }
            }
            set 
            {
                this.userName = value;
            }
        }

        /// <summary>
        /// fieldID is the key column used to filter the data query, and keyItemID is the id being
        /// looked up; both are set by whichever key branch in CreateChildControls runs last.
        /// </summary>
        private Guid fieldID;
        private Guid keyItemID;
        /// <summary>
        /// Both are assigned in the itemType switch; only viewcategoryID is read afterwards, in the
        /// per-field category test.
        /// </summary>
        Guid fieldcategoryID;
        Guid viewcategoryID;
        /// <summary>
        /// System name of the key column; fields with this SysName are never rendered. It is not
        /// updated when the key column is found by display name, so it then keeps the last system
        /// name tried ("ID").
        /// </summary>
        protected string keyItemName;
        /// <summary>
        /// 信息类型(1:员工信息;2:组织单元信息;3:职位信息)
        /// </summary>
        protected int itemType;

        /// <summary>
        /// Filter value passed to GetTableData together with fieldID.
        /// </summary>
        protected object fieldvalue;

        /// <summary>
        /// Result of GetTableData; only its first row is displayed.
        /// </summary>
        protected  DataTable datatable;

        /// <summary>
        /// Field metadata rows for the table; the render loop reads ID, SysName, Name, DataType,
        /// CategoryID, InputOptionID, RefFieldID, RefShowFieldID, FBusinessTypeID and InputType
        /// from each row.
        /// </summary>
        protected  DataTable fields;
        /// <summary>
        /// 指定表格ID
        /// </summary>
        public Guid TableID
        {
            // The Guid is stored in ViewState and read back by parsing its string form; an absent
            // entry yields Guid.Empty, which CreateChildControls treats as not set. EmployeeID,
            // UnitID, PositionID and ApplicantID follow the same pattern.
            get
            {
                if(ViewState["tableID"]!=null)
                {
                    return new Guid(ViewState["tableID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                // Assigning Guid.Empty stores a value, but the getter still returns Empty, so it
                // cannot override a request parameter.
                ViewState["tableID"]=value;
            }

        }

        /// <summary>
        /// 指定员工ID
        /// </summary>
        public Guid EmployeeID
        {
            get
            {
                if(ViewState["EmployeeID"]!=null)
                {
                    return new Guid(ViewState["EmployeeID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["EmployeeID"]=value;
            }

        }

        /// <summary>
        /// 指定组织单元ID
        /// </summary>
        public Guid UnitID
        {
            get
            {
                if(ViewState["UnitID"]!=null)
                {
                    return new Guid(ViewState["UnitID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["UnitID"]=value;
            }

        }
        /// <summary>
        /// 指定职位ID
        /// </summary>
        public Guid PositionID
        {
            get
            {
                if(ViewState["PositionID"]!=null)
                {
                    return new Guid(ViewState["PositionID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PositionID"]=value;
            }

        }

        /// <summary>
        /// 指定应聘人ID
        /// </summary>
        public Guid ApplicantID
        {
            get
            {
                if(ViewState["ApplicantID"]!=null)
                {
                    return new Guid(ViewState["ApplicantID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["ApplicantID"]=value;
            }

        }


        /// <summary>
        /// Builds the whole table in one pass: resolve ids, pick the key column and item type, add
        /// a header row, query the data row, choose and render fields, then append the extra rows
        /// for the fixed table id.
        /// </summary>
        protected override void CreateChildControls()
		{
            this.tbInfo = new Table();
            Controls.Add(this.tbInfo);
            tbInfo.CssClass = "reportTable";
            tbInfo.CellPadding = 0;
            tbInfo.CellSpacing = 0;
            tbInfo.GridLines = GridLines.Both;
            // Fired before the ids are resolved so that handlers can set the ViewState-backed
            // properties that are read a few lines later.
            if (DoDataSourceChange != null)
            {
                DoDataSourceChange(this, null);
            }
            TableFactory tf = new TableFactory();
            // Request.Params merges query string, form, cookies and server variables; a non-empty
            // value that is not a valid Guid makes the Guid constructor throw FormatException.
            if (Page.Request.Params["TableID"] != null && Page.Request.Params["TableID"].ToString() != String.Empty)
            {
                tableid = new Guid(Page.Request.Params["TableID"]);
            }
            if (Page.Request.Params["EmployeeID"] != null && Page.Request.Params["EmployeeID"].ToString() != String.Empty)
            {
                emid = new Guid(Page.Request.Params["EmployeeID"]);
            }
            if (Page.Request.Params["UnitID"] != null && Page.Request.Params["UnitID"].ToString() != String.Empty)
            {
                unitid = new Guid(Page.Request.Params["UnitID"]);
            }
            if (Page.Request.Params["PositionID"] != null && Page.Request.Params["PositionID"].ToString() != String.Empty)
            {
                positionid = new Guid(Page.Request.Params["PositionID"]);
            }
            if (Page.Request.Params["ApplicantID"] != null && Page.Request.Params["ApplicantID"].ToString() != String.Empty)
            {
                applicantId = new Guid(Page.Request.Params["ApplicantID"]);
            }
            // ViewState properties take precedence: if EmployeeID was set on the control, it
            // replaces an EmployeeID sent in the request.
            if (TableID != Guid.Empty)
            {
                tableid = TableID;
            }
            if (EmployeeID != Guid.Empty)
            {
                emid = EmployeeID;
            }
            if (UnitID != Guid.Empty)
            {
                unitid = UnitID;
            }
            if (PositionID != Guid.Empty)
            {
                positionid = PositionID;
            }
            if (ApplicantID != Guid.Empty)
            {
                applicantId = ApplicantID;
            }

            // Without a table id the method returns at once, and tbInfo stays empty with no header
            // row.
            if (tableid != Guid.Empty)
            {
                // The four key branches are not exclusive; each later non-empty id overwrites
                // fieldID, keyItemName, keyItemID, itemType and fieldvalue. For example, with both
                // EmployeeID and UnitID present the unit branch runs second, so itemType ends as 2
                // and rows are filtered by UnitID.
                if (emid != Guid.Empty)
                {
                    // The key column is searched in order: system name EM_ID, then EMID, then ID,
                    // then the display name, stopping at the first non-empty field id.
                    fieldID = tf.GetTableFieldBySysName(tableid, "EM_ID");
                    keyItemName = "EM_ID";
                    keyItemID = emid;
                    this.itemType = 1;
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldBySysName(tableid, "EMID");
                        keyItemName = "EMID";
                    }
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldBySysName(tableid, "ID");
                        keyItemName = "ID";
                    }
                    if (fieldID == Guid.Empty)//说明该表格设计人员采用的是中文字段名
                    {
                        fieldID = tf.GetTableFieldByName(tableid, "员工ID");
                    }
                    if (fieldID == Guid.Empty)
                    {
                        // The exception is thrown only when none of the four lookups finds a
                        // column; its message comes from the resource table.
                        throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不合法的员工信息表", "009008048832"));
                    }
                    fieldvalue = emid;
                }
                if (unitid != Guid.Empty)
                {
                    // Unit tables are tried as system name UnitID, then ID, then two display
                    // names.
                    fieldID = tf.GetTableFieldBySysName(tableid, "UnitID");
                    keyItemName = "UnitID";
                    keyItemID = unitid;
                    this.itemType = 2;
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldBySysName(tableid, "ID");
                        keyItemName = "ID";
                    }
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldByName(tableid, "组织单元ID");
                    }
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldByName(tableid, "组织单元");
                    }
                    if (fieldID == Guid.Empty)
                    {
                        throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不合法的组织单元信息表", "009008048835"));
                    }
                    fieldvalue = unitid;
                }
                if (positionid != Guid.Empty)
                {
                    // Position tables are tried as system name PositionID, then ID, then one
                    // display name.
                    fieldID = tf.GetTableFieldBySysName(tableid, "PositionID");
                    keyItemName = "PositionID";
                    keyItemID = positionid;
                    this.itemType = 3;
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldBySysName(tableid, "ID");
                        keyItemName = "ID";
                    }
                    if (fieldID == Guid.Empty)
                    {
                        fieldID = tf.GetTableFieldByName(tableid, "职位ID");
                    }
                    if (fieldID == Guid.Empty)
                    {
                        throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不合法的职位信息表", "009008048837"));
                    }
                    fieldvalue = positionid;
                }

                if (applicantId != Guid.Empty)
                {
                    // Applicant tables try only the ApplicantID system name, with no fallback
                    // names and no exception when the lookup returns Guid.Empty.
                    fieldID = tf.GetTableFieldBySysName(tableid, "ApplicantID");
                    keyItemName = "ApplicantID";
                    keyItemID = applicantId;
                    this.itemType = 4;
                }
            }
            else
            {
                return;
            }

            TableRow rw;
            TableCell cell;
            // itemType is 1 for employee, 2 for unit, 3 for position and 4 for applicant. When
            // only a table id was given, no key branch runs, itemType stays 0 and the default case
            // uses the employee categories.
            switch (itemType)
            {
                case 1:
                    viewcategoryID = this.EmployeeViewId; 
                    fieldcategoryID=this.EmployeeInputId;
                    break;
                case 2:
                    viewcategoryID = unitViewId;
                    fieldcategoryID = unitInputId;
                    break;
                case 3:
                    viewcategoryID = PositionViewId;
                    fieldcategoryID = PositionInputId;
                    break;
                case 4:
                    viewcategoryID = applicantViewId;
                    break;
                default:
                    viewcategoryID = EmployeeViewId;
                    fieldcategoryID = EmployeeInputId;
                    break;
            }


            // bool.Parse accepts only "true" or "false"; any other text, such as "yes", is caught
            // and leaves the flag false.
            bool IsFromEmpBaseInfo = false;
            string pageParamFromEmpBaseInfo = Page.Request.QueryString["IsFromEmpBaseInfo"];
            if (pageParamFromEmpBaseInfo != null)
            {
                try
                {
                    IsFromEmpBaseInfo = bool.Parse(pageParamFromEmpBaseInfo.ToLower());
                }
                catch
                {
                    IsFromEmpBaseInfo = false;
                }
            }

            //加载信息表格头
            if (IsFromEmpBaseInfo)
            {
                // When the page comes from the employee base-info view, four fixed table ids are
                // rendered without the header row; every other case always gets the header row.
                if ((tableid != new Guid("66BB2DD9-05EA-4E0D-9592-11FC78D99F77")) && 
                    tableid != new Guid("88D5C1CD-43AE-430E-B3A8-720F97D559E4") &&
                    tableid != new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F") &&
                    tableid != new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))        //根据其他功能需要，加入默认信息表的判断
                {
                    rw = new TableRow();
                    rw.CssClass = "DataListTitle";
                    rw.Height = new Unit("38px");
                    cell = new TableCell();
                    cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                    cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("类别", "009008048838");
                    rw.Cells.Add(cell);
                    cell = new TableCell();
                    cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                    cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("值", "009008048839");
                    rw.Cells.Add(cell);
                    tbInfo.Rows.Add(rw);
                }
            }
            else
            {
                rw = new TableRow();
                rw.CssClass = "DataListTitle";
                rw.Height = new Unit("38px");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("类别", "009008048838"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("值", "009008048839"); 
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);
            }

            // Fetches the record whose key column (fieldID) equals fieldvalue.
            datatable = tf.GetTableData(tableid, fieldID, fieldvalue);

            DataRow rowinfo;
            // When no row matches, a detached NewRow supplies the same columns with empty values.
            // The formatting branches also check Rows.Count, so most cells render as blank.
            if (datatable.Rows.Count > 0)
            {
                rowinfo = datatable.Rows[0];
            }
            else
            {
                rowinfo = datatable.NewRow();
            }

            // Parsed the same way as IsFromEmpBaseInfo: anything other than true or false counts
            // as false.
            bool DisplayAll = false;
            string pageParamDisplayAll = Page.Request.QueryString["DisplayAll"];
            if (pageParamDisplayAll != null)
            {
                try
                {
                    DisplayAll = bool.Parse(pageParamDisplayAll.ToLower());
                }
                catch
                {
                    DisplayAll = false;
                }
            }

            // Per-employee field restriction is on only when system parameter EmpDataRight has
            // FValue "1" after lowercasing and trimming; a missing parameter or empty table leaves
            // it off.
            bool bUserRight = false;
            DataTable dtsys = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("EmpDataRight");
            if(null != dtsys && dtsys.Rows.Count > 0 )
            {
                bUserRight = dtsys.Rows[0]["FValue"].ToString().ToLower().Trim()== "1"?true:false;
            }
            if (IsFromEmpBaseInfo)
            {
                // The local variable shadows the field. An empty identity name falls back to a
                // session value, and that name is then resolved to a User.
                string userName = this.UserName;
                if (userName.Length == 0 && HttpContext.Current.Session.Contents["UserNameForK3"] != null)
                {
                    userName = HttpContext.Current.Session.Contents["UserNameForK3"].ToString();
                }
                User user = User.GetUser(userName);

                // The full field list is used for administrators of any group type, for
                // system-admin users, or when the restriction is off; otherwise the field list
                // comes from GetEmployeeFieldList for the user's Owner.ID.
                bool bAdmin = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(user.Account) == UserGroupType.None ? false : true;
                if (bAdmin || false == bUserRight || user.UserType == UserTypeEnum.SysAdmin)
                {
                    fields = tf.GetFields(tableid);
                }
                else
                {
                    fields = tf.GetEmployeeFieldList(tableid, user.Owner.ID);
                }
            }
            else if (!DisplayAll)
            {
                // Outside base-info mode, DisplayAll false limits fields to the view category
                // chosen by itemType, and DisplayAll true loads every field of the table.
                fields = tf.GetFieldsByCategory(tableid,  viewcategoryID);
            }
            else
            {
                fields = tf.GetFields(tableid);
            }

            // Set when the fixed table has a field named with the localized level label; it later
            // gates the level row appended after the loop.
            bool bLevel=false;
            for (int i = 0; i < fields.Rows.Count; i++)
            {
               
                // Special cases for one fixed table id: one field id is skipped when the
                // employee's ReInPosType is "0", and another field id adds an extra row with the
                // employment unit's full name. That extra row is added before normal processing,
                // so the field itself can still get its own row below.
                if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
                {
                    if (fields.Rows[i]["ID"].ToString().ToUpper() == "63405BD7-BC77-4496-B27F-D1D7AC5E2799")
                    {
                        Employee emp = new Employee(this.emid);
                        if (emp.ReInPosType == "0")//本职跳过
                        {
                            continue;
                        }
                    }
                    else if (fields.Rows[i]["ID"].ToString().Trim().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")//录用部门全称
                    {
                        EmployeeWorkInfo empWork = new EmployeeWorkInfo(this.emid);
                        Guid employmentunitid = empWork.EmploymentUnitID;
                        string employmentUnitFullName = string.Empty;
                        // An empty EmploymentUnitID leaves the full name empty instead of loading
                        // a unit.
                        if (employmentunitid != Guid.Empty)
                        {
                            OrganizationalUnit employmentUnit = OrganizationalUnit.GetOrganizationalUnit(employmentunitid);
                            employmentUnitFullName = employmentUnit.FullName;//录用部门全名称
                        }
                        rw = new TableRow();
                        rw.Height = new Unit("19px");
                        rw.BorderColor = Color.FromName("#BFBFBF");
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("录用组织单元全称", "009008048856"); 
                        rw.Cells.Add(cell);
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = HttpUtility.HtmlEncode(employmentUnitFullName);
                        rw.Cells.Add(cell);
                        tbInfo.Rows.Add(rw);
                    }
                }

                // The key column and any field with SysName ID are never rendered.
                string fieldname = fields.Rows[i]["SysName"].ToString();
                Guid fieldId = new Guid(fields.Rows[i]["ID"].ToString());
                if (fieldname != this.keyItemName && fieldname != "ID")
                {
                    if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
                    {
                        // In the fixed table, a field matching the level label or SysName gradeid
                        // is never rendered in this loop. A label match only sets bLevel, and the
                        // level value is shown later from the employee's work info.
                        if (fields.Rows[i]["Name"].ToString() == Kingdee.ERP.HRMS.Common.HRResource.GetResource("职级", "009008048840") || fieldname.ToLower() == "gradeid")
                        {
                            if (fields.Rows[i]["Name"].ToString() != Kingdee.ERP.HRMS.Common.HRResource.GetResource("职级", "009008048840"))
                                continue;
                            else
                                bLevel = true; 
                            continue;
                        }
                    }
                    
                    // A field is shown in base-info mode, in DisplayAll mode, or when its
                    // CategoryID equals viewcategoryID. A DBNull CategoryID gives an empty string
                    // and is therefore excluded.
                    if (IsFromEmpBaseInfo || DisplayAll || (null != fields.Rows[i]["CategoryID"] && fields.Rows[i]["CategoryID"].ToString()!=string.Empty  && (fields.Rows[i]["CategoryID"]).ToString() == this.viewcategoryID.ToString()))
                    {
                            rw = new TableRow();
                            rw.Height = new Unit("19px");
                            rw.BorderColor = Color.FromName("#BFBFBF");
                            cell = new TableCell();
                            cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                            cell.Width = new Unit("20%");
                            cell.Text = HttpUtility.HtmlEncode(fields.Rows[i]["Name"].ToString());
                            rw.Cells.Add(cell);
                            cell = new TableCell();
                            cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                            cell.Width = new Unit("80%");
                            // DataType is parsed case-insensitively into SqlDbType; a name that is
                            // not an SqlDbType member throws ArgumentException.
                            SqlDbType fieldtype = (SqlDbType)Enum.Parse(typeof(SqlDbType), fields.Rows[i]["DataType"].ToString(), true);
                            // Fields with an input option list show either a localized yes/no for
                            // bits or the option text matched from the stored value.
                            if (null != fields.Rows[i]["InputOptionID"] && fields.Rows[i]["InputOptionID"].ToString() != string.Empty)
                            {
                                if (fieldtype == SqlDbType.Bit)
                                {
                                    if (rowinfo[fieldname]!=System.DBNull.Value)
                                    {
                                        bool isTrue = Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(rowinfo[fieldname].ToString());
                                        string bolValue = isTrue.ToString().ToLower();
                                        cell.Text = bolValue == "true" ? Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009008048841") : Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009008048842");
                                    }
                                    else
                                    {
                                        // The literal "&nbsp;" keeps empty cells rendered with
                                        // borders; it is assigned unencoded on purpose.
                                        cell.Text = "&nbsp;";
                                    }
                                }
                                else
                                {
                                    cell.Text = HttpUtility.HtmlEncode(tf.GetInputOptionTextByValue(fieldId, rowinfo[fieldname].ToString()));
                                }
                            }
                            else if(fieldtype == SqlDbType.Bit)
                            {
                                // Plain bit fields are blank when no record was found or the
                                // stored value is DBNull.
                                if (datatable.Rows.Count > 0)
                                {
                                    if (rowinfo[fieldname] != System.DBNull.Value)
                                    {
                                        string bolValue = Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(rowinfo[fieldname].ToString()).ToString().ToLower();
                                        cell.Text = bolValue == "true" ? Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009008048843") : Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009008048844");
                                    }
                                    else
                                    {
                                        cell.Text = "&nbsp;";
                                    }
                                }
                                else
                                {
                                    cell.Text = "&nbsp;";
                                }
                            }
                            else if (fieldtype == SqlDbType.DateTime || fieldtype == SqlDbType.SmallDateTime)
                            {
                                // For dates, both DateTime.MinValue and 1900-01-01 count as empty;
                                // other values are shown with ToShortDateString in the current
                                // culture.
                                if (datatable.Rows.Count > 0 && rowinfo[fieldname] != null && !Convert.IsDBNull(rowinfo[fieldname]))
                                {
                                    DateTime dt = (DateTime)rowinfo[fieldname];
                                    if (dt != DateTime.MinValue && dt != DateTime.Parse("1900-1-1"))
                                    {
                                        cell.Text = dt.ToShortDateString();
                                    }
                                    else
                                    {
                                        cell.Text = "&nbsp;";
                                    }
                                }
                                else
                                {
                                    cell.Text = "&nbsp;";
                                }
                            }
                             else if (null != fields.Rows[i]["RefFieldID"] && fields.Rows[i]["RefFieldID"].ToString() != string.Empty) 
                            {
                                // RefFieldID is passed to RefDisplayValue as the referenced table
                                // id. A display value is looked up only when RefShowFieldID is
                                // set; otherwise objdisplayvalue stays null and the cell is blank.
                                Guid reftableid = new Guid(fields.Rows[i]["RefFieldID"].ToString());

                                Guid showFieldId = Guid.Empty;
                                object objdisplayvalue = null;
                                if (null != fields.Rows[i]["RefShowFieldID"] && fields.Rows[i]["RefShowFieldID"].ToString() != string.Empty)
                                {
                                    showFieldId = new System.Guid(fields.Rows[i]["RefShowFieldID"].ToString()); 
                                    if (null != fields.Rows[i]["FBusinessTypeID"] && fields.Rows[i]["FBusinessTypeID"].ToString()!=string.Empty)
                                    {
                                        // A business type id is passed when FBusinessTypeID is
                                        // filled, and Guid.Empty otherwise.
                                        objdisplayvalue = tf.RefDisplayValue(fieldId, reftableid, showFieldId, rowinfo[fieldname],new Guid (fields.Rows[i]["FBusinessTypeID"].ToString()));
                                    }
                                    else
                                    {
                                        objdisplayvalue = tf.RefDisplayValue(fieldId, reftableid, showFieldId, rowinfo[fieldname],Guid.Empty );
                                    }
                                }
                                if (null != objdisplayvalue)
                                {
                                    cell.Text = HttpUtility.HtmlEncode(objdisplayvalue.ToString());
                                    
                                }
                                else
                                {
                                    cell.Text = "&nbsp;";
                                }
                            }
                            else if (datatable.Rows.Count > 0)
                            {
                                // Password inputs always show six asterisks, whatever the stored
                                // value or its length.
                                if (fields.Rows[i]["InputType"].ToString().ToLower() == "password")
                                {
                                    cell.Text = "******";
                                }
                                else
                                {
                                    // Every other value is HTML-encoded from its string form; a
                                    // DBNull value gives an empty cell text.
                                    cell.Text = HttpUtility.HtmlEncode(rowinfo[fieldname].ToString());
                                }
                            }
                            else
                            {
                                cell.Text = "&nbsp;";
                            } 
                            rw.Cells.Add(cell);
                            tbInfo.Rows.Add(rw);

                    }
                }
            }

            // After the field loop, the fixed table gets computed rows from the Employee and
            // EmployeeWorkInfo of emid, in this order: full unit name, department, positions,
            // three service-year rows, job, level and grade.
            if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))//职位信息表
            {
                Employee emp = new Employee(this.emid);
                EmployeeWorkInfo empwork = new EmployeeWorkInfo(this.emid);
                #region 加员工为多岗的情况
                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属组织单元全称", "009008048855"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = HttpUtility.HtmlEncode(emp.OrganizationalUnit.FullName);
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所在部门", "009008048845"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = HttpUtility.HtmlEncode(emp.OrgUnitName);
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009008048846"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                // Builds the position list. Example: primary A with other positions B and C gives
                // "A[任职]，B，C[兼职]". The part-time marker is appended once, only when there is more
                // than one position, and names are encoded while the resource strings are not.
                string positions = HttpUtility.HtmlEncode(emp.PrimaryPosition.Name) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("[任职]", "009008048847"); 
                for (int posi = 0; posi < emp.Positions.Count; posi++)
                {
                    Position temp = emp.Positions[posi];
                    if (temp.ID != emp.PrimaryPosition.ID)
                    {
                        positions = positions + Kingdee.ERP.HRMS.Common.HRResource.GetResource("，", "009008050430") + HttpUtility.HtmlEncode(temp.Name);
                    }
                }
                if (emp.Positions.Count > 1)
                {
                    positions += Kingdee.ERP.HRMS.Common.HRResource.GetResource("[兼职]", "009008048848"); 
                }
                cell.Text = positions;
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("本集团服务年限", "009008048852"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                // Service years are numeric values written with ToString and not HTML-encoded; the
                // company and department rows below work the same way.
                cell.Text = empwork.GroupServiceYear.ToString();
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("本公司服务年限", "009008048849"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = empwork.ServiceYear.ToString();
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("本部门服务年限", "009008048853"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = empwork.DeptServiceYear.ToString();
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                #endregion
                //加载职位名称
                rw = new TableRow();
                rw.Height = new Unit("19px");
                rw.BorderColor = Color.FromName("#BFBFBF");
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务", "009008048850"); 
                rw.Cells.Add(cell);
                cell = new TableCell();
                cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                // A primary position without a Job shows an empty cell.
                if (emp.PrimaryPosition.Job != null)
                    cell.Text = HttpUtility.HtmlEncode(emp.PrimaryPosition.Job.Name);
                else
                    cell.Text = "";
                rw.Cells.Add(cell);
                tbInfo.Rows.Add(rw);

                string jobGrade="";
                string jobLevel="";
                // Level and grade names are filled only when JobLevel and its Grade are both
                // non-null; otherwise their rows, if shown, are empty.
                if ((empwork.JobLevel != null) && (empwork.JobLevel.Grade != null))
                {
                    jobLevel = empwork.JobLevel.Name;
                    jobGrade = empwork.JobLevel.GradeName;
                }    
                // Same Guid value as EmployeeViewId. The level row appears only when this category
                // contains the level field and the loop set bLevel.
                Guid tableFieldCategoryID=new Guid("A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6");
                TableFieldCategory tableFieldCategory = new TableFieldCategory(tableFieldCategoryID);
                Guid levelFieldID = new Guid("BA67FADA-E67A-46AF-9E02-CB5D0CD13281");//职级ID
                if (tableFieldCategory.ContainField(levelFieldID))
                {
                    if (bLevel)
                    {
                        rw = new TableRow();
                        rw.Height = new Unit("19px");
                        rw.BorderColor = Color.FromName("#BFBFBF");
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职级", "009008048851");
                        rw.Cells.Add(cell);
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = HttpUtility.HtmlEncode(jobLevel);
                        rw.Cells.Add(cell);
                        tbInfo.Rows.Add(rw);
                    }
                }
                // The grade row appears only when system parameter JobGradeViewInfo has FValue "1"
                // after trimming; a missing parameter adds nothing.
                DataTable dt = BaseInfo.GetSysParamValue("JobGradeViewInfo");
                if (dt != null && dt.Rows.Count != 0)
                {
                    if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                    {
                        rw = new TableRow();
                        rw.Height = new Unit("19px");
                        rw.BorderColor = Color.FromName("#BFBFBF");
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等", "009008048854"); 
                        rw.Cells.Add(cell);
                        cell = new TableCell();
                        cell.BorderWidth = new System.Web.UI.WebControls.Unit("1px");
                        cell.Text = HttpUtility.HtmlEncode(jobGrade);
                        rw.Cells.Add(cell);
                        tbInfo.Rows.Add(rw);
                    }
                }
            }

        }
	}
}
