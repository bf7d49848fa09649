/*
 * Lets a user map workflow leave types to attendance items, filter which confirmed leave records
 * to take, and push them into attendance, saving these choices as named "solutions" per owner.
 * Page_Load rebuilds both tables on every request: MainTable holds the mappings and SqlCondition
 * holds five fixed filter rows. The click handlers read the user's picks back through GetMaps and
 * GetConditions, which find controls by row and cell position, so the build order and these reads
 * must stay in step. A saved solution keeps its conditions as one '~'/'@' delimited string plus
 * one mapping row per mapped leave type, and choosing it in the list pushes both back into the
 * controls. Date picker values are carried across postbacks through hidden inputs and script
 * written into the ltscript literals.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Pair = System.Web.UI.Pair;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.Attendance
{
    public class SynchronizeConfirm : Kingdee.HR.Base.KDBasePage
    {

        /// <summary>
        /// One filter row taken from SqlCondition: the column name, an operator from BuildTimeList
        /// or BuildList, the raw value, and the joining word ("and"/"or", or "NULL" for the
        /// organisation row). It is serialised as Field@CompareSymbol@Value@Join in
        /// lbSaveSolution_onclick and parsed back in GenerateSqlCondition(Guid), so none of the
        /// four parts may hold '@' or '~'.
        /// </summary>
        private class Condition
        {
            public string Field = string.Empty;
            public string CompareSymbol = string.Empty;
            public string Value = string.Empty;
            public string Join = string.Empty;
        }
        /// <summary>
        /// Permission code string for the page's fixed function ID, recalculated on every load;
        /// lbSure_Click gets the array form of the same ID's code separately.
        /// </summary>
        protected string RangesCode;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbSaveSolution;
        protected System.Web.UI.WebControls.LinkButton lbDeleteSolution;
        protected System.Web.UI.WebControls.TextBox solutionName;
        /// <summary>
        /// ltscript, ltscript1–3 and returnMessage carry client script for the current response
        /// only; Page_Load blanks them first so script from an earlier postback is never run again.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal returnMessage;
        protected System.Web.UI.WebControls.Literal ltscript1;
        protected System.Web.UI.WebControls.Literal ltscript2;
        protected System.Web.UI.WebControls.Literal ltscript3;
        protected System.Web.UI.WebControls.Label message;
        protected System.Web.UI.WebControls.Literal title;
        protected System.Web.UI.WebControls.Table MainTable;
        protected System.Web.UI.WebControls.Table SqlCondition;
        /// <summary>
        /// Solution picker: the first item is blank with value "NULL", which every handler reads as
        /// "no solution selected"; other values are solution ID strings passed to new Guid.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList list;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared first because the table builders below call HRResource for
            // their header and label text.
            PrepareResources(typeof(SynchronizeConfirm));
            this.ltscript.Text = "";
            this.ltscript1.Text = "";
            this.ltscript2.Text = "";
            this.ltscript3.Text = "";
            this.returnMessage.Text = "";
            this.MainTable.CssClass = "solidborder datalist";
            this.MainTable.GridLines = System.Web.UI.WebControls.GridLines.Both;
            System.Drawing.Color borderColor = new System.Drawing.Color();
            borderColor = System.Drawing.Color.FromName("#9e9e9e");
            this.MainTable.BorderColor = borderColor;

            this.SqlCondition.CssClass = "solidborder datalist";
            this.SqlCondition.GridLines = System.Web.UI.WebControls.GridLines.Both;
            this.SqlCondition.BorderColor = borderColor;

            // The same function ID is used again in lbSure_Click to get the permission code array
            // passed to the synchronisation.
            string functionId = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
            RangesCode = WebUtils.GetPermissionCodeString(new Guid(functionId));
            // The solution list is filled only on the first request; on postbacks its items and
            // selection come back from view state, so the SelectedIndexChanged and click handlers
            // still see what the user picked.
            if (!IsPostBack)
            {
                GenerateList();
            }
            // Both tables consist of dynamically created controls, so they are rebuilt on every
            // request, postbacks included. Only then can ASP.NET bind posted dropdown and hidden
            // values back to them before the event handlers read them.
            GenerateTableRow();
            GenerateSqlCondition();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Reloads the solution dropdown with only the current employee's solutions, newest
        /// CreateDate first, after the leading blank "NULL" item. It clears the items first, so
        /// calling it after a save or delete shows the table's current contents.
        /// </summary>
        private void GenerateList()
        {
            Employee currentEmployee = WebUtils.CurrentEmployee;

            DataTable dt;
            string sql = "SELECT * FROM HRMS_SyncAttendanceSolution WHERE owner='" + currentEmployee.ID.ToString() + "' ORDER BY CreateDate DESC";
            DbUtils.RunSelectCommand(sql, out dt);
            this.list.Items.Clear();
            this.list.Items.Add(new ListItem("", "NULL"));
            foreach (DataRow dr in dt.Rows)
            {
                this.list.Items.Add(new ListItem(dr["name"].ToString(), dr["ID"].ToString()));
            }
        }

        /// <summary>
        /// Collects (workflow leave type ID, attendance item ID) pairs from MainTable, skipping the
        /// header row and every row whose dropdown is still on the blank "NULL" item. The workflow
        /// ID comes from the ID of cell 1, which GenerateTableRow() sets to VocationTypeID. The
        /// dropdown must be the first control of cell 3.
        /// </summary>
        private ArrayList GetMaps()
        {
            ArrayList mapList = new ArrayList();
            foreach (TableRow tr in this.MainTable.Rows)
            {
                if (tr != this.MainTable.Rows[0])
                {
                    DropDownList ddl = (DropDownList)tr.Cells[3].Controls[0];
                    if (ddl.SelectedValue != "NULL")
                    {
                        string workflowId = tr.Cells[1].ID;
                        string attendanceId = ddl.SelectedValue;
                        Pair map = new Pair(workflowId, attendanceId);
                        mapList.Add(map);
                    }
                }
            }
            return mapList;
        }
        /// <summary>
        /// Reads SqlCondition in the fixed row order built by GenerateSqlCondition(): 1 begin time,
        /// 2 end time, 3 employee, 4 position, 5 organisation. A row only counts when its hidden
        /// value is non-empty. Cell 1 gives the operator and cell 3 the join. The date rows keep
        /// the hidden input at Controls[0], while the lookup rows have the read-only textbox at
        /// Controls[0] and the hidden ID at Controls[1].
        /// </summary>
        private ArrayList GetConditions()
        {
            ArrayList conditionList = new ArrayList();

            TableRow tr4BeginTime = this.SqlCondition.Rows[1];

            HtmlInputHidden hdDate_StartTime02 = (HtmlInputHidden)tr4BeginTime.Cells[2].Controls[0];
            if (hdDate_StartTime02.Value != "")
            {
                Condition c = new Condition();
                c.Field = "BeginTime";
                c.CompareSymbol = ((DropDownList)tr4BeginTime.Cells[1].Controls[0]).SelectedValue;
                c.Value = hdDate_StartTime02.Value;
                c.Join = ((DropDownList)tr4BeginTime.Cells[3].Controls[0]).SelectedValue;
                conditionList.Add(c);
            }


            TableRow tr4EndTime = this.SqlCondition.Rows[2];
            HtmlInputHidden hdDate_StopTime02 = (HtmlInputHidden)tr4EndTime.Cells[2].Controls[0];
            if (hdDate_StopTime02.Value != "")
            {
                Condition c = new Condition();
                c.Field = "EndTime";
                c.CompareSymbol = ((DropDownList)tr4EndTime.Cells[1].Controls[0]).SelectedValue;
                // The end date is moved to the last second of its day so that, for example, "<= X"
                // also takes in records later on day X. A value that already ends in " 23:59:59",
                // as a restored solution's will, is left as it is so the suffix is not added
                // twice.
                c.Value = hdDate_StopTime02.Value.EndsWith(" 23:59:59", StringComparison.Ordinal) ? hdDate_StopTime02.Value : hdDate_StopTime02.Value+" 23:59:59";
                c.Join = ((DropDownList)tr4EndTime.Cells[3].Controls[0]).SelectedValue;
                conditionList.Add(c);
            }


            TableRow tr4EmployeeId = this.SqlCondition.Rows[3];
            HtmlInputHidden accusername_value = (HtmlInputHidden)tr4EmployeeId.Cells[2].Controls[1];
            if (accusername_value.Value != "")
            {
                Condition c = new Condition();
                c.Field = "EM_ID";
                c.CompareSymbol = ((DropDownList)tr4EmployeeId.Cells[1].Controls[0]).SelectedValue;
                c.Value = accusername_value.Value;
                c.Join = ((DropDownList)tr4EmployeeId.Cells[3].Controls[0]).SelectedValue;
                conditionList.Add(c);
            }


            TableRow tr4PosId = this.SqlCondition.Rows[4];
            HtmlInputHidden pos_hid = (HtmlInputHidden)tr4PosId.Cells[2].Controls[1];
            if (pos_hid.Value != "")
            {
                Condition c = new Condition();
                c.Field = "PositionID";
                c.CompareSymbol = ((DropDownList)tr4PosId.Cells[1].Controls[0]).SelectedValue;
                c.Value = pos_hid.Value;
                c.Join = ((DropDownList)tr4PosId.Cells[3].Controls[0]).SelectedValue;

                conditionList.Add(c);
            }


            TableRow tr4OrgId = this.SqlCondition.Rows[5];
            HtmlInputHidden orgname_value = (HtmlInputHidden)tr4OrgId.Cells[2].Controls[1];
            if (orgname_value.Value != "")
            {
                Condition c = new Condition();
                c.Field = "OrgUnitID";
                c.CompareSymbol = ((DropDownList)tr4OrgId.Cells[1].Controls[0]).SelectedValue;
                c.Value = orgname_value.Value;
                // The organisation row's cell 3 holds an empty dropdown with nothing to read, so
                // its join is fixed to "NULL". lbSure_Click never appends this join because the
                // organisation row is always the last condition when present.
                c.Join = "NULL";

                conditionList.Add(c);
            }
            return conditionList;
        }
        /// <summary>
        /// Restores a saved solution's mappings into the MainTable dropdowns already built by
        /// GenerateTableRow(). Each row's MapWorkflowID is upper-cased and trimmed to match the
        /// "dropdownList_" IDs given to the dropdowns. Because of the LEFT JOIN, a solution with no
        /// mappings still returns one row with a null MapWorkflowID. That row resolves to
        /// "dropdownList_", no control is found, and it is skipped, as are mapped IDs whose
        /// attendance item is no longer in the list.
        /// </summary>
        private void GenerateTableRow(Guid solutionID)
        {
            DataTable maptable;
            string sql = "SELECT * FROM HRMS_SyncAttendanceSolution A LEFT JOIN HRMS_SyncAttendanceMapping B ON A.ID=B.SolutionID WHERE ID='" + solutionID.ToString() + "'";
            DbUtils.RunSelectCommand(sql, out maptable);

            foreach (DataRow dr in maptable.Rows)
            {
                System.Web.UI.Control ddl = this.MainTable.FindControl("dropdownList_" + dr["MapWorkflowID"].ToString().ToUpper().Trim());
                if (ddl != null)
                {
                    DropDownList dp = (DropDownList)ddl;
                    for (int j = 0; j < dp.Items.Count; j++)
                    {
                        if (dp.Items[j].Value == dr["MapAttendanceID"].ToString())
                        {
                            // A DropDownList throws if more than one item is marked selected at
                            // render time, so the current selection is cleared before the match is
                            // selected; the same pattern recurs in every selection loop below.
                            dp.SelectedItem.Selected = false;
                            dp.Items[j].Selected = true;
                            break;
                        }
                    }
                }
            }




        }
        /// <summary>
        /// Builds MainTable with a header row and one row per leave type: a running number from 1,
        /// the leave type name (with the cell ID set to its VocationTypeID), a fixed "maps to"
        /// text, and an attendance item dropdown. GetMaps and ClearAllSelect depend on these cell
        /// positions and on the header being row 0.
        /// </summary>
        private void GenerateTableRow()
        {
            DataTable dt;
            string sql = "select * from HRMS_VocationTypes";
            DbUtils.RunSelectCommand(sql, out dt);
            // The rows are cleared first because this runs on every request, and the header is
            // added right after so it is always row 0.
            this.MainTable.Rows.Clear();
            this.CreateTableHeader();
            int count = 1;
            foreach (DataRow dr in dt.Rows)
            {
                TableRow tr = new TableRow();

                TableCell cell = new TableCell();
                cell.Text = count.ToString();
                tr.Cells.Add(cell);

                cell = new TableCell();
                cell.ID = dr["VocationTypeID"].ToString();
                cell.Text = dr["name"].ToString();
                tr.Cells.Add(cell);

                cell = new TableCell();
                cell.Text = HRResource.GetResource("对应到", "009019033132");
                tr.Cells.Add(cell);

                cell = new TableCell();
                // The dropdown ID is built from the upper-cased, trimmed VocationTypeID so
                // GenerateTableRow(Guid) can find it with FindControl from a stored MapWorkflowID.
                cell.Controls.Add(this.GenerateAttendandList("dropdownList_" + dr["VocationTypeID"].ToString().ToUpper().Trim()));
                tr.Cells.Add(cell);

                this.MainTable.Rows.Add(tr);
                count++;
            }
        }

        /// <summary>
        /// Builds the attendance item dropdown for one leave type from the fields of the table with
        /// the fixed code below. It leaves out the fields whose IDs are listed, the Int, BigInt,
        /// SmallInt, Binary, Bit, NChar and NVarChar fields, and any field GetItemNotToDisplay
        /// returns. The item value is the field ID, which is what GetMaps stores as the attendance
        /// side of a pair.
        /// </summary>
        private DropDownList GenerateAttendandList(string controlID)
        {
            DropDownList ddl = new DropDownList();
            ddl.ID = controlID;

            System.Guid tableCode = new Guid("60213196-D56F-45D6-AA1D-74BDD595977F");

            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table tb = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableCode);
            TableFieldCollection tableFilds = tb.Fields;

            AttendanceItemDisplayRecord ad = new AttendanceItemDisplayRecord();
            Guid[] itemsNotToDisplay = ad.GetItemNotToDisplay();
            //将考勤明细考勤信息加载到下拉框列表中
            ddl.Items.Add(new ListItem("", "NULL"));
            // Field IDs are compared as upper-case strings, so the listed IDs must be written in
            // upper case to match.
            foreach (TableField f in tableFilds)
            {
                if (f.ID.ToString().ToUpper() == "B8FE0E09-F63A-40E0-B33E-3073A4FAE2F6")
                { continue; }
                if (f.ID.ToString().ToUpper() == "244FFA68-B0DD-4D6F-85AC-3BDF19F5B6E7")
                { continue; }
                if (f.ID.ToString().ToUpper() == "5BB84B54-25A9-4E50-8B13-476C6F509B30")
                { continue; }
                if (f.ID.ToString().ToUpper() == "A5B08DCD-CF44-442B-9C4F-4F7CCA76FB18")
                { continue; }
                if (f.ID.ToString().ToUpper() == "6469C59C-5BF4-4080-8097-69976C7CD2E9")
                { continue; }
                if (f.ID.ToString().ToUpper() == "57408AC3-C9B8-4558-A83B-7AF2E58BFAEE")
                { continue; }
                if (f.ID.ToString().ToUpper() == "3A354BD0-3062-4967-8383-7FEB1D3E6E39")
                { continue; }
                if (f.ID.ToString().ToUpper() == "7F8D4A2A-8CEF-41E5-9D5F-8049A6993AFB")
                { continue; }
                if (f.ID.ToString().ToUpper() == "B30EB3C1-FBD1-4CB6-B707-84657EDE7420")
                { continue; }
                if (f.ID.ToString().ToUpper() == "B5F8696E-9A2A-4CEE-BA5B-8D9F6723669E")
                { continue; }
                if (f.ID.ToString().ToUpper() == "B0B607D5-0EE4-4C6F-84B0-B5E1F54A970C")
                { continue; }
                if (f.ID.ToString().ToUpper() == "B26467EC-23C5-4447-BF6F-FBDCA705FDC7")
                { continue; }
                if (f.ID.ToString().ToUpper() == "0B187003-81D4-47C3-AE0D-BE78A6B58DBA")
                { continue; }
                if (f.ID.ToString().ToUpper() == "484EB1B6-F686-4D66-91D1-A07A99038836")
                { continue; }
                if (f.ID.ToString().ToUpper() == "E17E4493-9CB6-4CA3-B9F3-DD772B5CDFA9")
                { continue; }
                if (f.ID.ToString().ToUpper() == "42C73D59-E7D9-43B9-8214-302D2DA8C667")
                { continue; }
                if (f.DataType != SqlDbType.Int && f.DataType != SqlDbType.BigInt && f.DataType != SqlDbType.SmallInt
                && f.DataType != SqlDbType.Binary && f.DataType != SqlDbType.Bit && f.DataType != SqlDbType.NChar
                 && f.DataType != SqlDbType.NVarChar)
                {
                    bool shouldDisplay = true;
                    foreach (Guid id in itemsNotToDisplay)
                    {
                        if (id == f.ID)
                        {
                            shouldDisplay = false;
                            break;
                        }
                    }
                    if (shouldDisplay)
                    {
                        ddl.Items.Add(new ListItem(f.Name, f.ID.ToString()));
                    }
                }

            }
            return ddl;
        }
        /// <summary>
        /// Lists every solution regardless of owner, with a leading blank item whose value is the
        /// empty-Guid string rather than "NULL"; it appends without clearing the list.
        /// </summary>
        private void FillList()
        {
            DataTable dt;
            string sql = "select * from HRMS_SyncAttendanceSolution";
            DbUtils.RunSelectCommand(sql, out dt);
            list.Items.Add(new ListItem("", Guid.Empty.ToString()));
            foreach (DataRow dr in dt.Rows)
            {
                list.Items.Add(new ListItem(dr["Name"].ToString(), dr["ID"].ToString()));
            }
        }
        /// <summary>
        /// Adds the four-column header row (field, condition, value, join) as row 0 of
        /// SqlCondition, which GetConditions and ClearAllSelect skip.
        /// </summary>
        private void GenerateSqlConditionTableHeader()
        {
            TableRow tr = new TableRow();
            tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("38px");

            TableCell tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("字段", "009019033133");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("条件", "009019033134");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("值", "009019033135");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("且", "009019031408");
            tr.Cells.Add(tc);

            SqlCondition.Rows.Add(tr);

        }
        /// <summary>
        /// Operator choices for the date rows; each item value is put straight into the WHERE
        /// fragment in lbSure_Click, and the first item, "=", is the one ClearAllSelect falls back
        /// to.
        /// </summary>
        private DropDownList BuildTimeList(string controlID)
        {
            DropDownList list = new DropDownList();
            list.ID = controlID;
            list.Items.Add(new ListItem(HRResource.GetResource("等于", "009019031402"), "="));
            list.Items.Add(new ListItem(HRResource.GetResource("不等于", "009019031405"), "<>"));
            list.Items.Add(new ListItem(HRResource.GetResource("大于", "009019031419"), ">"));
            list.Items.Add(new ListItem(HRResource.GetResource("大于等于", "009019031398"), ">="));
            list.Items.Add(new ListItem(HRResource.GetResource("小于", "009019031404"), "<"));
            list.Items.Add(new ListItem(HRResource.GetResource("小于等于", "009019031399"), "<="));

            return list;
        }
        /// <summary>
        /// Operator choices for the lookup rows, which only allow equality or inequality with the
        /// selected ID.
        /// </summary>
        private DropDownList BuildList(string controlID)
        {
            DropDownList list = new DropDownList();
            list.ID = controlID;
            list.Items.Add(new ListItem(HRResource.GetResource("等于", "009019031402"), "="));
            list.Items.Add(new ListItem(HRResource.GetResource("不等于", "009019031405"), "<>"));
            return list;
        }
        /// <summary>
        /// Join choices placed after a condition; "and" comes first and is the value ClearAllSelect
        /// restores.
        /// </summary>
        private DropDownList BuildCondition(string controlID)
        {
            DropDownList list = new DropDownList();
            list.ID = controlID;
            list.Items.Add(new ListItem(HRResource.GetResource("且", "009019031408"), "and"));
            list.Items.Add(new ListItem(HRResource.GetResource("或", "009019031049"), "or"));
            return list;
        }
        /// <summary>
        /// Rebuilds SqlCondition as a header and five condition rows in a fixed order, with
        /// controls at fixed cell and control positions. GetConditions and ClearAllSelect index
        /// into them directly, and GenerateSqlCondition(Guid) finds them by ID. Every control
        /// starts empty or on its first item; saved values are applied afterwards.
        /// </summary>
        private void GenerateSqlCondition()
        {
            this.SqlCondition.Rows.Clear();
            this.GenerateSqlConditionTableHeader();
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tc.Text = HRResource.GetResource("开始时间", "009019031410");
            tr.Cells.Add(tc);

            tc = new TableCell();
            DropDownList le = BuildTimeList("BeginTime");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            tc = new TableCell();
            // The hidden input holds the chosen date between postbacks, and GetConditions reads
            // it. The DatePicker is written as raw markup, so its value is set from script, such
            // as the ltscript text from SaveTimeState, rather than from server state.
            HtmlInputHidden hid = new HtmlInputHidden();
            hid.ID = "hdDate_StartTime";
            hid.Value = "";
            tc.Controls.Add(hid);
            Literal txtdate01 = new Literal();
            string controlClientid01 = "DatePicker_StartTime";
            string cultureName = base.CultureName;
            // The markup is built while hid.Value is still empty, so the picker always starts
            // blank here.
            txtdate01.Text = "<kdweb:DatePicker cultureName='"+cultureName+"'  id='"+controlClientid01+"' value='"+hid.Value+"' enabled='true' onchange=\"hdDate_Onchange('StartTime');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
            tc.Controls.Add(txtdate01);
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildCondition("BeginTimeCondition");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            this.SqlCondition.Rows.Add(tr);

            tr = new TableRow();

            tc = new TableCell();
            tc.Text = HRResource.GetResource("截止时间", "009019033136");
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildTimeList("EndTime");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            tc = new TableCell();
            HtmlInputHidden hid02 = new HtmlInputHidden();
            hid02.ID = "hdDate_StopTime";
            hid02.Value = "";
            tc.Controls.Add(hid02);
            Literal txtdate_02= new Literal();
            string controlClientid02 = "DatePicker_StopTime";
            txtdate_02.Text = "<kdweb:DatePicker cultureName='" + cultureName + "'  id='" + controlClientid02 + "' value='" + hid02.Value + "' enabled='true' onchange=\"hdDate_Onchange('StopTime');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
            tc.Controls.Add(txtdate_02);
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildCondition("EndTimeCondition");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            this.SqlCondition.Rows.Add(tr);

            // 姓名
            tr = new TableRow();

            tc = new TableCell();
            tc.Text = HRResource.GetResource("姓名", "009019027988");
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildList("Name");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            tc = new TableCell();
            System.Web.UI.WebControls.TextBox username_text = new System.Web.UI.WebControls.TextBox();
            username_text.ReadOnly = true;
            username_text.ID = "name_text";
            // Double-clicking the read-only textbox calls the client clearValues function with the
            // textbox ID; the lookup image fills the textbox and hidden value through
            // showEmployeeTree.
            username_text.Attributes.Add("ondblclick", "clearValues('" + username_text.ID + "')");
            username_text.CssClass = "KDText";
            tc.Controls.Add(username_text);
            HtmlInputHidden username_value = new HtmlInputHidden();
            // The hidden input at Controls[1] carries the employee ID that GetConditions turns
            // into the EM_ID condition; the textbox only shows the name.
            username_value.ID = "name_value";
            tc.Controls.Add(username_value);
            Image img = new Image();
            img.Attributes.Add("src", "../images/lookup.gif");
            img.Attributes.Add("onclick", "showEmployeeTree()");
            tc.Controls.Add(img);
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildCondition("NameCondition");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);

            this.SqlCondition.Rows.Add(tr);

            // 职位
            tr = new TableRow();

            tc = new TableCell();
            tc.Text = HRResource.GetResource("职位", "009019029641");
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildList("PosName");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);
            
            tc = new TableCell();
            System.Web.UI.WebControls.TextBox posname_text = new System.Web.UI.WebControls.TextBox();
            posname_text.ReadOnly = true;
            posname_text.ID = "posname_text";
            posname_text.Attributes.Add("ondblclick", "clearValues('" + posname_text.ID + "')");
            posname_text.CssClass = "KDText";
            tc.Controls.Add(posname_text);
            HtmlInputHidden posname_value = new HtmlInputHidden();
            posname_value.ID = "posname_value";
            tc.Controls.Add(posname_value);
            Image img1 = new Image();
            img1.Attributes.Add("src", "../images/lookup.gif");
            img1.Attributes.Add("onclick", "showPositionTree()");
            tc.Controls.Add(img1);
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildCondition("PosNameCondition");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);
            this.SqlCondition.Rows.Add(tr);

            // 组织单元
            tr = new TableRow();

            tc = new TableCell();
            tc.Text = HRResource.GetResource("组织单元", "009019027990");
            tr.Cells.Add(tc);

            tc = new TableCell();
            le = BuildList("OrgName");
            tc.Controls.Add(le);
            tr.Cells.Add(tc);
            
            tc = new TableCell();
            System.Web.UI.WebControls.TextBox orgname_text = new System.Web.UI.WebControls.TextBox();
            orgname_text.ReadOnly = true;
            orgname_text.ID = "orgname_text";
            orgname_text.Attributes.Add("ondblclick", "clearValues('" + orgname_text.ID + "')");
            orgname_text.CssClass = "KDText";
            tc.Controls.Add(orgname_text);
            HtmlInputHidden orgname_value = new HtmlInputHidden();
            orgname_value.ID = "orgname_value";
            tc.Controls.Add(orgname_value);
            Image img2 = new Image();
            img2.Attributes.Add("src", "../images/lookup.gif");
            img2.Attributes.Add("onclick", "showOrgTree()");
            tc.Controls.Add(img2);
            tr.Cells.Add(tc);

            tc = new TableCell();
            // The organisation row gets an empty dropdown in the join column because it is always
            // the last condition; GetConditions fixes its join to "NULL" and ClearAllSelect skips
            // this cell.
            le = new DropDownList();
            tc.Controls.Add(le);
            tr.Cells.Add(tc);
            this.SqlCondition.Rows.Add(tr);
        }
        private void GenerateSqlCondition(Guid solutionid)
        {
            DataTable dt;
            string sql = "select SqlCondition from HRMS_SyncAttendanceSolution where ID='" + solutionid.ToString() + "'";
            DbUtils.RunSelectCommand(sql, out dt);
            string sqlCondition = string.Empty;
            if (dt.Rows.Count > 0)
            {
                sqlCondition = dt.Rows[0]["SqlCondition"].ToString();
            }
            else
            {
                return;
            }
            ArrayList conditions = new ArrayList();
            if (sqlCondition != string.Empty)
            {
                string[] s = sqlCondition.Split('~');
                foreach (string ss in s)
                {
                    if (ss != string.Empty)
                    {
                        string[] c = ss.Split('@');
                        Condition cc = new Condition();
                        cc.Field = c[0];
                        cc.CompareSymbol = c[1];
                        cc.Value = c[2];
                        cc.Join = c[3];
                        conditions.Add(cc);
                    }
                }
            }
            else
            {
                return;
            }

            foreach (Condition c in conditions)
            {
                // Fields without a case here are ignored. The lookup cases call new Guid on the
                // stored value to fetch a display name, so a value that is not a Guid throws
                // FormatException.
                switch (c.Field)
                {
                    case "BeginTime":
                        System.Web.UI.Control ctrl1 = this.SqlCondition.FindControl("hdDate_StartTime");
                        HtmlInputHidden hdDate_StartTime02 = (HtmlInputHidden)ctrl1;
                        hdDate_StartTime02.Value = c.Value;
                        // The server only fills the hidden input; this script tells the
                        // client-side picker to take its value from it.
                        this.ltscript1.Text = "hdDate_SetValue('StartTime');";

                        ctrl1 = this.SqlCondition.FindControl("BeginTime");
                        DropDownList txt_BeginTimeList01 = (DropDownList)ctrl1;
                        for (int i = 0; i < txt_BeginTimeList01.Items.Count; i++)
                        {
                            if (txt_BeginTimeList01.Items[i].Value == c.CompareSymbol)
                            {
                                txt_BeginTimeList01.SelectedItem.Selected = false;
                                txt_BeginTimeList01.Items[i].Selected = true;
                                break;
                            }
                        }

                        ctrl1 = this.SqlCondition.FindControl("BeginTimeCondition");
                        DropDownList cond_BeginTimeList03 = (DropDownList)ctrl1;
                        for (int i = 0; i < cond_BeginTimeList03.Items.Count; i++)
                        {
                            if (cond_BeginTimeList03.Items[i].Value == c.Join)
                            {
                                cond_BeginTimeList03.SelectedItem.Selected = false;
                                cond_BeginTimeList03.Items[i].Selected = true;
                                break;
                            }
                        }
                        break;
                    case "EndTime":
                        System.Web.UI.Control ctrl201 = this.SqlCondition.FindControl("hdDate_StopTime");
                        HtmlInputHidden hdDate_StopTime02 = (HtmlInputHidden)ctrl201;
                        hdDate_StopTime02.Value = c.Value;
                        this.ltscript2.Text = "hdDate_SetValue('StopTime');";

                        ctrl201 = this.SqlCondition.FindControl("EndTime");
                        DropDownList txt_EndTimeList01 = (DropDownList)ctrl201;
                        for (int i = 0; i < txt_EndTimeList01.Items.Count; i++)
                        {
                            if (txt_EndTimeList01.Items[i].Value == c.CompareSymbol)
                            {
                                txt_EndTimeList01.SelectedItem.Selected = false;
                                txt_EndTimeList01.Items[i].Selected = true;
                                break;
                            }
                        }

                        ctrl201 = this.SqlCondition.FindControl("EndTimeCondition");
                        DropDownList cond_EndTimeList03 = (DropDownList)ctrl201;
                        for (int i = 0; i < cond_EndTimeList03.Items.Count; i++)
                        {
                            if (cond_EndTimeList03.Items[i].Value == c.Join)
                            {
                                cond_EndTimeList03.SelectedItem.Selected = false;
                                cond_EndTimeList03.Items[i].Selected = true;
                                break;
                            }
                        }
                        break;
                    case "EM_ID":
                        System.Web.UI.Control ctrl301 = this.SqlCondition.FindControl("name_value");
                        HtmlInputHidden common_username_value = (HtmlInputHidden)ctrl301;
                        common_username_value.Value = c.Value;

                        ctrl301 = this.SqlCondition.FindControl("name_text");
                        System.Web.UI.WebControls.TextBox commov_username_text = (System.Web.UI.WebControls.TextBox)ctrl301;
                        Employee emp = new Employee(new Guid(common_username_value.Value));
                        commov_username_text.Text = emp.Name;

                        ctrl301 = this.SqlCondition.FindControl("Name");
                        DropDownList username_list = (DropDownList)ctrl301;
                        for (int i = 0; i < username_list.Items.Count; i++)
                        {
                            if (username_list.Items[i].Value == c.CompareSymbol)
                            {
                                username_list.SelectedItem.Selected = false;
                                username_list.Items[i].Selected = true;
                                break;
                            }
                        }
                        ctrl301 = this.SqlCondition.FindControl("NameCondition");
                        DropDownList cond_Employee_List03 = (DropDownList)ctrl301;
                        for (int i = 0; i < cond_Employee_List03.Items.Count; i++)
                        {
                            if (cond_Employee_List03.Items[i].Value == c.Join)
                            {
                                cond_Employee_List03.SelectedItem.Selected = false;
                                cond_Employee_List03.Items[i].Selected = true;
                                break;
                            }
                        }
                        break;
                    case "PositionID":
                        System.Web.UI.Control ctrl401 = this.SqlCondition.FindControl("posname_value");
                        HtmlInputHidden av_posid_hid = (HtmlInputHidden)ctrl401;
                        av_posid_hid.Value = c.Value;

                        ctrl401 = this.SqlCondition.FindControl("posname_text");
                        System.Web.UI.WebControls.TextBox posname_txt = (System.Web.UI.WebControls.TextBox)ctrl401;
                        Position pos = new Position(new Guid(av_posid_hid.Value));
                        posname_txt.Text = pos.Name;

                        ctrl401 = this.SqlCondition.FindControl("PosName");
                        DropDownList posname_list = (DropDownList)ctrl401;
                        for (int i = 0; i < posname_list.Items.Count; i++)
                        {
                            if (posname_list.Items[i].Value == c.CompareSymbol)
                            {
                                posname_list.SelectedItem.Selected = false;
                                posname_list.Items[i].Selected = true;
                                break;
                            }
                        }
                        ctrl401 = this.SqlCondition.FindControl("PosNameCondition");
                        DropDownList cond_PosList03 = (DropDownList)ctrl401;
                        for (int i = 0; i < cond_PosList03.Items.Count; i++)
                        {
                            if (cond_PosList03.Items[i].Value == c.Join)
                            {
                                cond_PosList03.SelectedItem.Selected = false;
                                cond_PosList03.Items[i].Selected = true;
                                break;
                            }
                        }
                        break;
                    // The organisation row has no join dropdown to restore, so only the ID, the
                    // display name and the operator are set.
                    case "OrgUnitID":
                        System.Web.UI.Control ctrl501 = this.SqlCondition.FindControl("orgname_value");
                        HtmlInputHidden av_orgid_hid = (HtmlInputHidden)ctrl501;
                        av_orgid_hid.Value = c.Value;

                        ctrl501 = this.SqlCondition.FindControl("orgname_text");
                        System.Web.UI.WebControls.TextBox orgname_txt = (System.Web.UI.WebControls.TextBox)ctrl501;
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(new Guid(av_orgid_hid.Value));
                        orgname_txt.Text = org.Name;

                        ctrl501 = this.SqlCondition.FindControl("OrgName");
                        DropDownList orgname_list = (DropDownList)ctrl501;
                        for (int i = 0; i < orgname_list.Items.Count; i++)
                        {
                            if (orgname_list.Items[i].Value == c.CompareSymbol)
                            {
                                orgname_list.SelectedItem.Selected = false;
                                orgname_list.Items[i].Selected = true;
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the four-column header row to MainTable. GetMaps relies on it being row 0 and on
        /// the column layout it labels: number, workflow leave type, arrow, attendance item.
        /// </summary>
        private void CreateTableHeader()
        {
            TableRow tr = new TableRow();
            tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("38px");

            TableCell tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("序号", "009019027994");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("工作流考勤项目", "009019033137");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = ">>";
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.Attributes.Add("nowrap", "");
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("人事考勤项目", "009019033138");
            tr.Cells.Add(tc);

            this.MainTable.Rows.Add(tr);

        }

        /// <summary>
        /// Writes script that copies the two hidden date values back into the client DatePicker
        /// controls, which otherwise come back blank after a postback. The values are
        /// JavaScript-string-encoded because they are put inside quoted script literals. The
        /// stop-time assignment is appended to the start-time one, so both run.
        /// </summary>
        private void SaveTimeState()
        {
            System.Web.UI.Control ctrl1 = MainTable.FindControl("hdDate_StartTime");
            HtmlInputHidden hdDate_StartTime = (HtmlInputHidden)ctrl1;
            this.ltscript3.Text = "document.all('DatePicker_StartTime').value='" + HttpUtility.JavaScriptStringEncode(hdDate_StartTime.Value) + "';";

            System.Web.UI.Control ctrl = MainTable.FindControl("hdDate_StopTime");
            HtmlInputHidden hdDate_StopTime = (HtmlInputHidden)ctrl;
            this.ltscript3.Text = this.ltscript3.Text + "document.all('DatePicker_StopTime').value='" + HttpUtility.JavaScriptStringEncode(hdDate_StopTime.Value) + "';";
        }
        /// <summary>
        /// Runs the synchronisation with the on-screen mappings and filters, reports how many
        /// records were affected, then closes the window. The window's return value tells the
        /// opener whether overlapping leave records remain, and in that case the filter and
        /// mappings are left in Session for the opener's next step.
        /// </summary>
        private void lbSure_Click(object sender, EventArgs e)
        {
            this.SaveTimeState();
            ArrayList taskMapList = this.GetMaps();
            ArrayList conditionList = this.GetConditions();


            //生成sql语句条件
            string strCon = "";
            // Builds a WHERE fragment on Wf_biz_ConfirmVacationInfo, quoting and escaping each
            // value. The join word is appended only when the value is not "NULL" and the condition
            // is not the last in the list, so no fragment ends in a dangling "and"/"or". For
            // example, BeginTime >= v with "and" followed by EM_ID = g gives "
            // Wf_biz_ConfirmVacationInfo.BeginTime>='v' and  Wf_biz_ConfirmVacationInfo.EM_ID='g'
            // ". With no conditions the fragment is "".
            foreach (Condition c in conditionList)
            {
                // The last element is compared by reference, which works because each Condition in
                // the list is a distinct object.
                if (c.Value != "NULL" && c != conditionList[conditionList.Count - 1])
                {
                    strCon = strCon + " Wf_biz_ConfirmVacationInfo." + c.Field + c.CompareSymbol + "'" + EscapeSql(c.Value) + "' " + c.Join + " ";
                }
                else
                {
                    strCon = strCon + " Wf_biz_ConfirmVacationInfo." + c.Field + c.CompareSymbol + "'" + EscapeSql(c.Value) + "' ";
                }
            }

            //同步考勤信息
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationToAttendance about = new Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationToAttendance();
            string[] permissionCode = WebUtils.GetPermissionCode(new Guid("F8957A2D-5645-4DFA-96F3-DD16B94125D9"));
            int affecteddRecordsNumber;


            //回避后台存储过程涉及半月期报表该取值为假no_business的问题，重新赋值为半月期报表所在periodID
            Guid periodID = Guid.Empty;
            // A periodID in the query string is passed on for the half-month period report; if it
            // is missing or empty Guid.Empty is passed, and a value that is not a Guid throws
            // FormatException.
            if (!string.IsNullOrEmpty(Request.QueryString["periodID"]))
            {
                periodID= new Guid(Request.QueryString["periodID"]);
            }

            Employee currentEmployee = WebUtils.CurrentEmployee;
            about.SynBetweenVocationInfo(permissionCode, strCon, taskMapList, out affecteddRecordsNumber,periodID,currentEmployee);
            if (affecteddRecordsNumber > 0)
            {
                this.returnMessage.Text = "alert('" + HRResource.GetResource(" 成功同步", "009019033139") + affecteddRecordsNumber + HRResource.GetResource("条记录！ ", "009019033140") + "');";
            }
            else
            {
                this.returnMessage.Text = "alert('" + HRResource.GetResource(" 没有记录同步！ ", "009019033141") + "');";
            }

            // The same filter is checked for overlapping leave after the sync has run; the Session
            // keys are the ones the opener is expected to read.
            if (about.HasCrossVocationInfo(permissionCode, strCon))
            {
                this.Session["SynchronizeConfirm_strCon"] = strCon;
                this.Session["SynchronizeConfirm_mapList"] = taskMapList;
                this.ltscript.Text = "pageReturnValue='HasCrossVocationInfo';window.close();";
            }
            else
            {
                this.ltscript.Text = "pageReturnValue='HasNoCrossVocationInfo';window.close();";
            }
        }
        /// <summary>
        /// Saves the current mappings and filters under the entered name, either as a new solution
        /// for the current employee or over the selected one. An empty or blank name is refused.
        /// Names must be unique across all owners' solutions, not just the current user's, and a
        /// clash stops the save with an alert.
        /// </summary>
        private void lbSaveSolution_onclick(object sender, EventArgs e)
        {
            //记录时间选取框的状态
            this.SaveTimeState();

            //获取当前登陆用户
            Employee currentEmployee = WebUtils.CurrentEmployee;

            string solutionname = this.solutionName.Text;
            if (solutionname == null || solutionname.Trim() == "")
            {
                returnMessage.Text = "alert('" + HRResource.GetResource(" 请输入同步方案名称！ ", "009019033142") + "');";
                return;
            }
            ArrayList mapList = GetMaps();

            ArrayList conditionList = GetConditions();
            string sqlCondition = "";
            // Serialises each condition as Field@CompareSymbol@Value@Join followed by '~';
            // GenerateSqlCondition(Guid) reverses this, and the trailing '~' produces the empty
            // part it skips.
            foreach (Condition c in conditionList)
            {
                sqlCondition = sqlCondition + c.Field + "@" + c.CompareSymbol + "@" + c.Value + "@" + c.Join + "~";
            }

            // The blank "NULL" item means no solution is selected, so a new solution is inserted;
            // any other selection is overwritten in place.
            if (this.list.SelectedValue == "NULL")
            {
                String sql = "Select count(*) from HRMS_SyncAttendanceSolution where name='" + EscapeSql(solutionname) + "'";
                object obj = DbUtils.RunScalarCommand(sql);
                int count = DbUtils.GetInt32Value(obj);
                if (count > 0)
                {
                    returnMessage.Text = "alert('" + HRResource.GetResource(" 方案名已经存在，请输入其他名称！ ", "009019033123") + "');";
                    return;
                }
                Guid solutionID = Guid.NewGuid();
                // CreateDate stores today's short date string in the server's current culture
                // format; GenerateList sorts by this column.
                sql = "Insert into HRMS_SyncAttendanceSolution(ID,Name,SqlCondition,CreateDate,Owner) values('" + solutionID.ToString() + "','" + EscapeSql(solutionname) + "','" + EscapeSql(sqlCondition) + "','" + System.DateTime.Today.ToShortDateString() + "','" + currentEmployee.ID.ToString() + "')";
                DbUtils.RunCommand(sql);
                foreach (Pair map in mapList)
                {
                    // Pair.Second is the attendance item and Pair.First the workflow leave type,
                    // the order GetMaps builds them in.
                    sql = "Insert into HRMS_SyncAttendanceMapping(solutionID,MapAttendanceID,MapWorkflowID) values('" + solutionID.ToString() + "','" + map.Second + "','" + map.First + "')";
                    DbUtils.RunCommand(sql);
                }
                // The list is reloaded so it includes the new solution, and the new entry is then
                // selected by case-insensitive ID match so later saves update it instead of
                // inserting again.
                this.GenerateList();
                foreach (ListItem li in this.list.Items)
                {
                    if (li.Value.ToUpper() == solutionID.ToString().ToUpper())
                    {
                        this.list.SelectedItem.Selected = false;
                        li.Selected = true;
                        this.solutionName.Text = li.Text;
                        break;
                    }
                }
            }
            else
            {
                Guid solutionID = new Guid(this.list.SelectedValue);

                String sql = "Select count(*) from HRMS_SyncAttendanceSolution where name='" + EscapeSql(solutionname) + "' and id<>'" + solutionID.ToString() + "'";
                object obj = DbUtils.RunScalarCommand(sql);
                int count = DbUtils.GetInt32Value(obj);
                if (count > 0)
                {
                    returnMessage.Text = "alert('" + HRResource.GetResource(" 方案名已经存在，请输入其他名称！ ", "009019033123") + "');";
                    return;
                }
                // The old mappings are deleted and the current ones inserted again, so mappings
                // the user cleared in the UI disappear from the solution.
                sql = "delete HRMS_SyncAttendanceMapping where solutionid='" + solutionID.ToString() + "'";
                DbUtils.RunCommand(sql);
                sql = "update HRMS_SyncAttendanceSolution Set Name='" + EscapeSql(solutionname) + "',SqlCondition='" + EscapeSql(sqlCondition) + "',CreateDate='" + System.DateTime.Today.ToShortDateString() + "' where id='" + solutionID.ToString() + "'";
                DbUtils.RunCommand(sql);
                foreach (Pair map in mapList)
                {
                    sql = "Insert into HRMS_SyncAttendanceMapping(solutionID,MapAttendanceID,MapWorkflowID) values('" + solutionID.ToString() + "','" + map.Second + "','" + map.First + "')";
                    DbUtils.RunCommand(sql);
                }
            }
            this.returnMessage.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009019028664") + "');";
        }
        /// <summary>
        /// Responds to a new solution choice. It resets every control, then shows the chosen name
        /// and, for a real solution, restores its mappings and conditions and writes the script
        /// that refills the date pickers. ClearAllSelect runs before the name is set because it
        /// also blanks the name box.
        /// </summary>
        private void dg_ListSelected_Changed(object sender, System.EventArgs e)
        {
            ClearAllSelect();
            this.solutionName.Text = list.SelectedItem.Text;
            if (this.list.SelectedValue != "NULL")
            {
                this.GenerateTableRow(new Guid(this.list.SelectedValue));
                this.GenerateSqlCondition(new Guid(this.list.SelectedValue));

                this.SaveTimeState();
            }
            else
            {
                ClearAllSelect();
            }
        }
        /// <summary>
        /// Deletes the selected solution's mapping rows and then the solution row, reloads the
        /// list, and either restores whatever entry the reloaded list reports as selected or clears
        /// the form. With the blank item selected nothing happens.
        /// </summary>
        private void lbDeleteSolution_Click(object sender, EventArgs e)
        {
            if (this.list.SelectedValue != "NULL")
            {
                Guid solutionID = new Guid(this.list.SelectedValue);

                String sql = "delete HRMS_SyncAttendanceMapping where solutionid='" + solutionID.ToString() + "'";
                DbUtils.RunCommand(sql);
                sql = "delete HRMS_SyncAttendanceSolution where id='" + solutionID.ToString() + "'";
                DbUtils.RunCommand(sql);
                this.GenerateList();
                if (this.list.SelectedValue != "NULL")
                {
                    GenerateTableRow(new Guid(this.list.SelectedValue));
                    GenerateSqlCondition(new Guid(this.list.SelectedValue));
                    this.SaveTimeState();
                }
                else
                {
                    ClearAllSelect();
                }
                this.returnMessage.Text = "alert('" + HRResource.GetResource(" 删除成功！ ", "009019033124") + "')";
            }
        }
        /// <summary>
        /// Resets the form to its empty state: the name box, every MainTable dropdown to its blank
        /// first item, and each SqlCondition row's value, operator and join to their first choices.
        /// The date pickers are cleared through ltscript3, which this overwrites for the start row
        /// and appends to for the stop row. The organisation row's join cell is skipped because its
        /// dropdown has no items and SelectedItem would be null.
        /// </summary>
        private void ClearAllSelect()
        {
            solutionName.Text = "";
            foreach (TableRow tr in this.MainTable.Rows)
            {
                if (tr != this.MainTable.Rows[0])
                {
                    DropDownList ddl = (DropDownList)tr.Cells[3].Controls[0];
                    ddl.SelectedItem.Selected = false;
                    ddl.Items[0].Selected = true;
                }
            }
            foreach (TableRow tr in this.SqlCondition.Rows)
            {
                if (tr != this.SqlCondition.Rows[0])
                {
                    if (tr == this.SqlCondition.Rows[1])
                    {
                        HtmlInputHidden hdDate_StartTime02 = (HtmlInputHidden)tr.Cells[2].Controls[0];
                        hdDate_StartTime02.Value = "";

                        this.ltscript3.Text = "document.all('DatePicker_StartTime').value='" + hdDate_StartTime02.Value + "';";
                    }
                    else if (tr == this.SqlCondition.Rows[2])
                    {
                        HtmlInputHidden hdDate_StopTime02 = (HtmlInputHidden)tr.Cells[2].Controls[0];
                        hdDate_StopTime02.Value = "";
                        this.ltscript3.Text = this.ltscript3.Text + "document.all('DatePicker_StopTime').value='" + hdDate_StopTime02.Value + "';";
                    }
                    else
                    {
                        // The lookup rows hold the textbox at Controls[0] and the hidden ID at
                        // Controls[1], the layout GenerateSqlCondition() creates.
                        System.Web.UI.WebControls.TextBox accusername_value = (System.Web.UI.WebControls.TextBox)tr.Cells[2].Controls[0];
                        accusername_value.Text = "";
                        HtmlInputHidden pos_hid = (HtmlInputHidden)tr.Cells[2].Controls[1];
                        pos_hid.Value = "";
                    }
                    DropDownList ddl = (DropDownList)tr.Cells[1].Controls[0];
                    ddl.SelectedItem.Selected = false;
                    ddl.Items[0].Selected = true;

                    if (tr != this.SqlCondition.Rows[5])
                    {
                        ddl = (DropDownList)tr.Cells[3].Controls[0];
                        ddl.SelectedItem.Selected = false;
                        ddl.Items[0].Selected = true;
                    }
                }
            }

        }

        /// <summary>
        /// The handlers are attached before base.OnInit so the Load handler and the control events
        /// are in place before the page lifecycle raises them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbSaveSolution.Click += new System.EventHandler(this.lbSaveSolution_onclick);
            this.list.SelectedIndexChanged += new System.EventHandler(this.dg_ListSelected_Changed);
            this.lbDeleteSolution.Click += new System.EventHandler(this.lbDeleteSolution_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
