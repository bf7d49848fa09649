/*
 * Runs a paged grid for editing many employees' fields at once, drawing DATAPAGESIZE rows per page
 * and building every input control in code. The rows and their field list are read from session
 * keys after an EmployeeBatchXmlDoc load call (InitDataSource or GetDataSourceByFilter), and
 * paging state (PAGES, CURRENTPAGENUMBER and the index bounds) is kept in session as well.
 * Init_Table resets paging and draws page 1 through GeneratePage, which writes a header with
 * GenerateColumns and one row per record with GenerateRow. Because the controls are dynamic, each
 * postback rebuilds the current page in Page_Load before any click handler runs, so that Save can
 * find the posted controls by ID. Save turns each row into FieldValue objects and passes them,
 * together with this page as the IControlUtils argument, to IntegrationProcess; IsValidValue holds
 * the date, certificate and code rules and writes its messages to errorMsg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Log;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.HumanManage
{
    public partial class EmployeeBatchModifySingle :KDBasePage, IControlUtils
    {
        /// <summary>
        /// Number of grid rows per page; it also sizes oldemptype, which is indexed by a row's
        /// zero-based slot within the page.
        /// </summary>
        private const int DATAPAGESIZE = 10;
        /// <summary>
        /// A field with this ID is drawn as a drop-down of job levels taken from the employee's
        /// primary position, not through the generic control builder.
        /// </summary>
        protected Guid gradeID = new Guid("BA67FADA-E67A-46AF-9E02-CB5D0CD13281");  //职务级别的ID
        protected int recordcount = DATAPAGESIZE;  //创建行数
        /// <summary>
        /// Comma-joined permission range codes set by GetRight, kept in ViewState so they survive
        /// postbacks and passed to BuildF7 for every F7 field; returns an empty string until
        /// GetRight has run.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = (object)value;
            }
        }
        
        /// <summary>
        /// Selects the redeploy variant of the page: GetRight uses a different permission function
        /// ID and Save reloads data the way InitPage does. A missing or empty ViewState entry reads
        /// as false; any other stored text goes through bool.Parse.
        /// </summary>
        protected bool IsFromRedeploy
        {
            get
            {
                if (ViewState["IsFromRedeploy"] == null || ViewState["IsFromRedeploy"].ToString() == string.Empty)
                {
                    return false;
                }

                return bool.Parse(ViewState["IsFromRedeploy"].ToString());
            }

            set
            {
                ViewState["IsFromRedeploy"] = (object)value;
            }
        }
        //行数
        protected int _rowNum = 1;
        /// <summary>
        /// Every request first clears the per-request outputs (script literal, error buffer,
        /// salary-sync hidden fields, oldemptype) and only then decides how to build the grid, so
        /// no message from an earlier request is carried into this one.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EmployeeBatchModifySingle));
            this.cbxAutoSave.Text = HRResource.GetResource("翻页自动保存", "009019031480");

            this.ltscript.Text = "";
            this.errorMsg = new StringBuilder("");
            this.hdSalarySyn.Value = "";
            this.hdSalarySynSucess.Value = "1";
            this.ltInfo.Text = "";
            // Refilled by GenerateRow while the page is rebuilt below, so on a postback it holds
            // the values from the session data and not the edits the user posted.
            this.oldemptype = new String[DATAPAGESIZE];
            // A query string of "true" (any case, spaces trimmed) hands the whole request to
            // InitPage, and the return keeps the normal first-load and postback logic below from
            // also running.
            if (Request["IsFromRedeploy"] != null && (Request["IsFromRedeploy"].ToString().ToLower().Trim() == "true"))
            {
                this.IsFromRedeploy = true;
                this.InitPage();
                return;
            }
            // On the first GET the pager stays hidden until Init_Table finds at least one row to
            // show.
            if (!this.IsPostBack)
            {

                this.First.Style.Add("display", "none");
                this.Previous.Style.Add("display", "none");
                this.Next.Style.Add("display", "none");
                this.Last.Style.Add("display", "none");
                this.txtChangePageIndex.Style.Add("display", "none");
                this.Ok.Style.Add("display", "none");

                // GetRight must run before Init_Table so RangesCode is ready when GenerateRow
                // builds the F7 controls.
                GetRight();
                // With status=first the page opens with no grid; rows appear only after a filter
                // postback reaches lbFilter_OnClick.
                if (Request["status"] != "first")
                {
                    this.Init_Table();
                }
            }
            else
            {
                // filterReturn equal to "true" skips the rebuild on this postback;
                // lbFilter_OnClick then builds a fresh table through Init_Table.
                if (this.DataSource != null && this.DataSource.Rows.Count > 0 && this.filterReturn.Value != "true")
                {
                    this.First.Style.Add("display", "block");
                    this.Previous.Style.Add("display", "block");
                    this.Next.Style.Add("display", "block");
                    this.Last.Style.Add("display", "block");
                    this.txtChangePageIndex.Style.Add("display", "block");
                    this.Ok.Style.Add("display", "block");

                    // The rebuild has to happen during Load, before click events fire, because
                    // Save and the paging handlers read values from the controls that this call
                    // re-creates.
                    Refresh();
                }
                else
                {
                    this.First.Style.Add("display", "none");
                    this.Previous.Style.Add("display", "none");
                    this.Next.Style.Add("display", "none");
                    this.Last.Style.Add("display", "none");
                    this.txtChangePageIndex.Style.Add("display", "none");
                    this.Ok.Style.Add("display", "none");
                }
            }
        }

        /// <summary>
        /// Redeploy entry point. On the first request it loads only the employees listed in
        /// Session["LoadEmpID"]; on postbacks it rebuilds the current page the same way Page_Load
        /// does, except that it does not check filterReturn.
        /// </summary>
        private void InitPage()
        {
            if (!this.IsPostBack)
            {
                this.First.Style.Add("display", "none");
                this.Previous.Style.Add("display", "none");
                this.Next.Style.Add("display", "none");
                this.Last.Style.Add("display", "none");
                this.txtChangePageIndex.Style.Add("display", "none");
                this.Ok.Style.Add("display", "none");


                Guid UserID = WebUtils.CurrentEmployee.ID;
                EmployeeBatchXmlDoc employeeBatchXmlDoc = new EmployeeBatchXmlDoc();
                // Session["LoadEmpID"] has to be present, because ToString on a missing entry
                // throws.
                String LoadEmpID = Session["LoadEmpID"].ToString();
                string filter = "";
                if (LoadEmpID != string.Empty)
                {
                    // Single quotes are doubled first, then each comma becomes a quote-comma-quote
                    // separator, so "a,b" turns into EM_ID IN('a','b'); an empty list leaves the
                    // filter empty.
                    filter = "v_EmployeeBatch.EM_ID IN('" + LoadEmpID.Replace("'", "''").Replace(",", "','") + "')";
                }
                // A result of "nofield" only queues a script that alerts and closes the window;
                // GetRight and Init_Table below still run.
                string IsHasField = employeeBatchXmlDoc.InitDataSource(UserID, filter);
                if (IsHasField == "nofield")
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("没有可以维护的字段，请与管理员联系！", "009019031507") + "');" + "window.close();";

                }
                this.GetRight();
                this.Init_Table();
            }
            else
            {
                // The same pager show-or-hide and rebuild as in Page_Load, so the dynamic controls
                // exist again before event handlers read them.
                if (this.DataSource != null && this.DataSource.Rows.Count > 0)
                {
                    this.First.Style.Add("display", "block");
                    this.Previous.Style.Add("display", "block");
                    this.Next.Style.Add("display", "block");
                    this.Last.Style.Add("display", "block");
                    this.txtChangePageIndex.Style.Add("display", "block");
                    this.Ok.Style.Add("display", "block");

                    this.Refresh();
                }
                else
                {
                    this.First.Style.Add("display", "none");
                    this.Previous.Style.Add("display", "none");
                    this.Next.Style.Add("display", "none");
                    this.Last.Style.Add("display", "none");
                    this.txtChangePageIndex.Style.Add("display", "none");
                    this.Ok.Style.Add("display", "none");
                }
            }
        }
        /// <summary>
        /// Full employee table for the batch, read from session. It is null until a load call has
        /// filled that key, and every rendering path checks for null first.
        /// </summary>
        private System.Data.DataTable DataSource
        {
            get
            {
                return (System.Data.DataTable)this.Session["SingleModifyDT"];
            }
        }
        /// <summary>
        /// Field list for the grid. Its order sets the column order in GenerateColumns and
        /// GenerateRow and the order in which Save walks a row's cells.
        /// </summary>
        private TableFieldCollection DataSourceSchema
        {
            get
            {
                return (TableFieldCollection)this.Session["SingleModifyFields"];
            }
        }

        /// <summary>
        /// Reads the bound stored by GenerateParameters; the unboxing cast needs that method to
        /// have run in this session.
        /// </summary>
        private int FirstIndex
        {
            get
            {
                return (int)this.Session["FIRSTINDEX"];
            }
        }
        private int LastIndex
        {
            get
            {
                return (int)this.Session["LASTINDEX"];
            }
        }
        /// <summary>
        /// Total page count from GenerateParameters, or 0 before any data has been loaded.
        /// </summary>
        protected int Pages
        {
            get
            {
                if (this.Session["PAGES"] != null)
                {
                    return (int)this.Session["PAGES"];
                }
                return 0;
            }
        }
        /// <summary>
        /// One-based page number kept in session, so it survives postbacks and navigation; reads as
        /// 0 when unset.
        /// </summary>
        protected int CurrentPageNumber
        {
            get
            {
                if (this.Session["CURRENTPAGENUMBER"] != null)
                {
                    return (int)this.Session["CURRENTPAGENUMBER"];
                }
                return 0;
            }
            set
            {
                this.Session["CURRENTPAGENUMBER"] = value;
            }
        }

        /// <summary>
        /// Returns the larger of the current page and the page count, for example 3 when the
        /// current page is 3 of 2.
        /// </summary>
        protected int DisplayPages
        {
            get
            {
                if (this.CurrentPageNumber > this.Pages)
                {
                    return this.CurrentPageNumber;
                }
                else
                    return this.Pages;
            }
        }

        /// <summary>
        /// Number of loaded rows, or 0 when no data source exists.
        /// </summary>
        protected int RecorderCount
        {
            get
            {
                if (DataSource != null)
                {
                    return DataSource.Rows.Count;
                }
                return 0;
            }
        }

        private System.Data.DataTable CurrentPageDataSource
        {
            get
            {
                return GeneratePageDataSource(this.CurrentPageNumber);
            }
        }

        /// <summary>
        /// Redraws the page already recorded in session without changing the page number.
        /// </summary>
        private void Refresh()
        {
            this.GeneratePage(this.CurrentPageNumber);
        }

        //得到权限
        private void GetRight()
        {
            // One of two permission function IDs is chosen, depending on IsFromRedeploy.
            String strFunc;
            if (IsFromRedeploy)
            {
                strFunc = "354DE878-FA2E-4B7B-9F17-0B6D61241C8E";
            }
            else
            {
                strFunc = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
            }

            String[] ranges = WebUtils.GetUserPermissionRanges(new Guid(strFunc));

            // The ranges are joined with commas, for example ["A","B"] gives "A,B"; no ranges
            // gives an empty string.
            if (ranges.Length > 0)
            {
                String strRanges = String.Empty;
                foreach (String range in ranges)
                {

                    if (strRanges != String.Empty)
                    {
                        strRanges += ",";
                    }
                    strRanges += range;
                }

                RangesCode = strRanges;
            }
            else
            {
                RangesCode = "";
            }
        }

        //设置控件的值
        private void GenerateParameters()
        {
            // Resets the paging state for a newly loaded data source. The page count is a ceiling
            // division: 23 rows gives 23/10 = 2 plus 1 for the remainder, so 3 pages; 20 rows
            // gives exactly 2; 0 rows gives 0. LASTINDEX is the row count, one past the last
            // index.
            if (DataSource != null)
            {
                this.Session["FIRSTINDEX"] = 0;
                this.Session["LASTINDEX"] = DataSource.Rows.Count;
                int Pages = DataSource.Rows.Count / DATAPAGESIZE;
                if (DataSource.Rows.Count % DATAPAGESIZE != 0)
                {
                    Pages++;
                }
                this.Session["PAGES"] = Pages;
                // Every reload goes back to page 1.
                this.Session["CURRENTPAGENUMBER"] = 1;

            }
        }

        /// <summary>
        /// Builds the header row. The fixed columns are sequence, organisation unit, position and,
        /// only when the schema lacks the field tested by IsContaintEmField, name; after them comes
        /// one column for each schema field.
        /// </summary>
        private void GenerateColumns(bool isContaintEmField)
        {
            TableRow tableRow = new TableRow();
            tableRow.CssClass = "DataListTitle";
            tableRow.Height = new Unit("28px");
            TableCell tableCell = new TableCell();
            tableCell.BorderWidth = new Unit("1px");
            tableCell.Attributes.Add("nowrap", "");
            tableCell.Text = HRResource.GetResource("序号", "009019027994");
            tableRow.Cells.Add(tableCell);

            TableCell tableCellOrg = new TableCell();
            tableCellOrg.BorderWidth = new Unit("1px");
            tableCellOrg.Text = HRResource.GetResource("组织单元", "009019027990");
            tableRow.Cells.Add(tableCellOrg);

            TableCell tableCellPos = new TableCell();
            tableCellPos.BorderWidth = new Unit("1px");
            tableCellPos.Text = HRResource.GetResource("职位", "009019029641");
            tableRow.Cells.Add(tableCellPos);

            // The name column must appear exactly when GenerateRow adds the name cell, or headers
            // and data cells shift against each other.
            if (!isContaintEmField)
            {
                TableCell tableCellEmIsHidden = new TableCell();
                tableCellEmIsHidden.BorderWidth = new Unit("1px");
                tableCellEmIsHidden.Text = HRResource.GetResource("姓名", "009019027988");
                tableRow.Cells.Add(tableCellEmIsHidden);
            }

            TableCell tableCellHeader;

            foreach (TableField tableField in DataSourceSchema)
            {
                Guid fieldId = tableField.ID;
                // GenerateRow skips this field as well and Save steps over it without using a
                // cell, so all three keep the same column count.
                if (fieldId.ToString().ToUpper() == "C5D5AEE2-56A5-4607-901D-33A1383E64B9") continue; // 职员类别单独处理，在其它列里

                tableCellHeader = new TableCell();
                tableCellHeader.BorderWidth = new Unit("1px");
                tableCellHeader.Attributes.Add("nowrap", "");
                tableCellHeader.ID = tableField.ID.ToString();
                // A field that does not allow null gets a blue "required" marker after its name.
                if (tableField.AllowNull == false)
                {
                    tableCellHeader.Text = tableField.Name + "<font color=blue>(" + HRResource.GetResource("必填", "009019031504") + ")</font>";
                }
                else
                {
                    tableCellHeader.Text = tableField.Name;
                }


                tableRow.Cells.Add(tableCellHeader);
            }
            // The header is always row 0 of AutoGenTable, which is why Save starts reading at
            // index 1.
            this.AutoGenTable.Rows.Add(tableRow);
        }

        /// <summary>
        /// 循环加载指定datarow中每列的空间控件
        /// </summary>
        /// <param name="dr">datarow</param>
        /// <param name="position">第几行</param>
        /// <param name="isContaintEmField">字段集合是否包含在编类别，M用来在IsValidValue时判断是否合法的值</param>
        private void GenerateRow(DataRow dr, int position, bool isContaintEmField)
        {
            // Builds one grid row. position is the one-based row number across the whole data set
            // (GeneratePage passes i + 1), so numbering and striping carry on across pages: page 2
            // starts at 11.
            TableRow row = new TableRow();
            row.Height = new Unit("19px");
            // Odd positions (1, 3, 5, ...) get the shaded background.
            if (position % 2 != 0)
            {
                row.Style.Add("background-color", "#EFF3F4");
            }

            TableCell cellHeader = new TableCell();
            cellHeader.BorderWidth = new Unit("1px");
            cellHeader.Attributes.Add("nowrap", "");
            // The first cell's ID is the employee ID; Save parses it back into a Guid to know
            // which employee the row belongs to.
            cellHeader.ID = dr["EM_ID"].ToString();
            cellHeader.Text = position.ToString();
            row.Cells.Add(cellHeader);

            TableCell cellOrg = new TableCell();
            cellOrg.BorderWidth = new Unit("1px");
            cellOrg.Attributes.Add("nowrap", "");
            cellOrg.Text = dr["UName"].ToString();
            row.Cells.Add(cellOrg);

            TableCell cellPos = new TableCell();
            cellPos.BorderWidth = new Unit("1px");
            cellPos.Attributes.Add("nowrap", "");
            cellPos.Text = dr["PName"].ToString();
            row.Cells.Add(cellPos);

            // Mirrors the name column in GenerateColumns so the cell count matches the header.
            if (!isContaintEmField)
            {
                TableCell cellEmIsHidden = new TableCell();
                cellEmIsHidden.BorderWidth = new Unit("1px");
                cellEmIsHidden.Attributes.Add("nowrap", "");
                cellEmIsHidden.Text = dr["EName"].ToString();
                row.Cells.Add(cellEmIsHidden);
            }

            // j runs 5 past the schema index (schema entry j - 5) and is passed to BuildF7 as the
            // column argument.
            for (int j = 5; j < DataSourceSchema.Count + 5; j++)
            {
                TableCell cell = new TableCell();
                cell.Attributes.Add("nowrap", "");
                cell.BorderWidth = new Unit("1px");
                TableField tableField = (TableField)(DataSourceSchema[j - 5]);
                object value;



                if (tableField.ID.ToString().ToUpper() == "C5D5AEE2-56A5-4607-901D-33A1383E64B9")
                {
                    continue; // 职员类别不需要在这里单独加入行信息，在后面加入员工类别的必填信息。
                }
                else
                {
                    // This field's value comes from the column named "Speciality" followed by the
                    // field's SysName, not from SysName itself.
                    if (tableField.ID.ToString().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")
                    {
                        value = dr["Speciality" + tableField.SysName];
                    }
                    else
                    {
                        SqlDbType sqlDbType = tableField.DataType;
                        if (sqlDbType == System.Data.SqlDbType.DateTime || sqlDbType == System.Data.SqlDbType.SmallDateTime)
                        {
                            // Date fields are shown as yyyy-MM-dd; null, DBNull or an empty value
                            // become an empty string before the control is built.
                            if (dr[tableField.SysName] != System.DBNull.Value && dr[tableField.SysName] != null && dr[tableField.SysName].ToString() != string.Empty)
                            {
                                value = ((DateTime)dr[tableField.SysName]).ToString("yyyy-MM-dd").Replace("/", "-");
                            }
                            else
                            {
                                value = string.Empty;
                            }
                        }
                        else
                        {
                            value = dr[tableField.SysName];
                            // FIsReview is stored as an int; 1 becomes true and any other number
                            // false, while DBNull is passed through unchanged.
                            if (tableField.SysName == "FIsReview" && dr["FIsReview"] != DBNull.Value)
                            {
                                value = ((int)dr["FIsReview"] == 1 ? true : false);
                            }
                        }
                    }


                    // The control ID is the employee ID followed directly by the field ID with no
                    // separator; Save rebuilds exactly the same string to find the control.
                    String ctrlID = dr["EM_ID"].ToString() + tableField.ID.ToString();

                    if (tableField.ID == gradeID)
                    {
                        // The first item has an empty value, so "not selected" posts back as an
                        // empty string.
                        DropDownList ddlGrade = new DropDownList();
                        ddlGrade.ID = ctrlID;
                        ListItem item = new ListItem(HRResource.GetResource("---未选---", "009019031533"), "");
                        ddlGrade.Items.Add(item);
                        Guid selGradeID;
                        // A null or DBNull stored grade selects nothing; otherwise the stored
                        // value must parse as a Guid.
                        if (value == DBNull.Value || value == null)
                        {
                            selGradeID = Guid.Empty;
                        }
                        else
                        {
                            selGradeID = new Guid(value.ToString());
                        }
                        // The employee is loaded once for each grade cell, and the level list
                        // comes from the job of that employee's primary position; with no job only
                        // the empty item is offered.
                        Employee emp = Employee.GetEmployee(new Guid(dr["EM_ID"].ToString()));
                        Job pos = emp.PrimaryPosition.Job;
                        if (pos != null)
                        {
                            foreach (JobLevel jobLevel in pos.JobLevels)
                            {
                                item = new ListItem(jobLevel.Name, jobLevel.ID.ToString());
                                if (selGradeID == jobLevel.ID)
                                {
                                    item.Selected = true;
                                }
                                ddlGrade.Items.Add(item);
                            }
                        }
                        cell.Controls.Add(ddlGrade);
                    }
                    else
                    {
                        // F7 fields are built by BuildF7 with the permission ranges and the row
                        // and column position; Save reads their value from a hidden input, not
                        // from this control.
                        if (tableField.InputControlType.ToString().ToLower().Trim() == "f7")
                        {
                            Control ctrl = Kingdee.ERP.HRMS.WebControls.ControlUtils.BuildF7(tableField, value, ctrlID, true, RangesCode, position, j);
                            cell.Controls.Add(ctrl);

                            // The value shown for this field is kept in oldemptype at slot
                            // (position - 1) % DATAPAGESIZE, for example position 13 gives slot 2,
                            // so IsValidValue can compare the posted value with it.
                            if (tableField.ID.ToString().ToUpper() == "46AADBBE-A802-481F-8CBA-9230D4C64F16")
                            {
                                int oldemptypeindex = (position - 1) % DATAPAGESIZE;
                                oldemptype[oldemptypeindex] = value.ToString();
                            }
                        }
                        else
                        {
                            Control ctrl = Kingdee.ERP.HRMS.WebControls.ControlUtils.BuildFieldControl(tableField, value, ctrlID);

                            #region  设置特殊字段为空的情况时转换发生的异常
                            if (value == null && ctrl is TextBox)
                            {
                                if (tableField.ID == new Guid("D229076D-D5EA-487E-A44C-F1512B30EFD3") || tableField.ID == new Guid("37CFF7E1-16E5-4DB7-B680-21AABB4BE88A"))
                                {
                                    //申请人ID与申请部门ID在为空时转换后出错,为此设置控件的值为空
                                    ((TextBox)ctrl).Text = "";
                                }
                            }
                            #endregion

                            cell.Controls.Add(ctrl);
                            // This field's text box is read-only; the chosen ID is held in a
                            // hidden input named after the employee ID and edited through a tree
                            // picker opened by the image's click script, and Save reads the hidden
                            // input instead of the text box.
                            if (tableField.ID.ToString().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")
                            {
                                // The cast assumes BuildFieldControl returned a TextBox for this
                                // field.
                                TextBox txtSpecialty = (TextBox)ctrl;
                                txtSpecialty.ReadOnly = true;
                                HtmlInputHidden hdSpecialty = new HtmlInputHidden();
                                hdSpecialty.ID = dr["EM_ID"].ToString() + "_SpecialityID";
                                // The starting ID is taken from the fifth column of the row by
                                // position, so it depends on the column order of the session
                                // table.
                                hdSpecialty.Value = dr.ItemArray.GetValue(4).ToString();
                                cell.Controls.Add(hdSpecialty);

                                HtmlImage img = new HtmlImage();
                                img.Attributes.Add("src", "../images/lookup.gif");

                                img.Attributes.Add("onclick", "showSpecialityTree('" + hdSpecialty.ID + "','" + ctrlID + "');");

                                cell.Controls.Add(img);
                            }
                            // The same read-only text box with hidden input and picker pattern;
                            // the hidden input starts with the row's HireUnitID and Save reads it
                            // as the unit to apply after a successful save.
                            if (tableField.ID.ToString().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")
                            {
                                TextBox txtEmBelongedTo = (TextBox)ctrl;
                                txtEmBelongedTo.ReadOnly = true;
                                HtmlInputHidden hdEmBelongedTo = new HtmlInputHidden();
                                hdEmBelongedTo.ID = dr["EM_ID"].ToString() + "_EmployeeID";
                                hdEmBelongedTo.Value = dr["HireUnitID"].ToString();
                                cell.Controls.Add(hdEmBelongedTo);

                                HtmlImage img = new HtmlImage();
                                img.Attributes.Add("src", "../images/lookup.gif");
                                img.Attributes.Add("style", "cursor:hand");
                                img.Attributes.Add("onclick", "showEmployeeUnitTree('" + hdEmBelongedTo.ID + "','" + ctrlID + "');");

                                cell.Controls.Add(img);
                            }

                            // Only text box controls get a validator from BuildValidateControl.
                            if (ctrl is TextBox)
                            {
                                Control vctrl = Kingdee.ERP.HRMS.WebControls.ControlUtils.BuildValidateControl(this, tableField, ctrl, false);
                                cell.Controls.Add(vctrl);
                            }
                        }
                    }
                    row.Cells.Add(cell);
                }
            }
            this.AutoGenTable.Rows.Add(row);
        }

        /// <summary>
        /// Sets the four paging image buttons for the current page. The zero-or-one-page test comes
        /// first, so a single page disables everything even though it is also page 1. On page 1
        /// Next and Last are enabled; on the last page Next and Last have Enabled false while First
        /// and Previous are enabled; on a middle page all four are enabled.
        /// </summary>
        private void SetIMGDisplay()
        {
            if (this.Pages == 1 || this.Pages == 0)
            {
                this.img_FirstPage.ImageUrl = "../images/KDGrid_fpage_1.gif";
                this.img_FirstPage.Attributes.Add("disable", "true");
                this.img_FirstPage.Style.Add("cursor", "default");
                this.img_FirstPage.Enabled = false;

                this.img_Previous.ImageUrl = "../images/KDGrid_upage_1.gif";
                this.img_Previous.Attributes.Add("disable", "true");
                this.img_Previous.Style.Add("cursor", "default");
                this.img_Previous.Enabled = false;

                this.img_Next.ImageUrl = "../images/KDGrid_dpage_1.gif";
                this.img_Next.Attributes.Add("disable", "true");
                this.img_Next.Style.Add("cursor", "default");
                this.img_Next.Enabled = false;

                this.img_LastPage.ImageUrl = "../images/KDGrid_epage_1.gif";
                this.img_LastPage.Attributes.Add("disable", "true");
                this.img_LastPage.Style.Add("cursor", "default");
                this.img_LastPage.Enabled = false;
            }
            else if (this.CurrentPageNumber == 1)
            {
                this.img_FirstPage.ImageUrl = "../images/KDGrid_fpage_1.gif";
                this.img_FirstPage.Attributes.Add("disable", "true");
                this.img_FirstPage.Style.Add("cursor", "default");
                this.img_FirstPage.Enabled = false;

                this.img_Previous.ImageUrl = "../images/KDGrid_upage_2.gif";
                this.img_Previous.Attributes.Add("disable", "true");
                this.img_Previous.Style.Add("cursor", "default");
                this.img_Previous.Enabled = false;

                this.img_Next.ImageUrl = "../images/KDGrid_dpage_1.gif";
                this.img_Next.Attributes.Add("disable", "false");
                this.img_Next.Style.Add("cursor", "hand");
                this.img_Next.Enabled = true;

                this.img_LastPage.ImageUrl = "../images/KDGrid_epage_1.gif";
                this.img_LastPage.Attributes.Add("disable", "false");
                this.img_LastPage.Style.Add("cursor", "hand");
                this.img_LastPage.Enabled = true;
            }
            else if (this.CurrentPageNumber == this.Pages)
            {
                this.img_FirstPage.ImageUrl = "../images/KDGrid_fpage_1.gif";
                this.img_FirstPage.Attributes.Add("disable", "true");
                this.img_FirstPage.Style.Add("cursor", "default");
                this.img_FirstPage.Enabled = true;

                this.img_Previous.ImageUrl = "../images/KDGrid_upage_1.gif";
                this.img_Previous.Attributes.Add("disable", "false");
                this.img_Previous.Style.Add("cursor", "hand");
                this.img_Previous.Enabled = true;

                this.img_Next.ImageUrl = "../images/KDGrid_dpage_2.gif";
                this.img_Next.Attributes.Add("disable", "true");
                this.img_Next.Style.Add("cursor", "default");
                this.img_Next.Enabled = false;

                this.img_LastPage.ImageUrl = "../images/KDGrid_epage_1.gif";
                this.img_LastPage.Attributes.Add("disable", "false");
                this.img_LastPage.Style.Add("cursor", "hand");
                this.img_LastPage.Enabled = false;
            }
            else
            {
                this.img_FirstPage.ImageUrl = "../images/KDGrid_fpage_1.gif";
                this.img_FirstPage.Attributes.Add("disable", "true");
                this.img_FirstPage.Style.Add("cursor", "default");
                this.img_FirstPage.Enabled = true;

                this.img_Previous.ImageUrl = "../images/KDGrid_upage_1.gif";
                this.img_Previous.Attributes.Add("disable", "false");
                this.img_Previous.Style.Add("cursor", "hand");
                this.img_Previous.Enabled = true;

                this.img_Next.ImageUrl = "../images/KDGrid_dpage_1.gif";
                this.img_Next.Attributes.Add("disable", "false");
                this.img_Next.Style.Add("cursor", "hand");
                this.img_Next.Enabled = true;

                this.img_LastPage.ImageUrl = "../images/KDGrid_epage_1.gif";
                this.img_LastPage.Attributes.Add("disable", "false");
                this.img_LastPage.Style.Add("cursor", "hand");
                this.img_LastPage.Enabled = true;
            }

        }

        /// <summary>
        /// Draws one page into AutoGenTable using inclusive row bounds. With 23 rows and 3 pages:
        /// page 2 covers indices 10 to 19, and page 3, being the last page, covers 20 to 22 because
        /// its end is clamped to the last row instead of adding 9.
        /// </summary>
        private void GeneratePage(int PageNum)
        {
            if (DataSource != null)
            {
                int FirstRecordIndex = (PageNum - 1) * DATAPAGESIZE;
                int LastRecordIndex;
                if (PageNum != this.Pages)
                {
                    // A page number above the page count also ends at the last row rather than at
                    // a full page.
                    if (PageNum > this.Pages)
                    {
                        LastRecordIndex = DataSource.Rows.Count - 1;
                    }
                    else
                    {
                        LastRecordIndex = FirstRecordIndex + (DATAPAGESIZE - 1);
                    }
                }
                else
                {
                    LastRecordIndex = DataSource.Rows.Count - 1;
                }
                this.SetIMGDisplay();
                System.Data.DataTable dt = DataSource;
                // Clearing is needed because a postback draws the table twice, once in Page_Load
                // and again in the navigation handler, and without it the rows would pile up.
                this.AutoGenTable.Rows.Clear();

                // Computed once so the header and every row agree on whether the name column is
                // there.
                bool isContaintEmField = this.IsContaintEmField();
                this.GenerateColumns(isContaintEmField);
                for (int i = FirstRecordIndex; i <= LastRecordIndex; i++)
                {
                    this.GenerateRow(dt.Rows[i], i + 1, isContaintEmField);
                }
            }
        }

        /// <summary>
        /// Copies one page of rows into a new table; Clone copies only the columns, and the window
        /// always spans DATAPAGESIZE indices, for example page 2 covers 10 to 19.
        /// </summary>
        private DataTable GeneratePageDataSource(int PageNum)
        {
            if (DataSource != null)
            {
                int FirstRecordIndex = (PageNum - 1) * DATAPAGESIZE;
                int LastRecordIndex = FirstRecordIndex + (DATAPAGESIZE - 1);
                System.Data.DataTable dtSource = DataSource;
                System.Data.DataTable dtTarget = dtSource.Clone();
                for (int i = FirstRecordIndex; i <= LastRecordIndex; i++)
                {
                    dtTarget.Rows.Add((DataRow)(dtSource.Rows[i]));
                }

                return dtTarget;
            }
            return new DataTable();
        }

        #region 判断字段集合中是否包含在编类别字段
        /// <summary>
        /// 判断字段集是否在编类别字段
        /// </summary>
        /// <returns>字段集合中是否包含在编类别字段</returns>
        private bool IsContaintEmField()
        {
            // Linear search of the schema for one fixed field ID. A true result drops the name
            // column from the grid and moves Save's first field cell from index 4 to index 3.
            bool found = false;

            Guid emFieldId = new Guid("CB25FACB-5849-47AB-8142-CDD91F1FA3A3");
            for (int index = 0; index < this.DataSourceSchema.Count; index++)
            {
                if (this.DataSourceSchema[index].ID.Equals(emFieldId))
                {
                    found = true;
                    break;
                }
            }

            return found;
        }
        #endregion
        #region 数据保存相关
        /// <summary>
        /// Save returns true when at least one row failed, so b selects the failure text. If
        /// nothing put a message in errorMsg, a generic required-fields message is added so the
        /// details area is never empty.
        /// </summary>
        private void lb_Save_OnClick(object sender, System.EventArgs e)
        {
            bool b = Save();
            string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
            string info = "";

            if (b)
            {
                info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                if (errorMsg.ToString().Length == 0)
                {
                    errorMsg.Append(HRResource.GetResource(" 某些必填项没有填写完全，此类员工信息保存不成功！ ", "009019031494") + "\n");
                }
            }
            else
            {
                info = HRResource.GetResource("职员信息批维护操作成功！", "009019031534");
            }

            // The new Guid key keeps this script block from clashing with any other block
            // registered in the same request.
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
            // Redraws the grid from the data source that Save has just reloaded, so the page shows
            // what is stored rather than what was typed.
            this.Refresh();
        }


        //追加 行号可用
        private bool Save()
        {
            // An empty table counts as success; a table holding only the header also ends with no
            // errors because the loop body never runs.
            if (this.AutoGenTable.Rows.Count <= 0)
            {
                return false;
            }

            bool HaveError = false;//是否有保存失败的数据
            errorMsg = new StringBuilder("");
            String strAllNoSyn = string.Empty; //没有同步过来的人的名字
            int index;

            for (index = 1; index < this.AutoGenTable.Rows.Count; index++)//索引从1开始是因为表头也占据一行..
            {
             
                // _rowNum is the zero-based row within the page and is read by IsValidValue to
                // index oldemptype. It matches GenerateRow's slot: the third data row (index 3)
                // gives _rowNum 2, and its position 23 gives (23 - 1) % 10 = 2.
                _rowNum = index - 1;
             
                TableRow tableRow = this.AutoGenTable.Rows[index];

                Guid id = new Guid(tableRow.Cells[0].ID);
                Guid modifyUnitId = System.Guid.Empty;
                // The first field cell sits after the fixed columns: 4 with the name column, 3
                // without it.
                int fieldsIndex = 4;
                if (this.IsContaintEmField())
                {
                    fieldsIndex = 3;
                }

                System.Collections.ArrayList varparms = new ArrayList();
                int schemaIndex = 0;
                // Cells and schema entries are walked with separate counters because the skipped
                // field has no cell. With schema [A, skipped, B] and cells [A, B], the second cell
                // finds schema index 1 skipped and takes index 2.
                for (int cellIndex = fieldsIndex; cellIndex < tableRow.Cells.Count; cellIndex++)
                {
                    TableField tableField = (TableField)(this.DataSourceSchema[schemaIndex++]);
                    if (tableField.ID.ToString().ToUpper() == "C5D5AEE2-56A5-4607-901D-33A1383E64B9")
                    {
                        tableField = (TableField)(this.DataSourceSchema[schemaIndex++]); // 职员类别没有对应的单元格
                    }
                    // Rebuilt the same way as in GenerateRow so the control IDs match.
                    String ctrlID = id.ToString() + tableField.ID.ToString();

                    Object value;
                    // The posted value is the ID in the hidden input, not the text shown in the
                    // read-only box.
                    if (tableField.ID.ToString().Trim().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")//职称 需要单独处理
                    {
                        string imgspeciality = id.ToString() +
                                                    "_SpecialityID";

                        HtmlInputHidden htmlInput = (HtmlInputHidden)(this.FindControl(imgspeciality));
                        value = htmlInput.Value;
                    }
                    else if (tableField.ID.ToString().Trim().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")//员工隶属  需要单独处理
                    {
                        // A non-empty hidden value becomes modifyUnitId and is applied only if the
                        // row saves; the field's own value is still read from its text box.
                        string imgEmployee = id.ToString() +
                                                    "_EmployeeID";
                        HtmlInputHidden htmlInput = (HtmlInputHidden)(this.FindControl(imgEmployee));
                        if(htmlInput.Value!="" && htmlInput.Value!=null)
                        {
                            modifyUnitId= new Guid(htmlInput.Value);
                        }
                        value = ControlUtils.GetValue(this.AutoGenTable, ctrlID, tableField.DataType);
                    }
                    else if (tableField.InputControlType.ToString().ToLower().Trim() == "f7")
                    {
                        // F7 values are read from the hidden input named "hdF7Return_" plus the
                        // control ID.
                        string hdF7 = "hdF7Return_" + ctrlID;
                        value = ((HtmlInputHidden)(this.FindControl(hdF7))).Value;
                    }
                    else
                    {
                        value = ControlUtils.GetValue(this.AutoGenTable, ctrlID, tableField.DataType);
                    }
                    FieldValue fieldValue = new FieldValue(tableField, value);
                    varparms.Add(fieldValue);
                }
                ControlUtils controlUtils = new ControlUtils();

                // A true return marks this row as failed; the page passes itself so the
                // IControlUtils callback can be used during processing.
                if (controlUtils.IntegrationProcess(varparms, id, this))
                {
                    HaveError = true;
                   
                }
                else
                {
                    // The employment unit is updated only after a successful save and only when
                    // the picker supplied a unit.
                    if (modifyUnitId != System.Guid.Empty)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.UpdateEmploymentUnitID(id, modifyUnitId);
                    }

                    // If creating the sync job throws, continue moves on to the next row, so that
                    // row gets no log entry.
                    try
                    {
                        Employee.CreatePaSyncJobForModify(id, System.DateTime.Now);
                    }
                    catch
                    {
                        continue;
                    }
                }

                //记录日志
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(id);
                // Rows that failed IntegrationProcess also reach this log call.
                LogProxy.Info("HRC00007", String.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), emp.Name, emp.Code));
                
            }

            this.hdSalarySyn.Value = strAllNoSyn;
            this.ltInfo.Text = "window_info();";

             
            //重新加载维护界面,无论保存成功与否,数据源才是真正的数据,为了让界面上的与数据源相统一
            if (!IsFromRedeploy)
            {
                // The normal path reloads with the filter that lbFilter_OnClick stored as
                // BatchSql; the redeploy path repeats InitPage's load by employee list. Either way
                // the session table is replaced before the caller redraws.
                EmployeeBatchXmlDoc employeeBatchXmlDoc = new EmployeeBatchXmlDoc();
                employeeBatchXmlDoc.GetDataSourceByFilter(Session["BatchSql"].ToString());
            }
            else
            {
                Guid UserID = WebUtils.CurrentEmployee.ID;
                EmployeeBatchXmlDoc employeeBatchXmlDoc = new EmployeeBatchXmlDoc();
                String LoadEmpID = Session["LoadEmpID"].ToString();
                string filter = "";
                if (LoadEmpID != string.Empty)
                {
                    filter = "v_EmployeeBatch.EM_ID IN('" + LoadEmpID.Replace("'", "''").Replace(",", "','") + "')";
                }
                string IsHasField = employeeBatchXmlDoc.InitDataSource(UserID, filter);
                if (IsHasField == "nofield")
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("没有可以维护的字段，请与管理员联系！", "009019031507") + "');" + "window.close();";

                }
            }

            // True means at least one row failed to save.
            return HaveError;
        }
        #endregion
        #region 控件的事件相关代码
        /// <summary>
        /// Runs only when the client has put something in hdSql. The stored report filter then
        /// replaces that value and is kept as BatchSql, so Save can later reload with the same
        /// filter.
        /// </summary>
        private void lbFilter_OnClick(object sender, System.EventArgs e)
        {
            if (this.hdSql.Value == null || this.hdSql.Value == string.Empty) return;
            this.hdSql.Value = Convert.ToString(this.Session["ReportFilter:YGPCX"]);
            this.Session["BatchSql"] = this.hdSql.Value;

            if (this.Session["BatchSelectedMultiTable"] != null && this.Session["BatchSelectedMultiTable"].ToString() != string.Empty)
            {
                // With multi-table selection the part before the first '$' becomes
                // BatchAdvanceSql, for example "X$Y" gives "X".
                string[] tmp = this.hdSql.Value.Split('$');
                if (tmp.Length > 0)
                {
                    this.Session["BatchAdvanceSql"] = tmp[0];
                }
                else
                {
                    this.Session["BatchAdvanceSql"] = null;
                }
            }
            else
            {
                this.Session["BatchAdvanceSql"] = null;
            }

            EmployeeBatchXmlDoc employeeBatchXmlDoc = new EmployeeBatchXmlDoc();
            // Loads the filtered rows and then rebuilds the grid from page 1.
            employeeBatchXmlDoc.GetDataSourceByFilter(this.hdSql.Value);
            this.Init_Table();
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Table()
        {
            // GenerateParameters sets page 1 before FirstPage draws it; FirstPage is called with
            // null arguments and, if auto-save is checked, first runs Save over whatever rows
            // AutoGenTable holds now.
            this.GenerateParameters();
            this.FirstPage(null, null);

            if (this.DataSource != null && this.DataSource.Rows.Count > 0)
            {
                this.First.Style.Add("display", "block");
                this.Previous.Style.Add("display", "block");
                this.Next.Style.Add("display", "block");
                this.Last.Style.Add("display", "block");
                this.txtChangePageIndex.Style.Add("display", "block");
                this.Ok.Style.Add("display", "block");
            }
            // Any value other than "true" lets the next postback's Page_Load rebuild the grid.
            this.filterReturn.Value = "none";
            this.SetIMGDisplay();
        }

        #endregion


        #region IControlUtils 成员
        /// <summary>
        /// Per-request copy of the values drawn for the field checked through emTypefieldId, one
        /// slot per row on the page, filled by GenerateRow and read by IsValidValue through
        /// _rowNum.
        /// </summary>
        protected string[] oldemptype;

        /// <summary>
        /// 根据字段存储的值来判断修改是否合法
        /// </summary>
        /// <param name="fieldValueList">字段实体</param>
        /// <param name="emId">员工的Id</param>
        /// <returns>是否合法</returns>
        public bool IsValidValue(System.Collections.ArrayList fieldValueList, System.Guid emId)
        {
            // Validates one employee's posted field values. It returns false after adding a
            // message to errorMsg at the first rule that fails, and true when all pass.
            // DateTime.MinValue stands for "not supplied" for every date, and each date is parsed
            // from the value's string form with DateTime.Parse.
            Guid enterMinDateFieldId = new Guid("0314703F-843C-46F1-8887-DF363372523A");	//担任本职位日期
            DateTime enterMinDate = DateTime.MinValue;

            Guid regularDateFieldId = new Guid("C5187708-EDE6-4130-94F1-558B980DC906");	//转正日期
            DateTime regularDate = DateTime.MinValue;

            Guid enterCompanyDateFieldId = new Guid("8762B980-A695-4C87-8BF3-B21060D8C920");		//入司日期
            DateTime enterCompanyDate = DateTime.MinValue;

            Guid idCardFieldId = new Guid("B6A68988-EC02-4397-A650-1FA54F4DBEB4");	//身份证号码
            bool isContaintIDCardField = false;
            string IDCard = "";

            Guid codeFieldId = new Guid("E4CF25D5-BE8E-44F5-B171-73E938735E8A");		//员工编码
            bool isContaintCode = false;
            string code = "";

            Guid emTypefieldId = new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16");	//员工类别
            string emType = "";

            Guid passportFieldId = new Guid("DA7DC23B-441F-493E-AA4D-B51BAD2E784D");		//护照号码
            bool isContaintPassPort = false;
            string passport = "";

            Guid enterGroupDateFieldId = new Guid("44879B49-3073-4331-B6AD-02777D27C211");		//加入集团日期
            DateTime enterGroupDate = DateTime.MinValue;

            Guid reEnterGroupDateFieldId = new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799");		//再次加入集团日期
            DateTime reEnterGroupDate = DateTime.MinValue;

            Guid intoDepartmenDateFieldId = new Guid("C1647046-78CA-48D8-9DFA-08C88776E1B1");		//加入部门日期
            DateTime intoDepartmenDate = DateTime.MinValue;

            /////////////////////////////////////////////////
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo emp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(emId);
            // The stored employee gives the name and code used in messages and the fallback dates
            // used further down.
            Position empPos = emp.PrimaryPosition;
            String empName = emp.Name;
            String empCode = emp.Code;
            // Each value is tested against every field ID with separate ifs, so the list can
            // arrive in any order; only the re-enter-group fallback depends on that order.
            foreach (FieldValue fieddValue in fieldValueList)
            {
                if (fieddValue.Field.ID.Equals(enterGroupDateFieldId))
                {
                    // For each of the four required dates (group, company, department, position),
                    // a null value fails the row at once.
                    if (fieddValue.Value != null)
                    {
                        enterGroupDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                    else
                    {
                        this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入集团日期不能为空！", "009019031537"), empCode, empName) + "\n");
                        return false;
                    }
                }
                if (fieddValue.Field.ID.Equals(enterCompanyDateFieldId))
                {
                    if (fieddValue.Value != null)
                    {
                        enterCompanyDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                    else
                    {
                        this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入司日期不能为空！", "009019031536"), empCode, empName) + "\n");
                        return false;
                    }
                }
                if (fieddValue.Field.ID.Equals(intoDepartmenDateFieldId))
                {
                    if (fieddValue.Value != null)
                    {
                        intoDepartmenDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                    else
                    {
                        this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入本部门日期不能为空！", "009019031538"), empCode, empName) + "\n");
                        return false;
                    }
                }
                if (fieddValue.Field.ID.Equals(enterMinDateFieldId))
                {
                    if (fieddValue.Value != null)
                    {
                        enterMinDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                    else
                    {
                        this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的担任本职位日期不能为空！", "009019031539"), empCode, empName) + "\n");
                        return false;
                    }
                }
                if (fieddValue.Field.ID.Equals(reEnterGroupDateFieldId)//再次加入集团日期
                )
                {
                    // Fallback order: the posted value, then the group date if its field came
                    // earlier in the list, then the stored EnterGroupDate. If the re-enter field
                    // comes before the group field, the stored date is used even when a new group
                    // date is posted.
                    if (fieddValue.Value != null)
                    {
                        reEnterGroupDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                    else if (enterGroupDate != DateTime.MinValue)
                    {
                        reEnterGroupDate = enterGroupDate;
                    }
                    else
                    {
                        reEnterGroupDate = emp.EnterGroupDate;
                    }
                }

                if (fieddValue.Field.ID.Equals(regularDateFieldId)//转正日期
                )
                {
                    // A null value leaves MinValue, which is later replaced by the stored
                    // InDueDate.
                    if (fieddValue.Value != null)
                    {
                        regularDate = DateTime.Parse(fieddValue.Value.ToString());
                    }
                }
                if (fieddValue.Field.ID.Equals(idCardFieldId))//身份证号码
                {
                    // The certificate and code flags are set for any non-null value, an empty
                    // string included, so the checks further down still run for an empty value.
                    if (fieddValue.Value != null)
                    {
                        isContaintIDCardField = true;
                        IDCard = fieddValue.Value.ToString();
                    }
                }
                if (fieddValue.Field.ID.Equals(codeFieldId))//员工编码
                {
                    if (fieddValue.Value != null)
                    {
                        isContaintCode = true;
                        code = fieddValue.Value.ToString();
                    }
                }
                if (fieddValue.Field.ID.Equals(passportFieldId))//护照号码
                {
                    if (fieddValue.Value != null)
                    {
                        isContaintPassPort = true;
                        passport = fieddValue.Value.ToString();
                    }
                }
                if (fieddValue.Field.ID.Equals(emTypefieldId))//员工类别
                {
                    if (fieddValue.Value != null)
                    {
                        // The posted type is checked against the value drawn for the same row. A
                        // missing original fails, and a non-empty string from
                        // IsEnableToChangeEmpTypeToInPosNumType means the change was refused.
                        emType = fieddValue.Value.ToString();
                        //在编类别配置的校验
                        Employee employee = new Employee(emId);
                        Position pos = employee.PrimaryPosition;
                        Guid posId = pos.ID;
                        if (this.oldemptype[_rowNum] == null || this.oldemptype[_rowNum] == "")
                        {
                            errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的员工类别初始数据为空,数据不合法,此职员信息保存失败.", "009019031517"), empCode, empName) + "\n");
                            return false;
                        }
                        string strbool = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.IsEnableToChangeEmpTypeToInPosNumType(posId, emType, this.oldemptype[_rowNum]);
                        if (strbool != "")
                        {
                            errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的员工类别为在编类别，会导致职位编制超编", "009019031496"), empCode, empName) + "\n");
                            return false;
                        }
                    }
                }
            }

            // When none of these six items was posted, all later date and uniqueness checks are
            // skipped, including the group, re-enter and department date checks.
            if (enterMinDate == DateTime.MinValue && regularDate == DateTime.MinValue && enterCompanyDate == DateTime.MinValue && !isContaintIDCardField && !isContaintCode && !isContaintPassPort)//校验人事状态不需处理的时候..
            {
                return true;
            }

            //取出该员工的最小入职日期
            string sqlemployee = @"select InPositionDate,DimissionDate from Wf_biz_InPositionInfo 
                              where EM_ID= ? And 
                                DimissionDate is not null AND IsPrimary = 1 
                                and positionid <> (SELECT TOP 1 POSITIONID FROM ORG_POSITION_EMPLOYEE 
                                WHERE EMID=? AND 
                                ISPRIMARY=1)
                                order by InPositionDate,DimissionDate ";

            // The query returns the start and leave dates of earlier primary positions that have a
            // leave date, leaving out the current primary position, ordered by start date and then
            // leave date; both placeholders are bound to the same employee ID.
            IDbDataParameter[] parms = new IDbDataParameter[] {
						    DbUtils.MakeGuidInParam("", emId),
                            DbUtils.MakeGuidInParam("", emId)
					    };
            DataTable minEnterDate;
            DbUtils.RunSelectCommand(sqlemployee, out minEnterDate, parms);
            DateTime dbMinEnterDate = DateTime.MinValue;
            // Row 0 holds the earliest historical start; with no history the value stays MinValue
            // and the next check is skipped.
            if (minEnterDate.Rows.Count > 0)
            {
                dbMinEnterDate = DateTime.Parse(minEnterDate.Rows[0][0].ToString());
            }
            //如果加入集团日期在历史最小入职日期之后则报错
            if (dbMinEnterDate != DateTime.MinValue && DateTime.Compare(enterGroupDate, dbMinEnterDate) > 0)
            {
                this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的历史最小入职日期在加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031518"), empCode, empName) + "\n");
                return false;
            }
            // 上一份工作的离职日期
            DateTime lastTime = DateTime.MinValue;
            // The leave date of the last row, the position with the latest start, becomes the
            // lower bound for the new start date.
            if (minEnterDate.Rows.Count > 0 && minEnterDate.Rows[minEnterDate.Rows.Count - 1][1] != System.DBNull.Value)
            {
                lastTime = DateTime.Parse(minEnterDate.Rows[minEnterDate.Rows.Count - 1][1].ToString());

            }
            if (enterMinDate != DateTime.MinValue || regularDate != DateTime.MinValue || enterCompanyDate != DateTime.MinValue)
            {
                // Missing dates are filled from the stored employee so a partial edit is still
                // compared with the full set, for example a new company date alone is checked
                // against the stored position start date.
                if (enterMinDate == DateTime.MinValue)
                {
                    enterMinDate = emp.InPositionDate;
                }

                if (regularDate == DateTime.MinValue)
                {
                    regularDate = emp.InDueDate;
                }

                if (enterCompanyDate == DateTime.MinValue)
                {
                    enterCompanyDate = emp.EnterDate;
                }

                // Each of these comparisons runs only when both dates are real (not MinValue).
                if (DateTime.Compare(enterMinDate, enterCompanyDate) < 0 && enterMinDate != DateTime.MinValue && enterCompanyDate != DateTime.MinValue)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在入司日期之前,数据不合法,此职员信息保存失败.", "009019031513"), empCode, empName) + "\n");
                    return false;
                }

                if (lastTime != DateTime.MinValue && enterMinDate != DateTime.MinValue && DateTime.Compare(enterMinDate, lastTime) < 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期小于其上一个职位的离职日期,数据不合法,此职员信息保存失败.", "009019031515"), empCode, empName) + "\n");
                    return false;
                }

                if (DateTime.Compare(enterGroupDate, regularDate) > 0 && enterGroupDate != DateTime.MinValue && regularDate != DateTime.MinValue)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的转正日期在入集团日期之前,数据不合法,此职员信息保存失败.", "009019031516"), empCode, empName) + "\n");
                    return false;
                }
            }

            // Checks that the re-enter date is not before the group date.
            if (reEnterGroupDate != DateTime.MinValue && DateTime.Compare(enterGroupDate, reEnterGroupDate) > 0)
            {
                this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的再次加入集团日期在加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031519"), empCode, empName) + "\n");
                return false;
            }

            // The company date may not precede either group date.
            if (enterCompanyDate != DateTime.MinValue)
            {
                if (DateTime.Compare(enterGroupDate, enterCompanyDate) > 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入公司日期在加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031520"), empCode, empName) + "\n");
                    return false;
                }

                if (DateTime.Compare(reEnterGroupDate, enterCompanyDate) > 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入公司日期在再次加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031521"), empCode, empName) + "\n");
                    return false;
                }
            }

            // The department date may not precede the group, re-enter or company dates.
            if (intoDepartmenDate != DateTime.MinValue)
            {
                if (DateTime.Compare(enterGroupDate, intoDepartmenDate) > 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031522"), empCode, empName) + "\n");
                    return false;
                }

                if (DateTime.Compare(reEnterGroupDate, intoDepartmenDate) > 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在再次加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031523"), empCode, empName) + "\n");
                    return false;
                }

                if (DateTime.Compare(enterCompanyDate, intoDepartmenDate) > 0)
                {
                    this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在加入公司日期之前,数据不合法,此职员信息保存失败.", "009019031524"), empCode, empName) + "\n");
                    return false;
                }
            }

	            if (enterMinDate != DateTime.MinValue)
	            {
		            // The position start date must not precede the group, re-enter, company or
		            // department dates; comparisons against MinValue always pass.
		            if (DateTime.Compare(enterMinDate, enterGroupDate) < 0)
		            {
			            this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031525"), empCode, empName) + "\n");
                        return false;
		            }
		            if (DateTime.Compare(enterMinDate, reEnterGroupDate) < 0)
		            {
			            this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在再次加入集团日期之前,数据不合法,此职员信息保存失败.", "009019031526"), empCode, empName) + "\n");
                        return false;
		            }
		            if (DateTime.Compare(enterMinDate, enterCompanyDate) < 0)
		            {
			            this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入公司日期之前,数据不合法,此职员信息保存失败.", "009019031527"), empCode, empName) + "\n");
                        return false;
		            }
		            if (DateTime.Compare(enterMinDate, intoDepartmenDate) < 0)
		            {
			            this.errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入部门日期之前,数据不合法,此职员信息保存失败.", "009019031528"), empCode, empName) + "\n");
                        return false;
		            }
	            }

            //身份证号码校验 
	            if (isContaintIDCardField)
	            {
		            //校验是否已经存在
		            if (emp.IDCardID.ToUpper() != IDCard.ToUpper())
		            {
			            // The duplicate lookup runs only when the number differs from the stored
			            // one (case-insensitive) and fails when another employee already holds it.
			            Employee emByIDCard2 = Employee.GetEmployeeIDCard(IDCard);

			            if (emByIDCard2 != null && emByIDCard2.ID != emId )
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的身份证号码已经存在", "009019031497"), empCode, empName) + "\n");
                            return false;
			            }
		            }

		            // An empty number is refused only when the ID card is this employee's unique
		            // certificate.
		            if (IDCard.Length == 0 && emp.UniqueCertificateClass == (int)UniqueCertificateClass.IDCard)
		            {
			            errorMsg.Append(String.Format(HRResource.GetResource("{0}的身份证号码是唯一标识，不能为空！", "009019031531"), emp.Name));
			            return false;
		            }
		
                    //类型校验
	            	 string IDCardNo = IDCard;
	            
		            if (IDCard.Length != 0)
		            {
			            // A leading digit 1 to 9 followed by 14 digits (15 characters), 17 digits,
			            // or 16 digits and x or X (18 characters).
			            Regex regEx = new Regex(@"^[1-9](\d{17,17}|\d{14,14}|\d{16,16}x|\d{16,16}X)$");
			
			            if (!regEx.IsMatch(IDCardNo))
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的身份证号码输入有误！", "009019031535"), empCode, empName) + "\n");
                            return false;
			            }
			
			            int birthYear = 0;
			            int birthMonth = 0;
			            int birtheDay = 0;
			
			            // A 15-character number has month and day at offsets 8 and 10; an
			            // 18-character one has the year at offset 6, then month and day, so
			            // characters 7 to 14 reading 19900307 give year 1990, month 3, day 7.
			            if (IDCardNo.Length == 15)
			            {
				            birthMonth = Convert.ToInt32(IDCardNo.Substring(8, 2));
				            birtheDay = Convert.ToInt32(IDCardNo.Substring(10, 2));
			            }
		
			            if (IDCardNo.Length == 18)
			            {
				            birthMonth = Convert.ToInt32(IDCardNo.Substring(10, 2));
				            birtheDay = Convert.ToInt32(IDCardNo.Substring(12, 2));
				            birthYear = Convert.ToInt32(IDCardNo.Substring(6, 4));
				            if (birthYear < 1900)
				            {
					            errorMsg.Append(String.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的身份证号码输入有误！", "009019031535"), empCode, empName) + "\n");
                                return false;
				            }
			            }
	
			            // Only the ranges 1 to 12 and 1 to 31 are checked, not the number of days
			            // in each month.
			            if (birthMonth > 12 || birtheDay > 31 || birthMonth == 0 || birtheDay == 0)
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的身份证号码输入有误！", "009019031535"), empCode, empName) + "\n");
                            return false;
			            }
		            }
	            }
	
	            if (isContaintPassPort)
	            {
		            // A non-empty passport fails if another employee holds it; an empty one fails
		            // only when the passport is this employee's unique certificate.
		            if (passport.Length != 0)
		            {
			            //校验是否已经存在
			            Employee emByPassport = Employee.GetEmployeePassport(passport);
			            if (emByPassport != null && emByPassport.ID != emId )
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("护照号码({0})已经被({1})占有，{2}的护照号码保存失败！", "009019031498"), passport, emByPassport.Name, emp.Name) + "\n");
                            return false;
			            }
		            }
		            else if (emp.UniqueCertificateClass == (int)UniqueCertificateClass.PassPort)
		            {
			            errorMsg.Append(String.Format(HRResource.GetResource("{0}的护照号码是唯一标识，不能为空！", "009019031532"), emp.Name));
			            return false;
		            }
	            }

            //职员编码校验
	            if (isContaintCode && code != "")
	            {
		            // A changed code (case-insensitive) must be unused; an unchanged code is
		            // checked by count instead.
		            if (emp.Code.ToUpper() != code.ToUpper())
		            {
			            if (!EmployeeCoding.CheckCodeAlone(code))
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("职员[{0}]的员工编码({1})已经存在", "009019031501"), empName, code) + "\n");
                            return false;
			            }
		            }
		            else
		            {
			            //当没有改变的时候这里返回的时候系统中已经有一条记录了，故当有的时候要有代码查出的一条.
			            if (EmployeeCoding.GetCodeCount(code) > 1)
			            {
				            errorMsg.Append(String.Format(HRResource.GetResource("职员[{0}]的员工编码({1})已经存在", "009019031501"), empName, code) + "\n");
                            return false;
			            }
		            }
	            }

	            return true;

        }

        #endregion

        /// <summary>
        /// 首页
        /// </summary>
        protected void FirstPage(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // With auto-save on, the current page is saved before leaving it; unlike
            // lb_Save_OnClick, a dialog appears only when some row failed.
            if (this.cbxAutoSave.Checked)
            {
                bool b = Save();
                string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                string info = "";

                if (b)
                {
                    info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                    if (errorMsg.ToString().Length == 0)
                    {
                        errorMsg.Append(HRResource.GetResource(" 某些必填项没有填写完全，此类员工信息保存不成功！ ", "009019031494") + "\n");
                    }
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
                }
            }
            this.CurrentPageNumber = 1;
            this.GeneratePage(this.CurrentPageNumber);
        }
        /// <summary>
        /// 末页
        /// </summary>
        protected void LastPage(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.cbxAutoSave.Checked)
            {
                bool b = Save();
                string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                string info = "";

                if (b)
                {
                    info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                    if (errorMsg.ToString().Length == 0)
                    {
                        errorMsg.Append(HRResource.GetResource(" 某些必填项没有填写完全，此类员工信息保存不成功！ ", "009019031494") + "\n");
                    }
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
                }
            }
            // Jumps to the last page using the count stored by GenerateParameters.
            this.CurrentPageNumber = this.Pages;
            this.GeneratePage(this.CurrentPageNumber);
        }

        /// <summary>
        /// 上页
        /// </summary>
        protected void GoToPreviousPage(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.cbxAutoSave.Checked)
            {
                bool b = Save();
                string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                string info = "";

                if (b)
                {
                    info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                    if (errorMsg.ToString().Length == 0)
                    {
                        errorMsg.Append(HRResource.GetResource(" 某些必填项没有填写完全，此类员工信息保存不成功！ ", "009019031494") + "\n");
                    }
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
                }
            }
            // Page 1 stays on page 1 instead of going to 0.
            this.CurrentPageNumber = (this.CurrentPageNumber == 1) ? this.CurrentPageNumber : this.CurrentPageNumber - 1;
            this.GeneratePage(this.CurrentPageNumber);
        }

        /// <summary>
        /// 下页
        /// </summary>
        protected void NextPage(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.cbxAutoSave.Checked)
            {
                bool b = Save();
                string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                string info = "";

                if (b)
                {
                    info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                    if (errorMsg.ToString().Length == 0)
                    {
                        errorMsg.Append(HRResource.GetResource(" 某些必填项没有填写完全，此类员工信息保存不成功！ ", "009019031494") + "\n");
                    }

                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
                }
            }

            // On the last page the number stays the same.
            this.CurrentPageNumber = (this.CurrentPageNumber == this.Pages) ? this.CurrentPageNumber : this.CurrentPageNumber + 1;
            this.GeneratePage(this.CurrentPageNumber);
        }
        /// <summary>
        /// 跳转页
        /// </summary>
        protected void OkSelectedPage(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Passes the typed page text to SelectedPage.
            this.SelectedPage(this.txtChangePageIndex.Text);
        }
        private void SelectedPage(string selectedPageIndex)
        {
            // Auto-save runs before the jump. The text may be "3" or "3/7", in which case the part
            // before the slash is used, and the result is clamped to 1..Pages, so "9/7" with 7
            // pages gives 7 and "0" gives 1.
            this.SaveData();
            try
            {
                if (selectedPageIndex.IndexOf('/') >= 0)
                {
                    string[] tmp = selectedPageIndex.Split('/');
                    if (tmp.Length > 0)
                    {
                        int selIndex = int.Parse(tmp[0]);

                        if (selIndex < 1)
                        {
                            this.CurrentPageNumber = 1;
                        }
                        else if (selIndex > this.Pages)
                        {
                            this.CurrentPageNumber = this.Pages;
                        }
                        else
                        {
                            this.CurrentPageNumber = selIndex;
                        }
                        this.GeneratePage(this.CurrentPageNumber);
                    }
                }
                else if (selectedPageIndex.Trim() != string.Empty)
                {
                    int selIndex = int.Parse(selectedPageIndex);

                    if (selIndex < 1)
                    {
                        this.CurrentPageNumber = 1;
                    }
                    else if (selIndex > this.Pages)
                    {
                        this.CurrentPageNumber = this.Pages;
                    }
                    else
                    {
                        this.CurrentPageNumber = selIndex;
                    }
                    this.GeneratePage(this.CurrentPageNumber);
                }
            }
            catch
            {
                // Text that does not parse keeps the current page and redraws it; blank text
                // without a slash does nothing here, since Page_Load has already redrawn the page.
                this.GeneratePage(this.CurrentPageNumber);
            }
        }
        private void SaveData()
        {
            // The same auto-save as the paging handlers, except that an empty errorMsg gets no
            // generic message.
            if (this.cbxAutoSave.Checked)
            {
                bool b = Save();
                string title = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                string info = "";

                if (b)
                {
                    info = HRResource.GetResource("职员信息批维护中部分数据保存失败，详情请查看高级信息！", "009019031530");
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, info, errorMsg.ToString()));
                }
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent has to run before base.OnInit so the Load and click handlers are
            // attached in time for this request.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            this.img_FirstPage.Click += new ImageClickEventHandler(this.FirstPage);
            this.img_LastPage.Click += new ImageClickEventHandler(this.LastPage);
            this.img_Previous.Click += new ImageClickEventHandler(this.GoToPreviousPage);
            this.img_Next.Click += new ImageClickEventHandler(this.NextPage);
            this.lb_Save.Click += new EventHandler(this.lb_Save_OnClick);
            this.lbFilter.Click += new EventHandler(this.lbFilter_OnClick);
            this.img_Ok.Click += new ImageClickEventHandler(this.OkSelectedPage);
        }

        #endregion

        /// <summary>
        /// Rebuilt from session data on every request; row 0 is the header and each later row is
        /// one employee.
        /// </summary>
        protected System.Web.UI.WebControls.Table AutoGenTable;
        protected System.Web.UI.WebControls.ImageButton img_FirstPage, img_Previous, img_Next, img_LastPage, img_Ok;

        /// <summary>
        /// Cells around the paging controls, shown only when the data source has rows.
        /// </summary>
        protected System.Web.UI.WebControls.TableCell First, Previous, Next, Last, ChangePageIndex, Ok;
        /// <summary>
        /// Set on the client; lbFilter_OnClick does nothing while it is empty and then overwrites
        /// it with the session filter.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSql;
        /// <summary>
        /// "true" stops Page_Load from rebuilding the grid on that postback; Init_Table sets it
        /// back to "none".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden filterReturn;
        protected System.Web.UI.WebControls.LinkButton lb_Save;
        protected System.Web.UI.WebControls.LinkButton lbFilter;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltInfo;
        /// <summary>
        /// When checked, every paging action saves the current page before moving.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbxAutoSave;
        /// <summary>
        /// Cleared in Page_Load and again at the start of Save; IsValidValue appends one line per
        /// failed employee, and the text is shown in the result dialog.
        /// </summary>
        private System.Text.StringBuilder errorMsg;
        /// <summary>
        /// Reset to empty on every load and set from Save's list of unsynchronised names.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySynSucess;
        protected System.Web.UI.WebControls.TextBox txtChangePageIndex;
    }
}
