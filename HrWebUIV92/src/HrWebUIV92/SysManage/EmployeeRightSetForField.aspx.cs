/*
 * Renders a grid for granting per-field view and modify rights on the table named by TableID,
 * either for one employee (Type 1, or 3 for the batch variant) or for a data-right scheme (any
 * other Type), and saves the ticked boxes back. Page_Load reads the query values, styles the two
 * tables, adds the header row, then on every request, first load and postback alike, fills
 * _fieldList and builds one row per field carrying a "_Read" and a "_Write" checkbox. Rebuilding
 * on postback lets lb_save_Click, which runs after Page_Load, find those checkboxes by ID through
 * GetValue and read their posted state. Saving stores one right value per field (0 none, 1 view, 2
 * modify), raises the table-level right to the highest field value, and returns a script that
 * shows a success or failure message box.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// EmployeeRightSetForField 的摘要说明。
    /// </summary>
    public class EmployeeRightSetForField : KDBasePage
    {
        /// <summary>
        /// Receives one row per field from SetFieldShow; GetValue searches it by checkbox ID, so it
        /// must be rebuilt before the save handler runs.
        /// </summary>
        protected System.Web.UI.WebControls.Table myTable;
        /// <summary>
        /// Holds only the column title row added by AddTitleControl, kept apart from the data rows
        /// in myTable.
        /// </summary>
        protected System.Web.UI.WebControls.Table tableHeader;
        protected System.Web.UI.WebControls.LinkButton lb_save;
        /// <summary>
        /// Carries the client script for the result message box, written by the save methods.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Receives script that posts back through lb_save, wrapped in a confirmation prompt when
        /// Type is 3.
        /// </summary>
        protected System.Web.UI.WebControls.Literal content;

        /// <summary>
        /// Field rows for the table in TableID, refilled on each request by
        /// BuildEmployeeChildControls or BuildSchemeChildControls; SetFieldShow and both save
        /// methods read FieldID, RightType, IsLocked, ID and FID from it.
        /// </summary>
        private DataTable _fieldList;

        /// <summary>
        /// Both "1" and "3" take the employee path for loading and saving; every other value takes
        /// the scheme path.
        /// </summary>
        private string type = "1";//默认为人员权限设置页面，为2是方案权限设置页面
        private string employeeID = "";
        private string schemeID = "";

       

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
        /// before the page raises those events.
        /// </summary>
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
            this.lb_save.Click += new System.EventHandler(this.lb_save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        #region page events

        /// <summary>
        /// PrepareResources must come first, because base.Resources is read later for the
        /// confirmation text and for the culture check in SetFieldShow.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

 			//Resources
            base.PrepareResources(typeof(EmployeeRightSetForField));
            
            //写默认样式
            tableHeader.CssClass = "content";
            tableHeader.Style.Add("WIDTH", "100%");
            tableHeader.Style.Add("BORDER-COLLAPSE", "collapse");
            tableHeader.Style.Add("collapse", "500px");
            tableHeader.BorderColor = Color.FromName("#b0afab");
            tableHeader.CellSpacing = 0;
            tableHeader.CellPadding = 0;
            tableHeader.BorderWidth = 1;
            //写默认样式
            myTable.CssClass = "content";
            myTable.Style.Add("WIDTH", "100%");
            myTable.Style.Add("BORDER-COLLAPSE", "collapse");
            myTable.Style.Add("collapse", "500px");
            myTable.BorderColor = Color.FromName("#b0afab");
            myTable.CellSpacing = 0;
            myTable.CellPadding = 0;
            myTable.BorderWidth = 1;
            // The header row is added on every request, since rows added to a Table in code are
            // not kept across postbacks.
            AddTitleControl();

            // An absent or empty Type keeps the default "1", so the page falls back to employee
            // rights.
            if (Request["Type"] != null && Request["Type"] != "")
            {
                this.type = Request["Type"];
            }
            if (Request["EmployeeID"] != null && Request["EmployeeID"] != string.Empty)
            {
                this.employeeID = Request["EmployeeID"];
            }
            if (Request["SchemeID"] != null && Request["SchemeID"] != string.Empty)
            {
                this.schemeID = Request["SchemeID"];
            }

            // Both branches build the same controls; on postback the checkboxes must exist again
            // with the same IDs, or their posted values could not be read when lb_save_Click runs.
            if (!IsPostBack)
            {
                if (this.type.Equals("1") || type.Equals("3")) //人员权限
                {
                    BuildEmployeeChildControls();
                }
                else //方案权限
                {
                    BuildSchemeChildControls();
                }
            }
            else
            {
                if (this.type.Equals("1") || type.Equals("3"))
                {
                    BuildEmployeeChildControls();
                }
                else  
                {
                    BuildSchemeChildControls();
                }
            }

            // Type 3 is the batch case: the posted-back save is wrapped in a confirm() whose text
            // comes from the page resources, so declining cancels the save.
            if (type.Equals("3")) //批量
            {
                this.content.Text = "if(confirm(\"" + base.Resources["1031046"] + "\")){ \r\n";
                this.content.Text += "\t\t__doPostBack(\"lb_save\",\"\");}\r\n";
            }
            else
            {
                this.content.Text += "\t\t__doPostBack(\"lb_save\",\"\");\r\n";
            }
            
            
        }

        #endregion


        #region 界面辅助函数
        /// <summary>
        /// Builds the four column titles; the fixed widths of 32, 56 and 71 px match the cells
        /// SetFieldShow creates, so the header lines up with myTable, and the unsized name column
        /// takes the remaining width.
        /// </summary>
        private void AddTitleControl()
        {
            TableRow row = new TableRow();
            row.CssClass = "DataListTitle";
            row.Height = new Unit("28px");

            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Width = new Unit("32px");
            cell.Text = HRResource.GetResource("序号", "009019027994");
            cell.HorizontalAlign = HorizontalAlign.Center;
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("字段名称", "009019027995");
            cell.HorizontalAlign = HorizontalAlign.Center;
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Width = new Unit("56px");
            cell.Text = HRResource.GetResource("查看权", "009019027996");
            cell.HorizontalAlign = HorizontalAlign.Center;
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Width = new Unit("71px");
            cell.Text = HRResource.GetResource("修改权", "009019027894");
            cell.HorizontalAlign = HorizontalAlign.Center;
            row.Cells.Add(cell);

            tableHeader.Rows.Add(row);

        }

        /// <summary>
        /// Loads the employee's field rights for TableID through a FieldRight built on the employee
        /// GUID; new Guid throws FormatException on a malformed id, and a missing EmployeeID
        /// returns before any row is drawn.
        /// </summary>
        protected void BuildEmployeeChildControls()
        {
            if (Request["EmployeeID"] != null && Request["EmployeeID"] != string.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.FieldRight aFieldRight = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.FieldRight(new Guid(Request["EmployeeID"]));
                if (Request["TableID"] != null && Request["TableID"] != string.Empty)
                {
                    _fieldList = aFieldRight.EmployeeRightFields(new Guid(Request["TableID"]));
                }
            }
            else
            {
                return;
            }
            SetFieldShow();
        }

        /// <summary>
        /// Scheme counterpart of BuildEmployeeChildControls; it passes SchemeID and TableID to
        /// GetSchemeFieldList as strings rather than GUIDs.
        /// </summary>
        protected void BuildSchemeChildControls()
        {
            if (Request["SchemeID"] != null && Request["SchemeID"] != string.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme aScheme = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme();
                if (Request["TableID"] != null && Request["TableID"] != string.Empty)
                {
                    _fieldList = aScheme.GetSchemeFieldList(Request["SchemeID"], Request["TableID"]);
                }
            }
            else
            {
                return;
            }
            SetFieldShow();
        }

        /// <summary>
        /// Appends one row per _fieldList entry: serial number, localized field name, view
        /// checkbox, modify checkbox. Checkbox IDs are FieldID plus "_Read" or "_Write", the same
        /// suffixes GetValue looks up, so the two must change together.
        /// </summary>
        private void SetFieldShow()
        {

            TableRow row = new TableRow();
            TableCell cell;
            // The row count also picks the width of the modify column further down.
            int fCount = _fieldList.Rows.Count;
            for (int i = 0; i < fCount; i++)
            {
               // Used only for the reserved-field check on one table in the modify column.
               string FieldName = _fieldList.Rows[i]["sys_field_name_"].ToString();

                row = new TableRow();
                    //序号
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Width = new Unit("32px");
                cell.HorizontalAlign = HorizontalAlign.Left;
                // Serial numbers start at 1: the first row shows "1".
                cell.Text = (i + 1).ToString();
                cell.BackColor = Color.FromName("#dfe3e6");
                cell.Height = new Unit(19);
                row.Cells.Add(cell);
                cell = null;
                //字段名称
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.HorizontalAlign = HorizontalAlign.Left;
                // The culture name picks the name column: "zh-cht" uses Name_cht, "en" uses
                // Name_en, anything else uses Name.
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    cell.Text = _fieldList.Rows[i]["Name_cht"].ToString();
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    cell.Text = _fieldList.Rows[i]["Name_en"].ToString();
                }
                else
                {
                    cell.Text = _fieldList.Rows[i]["Name"].ToString();
                }
                cell.BackColor = Color.FromName("#dfe3e6");
                cell.Height = new Unit(19);
                row.Cells.Add(cell);
                cell = null;
                
                //查看权
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Width = new Unit("56px");
                cell.BackColor = Color.FromName("#f9faf3");
                cell.Height = new Unit(19);
                cell.HorizontalAlign = HorizontalAlign.Center;
                CheckBox c = new CheckBox();
                c.ID = _fieldList.Rows[i]["FieldID"].ToString() + "_Read";
                // From the checks below, RightType "1" ticks view only and "2" ticks view and
                // modify; any other value leaves both unticked.
                string rightType = _fieldList.Rows[i]["RightType"].ToString();
                bool isLocked = false;
                // A missing or empty IsLocked counts as unlocked; a non-empty value must read
                // "True" or "False", or bool.Parse throws.
                if (_fieldList.Rows[i]["IsLocked"] != null && _fieldList.Rows[i]["IsLocked"].ToString() != string.Empty)
                {
                    isLocked = bool.Parse(_fieldList.Rows[i]["IsLocked"].ToString());
                }
                // Unlocked fields show their stored right and stay editable.
                if (!isLocked)

                {
                    if (rightType == "1" || rightType == "2")
                    {
                        c.Checked = true;
                    }
                    else
                    {
                        c.Checked = false;
                    }
                }
                else
                {
                    // Locked fields are always disabled; the eight listed FieldIDs show view
                    // ticked and the rest unticked. ToUpper makes the match ignore the case of the
                    // stored id.
                    if (_fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "51C8538A-A616-4DC7-B03F-581196CC619F" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "144E664C-3805-4D03-B0A1-5CB49C906727" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "43EA7EF2-8B48-4603-8DED-867E2413B24B" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "A38C93B9-2563-411B-9AD4-832C8232390B" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C")
                    {
                        c.Enabled = false;
                        c.Checked = true;
                    }
                    else
                    {
                        c.Enabled = false;
                        c.Checked = false;
                    }
                }

                // For this one table the rule above is overridden, because it runs later: unlocked
                // fields become disabled and ticked, locked ones disabled and unticked.
                if (Request["TableID"].ToUpper() == "95526CA7-4FDB-4584-9138-BC7715938274")
                {
                    if (!isLocked)
                    {
                        c.Enabled = false;
                        c.Checked = true;
                    }
                    else
                    {
                        c.Enabled = false;
                        c.Checked = false;
                    }
                }
                // This one field is checked last, so it always ends up disabled and unticked
                // whatever its lock state or table.
                if (_fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "EC78C84E-006E-4B90-9D03-7B59F89340D9")
                {
                    c.Enabled = false;
                    c.Checked = false;
                }

                // Passes the checkbox's own ID to the client function onReadCheckBoxChange.
                c.Attributes.Add("onclick", "onReadCheckBoxChange('" + _fieldList.Rows[i]["FieldID"].ToString() + "_Read');");
                cell.Controls.Add(c);
                row.Cells.Add(cell);
                cell = null;
                //修改权
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                // With 17 fields or fewer the column is 71 px, matching the header cell; with 18
                // or more it narrows to 55 px.
                if (fCount <= 17)
                {
                    cell.Width = new Unit("71px");
                }
                else
                {
                    cell.Width = new Unit("55px");
                }
                cell.BackColor = Color.FromName("#f9faf3");
                cell.Height = new Unit(19);
                cell.HorizontalAlign = HorizontalAlign.Center;
                c = new CheckBox();
                c.ID = _fieldList.Rows[i]["FieldID"].ToString() + "_Write";
                // Locked fields again are disabled, but modify is ticked for only six of the eight
                // IDs used in the view column, so two of them end up with view ticked and modify
                // unticked.
                if (isLocked)
                {
                    c.Enabled = false;
                    c.Checked = false;
                    if (_fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "43EA7EF2-8B48-4603-8DED-867E2413B24B" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "A38C93B9-2563-411B-9AD4-832C8232390B" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23" ||
                        _fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C")
                    {
                        c.Checked = true;
                    }
                }
                else if (Request["TableID"].ToUpper() == "261D3997-F993-4AA8-A349-6D79A5F8B0FD" && FieldName == "FIsReserved")
                {
                    c.Enabled = false;
                    c.Checked = false;
                }
                else
                {
                    // Otherwise modify is ticked only for RightType "2".
                    if (rightType == "2")
                    {
                        c.Checked = true;
                    }
                    else
                    {
                        c.Checked = false;
                    }
                }

                // Same table override as in the view column, applied after the lock rules so it
                // wins.
                if (Request["TableID"].ToUpper() == "95526CA7-4FDB-4584-9138-BC7715938274")
                {
                    if (!isLocked)
                    {
                        c.Enabled = false;
                        c.Checked = true;
                    }
                    else
                    {
                        c.Enabled = false;
                        c.Checked = false;
                    }
                }
                // Same final override as the view column: this field is never modifiable.
                if (_fieldList.Rows[i]["FieldID"].ToString().ToUpper() == "EC78C84E-006E-4B90-9D03-7B59F89340D9")
                {
                    c.Enabled = false;
                    c.Checked = false;
                }

                // Passes the checkbox's own ID to the client function onWriteCheckBoxChange.
                c.Attributes.Add("onclick", "onWriteCheckBoxChange('" + _fieldList.Rows[i]["FieldID"].ToString() + "_Write');");
                cell.Controls.Add(c);
                row.Cells.Add(cell);
                cell = null;

                myTable.Controls.Add(row);
                row = null;
            }
        }
        #endregion

        /// <summary>
        /// Dispatches on Type exactly as loading does; it relies on Page_Load having already
        /// refilled _fieldList and rebuilt the checkboxes on this postback.
        /// </summary>
        private void lb_save_Click(object sender, System.EventArgs e)
        {
            if (this.type.Equals("1") || type.Equals("3"))
            {
                SaveEmployeeRight();
            }
            else
            {
                SaveSchemeRight();
            }
        }
        /// <summary>
        /// 保存个人权限
        /// </summary>
        private void SaveEmployeeRight()
        {
            // Any exception anywhere in the block, including in the logging step, replaces the
            // success script with the failure message.
            try
            {
                // Starts at -1 so the table right is written only when at least one field was
                // processed; it ends as the highest field value, e.g. fields giving 0, 1 and 1
                // leave 1.
                int tableRightType = -1;
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme aScheme = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme();
                //如果方案对该用户或用户群有授予任何数据操作权，则清除这些权限
                DataTable aTable = aScheme.GetEmployeeScheme(new Guid(Request["EmployeeID"]));
                // Scheme memberships of this employee are removed before personal field rights are
                // written.
                if (aTable.Rows.Count > 0)
                {
                    aScheme.DeleteSchemaUser(Request["EmployeeID"]);
                }
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.FieldRight aFieldRight = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.FieldRight(new Guid(Request["EmployeeID"]));
                for (int i = 0; i < _fieldList.Rows.Count; i++)
                {
                    // Reads the posted checkboxes for this field and maps them to 0, 1 or 2.
                    int right = GetValue(_fieldList.Rows[i]["FieldID"].ToString());
                    if (right > tableRightType)
                    {
                        tableRightType = right;
                    }
                    // A non-empty ID means a stored record exists and is updated; otherwise a new
                    // record is inserted for the employee and field.
                    if (_fieldList.Rows[i]["ID"] != null && _fieldList.Rows[i]["ID"].ToString() != string.Empty)
                    {
                        aFieldRight.UpdateEmployeeRightForField(new Guid(_fieldList.Rows[i]["ID"].ToString()), right);
                    }
                    else
                    {
                        aFieldRight.InsertEmployeeRightForField(Request["EmployeeID"], _fieldList.Rows[i]["FieldID"].ToString(), right);
                    }

                }
                if (Request["TableID"] != null && Request["TableID"] != string.Empty)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.TableRight aTableRight = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.TableRight(new Guid(Request["EmployeeID"]));
                    // Skipped when _fieldList had no rows, so an empty field list leaves the table
                    // right untouched.
                    if (tableRightType >= 0)
                    {
                        aTableRight.UpdateEmployeeRightForTableByFieldRight(new Guid(Request["TableID"]), tableRightType);
                    }
                }
                // Builds the message box script from resource texts; msg and advanced carry the
                // same success text.
                this.ltscript.Text = "var info = new Object(); \r\n info.title = '" + HRResource.GetResource("保存数据操作权限对话框","009019027997") + "';\r\n info.msg = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n info.advanced = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";

                // 添加日志
                if (Request["EmployeeID"] != null && Request["userid"] != null)
                {
                    // Logging happens only when both EmployeeID and userid are in the query; the
                    // entry formats the user's account and the employee's name.
                    Employee employee = Employee.GetEmployee(new Guid(Request["EmployeeID"]));
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(Request["userid"]));
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("数据权限设置：{0}({1})", "009019054788"), user.Account, employee.Name));
                }                
                
                
            }
            catch (Exception ex)
            {                
                // Writes the exception message to the console, then sets the failure message box
                // script.
                Console.Write(ex.Message);
                this.ltscript.Text = "var info = new Object(); \r\n info.title = '" + HRResource.GetResource("保存数据操作权限对话框", "009019027997") + "';\r\n info.msg = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n info.advanced = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";
            }

        }
        /// <summary>
        /// 保存方案权限
        /// </summary>
        private void SaveSchemeRight()
        {
            try
            {
                // Same maximum rule as SaveEmployeeRight: -1 means no field was seen, otherwise
                // the highest of 0, 1 and 2.
                int tableRightType = -1;
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme aScheme = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.DataRightScheme();
                for (int i = 0; i < this._fieldList.Rows.Count; i++)
                {
                    int right = GetValue(_fieldList.Rows[i]["FieldID"].ToString());
                    if (right > tableRightType)
                    {
                        tableRightType = right;
                    }
                    // A non-empty FID marks an existing scheme field record to update; otherwise
                    // one is inserted for SchemeID and FieldID.
                    if (_fieldList.Rows[i]["FID"] != null && _fieldList.Rows[i]["FID"].ToString() != string.Empty)
                    {
                        aScheme.UpdateSchemeRightForField(_fieldList.Rows[i]["FID"].ToString(), right);
                    }
                    else
                    {
                        aScheme.InsertSchemeeRightForField(Request["SchemeID"], _fieldList.Rows[i]["FieldID"].ToString(), right);
                    }
                }
                if (Request["TableID"] != null && Request["TableID"] != string.Empty)
                {
                    // The table-level scheme right is written only when TableID is present and at
                    // least one field was processed.
                    if (tableRightType >= 0) aScheme.UpdateSchemeRightForTable(Request["SchemeID"], Request["TableID"], tableRightType);
                }
                // Success script, set before logging so a logging failure cannot replace it.
                this.ltscript.Text = "var info = new Object(); \r\n info.title = '" + HRResource.GetResource("保存数据操作权限对话框", "009019027997") + "';\r\n info.msg = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n info.advanced = '" + HRResource.GetResource("保存数据操作权限成功！", "009019027998") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";

                // 添加日志
                try
                {
                    // Logging sits in its own try so a lookup failure only logs a warning; it logs
                    // the scheme name only when exactly one scheme row comes back.
                    DataTable queryResult = aScheme.GetScheme(new Guid(Request["SchemeID"]));
                    if (queryResult != null && queryResult.Rows.Count == 1)
                    {
                        Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00078", string.Format(HRResource.GetResource("修改权限：{0}", "009019054795"), queryResult.Rows[0]["FName"].ToString()));
                    }
                }
                catch(Exception exInner)
                {
                    Kingdee.K3.HR.Common.Log.LogProxy.Warn(exInner.Message, exInner);
                }
            }
            catch (Exception ex)
            {
                // Failure path for the save itself: console output and the failure message box
                // script.
                Console.Write(ex.Message);
                this.ltscript.Text = "var info = new Object(); \r\n info.title = '" + HRResource.GetResource("保存数据操作权限对话框", "009019027997") + "';\r\n info.msg = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n info.advanced = '" + HRResource.GetResource("保存数据操作权限失败！", "009019027999") + "';\r\n var ret = KDMsgBox('../public/','notice',info);\r\n";
            }


        }
        /// <summary>
        /// Maps a field's two checkboxes to a right value. An unticked view box gives 0 even if
        /// modify is ticked; otherwise a ticked modify box gives 2; view ticked with modify
        /// unticked gives 1. When neither box is found, the result is 0.
        /// </summary>
        public int GetValue(string ID)
        {
            Control view = null;
            Control write = null;
            if (myTable != null)
            {
                view = myTable.FindControl(ID + "_Read");
                write = myTable.FindControl(ID + "_Write");
            }
            if (view != null && !((CheckBox)view).Checked)
            {
                return 0;
            }
            if (write != null && ((CheckBox)write).Checked)
            {
                return 2;
            }
            if (view != null && ((CheckBox)view).Checked && !((CheckBox)write).Checked)
            {
                return 1;
            }
            return 0;

        }
    }
}
