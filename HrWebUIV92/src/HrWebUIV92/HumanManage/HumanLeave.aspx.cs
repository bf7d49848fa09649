/*
 * Builds a batch leave-request page: the user picks employees, gets one table row per employee to
 * enter the leave type, start and end date and time, and length, and on save starts a leave
 * workflow for each row that passes the checks. The client puts comma-separated employee IDs into
 * empIds. lbnInit or lbDelete turns them into an employee list kept in ViewState, and the dynamic
 * table is rebuilt from that list on every request. lbnSave reads the rows by fixed cell and
 * control positions, checks leave types that have a quota, and calls Operate for each row that
 * passes. Rows that fail are shown again.
 */
namespace HrWebUIV92.HumanManage
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

	using Kingdee.Web.UI.WebControls;

    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.Human;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.Base.Workflow;
    using Kingdee.ERP.HRMS.Common;

    /// <summary>
    /// Row 0 of myTable is always the header, so table row N holds SelectEmpList row N-1; lbnSave,
    /// Operate calls and PutData all rely on this offset.
    /// </summary>
    public class HumanLeave : ServiceOperationPage
	{
        #region Controls

        /// <summary>
        /// Clicking this rebuilds the employee list and table from the IDs currently in empIds.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbnInit;

        protected System.Web.UI.WebControls.LinkButton lbnSave;
        /// <summary>
        /// Has the same handler effect as lbnInit: the table is rebuilt from whatever IDs empIds
        /// holds at postback.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbDelete;

        /// <summary>
        /// Cleared to an empty string on the first load only.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden xmlData;
        /// <summary>
        /// Comma-separated employee GUIDs. After a save with failures, it is rewritten to hold only
        /// the failed employees' IDs.
        /// </summary>
        protected HtmlInputHidden empIds;
        protected HtmlInputHidden selectedValues;

        /// <summary>
        /// Rebuilt from scratch on every request; cells are read back by position (1 name, 2 unit,
        /// 3 position, 4 type, 5 start, 6 end, 7 length).
        /// </summary>
        protected System.Web.UI.WebControls.Table myTable;
        /// <summary>
        /// Emptied at the start of every load, so text set on an earlier request is not sent again.
        /// </summary>
        protected Literal ltScript;
        #endregion

        #region Properties
        /// <summary>
        /// Backing field for the lazily created Service; null until the property is first read.
        /// </summary>
        protected Service service;
        /// <summary>
        /// Built with a leading comma before each name while saving; the first comma is removed
        /// before the message is shown.
        /// </summary>
        protected string failedEmpNames;
        /// <summary>
        /// Collects employees whose dates fall outside the quota periods, in the same leading-comma
        /// form as failedEmpNames.
        /// </summary>
        protected string dateInDiffPeriodEmpNames;

        protected override Service Service
        {
            get
            {
                // The factory is asked only once per page instance; later reads return the cached
                // object.
                if (service == null)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("{F0BE0253-9325-49BD-810F-7D81A5FAFD55}"));
                }
                return service;
            }
        }

        /// <summary>
        /// 选人选出来的用户列表
        /// </summary>
        protected DataTable SelectEmpList
        {
            // Kept in ViewState so the list survives postbacks and the rows can be rebuilt before
            // click handlers read them. It is null until InitDataTable first runs.
            get { return ViewState["m_selectEmpList"] as DataTable; }
            set { ViewState["m_selectEmpList"] = value; }
        }

        /// <summary>
        /// Not persisted: InitDataTable sets it to the row count, and on any other request it stays
        /// "0".
        /// </summary>
        protected string Rows = "0";

        protected string RangesCode
        {
            get
            {
                // Returns an empty string when the permission codes were never stored.
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }

        }
        #endregion
        
        #region Page_Load

		/// <summary>
		/// Checks the session and the login on the first request, stores permission codes, then
		/// rebuilds the dynamic table on every request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HumanLeave));

            ltScript.Text = "";
            if (!this.Page.IsPostBack)
            {
                string strAlert;
                // Without a connection string in the session, the page writes an alert and
                // Response.End stops the request, so nothing after this runs.
                if (this.Session.Contents["ConnectionString"] == null)
                {
                    strAlert = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    Response.Write(strAlert);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // Any exception from this check sends the user to the error page, and
                        // loading stops before the permission codes are read.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }
                // Joins the returned codes with commas, so ["A","B"] becomes "A,B"; no comma is
                // placed before the first code.
                string[] permissionCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(new Guid("1E2627AA-F03B-4189-90FA-AA16D7BAB958"));
                string strPermissCode = string.Empty;

                foreach (string s in permissionCode)
                {
                    if (strPermissCode != string.Empty)
                    {
                        strPermissCode = strPermissCode + ",";
                    }
                    strPermissCode = strPermissCode + s.ToString();
                }

                this.RangesCode = strPermissCode;

                ((System.Web.UI.HtmlControls.HtmlInputHidden)xmlData).Value = "";
            }
            // Runs on postbacks too, because the rows are dynamic controls that must exist again
            // before the event handlers read posted values from them.
            BindingControlList();
		}
        #endregion

        #region Events
        private void lbnInit_Click(object sender, System.EventArgs e)
        {
            InitDataTable();
        }

        #region InitDataTable
        /// <summary>
        /// Replaces the stored employee list with the IDs currently in empIds and redraws the
        /// table; an empty value becomes the empty GUID, which matches no row.
        /// </summary>
        private void InitDataTable()
        {
            string strEmpId = empIds.Value;
            if (strEmpId == "")
            {
                strEmpId = Guid.Empty.ToString();
            }

            string[] arrEmpId = strEmpId.Split(',');

            // Overwrites the previous list, so rows built earlier in this request are thrown away
            // by the rebuild that follows.
            SelectEmpList = GetSelectEmpInfo(arrEmpId);
            Rows = SelectEmpList.Rows.Count.ToString();

            BindingControlList();
        }
        #endregion

        #region BindingControlList
        /// <summary>
        /// Clearing first lets this run twice in one request (Page_Load, then InitDataTable)
        /// without duplicating rows.
        /// </summary>
        private void BindingControlList()
        {
            myTable.Controls.Clear();

            BuildControlHeader();

            if (SelectEmpList != null)
            {
                ShowVocationInfo(SelectEmpList);
            }
        }
        #endregion

        #region BuildControlHeader
        /// <summary>
        /// Header cell order must match the positions used by lbnSave and PutData; inserting a
        /// column would shift every cell index they read.
        /// </summary>
        private void BuildControlHeader()
        {
            TableRow tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("28px");
            TableCell tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("序号", "009019027994");
            tc.Attributes.Add("Align", "center");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009019027988");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009019027990");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请假类型", "009019031944");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请假开始时间", "009019031940");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请假结束时间", "009019031945");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = Unit.Pixel(1);
            tc.Attributes.Add("Align", "center");
            tc.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请假时间长度", "009019031941");
            tr.Cells.Add(tc);

            myTable.Rows.Add(tr);
            tr = null;
        }
        #endregion 

        #region ShowVocationInfo
        /// <summary>
        /// Adds one input row per employee; index starts at 1 so it equals the row's position in
        /// myTable, after the header.
        /// </summary>
        private void ShowVocationInfo(DataTable dt)
        {
            string[] arrVocationType = VacationTypeList.VacationType;
            TableRow tr;
            int index = 1;

 		    string cultureName = CultureName;
            string beginDate;
            string endDate;

            foreach (DataRow row in dt.Rows)
            {
                tr = new TableRow();

                string strEmp_id = row["EM_ID"].ToString();
                // Puts the employee ID on the row element for use in the page's markup.
                tr.Attributes.Add("itemid", strEmp_id);

                TableCell tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                tc.Text = index.ToString();
                tc.Attributes.Add("Align", "center");
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                tc.Text = row["Name"].ToString();
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                tc.Text = row["UnitName"].ToString();
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                tc.Text = row["PositionName"].ToString();
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Width = new Unit("70px");
                tc.Attributes.Add("Align", "center");
                tc.BorderWidth = Unit.Pixel(1);

                DropDownList ddlVocation = CreateVacationType(arrVocationType); 
                // The leave-type list ID uses the employee ID, while the date and time controls
                // use the row index; the client handlers receive only the index.
                ddlVocation.ID = "ddl_" + strEmp_id;
                ddlVocation.CssClass = "selectStyle";
                tc.Controls.Add(ddlVocation);

                tr.Cells.Add(tc);


                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                
                // Starts at today's date in the server's short date format. It is Controls[0] of
                // cell 5, and the server reads the start date only from this hidden field.
                HtmlInputHidden hdBegin = new HtmlInputHidden();
                hdBegin.ID = "hdBeginDate_" + index.ToString();
                hdBegin.Value = DateTime.Now.ToShortDateString();
                tc.Controls.Add(hdBegin);


                Literal li = new Literal();
                beginDate = "beginDate_" + strEmp_id;
                // The DatePicker is emitted as raw markup text inside a Literal, so it is not a
                // server control, and its onchange calls beginDate_Onchange with the row index.
                li.Text = "<kdweb:DatePicker cultureName='" + cultureName + "'  id='" +beginDate+ "' value='"+hdBegin.Value + "' enabled='true' onchange=\"beginDate_Onchange('" + index.ToString() + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                tc.Controls.Add(li);

                // Control order in this cell is [0] hidden date, [1] picker markup, [2] hour list,
                // [3] label, [4] minute list; PutData reads [2] and [4], so adding a control here
                // shifts them.
                DropDownList dllHour = CreateHour();
                dllHour.CssClass = "selectStyle";
                dllHour.ID = "BgHour_" + index.ToString();
                dllHour.Attributes.Add("onchange", "dllHourOnChage('" + index.ToString() + "')");
                tc.Controls.Add(dllHour);

                Label lbHhour = new Label();
                lbHhour.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("  时    ", "009019031942");
                tc.Controls.Add(lbHhour);

                DropDownList dllMin = CreateMinute();
                dllMin.CssClass = "selectStyle";
                dllMin.ID = "BgMin_" + index.ToString();
                tc.Controls.Add(dllMin);

                Label lbMin = new Label();
                lbMin.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("  分", "009019031943");
                tc.Controls.Add(lbMin);

                tr.Cells.Add(tc);


                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);

                // End-date cell mirrors the start cell, with the same control order; PutData reads
                // Controls[0], [2] and [4] of cell 6.
                HtmlInputHidden hdEnd = new HtmlInputHidden();
                hdEnd.ID = "hdEndDate_" + index.ToString();
                hdEnd.Value = DateTime.Now.ToShortDateString();
                tc.Controls.Add(hdEnd);

                Literal lij = new Literal();
                endDate = "endDate_" + strEmp_id;
                lij.Text = "<kdweb:DatePicker cultureName='" + cultureName + "'  id='" + endDate + "' value='" + hdEnd.Value + "' enabled='true' onchange=\"endDate_Onchange('" + index.ToString() + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                tc.Controls.Add(lij);

                DropDownList dllEndHour = CreateHour();
                dllEndHour.CssClass = "selectStyle";
                dllEndHour.ID = "EndHour_" + index.ToString();
                dllEndHour.Attributes.Add("onchange", "dllHourOnChage('" + index.ToString() + "')");
                tc.Controls.Add(dllEndHour);

                Label lbEndHour = new Label();
                lbEndHour.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("  时    ", "009019031942");
                tc.Controls.Add(lbEndHour);

                DropDownList dllEndMin = CreateMinute();
                dllEndMin.CssClass = "selectStyle";
                dllEndMin.ID = "EndMin_" + index.ToString();
                tc.Controls.Add(dllEndMin);

                Label lbEndMin = new Label();
                lbEndMin.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("  分", "009019031943");
                tc.Controls.Add(lbEndMin);

                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.BorderWidth = Unit.Pixel(1);
                // Controls[0] of cell 7. lbnSave parses it with float.Parse, so empty or
                // non-numeric text throws and the save fails with a warning.
                TextBox tbLength = new TextBox();
                tbLength.ID = "tbLength_" + index.ToString();
                tbLength.CssClass = "kdtext";
                tbLength.Width = new Unit("70px");
                tc.Controls.Add(tbLength);

                Label lblHour = new Label();

                lblHour.Text = "";
                tc.Controls.Add(lblHour);


                tr.Cells.Add(tc);

                this.myTable.Rows.Add(tr);
                index++;

            }
        }
        #endregion

        #region 根据选好的职员ID，得到职员的姓名，组织单元，职位
        /// <summary>
        /// Builds a quoted IN list from the IDs; e.g. ["", "x", g] with g a valid GUID yields 'g',
        /// since blank and unparsable entries are skipped and each kept ID is re-written from the
        /// parsed Guid.
        /// </summary>
        private DataTable GetSelectEmpInfo(string[] arrEmpId)
        {
            string strWhere = string.Empty;
            foreach (string s in arrEmpId)
            {
                if (s.Trim() == "")
                {
                    continue;
                }
                Guid empId;
                if (!Guid.TryParse(s, out empId))
                {
                    continue;
                }
                if (strWhere != string.Empty)
                {
                    strWhere = strWhere + ",";
                }
                strWhere = strWhere + "'";
                strWhere = strWhere + empId.ToString();
                strWhere = strWhere + "'";

            }
            // When no valid ID remains, the empty GUID keeps the IN list non-empty, so the query
            // still runs and returns no rows.
            if (strWhere == string.Empty)
            {
                strWhere = "'" + Guid.Empty.ToString() + "'";
            }


            string SQY = @"
								SELECT hm.EM_ID, hm.Name, ou.name as UnitName,op.name as PositionName, ou.id as UnitID,op.id as PositionID
									FROM hm_employees hm
                                    JOIN Org_position_employee ope ON hm.em_id = ope.emid
                                    JOIN Org_position op ON op.id = ope.positionid
                                    JOIN Org_unit ou ON ou.id = op.UnitID
							";
            // Only employees with status 1, a primary position that is not deleted, and a unit
            // with status 1 are kept, so the result can have fewer rows than IDs given.
            SQY = SQY + " WHERE hm.status=1 and ope.isprimary=1 and op.isdelete=0 and ou.statusid=1 and EM_ID IN (" + strWhere + ")";
            SQY = SQY + @"
                        ORDER BY ou.ordercode,op.code,ope.index_";
            DataTable dt;
            // Runs with no parameters; every value is already inside the SQL text.
            DbUtils.RunSelectCommand(SQY, out dt, new IDbDataParameter[0]);
            return dt;
        }
        #endregion 

        /// <summary>
        /// Rebuilds the list and table from the current empIds, just as lbnInit does.
        /// </summary>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            InitDataTable();
        }

        /// <summary>
        /// Validates every row, checks quota rules for limited leave types, submits each row that
        /// passes, and then either reports failures or reloads the parent frame.
        /// </summary>
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            string strEmpId = empIds.Value;
            string dateInDiffVocationPeroid = "";
            dateInDiffPeriodEmpNames = "";
            failedEmpNames = "";
            string delEmpIds = "";

            // With no employee IDs, it returns without checking or submitting anything and shows
            // no message.
            if (strEmpId == "")
            {
                return;
            }

            // Leave types that have a quota; a row's type is limited when its name appears in this
            // table.
            DataTable dt = Kingdee.ERP.HRMS.Base.Workflow.VocationTypeFactory.LimitedVocationTypes();

            try
            {
                //先校验所有行的假期时间长度，再逐行提交
                for (int i = 0; i < this.SelectEmpList.Rows.Count; i++)
                {
                    // Parses every row's length before any submission, so one bad value aborts the
                    // save before any workflow is created.
                    float.Parse(((TextBox)myTable.Rows[i + 1].Cells[7].Controls[0]).Text);
                }

                // Second pass: each row is either recorded as failed and skipped, or passed to
                // Operate with its table row index (i+1).
                for (int i = 0; i < this.SelectEmpList.Rows.Count; i++)
                {
                    //选中的ID
                    string strVacationManageID = SelectEmpList.Rows[i]["em_id"].ToString();

                    //假期类型
                    string strVocationType = ((DropDownList)myTable.Rows[i + 1].Cells[4].Controls[0]).SelectedItem.Text;

                    //开始时间
                    string beginDate = ((HtmlInputHidden)myTable.Rows[i + 1].Cells[5].Controls[0]).Value;
                    //结束时间
                    string enddate = ((HtmlInputHidden)myTable.Rows[i + 1].Cells[6].Controls[0]).Value;
                    //假期时间长度
                    string strDays = float.Parse(((TextBox)myTable.Rows[i + 1].Cells[7].Controls[0]).Text).ToString();

                    //如果配置了假期额度类型，则判断本次请假日期的有效性
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Matches the selected type's display text against the name column; zero
                        // matches means the type has no quota and the row is submitted at once.
                        int count = dt.Select("name ='" + strVocationType + "'").Length;
                        if (count > 0)
                        {
                            bool dateInDiffVocationPeriod = false;
                            // 1. 检查请假起始日期是否不跨越假期额度合并的期间   
                            dateInDiffVocationPeriod = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationPeriod.DateInDiffVocationPeriod(beginDate, enddate, strVocationType);
                            // 2. 检查请假时间长度是否超过假期余额   

                            if (!dateInDiffVocationPeriod)
                            {
                                // Remaining balance for this employee, leave type and date range,
                                // compared with the entered length.
                                decimal RemainHours = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.GetRemainDays(strVacationManageID, strVocationType, beginDate, enddate);

                                // strDays came from float.ToString, e.g. "1.5", and is parsed back
                                // to decimal; a length above the remainder marks the row failed
                                // and skips Operate.
                                decimal d1 = decimal.Parse(strDays);
                                if (d1 > RemainHours)
                                {
                                    //记录一下失败人员,跳过
                                    delEmpIds = delEmpIds + "," + strVacationManageID;

                                    // A name is added only when it is not already found in the
                                    // string, so each name shows at most once in the message.
                                    if (failedEmpNames.IndexOf(myTable.Rows[i + 1].Cells[1].Text) == -1)
                                    {
                                        failedEmpNames = failedEmpNames + "," + myTable.Rows[i + 1].Cells[1].Text;
                                    }
                                    continue;
                                }
                                else
                                {
                                    //删选下来则生成请假流程
                                    Operate(i + 1);
                                }
                            }
                            else
                            {
                                // When the name is already listed, this row gets no workflow
                                // either and adds nothing more to the lists.
                                if (dateInDiffPeriodEmpNames.IndexOf(myTable.Rows[i + 1].Cells[1].Text) == -1)
                                {
                                    dateInDiffPeriodEmpNames = dateInDiffPeriodEmpNames + "," + myTable.Rows[i + 1].Cells[1].Text;
                                    dateInDiffVocationPeroid = dateInDiffVocationPeroid + "," + strVacationManageID;
                                    delEmpIds = delEmpIds + "," + strVacationManageID;
                                    continue;

                                }
                            }
                        }
                        else
                        {
                            //否则直接生成请假流程
                            Operate(i + 1);
                        }
                    }
                    else
                    {
                        //否则直接生成请假流程
                        Operate(i + 1);
                    }
                }
            }
            catch (Exception eSubmit)
            {
                // Any exception from either loop shows a submit-failed warning with its message
                // and ends the handler; rows submitted before the exception stay submitted.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败", "009019032066"), eSubmit.Message));
                return;
            }

            string result = string.Empty;

            if (failedEmpNames != null && failedEmpNames != string.Empty)
            {
                // Drops the leading comma: ",Li,Wang" becomes "Li,Wang".
                failedEmpNames = failedEmpNames.Substring(1);
                result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下列职员的请假时间长度大于了剩余假期：", "009019053957") + "\n";
                result = result + failedEmpNames + "\n";
            }

            if (dateInDiffPeriodEmpNames != null && dateInDiffPeriodEmpNames != string.Empty)
            {
                dateInDiffPeriodEmpNames = dateInDiffPeriodEmpNames.Substring(1);
                result = result + Kingdee.ERP.HRMS.Common.HRResource.GetResource("下列职员的请假类型有额度限制，请假起止日期不能跨越假期额度设置期间，或没有对应的假期期间：", "009019053958") + "\n";
                result = result + dateInDiffPeriodEmpNames;
            }

            if (result != string.Empty)
            {
                // Stores the IDs of the date-period failures (still with their leading comma) in
                // the session, even when only quota failures occurred.
                Session["HumanLeave_dateInDiffPeriodEmpNames"] = dateInDiffVocationPeroid;
                if (delEmpIds != string.Empty)
                {
                    // Keeps only the failed employees in empIds, so InitDataTable redraws just
                    // their rows and the submitted ones drop off the table.
                    empIds.Value = delEmpIds.Substring(1);
                }
                else
                {
                    empIds.Value = "";
                }
                InitDataTable();
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", Kingdee.ERP.HRMS.Common.HRResource.GetResource("下列职员提交失败！", "009019031949"), result));
            }
            else
            {
                // Everything was submitted: alert the user, then send the parent frame to the
                // affairs page for this service.
                Response.Write("<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交成功，并已生效！", "009019032065") + "');parent.location.href = 'HumanAffairHead.aspx?selectedId=f0be0253-9325-49bd-810f-7d81a5fafd55';</script>");
            }
        }
        #endregion 

        #region PutData
        /// <summary>
        /// Fills the workflow data from table row index; SelectEmpList row index-1 gives the
        /// matching IDs. Returns without setting anything when empIds is empty.
        /// </summary>
        protected override void PutData(int index, IProcessData data)
        {
            string strEmpId = empIds.Value;
            if (strEmpId == "")
            {
                return;
            }
            
            string strName = myTable.Rows[index].Cells[1].Text;
            string strUnit = myTable.Rows[index].Cells[2].Text;
            string strPosition = myTable.Rows[index].Cells[3].Text;

            //假期类型
            string strVocationType = ((DropDownList)myTable.Rows[index].Cells[4].Controls[0]).SelectedItem.Text;

            //开始时间
            string beginDate = ((HtmlInputHidden)myTable.Rows[index].Cells[5].Controls[0]).Value;
            string beginTime = ((DropDownList)myTable.Rows[index].Cells[5].Controls[2]).SelectedItem.Value;
            string beginMinute = ((DropDownList)myTable.Rows[index].Cells[5].Controls[4]).SelectedItem.Value;
            // Builds date, hour and minute into one string; hour 9 and minute 5 give "D 9:5:00"
            // for date D, since the list values are not zero-padded.
            string strBeginDateTime = beginDate + " " + beginTime + ":" + beginMinute + ":00";
            //结束时间
            string enddate = ((HtmlInputHidden)myTable.Rows[index].Cells[6].Controls[0]).Value;
            string endTime = ((DropDownList)myTable.Rows[index].Cells[6].Controls[2]).SelectedItem.Value;
            string endMiunte = ((DropDownList)myTable.Rows[index].Cells[6].Controls[4]).SelectedItem.Value;
            string strEndDateTime = enddate + " " + endTime + ":" + endMiunte + ":00";

            //假期时间长度
            string strDays = float.Parse(((TextBox)myTable.Rows[index].Cells[7].Controls[0]).Text).ToString();

            // The name, department and position keys each receive an ID through SetProcessDataID
            // and a display text through SetProcessData; the department key gets the unit ID.
            this.SetProcessDataID("姓名", SelectEmpList.Rows[index - 1]["EM_ID"].ToString(), data);
            this.SetProcessDataID("部门", SelectEmpList.Rows[index - 1]["UnitID"].ToString(), data);
            this.SetProcessDataID("职位", SelectEmpList.Rows[index - 1]["PositionID"].ToString(), data);

            this.SetProcessData("姓名", strName, data);
            this.SetProcessData("部门", strUnit, data);
            this.SetProcessData("职位", strPosition, data);

            this.SetProcessData("请假类型", strVocationType, data);
            this.SetProcessData("请假开始时间", strBeginDateTime, data);
            this.SetProcessData("请假结束时间", strEndDateTime, data);
            this.SetProcessData("请假时间长度", strDays, data);
        }
        #endregion 

        #region CreateVacationType
        /// <summary>
        /// Binds a plain string array, so each item's text and value are the same string; lbnSave
        /// and PutData read the leave type from SelectedItem.Text.
        /// </summary>
        private DropDownList CreateVacationType(string[] arrType)
        {
            DropDownList ddl = new DropDownList();
            ddl.Attributes.Add("onchange", "f_ddlOnChange(this);");
            ddl.DataSource = arrType;
            ddl.DataBind();
            return ddl;
        }
        #endregion 

        #region CreateHour
        /// <summary>
        /// Items 0 to 23 with identical text and value and no zero padding.
        /// </summary>
        private DropDownList CreateHour()
        {
            DropDownList ddl = new DropDownList();
            for (int i = 0; i < 24; i++)
            {
                ListItem li = new ListItem();
                li.Text = i.ToString();
                li.Value = i.ToString();
                ddl.Items.Add(li);
            }
            return ddl;
        }
        #endregion 

        #region CreateMinute
        /// <summary>
        /// Items 0 to 59, unpadded, used for both start and end minutes.
        /// </summary>
        private DropDownList CreateMinute()
        {
            DropDownList ddl = new DropDownList();
            for (int i = 0; i < 60; i++)
            {
                ListItem li = new ListItem();
                li.Text = i.ToString();
                li.Value = i.ToString();
                ddl.Items.Add(li);
            }
            return ddl;
        }
        #endregion 

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the click and load handlers before base.OnInit, so they are attached before the
		/// page raises those events.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbnInit.Click += new System.EventHandler(this.lbnInit_Click);
			this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
			this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
