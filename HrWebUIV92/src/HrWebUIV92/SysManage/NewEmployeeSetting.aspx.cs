/*
 * Runs an admin page for choosing which fields of four employee tables belong to the new-employee
 * setting. The working list is a four-column string DataTable kept in Session under
 * "NewEmployeeSetting". It is seeded with twelve built-in DEFAULT rows followed by the rows
 * returned by NewEmployeeSettingBase.GetAllSettingItems. The list box offers the chosen table's
 * fields that are not yet in that list, and Selected_Click and Delete_Click move fields into and
 * out of it. Each event redraws the list box and Table1 from the session table. lbSave_Click
 * clears the stored items, writes every non-DEFAULT row of Table1 back, and then reloads the
 * session table from storage.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.HR.Base;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using TableRow = System.Web.UI.WebControls.TableRow;

    /// <summary>
    /// Every redraw calls GenerateHeader before GenerateTableBody, because the header clears Table1
    /// and the body only appends. GenerateFieldsList needs DataSource set first so it can hide
    /// fields that are already listed.
    /// </summary>
    public class NewEmployeeSetting : KDBasePage
    {
        protected ImageButton Delete;
        protected ImageButton Selected;
        protected Label label;
        protected Label label1;
        protected HtmlGenericControl FONT1;
        protected LinkButton lbSave;
        /// <summary>
        /// Cleared at the start of each Page_Load and set by handlers to the text of an alert call,
        /// so a message shows only in the response that produced it.
        /// </summary>
        protected Literal message;
        /// <summary>
        /// Holds the selectable fields of the current table; each item's value is only the field
        /// SysName, without the table prefix.
        /// </summary>
        protected ListBox fields;
        /// <summary>
        /// Hidden field read in Page_Load: on a postback, Table1 is rebuilt only when it holds
        /// "requested", and the handlers set it back to "none".
        /// </summary>
        protected HtmlInputHidden refresh;
        /// <summary>
        /// Its item values are table SysNames; the selected one drives GenerateFieldsList and the
        /// prefix used in Selected_Click.
        /// </summary>
        protected DropDownList tables;
        /// <summary>
        /// Row 0 is the header, and each later row i shows DataSource row i - 1 in the same order.
        /// </summary>
        protected System.Web.UI.WebControls.Table Table1;

        /// <summary>
        /// Removes the checked rows of Table1 from the session table, matching each row to its data
        /// through the Label ID written in GenerateTableBody. It reads Table1 as rebuilt in
        /// Page_Load on this postback, because rows added in code are not kept in view state. The
        /// loop starts at 1 to skip the header.
        /// </summary>
        private void Delete_Click(object sender, ImageClickEventArgs e)
        {
            for (int i = 1; i < this.Table1.Rows.Count; i++)
            {
                TableRow row = this.Table1.Rows[i];
                // Any row whose ID is "lastOne" is passed over.
                if (row.ID != "lastOne")
                {
                    // Cell 3 holds the checkbox. Built-in rows are drawn disabled and unchecked,
                    // since Selected is always "false" here, so they stay in the list.
                    TableCell cell = row.Cells[3];
                    CheckBox box = (CheckBox) cell.Controls[0];
                    if ((box != null) && box.Checked)
                    {
                        // Finds the DataRow whose FullSysFieldName equals the row's Label ID and
                        // removes it. The break stops at the first match, so at most one data row
                        // goes per checked row. Table1 itself is untouched until the redraw below,
                        // which keeps the outer loop's indexes valid.
                        for (int j = 0; j < this.DataSource.Rows.Count; j++)
                        {
                            DataRow dataRow = this.DataSource.Rows[j];
                            Label label = (Label) row.Cells[0].Controls[0];
                            if (label.ID == dataRow["FullSysFieldName"].ToString())
                            {                                
                                this.DataSource.Rows.Remove(dataRow);
                                break;
                            }
                        }
                    }
                }
            }

            // The header clears Table1, the fields list then offers the removed fields again, and
            // the body redraws the remaining rows with fresh ordinals.
            this.GenerateHeader();
            this.GenerateFieldsList();
            this.GenerateTableBody();

            // The next postback skips the rebuild in Page_Load unless this value arrives as
            // "requested" again.
            refresh.Value = "none";
        }

        /// <summary>
        /// Session-backed working list, shared by every handler of this page within one user
        /// session. FullSysFieldName holds "TABLE.FIELD", FieldName holds the display text, and
        /// InnerField and Selected hold the strings "true" or "false". Returns null when the key is
        /// absent, for example before the first load.
        /// </summary>
        private DataTable DataSource
        {
            get
            {
                if (base.Session["NewEmployeeSetting"] != null)
                    return (DataTable) base.Session["NewEmployeeSetting"];
                
                return null;
            }
            set
            {
                base.Session["NewEmployeeSetting"] = value;
            }
        }

        /// <summary>
        /// Refills the list box with fields of the table chosen in the dropdown. It leaves out key
        /// fields, fields hidden for a particular table, and fields already present in DataSource.
        /// </summary>
        private void GenerateFieldsList()
        {
            this.fields.Items.Clear();

            // On the first load no item has been picked, so the DropDownList reports its first
            // item, the one added first in Page_Load.
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table.GetTableBySysName(this.tables.SelectedItem.Value);
            TableFieldCollection fields = table.Fields;

            // For HM_EMPLOYEES, two more fields looked up by fixed Guid are appended to the field
            // collection before filtering, so they can be offered as well.
            if (table.SysName.ToUpper().Trim() == "HM_EMPLOYEES")
            {
                TableField infrom = TableField.GetTableField(new Guid("DA32D777-CD84-448F-B383-D9A97F19DF24"));
                fields.Add(infrom);

                TableField confidentialityLevel = TableField.GetTableField(new Guid("86A960F9-5C2D-4FE5-B425-F1D0FE54837E"));
                fields.Add(confidentialityLevel);
            }


            // fieldText starts as field.Name for each field; only EMPLOYMENTUNITID replaces it.
            string fieldText = string.Empty;

            bool bIgnoreFieldsDisplay = false;
            foreach (TableField field in fields)
            {
                // Reset for each field so that one hidden field does not hide the next.
                bIgnoreFieldsDisplay = false;
                
                fieldText = field.Name;

                // Matching uses the upper-cased, trimmed SysName. ID, EM_ID and USERID are hidden
                // for every table. The next two groups are hidden only in HM_EMPLOYEES and
                // HM_EM_WORKINFO respectively, so a field named NAME in another table is still
                // offered.
                switch (field.SysName.ToUpper().Trim())
                {
                    case "ID":                        
                    case "EM_ID":
                    case "USERID":
                        {
                            bIgnoreFieldsDisplay = true;
                            break;
                        }
                    case "NAME":
                    case "IDCARDID":
                    case "STATUS":
                    case "ISDATACHANGE":
                    case "UNIQUECERTIFICATECLASS":
                    case "PASTPORTNUM":
                    case "RETIREMENTDATE":
                    case "DIMISSIONTIME":
                    case "PAYCODE":
                    case "APPLICANTID":
                        {
                            if (table.SysName.ToUpper().Trim() == "HM_EMPLOYEES")
                            {
                                bIgnoreFieldsDisplay = true;
                            }

                            break;
                        }
                    case "INPOSITIONDATE":
                    case "TYPE_":
                    case "ENTERDATE":
                    case "ENTERDEPTDATE":
                    case "ENTERGROUPDATE":
                    case "REJOINGROUPDATE":
                    case "INJOBDATE":
                    case "FISRESERVED":
                    case "EMPLOYMENTUNITNAME":
                    case "FPAEFFECTIVEDATE":
                        {
                            if (table.SysName.ToUpper().Trim() == "HM_EM_WORKINFO")
                            {
                                bIgnoreFieldsDisplay = true;
                            }

                            break;
                        }
                    case "EMPLOYMENTUNITID":
                        {
                            if (table.SysName.ToUpper().Trim() == "HM_EM_WORKINFO")
                            {
                                // In HM_EM_WORKINFO this field is listed under the Name of the
                                // field with this Guid in the same collection, while the item
                                // value stays EMPLOYMENTUNITID.
                                fieldText = fields[new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37")].Name;                             
                            }

                            break;
                        }

                }

                if (!bIgnoreFieldsDisplay)
                {
                    bool isInDataSource = false;
                    // When DataSource is null nothing is excluded, and the else branch adds every
                    // visible field because isInDataSource is still false.
                    if (this.DataSource != null)
                    {
                        foreach (DataRow row in this.DataSource.Rows)
                        {
                            // Splits "TABLE.FIELD" and compares both parts upper-cased and
                            // trimmed. For example, "HM_EMPLOYEES.Code" hides Code only while
                            // HM_EMPLOYEES is selected.
                            string[] nameParts = row["FullSysFieldName"].ToString().Split(new char[] { '.' });
                            if ((nameParts[0].ToUpper().Trim() == table.SysName.ToUpper().Trim()) && (nameParts[1].ToUpper().Trim() == field.SysName.ToUpper().Trim()))
                            {
                                isInDataSource = true;
                                break;
                            }
                        }
                        if (!isInDataSource)
                        {
                            this.fields.Items.Add(new ListItem(fieldText, field.SysName));
                        }
                    }
                    else if (!isInDataSource)
                    {
                        this.fields.Items.Add(new ListItem(fieldText, field.SysName));
                    }
                }
            }
        }

        /// <summary>
        /// Clears every row of Table1 and adds the single header row at index 0, which Delete_Click
        /// and lbSave_Click skip. Its four cells line up with body cell indexes 0 to 3: ordinal,
        /// field name, kind and checkbox.
        /// </summary>
        private void GenerateHeader()
        {
            this.Table1.Rows.Clear();

            TableRow row = new TableRow();
            row.CssClass = "DataListTitle";
            row.Height = new Unit("28px");
            row.Attributes.Add("height", "20px");
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Attributes.Add("nowrap", "");
            cell.Attributes.Add("align", "center");
            // Each caption comes from HRResource.GetResource, called with a literal and a resource
            // key.
            cell.Text = HRResource.GetResource("序号", "009019027994");
            row.Cells.Add(cell);



            TableCell item = new TableCell();
            item.BorderWidth = new Unit("1px");
            item.Attributes.Add("nowrap", "");
            item.Attributes.Add("align", "center");
            item.Text = HRResource.GetResource("显示字段", "009019028215");
            row.Cells.Add(item);


            TableCell propertyCell = new TableCell();
            propertyCell.BorderWidth = new Unit("1px");
            propertyCell.Attributes.Add("nowrap", "");
            propertyCell.Attributes.Add("align", "center");
            propertyCell.Text = HRResource.GetResource("属性", "009019027690");
            row.Cells.Add(propertyCell);


            TableCell selectCell = new TableCell();
            selectCell.BorderWidth = new Unit("1px");
            selectCell.Attributes.Add("nowrap", "");
            selectCell.Attributes.Add("align", "center");
            selectCell.Text = HRResource.GetResource("选择", "009019028174");
            row.Cells.Add(selectCell);

            this.Table1.Rows.Add(row);
        }

        /// <summary>
        /// Appends one row per DataSource row in table order, so Table1 row i maps to DataSource
        /// row i - 1. Adds nothing when DataSource is null.
        /// </summary>
        private void GenerateTableBody()
        {
            if (this.DataSource != null)
            {
                int index = 0;
                for (int j = 0; j < this.DataSource.Rows.Count; j++)
                {
                    DataRow row = this.DataSource.Rows[j];
                    TableRow tableRow = new TableRow {Width = new Unit("19px")};
                    // Rows with odd j (the second, fourth and so on) get a shaded background.
                    if ((j % 2) != 0)
                    {
                        tableRow.Style.Add("background-color", "#EFF3F3");
                    }
                    // Runs once per column. With the four columns built in Page_Load and
                    // ReBuildDataSource, index goes from 0 to 3 and the default case is not
                    // reached.
                    for (index = 0; index < row.ItemArray.Length; index++)
                    {
                        TableCell cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        Label label = null;
                        CheckBox box = null;
                        switch (index)
                        {
                            case 0:
                                label = new Label();
                                // The Label ID carries the full "TABLE.FIELD" name, which
                                // Delete_Click and lbSave_Click read back to identify the row. The
                                // text is the 1-based ordinal, so j = 2 shows 3.
                                label.ID = row["FullSysFieldName"].ToString();
                                label.Text = (j + 1).ToString();
                                cell.Controls.Add(label);
                                break;

                            case 1:
                                cell.Text = row["FieldName"].ToString();
                                break;

                            case 2:
                                if (row["InnerField"].ToString() == "true")
                                {
                                    cell.Text = HRResource.GetResource("内置字段", "009019028217");
                                }
                                else
                                {
                                    cell.Text = HRResource.GetResource("可选字段", "009019028218");
                                }
                                break;

                            case 3:
                                box = new CheckBox();
                                // The ID follows the row position, for example the fifth row gets
                                // cb1_4.
                                box.ID = "cb1_" + j.ToString();
                                if (row["Selected"].ToString() == "true")
                                {
                                    box.Checked = true;
                                }
                                else
                                {
                                    box.Checked = false;
                                }
                                // Built-in rows get a disabled box, so they cannot be checked for
                                // deletion.
                                if (row["InnerField"].ToString() == "true")
                                {
                                    box.Enabled = false;
                                }
                                cell.Controls.Add(box);
                                break;

                            default:
                                break;
                        }
                        tableRow.Cells.Add(cell);
                    }
                    this.Table1.Rows.Add(tableRow);
                }
            }
        }

        /// <summary>
        /// Points the two arrow buttons at images in the image pack folder, one level above this
        /// page's folder.
        /// </summary>
        private void InitialServerImg()
        {
            this.Selected.ImageUrl = "../" + base.ImagePackURL + "/btn_right_1.gif";
            this.Delete.ImageUrl = "../" + base.ImagePackURL + "/btn_left_1.gif";
        }

        /// <summary>
        /// Handlers are wired before base.OnInit, so Page_Load is attached before the Load event
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Hooks up the two arrow buttons, the table dropdown, the save link and Page_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.Selected.Click += new ImageClickEventHandler(this.Selected_Click);
            this.Delete.Click += new ImageClickEventHandler(this.Delete_Click);
            this.tables.SelectedIndexChanged += new EventHandler(this.tables_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
            this.lbSave.Click += new EventHandler(this.lbSave_Click);
        }

        /// <summary>
        /// Replaces all stored setting items with the non-built-in rows shown in Table1, in display
        /// order, and then reloads DataSource from storage. It reads Table1 rather than DataSource,
        /// so it depends on Page_Load having rebuilt the rows on this postback.
        /// </summary>
        private void lbSave_Click(object sender, EventArgs e)
        {
            //1.先清空数组
            NewEmployeeSettingBase.ClearAllSettingItems();

            //2.再把设置的插入数组
            for (int i = 1; i < this.Table1.Rows.Count; i++)
            {
                TableRow row = this.Table1.Rows[i];
                Label label = (Label) row.Cells[0].Controls[0];
                string fullSysFieldName = label.ID;
                // The ID is "TABLE.FIELD" as set in GenerateTableBody. It needs at least one dot
                // for nameParts[1] to exist.
                string[] nameParts = fullSysFieldName.Split(new char[] { '.' });
                string tableName = nameParts[0];
                string fieldName = nameParts[1];
                // DEFAULT rows are the fixed built-ins and are not written to storage.
                if (tableName != "DEFAULT")
                {
                    bool mustFill = true;
                    // The cell 1 text is the display name set in GenerateTableBody.
                    string fieldTextName = row.Cells[1].Text;

                    // mustFill is always true. The last argument is the row index minus 8: with
                    // the header at 0 and the twelve DEFAULT rows at 1 to 12, the first stored
                    // field sits at i = 13 and passes 5, the next passes 6, and so on.
                    NewEmployeeSettingBase.CreateSettingItem(tableName, fieldName, fieldTextName, true, mustFill, i - 8);
                }
            }
            // The Literal receives the text of an alert call; the next Page_Load clears it.
            this.message.Text = "alert('" + HRResource.GetResource(" 设置成功! ", "009019028213") + "');";

            // Reloading makes the session list match what was just written. Table1 is not redrawn
            // here and keeps the rows built in Page_Load for this response.
            this.ReBuildDataSource();

            this.refresh.Value = "none";
        }

        /// <summary>
        /// On the first request it fills the dropdown, seeds DataSource and draws everything. On
        /// postbacks it redraws Table1 only when refresh holds "requested". Load runs before the
        /// button handlers, so this rebuild is the Table1 they read.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {

            //加这个函数为使在接收线程中可以调到资源文件
            this.PrepareResources(typeof(NewEmployeeSetting));
            // Cleared on each request so that an alert set by a handler appears only once.
            this.message.Text = "";

            if (!base.IsPostBack)
            {

                // Delete also runs the client function img2_Click when clicked.
                this.Delete.Attributes.Add("onclick", "img2_Click()");

                NewEmployeeSettingBase newEmployeeSetting = new NewEmployeeSettingBase();
                // The item values are table names taken from NewEmployeeSettingBase, and the first
                // item becomes the default selection.
                this.tables.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工基本信息表", "009019028202"), newEmployeeSetting.EMPLOYEETABLE));
                this.tables.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工基本信息附表", "009019028203"), newEmployeeSetting.EMPLOYEEADDINTABLE));
                this.tables.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工任职信息表", "009019028204"), newEmployeeSetting.WORKINFOTABLE));
                this.tables.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工任职信息附表", "009019028205"), newEmployeeSetting.WORKINFOADDINTABLE));
                

                // Twelve built-in DEFAULT rows come first, then the stored items. The i - 8 in
                // lbSave_Click counts from this layout.
                DataTable table = new DataTable();
                table.Columns.Add(new DataColumn("FullSysFieldName"));
                table.Columns.Add(new DataColumn("FieldName"));
                table.Columns.Add(new DataColumn("InnerField"));
                table.Columns.Add(new DataColumn("Selected"));
                DataRow row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.Name";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009019027988");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.IDCardID";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("身份证号码", "009019028206");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.ACCOUNT";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户", "009019028207");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.PASSWORD";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码", "009019028210");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.POSITION";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.TYPE_";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工类别", "009019028208");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.ORGANIZATION";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属公司/部门", "009019028209");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.EnterGroupDate";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本集团日期", "009019028220");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.EnterDate";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本公司日期", "009019028211");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.EnterDeptDate";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本部門日期", "009019028221");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.ReJoinGroupDate";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("再次入集团日期", "009019028222");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
                row = table.NewRow();
                row["FullSysFieldName"] = "DEFAULT.InPositionDate";
                row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("担任本职位日期", "009019028212");
                row["InnerField"] = "true";
                row["Selected"] = "false";
                table.Rows.Add(row);
               
                DataTable allSettingItems = NewEmployeeSettingBase.GetAllSettingItems();
                foreach (DataRow settingItem in allSettingItems.Rows)
                {
                    row = table.NewRow();
                    // Each stored item becomes a "SysTableName.SysFieldName" row marked as an
                    // optional, unselected field.
                    row["FullSysFieldName"] = settingItem["SysTableName"].ToString() + "." + settingItem["SysFieldName"].ToString();
                    row["FieldName"] = settingItem["FieldName"].ToString();
                    row["InnerField"] = "false";
                    row["Selected"] = "false";

                    table.Rows.Add(row);
                }
                // DataSource must be set before GenerateFieldsList, which hides the fields already
                // listed.
                this.DataSource = table;

                //生成可选字段
                this.GenerateFieldsList();
                this.GenerateHeader();
                this.GenerateTableBody();
            }
            else
            {
                // Any other value, such as the "none" set by the handlers, leaves Table1 without
                // its code-added rows for this request.
                if (this.refresh.Value == "requested")
                {
                    this.GenerateHeader();
                    this.GenerateTableBody();
                }
            }
        }

        /// <summary>
        /// Rebuilds the session list the same way as the first Page_Load: the twelve DEFAULT rows,
        /// then every item from GetAllSettingItems. Additions or removals in the old list that were
        /// not saved are dropped.
        /// </summary>
        private void ReBuildDataSource()
        {
            // Cleared first, so if anything below throws, DataSource is left null rather than
            // holding the old list.
            this.DataSource = null;

            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("FullSysFieldName"));
            table.Columns.Add(new DataColumn("FieldName"));
            table.Columns.Add(new DataColumn("InnerField"));
            table.Columns.Add(new DataColumn("Selected"));
            DataRow row = table.NewRow();
            row["FullSysFieldName"] = "DEFAULT.Name";
            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009019027988");
            row["InnerField"] = "true";
            row["Selected"] = "false";
            table.Rows.Add(row);

            row = table.NewRow();
            row["FullSysFieldName"] = "DEFAULT.IDCardID";
            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("身份证号码", "009019028206");
            row["InnerField"] = "true";
            row["Selected"] = "false";
            table.Rows.Add(row);

            row = table.NewRow();
            row["FullSysFieldName"] = "DEFAULT.ACCOUNT";
            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户", "009019028207");
            row["InnerField"] = "true";
            row["Selected"] = "false";
            table.Rows.Add(row);
            row = table.NewRow();
            row["FullSysFieldName"] = "DEFAULT.PASSWORD";
            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码", "009019028210");
            row["InnerField"] = "true";
            row["Selected"] = "false";

            table.Rows.Add(row);
            row = table.NewRow();
            row["FullSysFieldName"] = "DEFAULT.POSITION";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);

            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.TYPE_";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工类别", "009019028208");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);

            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.ORGANIZATION";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属公司/部门", "009019028209");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);



            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.EnterGroupDate";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本集团日期", "009019028220");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);



            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.EnterDate";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本公司日期", "009019028211");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);



            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.EnterDeptDate";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("加入本部門日期", "009019028221");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);



            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.ReJoinGroupDate";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("再次入集团日期", "009019028222");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);



            row = table.NewRow();

            row["FullSysFieldName"] = "DEFAULT.InPositionDate";

            row["FieldName"] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("担任本职位日期", "009019028212");


            row["InnerField"] = "true";

            row["Selected"] = "false";


            table.Rows.Add(row);


            // Rows read from storage are added after the built-ins, which keeps the order that
            // GenerateTableBody and lbSave_Click count on.
            DataTable allSettingItems = NewEmployeeSettingBase.GetAllSettingItems();


            foreach (DataRow settingItem in allSettingItems.Rows)
            {

                row = table.NewRow();

                row["FullSysFieldName"] = settingItem["SysTableName"].ToString() + "." + settingItem["SysFieldName"].ToString();

                row["FieldName"] = settingItem["FieldName"].ToString();

                row["InnerField"] = "false";

                row["Selected"] = "false";



                table.Rows.Add(row);

            }

            this.DataSource = table;

        }

        /// <summary>
        /// Appends each field selected in the list box to DataSource under the table chosen in the
        /// dropdown. It then redraws, so the added fields leave the list box and appear at the end
        /// of Table1.
        /// </summary>
        private void Selected_Click(object sender, ImageClickEventArgs e)
        {
            string tableName = this.tables.SelectedItem.Value;
            // Selections are gathered first and turned into rows in a second loop.
            ArrayList selectedFields = new ArrayList();
            foreach (ListItem item in this.fields.Items)
            {
                string[] textAndName = new string[2];
                if (item.Selected)
                {
                    textAndName[0] = item.Text;
                    textAndName[1] = item.Value;
                    selectedFields.Add(textAndName);
                }
            }
            foreach (string[] textAndName in selectedFields)
            {
                DataRow row = this.DataSource.NewRow();
                // For example, table HM_EMPLOYEES and field Code give "HM_EMPLOYEES.Code".
                row["FullSysFieldName"] = tableName + "." + textAndName[1];
                row["FieldName"] = textAndName[0];
                row["InnerField"] = "false";
                row["Selected"] = "false";


                //去除"人力资源选项"中"系统参数--共享范围--在职员当中生成职员代码"设置导致的固定编码规则代码会重复的问题。
                if ((tableName.ToUpper().Trim() == "HM_EMPLOYEES") &&
                    (textAndName[1].ToUpper().Trim() == "CODE") &&
                    (EmployeeCoding.GetCodingSetting() > 0))
                {
                    // When GetCodingSetting returns more than 0, Code is not added. An alert is
                    // queued and the loop moves on, so the other selected fields are still added.
                    this.message.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 职员代码现在设置为系统自动生成代码,不能加入必填项中,如果要加入,请在系统参数的职员代码中取消自动生成职员代码设置! ", "009019028219") + "');";
                    continue;
                }

                // There is no duplicate check here; the list box offers only fields that are not
                // already in DataSource.
                this.DataSource.Rows.Add(row);
            }

            // The fields list is rebuilt after the rows are added so that the new fields drop out
            // of it.
            this.GenerateHeader();
            this.GenerateFieldsList();
            this.GenerateTableBody();
        }

        /// <summary>
        /// Switching tables changes only which fields the list box offers. DataSource is unchanged,
        /// and Table1 is redrawn because rows added in code are not kept in view state.
        /// </summary>
        private void tables_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GenerateFieldsList();
            this.GenerateHeader();
            this.GenerateTableBody();
        }
    }
}
