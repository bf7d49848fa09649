/*
 * Shows one editable row per leave record returned for a date range, then turns the checked rows
 * into service operations. On the first request Page_Load checks the session and
 * `LoginLib.CheckDog`, loads the list into view state, and every request then rebuilds the table
 * from that copy so the posted values land in matching controls. Submit_Click checks each checked
 * row's length and, for leave types with a quota, checks the period and the remaining days. It
 * passes each accepted row to `Operate`. `PutData` reads a row back by fixed cell and control
 * positions, so the table layout and the data column order must stay in step.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 修改人事异动单中的请假停薪人员的请假示意图
    /// </summary>
    public class HumanEndLeave : ServiceOperationPage
    {
        protected HtmlInputHidden hdStartDate;
        protected HtmlInputHidden hdStopDate;
        protected HtmlInputHidden hdIsSelectChange;
        protected LinkButton lbSure;
        protected LinkButton lbSearch;
        protected Literal message;
        protected Table Table;

        /// <summary>
        /// Backing field for the Service property; it stays null until first read and is then
        /// reused for the rest of the page instance.
        /// </summary>
        protected Service service;

        protected override Service Service
        {
            get
            {
                // The service is created lazily from a fixed Guid, and the same Guid is used as
                // selectedId when a successful submit sends the parent page to
                // HumanAffairHead.aspx.
                if (service == null)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("E868EBFA-3527-46DD-90E3-1B19B05F4BEA"));
                }
                return service;
            }
        }

        /// <summary>
        /// Kept in view state so it survives postbacks, because Submit_Click and PutData match
        /// table row n+1 to data row n and read the hidden ID, EM_ID, OrgUnitID and PositionID
        /// columns from here; null until InitData has run.
        /// </summary>
        protected DataTable SelectEmpList
        {
            get { return this.ViewState["m_selectEmpList"] as DataTable; }
            set { this.ViewState["m_selectEmpList"] = value; }
        }

        protected string failedEmpids;
        protected string failedEmpids1;
        /// <summary>
        /// Comma-prefixed list of names whose length exceeds the remaining quota; the leading comma
        /// is removed before display.
        /// </summary>
        protected string failedEmpNames;
        /// <summary>
        /// Comma-prefixed list of names whose start and end fall in different quota periods, built
        /// the same way as failedEmpNames.
        /// </summary>
        protected string dateInDiffPeriodEmpNames;

        /// <summary>
        /// The message literal is cleared on every request, so any script text set by a handler is
        /// emitted for one response only.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HumanEndLeave));
            this.message.Text = "";
            string beginDate = "";
            string stopDate = "";
            // On the first visit, if no connection string is in session, the response writes an
            // alert script and ends, so nothing below runs.
            if (!IsPostBack)
            {
                #region

                if (this.Session.Contents["ConnectionString"] == null)
                {
                    string script = "<script>alert('"
                        + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928")
                        + "');</script>";
                    this.Response.Write(script);
                    this.Response.End();
                }
                else
                {
                    try
                    {
                        // If CheckDog throws, the user is sent to the error page and the method
                        // returns before the list is loaded or the table is bound.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }


                // The first query passes tomorrow as begin and today as end, while both hidden
                // range fields show today; later searches and the post-submit refresh use the
                // hidden fields instead.
                hdIsSelectChange.Value = "false";
                this.message.Text = " isFirstTimeIn=true; ";
                hdStartDate.Value = DateTime.Now.ToShortDateString();
                hdStopDate.Value = DateTime.Now.ToShortDateString();
                DateTime dateTime = DateTime.Now.AddDays(1);
                beginDate = dateTime.ToShortDateString();
                stopDate = DateTime.Now.ToShortDateString();
                InitData(beginDate, stopDate);


                #endregion
            }
            // Runs on every request, postbacks included, rebuilding the dynamic controls with the
            // same IDs from the view-state list so ASP.NET can load their posted values before the
            // click handlers read them.
            BindingControlList();
        }

        /// <summary>
        /// Replaces the view-state list with fresh data; the caller must still call
        /// BindingControlList for the table to show it.
        /// </summary>
        private void InitData(string beginDate, string endDate)
        {
            DataTable selectEmpList = GetDataSource(beginDate, endDate);
            this.SelectEmpList = selectEmpList;
        }

        //请求数据，绑定控件
        private void BindingControlList()
        {
            // Clears the old rows first so a rebind after Search or after a failed submit does not
            // append to the table that Page_Load already built.
            Table.Controls.Clear();
            BuildHead();
            // With no list, only the header row is shown.
            if (SelectEmpList != null)
            {
                CreateControls(SelectEmpList);
            }
        }

        //请求数据
        private DataTable GetDataSource(string beginDate, string endDate)
        {

            DataTable dt;
            // The permission codes come from a fixed Guid and are passed with the range so the
            // returned rows are limited by them.
            string[] permissionCode = WebUtils.GetPermissionCode(new Guid("293b0eef-b583-49fe-a89b-24a571cf8aac"));
            dt = VocationHandler.GetAnnualVacationList(permissionCode,
                 beginDate, endDate);
            return dt;
        }

        //建立头部
        private void BuildHead()
        {
            // Builds the nine header cells in the order the data rows must follow: select,
            // sequence, name, org unit, position, leave type, start, end and length, at cell
            // indexes 0 to 8.
            TableRow tr = new TableRow();
            tr.ID = "trHead";
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("28px");
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            Label label = new Label();
            label.Text = HRResource.GetResource("选择", "009019028174");
            cell.Controls.Add(label);
            tr.Cells.Add(cell);
            TableCell sequenceCell = new TableCell();
            sequenceCell.BorderWidth = new Unit("1px");
            sequenceCell.Text = HRResource.GetResource("序号", "009019027994");
            sequenceCell.Wrap = false;
            tr.Cells.Add(sequenceCell);
            TableCell cell0 = new TableCell();
            cell0.BorderWidth = new Unit("1px");
            cell0.Text = HRResource.GetResource("姓名", "009019027988");
            cell0.Wrap = false;
            tr.Cells.Add(cell0);
            TableCell cell1 = new TableCell();
            cell1.BorderWidth = new Unit("1px");
            cell1.Text = HRResource.GetResource("组织单元", "009019027990");
            cell1.Wrap = false;
            tr.Cells.Add(cell1);
            TableCell cell2 = new TableCell();
            cell2.BorderWidth = new Unit("1px");
            cell2.Text = HRResource.GetResource("职位", "009019027989");
            cell2.Wrap = false;
            tr.Cells.Add(cell2);
            TableCell cell3 = new TableCell();
            cell3.BorderWidth = new Unit("1px");
            cell3.Text = HRResource.GetResource("请假类型", "009019031944");
            cell3.Wrap = false;
            tr.Cells.Add(cell3);
            TableCell cell4 = new TableCell();
            cell4.BorderWidth = new Unit("1px");
            cell4.Text = HRResource.GetResource("请假开始时间", "009019031940");
            tr.Cells.Add(cell4);
            TableCell cell5 = new TableCell();
            cell5.BorderWidth = new Unit("1px");
            cell5.Text = HRResource.GetResource("请假结束时间", "009019031945");
            cell5.Wrap = false;
            tr.Cells.Add(cell5);
            TableCell cell6 = new TableCell();
            cell6.BorderWidth = new Unit("1px");
            cell6.Text = HRResource.GetResource("请假时间长度", "009019031941");
            cell6.Wrap = false;
            tr.Cells.Add(cell6);
            Table.Rows.Add(tr);
        }

        //创建列表展示控件
        private void CreateControls(DataTable dt)
        {
            // Row i of the data table becomes table row i+1 because row 0 is the header;
            // Submit_Click and PutData depend on that offset.
            for (int row = 0; row < dt.Rows.Count; row++)
            {
                TableRow tableRow = new TableRow();
                // Shades every second data row, the rows with an odd index.
                if (row % 2 != 0)
                {
                    tableRow.Style.Add("background-color", "#EFF3F4");
                }
                // The employee ID is written as an itemid attribute on the rendered row.
                tableRow.Attributes.Add("itemid", dt.Rows[row]["EM_ID"].ToString());
                TableCell tableCellCheckBox = new TableCell();
                tableCellCheckBox.BorderWidth = new Unit("1px");
                CheckBox checkBox = new CheckBox();
                // The checkbox ID is the record's ID column value, so IDs within the list must be
                // distinct for each checkbox to keep its own posted state.
                checkBox.ID = dt.Rows[row]["ID"].ToString();
                checkBox.Checked = false;
                tableCellCheckBox.Controls.Add(checkBox);
                tableRow.Cells.Add(tableCellCheckBox);
                TableCell sequenceCell = new TableCell();
                sequenceCell.BorderWidth = new Unit("1px");
                sequenceCell.Text = (row + 1).ToString();
                tableRow.Cells.Add(sequenceCell);
                // Culture name is passed to each date picker so it shows dates in the page
                // culture.
                string s = CultureName;
                foreach (DataColumn dc in dt.Columns)
                {
                    // ID columns are skipped, so cell indexes 5 to 8 match the header only if the
                    // remaining columns arrive in the header's order.
                    if (dc.ColumnName == "EM_ID" || dc.ColumnName == "PositionID" || dc.ColumnName == "OrgUnitID" || dc.ColumnName == "ID")
                        continue;
                    switch (dc.ColumnName)
                    {
                        case "VacationType":
                            TableCell tableCellVT = new TableCell();
                            tableCellVT.BorderWidth = new Unit("1px");
                            DropDownList ddlVT = new DropDownList();
                            ddlVT.ID = "VacationType_" + row.ToString();
                            ddlVT.CssClass = "selectStyle";
                            // Text and value are the same string; a stored type with no match
                            // leaves no item marked, and the list then shows its first item.
                            foreach (string vacationtype in VacationTypeList.VacationType)
                            {
                                ddlVT.Items.Add(new ListItem(vacationtype, vacationtype));
                            }
                            foreach (ListItem item in ddlVT.Items)
                            {
                                if (item.Text.Trim() == dt.Rows[row][dc].ToString().Trim())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            tableCellVT.Controls.Add(ddlVT);
                            tableCellVT.Wrap = false;
                            tableRow.Cells.Add(tableCellVT);
                            break;
                        case "BeginTime":
                            // DateTime.Parse throws on a value it cannot read, which stops the
                            // whole binding.
                            DateTime begin = DateTime.Parse(dt.Rows[row]["BeginTime"].ToString());
                            TableCell tableCellST = new TableCell();
                            tableCellST.BorderWidth = new Unit("1px");
                            // Cell layout is fixed: control 0 is this hidden date, 1 the picker
                            // markup, 2 the hour list, 3 a label, 4 the minute list and 5 a label;
                            // PutData reads controls 0, 2 and 4.
                            HtmlInputHidden hdBegin = new HtmlInputHidden();
                            hdBegin.ID = "hdBeginDate_" + row.ToString();
                            hdBegin.Value = begin.ToShortDateString();
                            tableCellST.Controls.Add(hdBegin);
                            Literal datepickerST = new Literal();

                            string sID = "ltStartTime_" + row.ToString();
                            // The picker is plain markup in a Literal, not a server control, so
                            // the server reads the start date only from hdBeginDate_ and not from
                            // this markup; its change event calls startTime_Onchange with the row
                            // index.
                            datepickerST.Text = @"<kdweb:DatePicker cultureName='" + s + "'  id='" + sID + "' value='" + hdBegin.Value + "' enabled='true' onchange=\"startTime_Onchange('" + row.ToString() + "');\" style='width:145px;height:20px'></kdweb:DatePicker>";
                            tableCellST.Controls.Add(datepickerST);
                            DropDownList ddlHST = CreateHour();
                            ddlHST.ID = "BgHour_" + row.ToString();
                            ddlHST.CssClass = "selectStyle";
                            tableCellST.Controls.Add(ddlHST);
                            // The hour list values are unpadded, so a start at 9:05 selects hour
                            // "9" and minute "5".
                            int intValue = begin.Hour;
                            foreach (ListItem item in ddlHST.Items)
                            {
                                if (item.Value == intValue.ToString())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            Label lbHour = new Label();
                            lbHour.Text = HRResource.GetResource("  时    ", "009019031942");
                            tableCellST.Controls.Add(lbHour);
                            DropDownList ddlMST = CreateMinute();
                            ddlMST.ID = "BgMin_" + row.ToString();
                            ddlMST.CssClass = "selectStyle";
                            tableCellST.Controls.Add(ddlMST);
                            intValue = begin.Minute;
                            foreach (ListItem item in ddlMST.Items)
                            {
                                if (item.Value == intValue.ToString())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            Label lbminute = new Label();
                            lbminute.Text = HRResource.GetResource("  分", "009019031943");
                            tableCellST.Controls.Add(lbminute);
                            tableRow.Cells.Add(tableCellST);
                            break;
                        case "EndTime":
                            TableCell tableCellET = new TableCell();
                            tableCellET.BorderWidth = new Unit("1px");
                            // The end cell mirrors the start cell's control order, with the hidden
                            // hdEndDate_ value as the date the server reads.
                            DateTime end = DateTime.Parse(dt.Rows[row]["EndTime"].ToString());
                            HtmlInputHidden hdEnd = new HtmlInputHidden();
                            hdEnd.ID = "hdEndDate_" + row.ToString();
                            hdEnd.Value = end.ToShortDateString();
                            tableCellET.Controls.Add(hdEnd);
                            Literal datepickerET = new Literal();
                            string eID = "ltStopTime_" + row.ToString();
                            // Same picker markup as the start cell, but its change event calls
                            // StopTime_Onchange for this row.
                            datepickerET.Text = @"<kdweb:DatePicker cultureName='" + s + "' id='" + eID + "' value='" + hdEnd.Value + "' enabled='true' onchange=\"StopTime_Onchange('" + row.ToString() + "');\" style='width:145px;height:20px'></kdweb:DatePicker>";
                            tableCellET.Controls.Add(datepickerET);
                            DropDownList ddlHET = CreateHour();
                            ddlHET.ID = "EndHour_" + row.ToString();
                            ddlHET.CssClass = "selectStyle";
                            tableCellET.Controls.Add(ddlHET);
                            // Hour and minute of the stored end time preselect the lists, as in
                            // the start cell.
                            int intValue_et = end.Hour;
                            foreach (ListItem item in ddlHET.Items)
                            {
                                if (item.Value == intValue_et.ToString())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            Label etHourlabel = new Label();
                            etHourlabel.Text = HRResource.GetResource("  时    ", "009019031942");
                            tableCellET.Controls.Add(etHourlabel);
                            DropDownList ddlMET = CreateMinute();
                            ddlMET.ID = "EndMin_" + row.ToString();
                            ddlMET.CssClass = "selectStyle";
                            tableCellET.Controls.Add(ddlMET);
                            intValue_et = end.Minute;
                            foreach (ListItem item in ddlMET.Items)
                            {
                                if (item.Value == intValue_et.ToString())
                                {
                                    item.Selected = true;
                                    break;
                                }
                            }
                            Label etMinutelabel = new Label();
                            etMinutelabel.Text = HRResource.GetResource("  分", "009019031943");
                            tableCellET.Controls.Add(etMinutelabel);
                            tableRow.Cells.Add(tableCellET);
                            break;
                        case "VacationInterval":
                            TableCell tableCellVI = new TableCell();
                            tableCellVI.BorderWidth = new Unit("1px");
                            TextBox txtVLength = new TextBox();
               
                            txtVLength.CssClass = "kdtext";
                            txtVLength.ID = "tbLength_" + row.ToString();
                            // The length is parsed as float and rounded to one decimal for
                            // display, so a stored 3.46 shows as 3.5; a value float.Parse cannot
                            // read throws.
                            double length = float.Parse(dt.Rows[row][dc].ToString());
                            length = Math.Round(length, 1);
                            txtVLength.Text = length.ToString();
                            txtVLength.Width = new Unit(70);
                            tableCellVI.Controls.Add(txtVLength);
                            tableRow.Cells.Add(tableCellVI);
                            break;
                        // Other visible columns, such as name, org unit and position, are shown as
                        // plain text in source order.
                        default:
                            TableCell tableCellVC = new TableCell();
                            tableCellVC.BorderWidth = new Unit("1px");
                            tableCellVC.Text = dt.Rows[row][dc].ToString();
                            tableCellVC.Wrap = false;
                            tableRow.Cells.Add(tableCellVC);
                            break;

                    }

                }
                Table.Rows.Add(tableRow);
                tableRow = null;


            }
        }
        //创建自定义可选择时间控件
        private DropDownList CreateHour()
        {
            // Hour items are 0 to 23, with text and value both the plain number.
            DropDownList ddl = new DropDownList();
            ddl.CssClass = ".selectStyle";
            for (int i = 0; i < 24; i++)
            {
                ListItem item = new ListItem();
                item.Text = i.ToString();
                item.Value = i.ToString();
                ddl.Items.Add(item);
            }
            return ddl;
        }
        //创建自定义可选择时间控件
        private DropDownList CreateMinute()
        {
            DropDownList ddl = new DropDownList();
            ddl.CssClass = ".selectStyle";
            // Minute items are 0 to 59, with unpadded values that match int.ToString of
            // DateTime.Minute.
            for (int i = 0; i < 60; i++)
            {
                ListItem item = new ListItem();
                item.Text = i.ToString();
                item.Value = i.ToString();
                ddl.Items.Add(item);
            }
            return ddl;
        }

        /// <summary>
        /// 实例化组件
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit(EventArgs e)
        {
            // Handlers are wired before base.OnInit runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
            this.lbSure.Click += new EventHandler(Submit_Click);
            this.lbSearch.Click += new EventHandler(Search_Click);
        }

        /// <summary>
        /// Reads the controls rebuilt in Page_Load, which by now hold the user's posted values.
        /// </summary>
        private void Submit_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // Leave types with a quota; a type is checked against periods and remaining days only
            // if its name appears in this table.
            DataTable limitTable = VocationTypeFactory.LimitedVocationTypes();
            dateInDiffPeriodEmpNames = "";
            ///超出请假期间的员工
            failedEmpNames = "";
            //超出剩余请假时间天数的员工
            try
            {
                //先校验所选行的假期时间长度，再逐行提交
                for (int row = 0; row < SelectEmpList.Rows.Count; row++)
                {
                    // The first pass only parses the length of each checked row, so one bad length
                    // jumps to the catch block before any row is passed to Operate.
                    if (((CheckBox)Table.Rows[row + 1].Cells[0].Controls[0]).Checked)
                    {
                        decimal.Parse(((TextBox)Table.Rows[row + 1].Cells[8].Controls[0]).Text);
                    }
                }

                // The second pass works row by row; if Operate or a quota call throws, the catch
                // block shows the message and returns, and rows already passed to Operate stay
                // processed.
                for (int row = 0; row < SelectEmpList.Rows.Count; row++)
                {
                    CheckBox cbIsSelected = (CheckBox)Table.Rows[row + 1].Cells[0].Controls[0];
                    if (cbIsSelected.Checked == true)
                    {
                        DataRow targetRow = SelectEmpList.Rows[row];
                        string empId = targetRow["EM_ID"].ToString();
                        // Cell 5 holds the leave-type list, cell 6 the start controls, cell 7 the
                        // end controls and cell 8 the length box, as laid out by CreateControls.
                        string vType = ((DropDownList)Table.Rows[row + 1].Cells[5].Controls[0]).SelectedItem.Value;
                        // Only the date parts from the hidden fields go to the quota checks; the
                        // hour and minute are added later in PutData.
                        string vBegin = ((HtmlInputHidden)(Table.Rows[row + 1].Cells[6].Controls[0])).Value;//begin

                        string vEnd = ((HtmlInputHidden)(Table.Rows[row + 1].Cells[7].Controls[0])).Value;//End

                        // decimal.Parse throws on an empty or non-numeric length; the check before
                        // this loop has already refused such a length, before any row is passed
                        // to Operate.
                        decimal VLength = decimal.Parse(((TextBox)Table.Rows[row + 1].Cells[8].Controls[0]).Text);
                        //请假类型有额度控制参数
                        if (limitTable != null && limitTable.Rows.Count > 0)
                        {
                            // Single quotes in the type name are doubled so the DataTable.Select
                            // filter string stays valid; a count above zero means the type has a
                            // quota.
                            int count = limitTable.Select("name ='" + vType.Replace("'", "''") + "'").Length;
                            if (count > 0)
                            {
                                // A quota type whose start and end fall in different quota periods
                                // is not submitted, and the employee is listed instead.
                                Boolean dateInDiffPeriod = false;
                                //请假起止日期是否跨假期额度设置
                                dateInDiffPeriod = VocationPeriod.DateInDiffVocationPeriod(vBegin, vEnd, vType);
                                //检验请假类型剩余时间长度 假期额度
                                if (dateInDiffPeriod)
                                {
                                    // A name already present in the list is not added again, so an
                                    // employee with several failing rows appears once.
                                    if (dateInDiffPeriodEmpNames.IndexOf(targetRow["EmplyeeName"].ToString()) == -1)
                                    {
                                        dateInDiffPeriodEmpNames = dateInDiffPeriodEmpNames + ","
                                            + targetRow["EmplyeeName"].ToString();
                                    }

                                }
                                else
                                {
                                    // The remaining quota for this employee, type and range; a
                                    // length greater than it rejects the row, and an equal length
                                    // is still accepted.
                                    decimal remainDays = VocationManagement.GetRemainDays(empId,
                                        vType, vBegin, vEnd);
                                    decimal vacationLength = VLength;
                                    if (vacationLength > remainDays)
                                    {
                                        if (failedEmpNames.IndexOf(targetRow["EmplyeeName"].ToString()) == -1)
                                        {
                                            failedEmpNames = failedEmpNames + "," + targetRow["EmplyeeName"].ToString();
                                        }
                                    }
                                    else
                                        Operate(row + 1);
                                }

                            }
                            else
                                Operate(row + 1);
                        }
                        else
                            Operate(row + 1);


                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from either pass ends the handler here with a warning that carries
                // the exception message, and no refresh or success message follows.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                    HRResource.GetResource(" 提交失败！ ", "009019031946"), ex.Message));
                return;
            }

            if (failedEmpNames != null && failedEmpNames != string.Empty)
            {
                // Substring(1) removes the leading comma, so ",A,B" is shown as "A,B".
                failedEmpNames = failedEmpNames.Substring(1);
                msg = HRResource.GetResource("下列职员的请假时间长度大于了剩余假期  ", "009019031947") + "    ";
                msg += failedEmpNames;
            }
            if (dateInDiffPeriodEmpNames != null && dateInDiffPeriodEmpNames != string.Empty)
            {
                dateInDiffPeriodEmpNames = dateInDiffPeriodEmpNames.Substring(1);
                // Both failure lists can appear in one message, with the period text after the
                // quota text.
                msg = msg + "     " + HRResource.GetResource("   该请假类型有额度限制，请假起止日期不能跨越假期额度设置期间,或没有对应的假期期间  ", "009019031948") + "     ";
                msg += dateInDiffPeriodEmpNames;
            }
            // After any rejection the list is reloaded for the hidden range and rebound, so
            // accepted rows are shown as they stand after their operations.
            if (msg != string.Empty)
            {
                InitData(hdStartDate.Value, hdStopDate.Value);//提交后刷新
                BindingControlList();

                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                    HRResource.GetResource("下列职员提交失败！", "009019031949"), msg));

            }
            else
                this.message.Text = "alert('" + HRResource.GetResource(" 提交成功，并已生效！", "009019031950")
                    + "');parent.location.href = 'HumanAffairHead.aspx?selectedId=E868EBFA-3527-46DD-90E3-1B19B05F4BEA';";

        }

        /// <summary>
        /// Index is a table row index, with row 0 the header, so data row index-1 gives the hidden
        /// IDs; Operate(row + 1) in Submit_Click passes the same numbering.
        /// </summary>
        protected override void PutData(int index, IProcessData data)
        {
            // Controls are found by fixed positions from CreateControls, so changing a cell's
            // control order breaks these casts.
            string vType = ((DropDownList)Table.Rows[index].Cells[5].Controls[0]).SelectedItem.Value;
            //保存时间
            DateTime vBegin = DateTime.Parse(((HtmlInputHidden)(Table.Rows[index].Cells[6].Controls[0])).Value);//begin
            // The selected hour and minute are added to the hidden date, read at midnight, so a
            // date with hour 9 and minute 30 becomes 09:30 on that day.
            int Hour_BG = int.Parse(((DropDownList)Table.Rows[index].Cells[6].Controls[2]).SelectedItem.Value);
            vBegin = vBegin.AddHours(Hour_BG);
            int Minute_BG = int.Parse(((DropDownList)Table.Rows[index].Cells[6].Controls[4]).SelectedItem.Value);
            vBegin = vBegin.AddMinutes(Minute_BG);

            // The end time is assembled the same way from cell 7; Hour_BG and Minute_BG are reused
            // for it.
            DateTime vEnd = DateTime.Parse(((HtmlInputHidden)(Table.Rows[index].Cells[7].Controls[0])).Value);//End
            Hour_BG = int.Parse(((DropDownList)Table.Rows[index].Cells[7].Controls[2]).SelectedItem.Value);
            vEnd = vEnd.AddHours(Hour_BG);
            Minute_BG = int.Parse(((DropDownList)Table.Rows[index].Cells[7].Controls[4]).SelectedItem.Value);
            vEnd = vEnd.AddMinutes(Minute_BG);

            // The length is passed as typed, without the rounding used for display; Submit_Click
            // has already checked it parses as decimal.
            string VLength = ((TextBox)Table.Rows[index].Cells[8].Controls[0]).Text;
            // Name, department and position each get the hidden ID here and the display text
            // below, both taken from the view-state row.
            SetProcessDataID("姓名", SelectEmpList.Rows[index - 1]["EM_ID"].ToString(), data);
            SetProcessDataID("部门", SelectEmpList.Rows[index - 1]["OrgUnitID"].ToString(), data);
            SetProcessDataID("职位", SelectEmpList.Rows[index - 1]["PositionID"].ToString(), data);

            SetProcessData("姓名", SelectEmpList.Rows[index - 1]["EmplyeeName"].ToString(), data);
            SetProcessData("部门", SelectEmpList.Rows[index - 1]["OrgUnitName"].ToString(), data);
            SetProcessData("职位", SelectEmpList.Rows[index - 1]["PositionName"].ToString(), data);

            SetProcessData("请假类型", vType, data);

            // Start and end go out as DateTime.ToString text, so their format follows the current
            // culture.
            SetProcessData("请假开始时间", vBegin.ToString(), data);

            SetProcessData("请假结束时间", vEnd.ToString(), data);

            SetProcessData("请假时间长度", VLength, data);

            // The record's ID column, also used as the row's checkbox ID, is stored as a temp
            // value under VocationConfirmHandler's key.
            data.SetTempValue(VocationConfirmHandler.VacationInfoIDName, SelectEmpList.Rows[index - 1]["ID"].ToString());
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Search_Click(object sender, EventArgs e)
        {
            // Reloads for the range in the hidden fields and rebuilds the table, replacing the
            // rows Page_Load just rebuilt, so unsaved edits in the old rows are dropped.
            string beginDate = hdStartDate.Value;
            string stopDate = hdStopDate.Value;
            InitData(beginDate, stopDate);
            BindingControlList();
        }
    }
}
