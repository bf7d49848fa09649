/*
 * Builds an editable job-level change form for a set of employees and submits one change per row.
 * The hidden empIds field holds the selected employee IDs. InitData queries each employee's
 * primary-position details and renders one table row per employee, with inputs for the new level,
 * change type, dates and reason. Page_Load rebuilds the table on every request, so the controls
 * exist when the submit handler reads posted values. Submit passes each row flagged valid to
 * Operate by its table row number. PutData reads that row's cells and the matching DataTable row
 * into the process data. Builder and readers share fixed cell positions, which shift by one when
 * IsAutoSynPa adds a pay-date column.
 */
namespace HrWebUIV92.HumanManage {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Text;
    using Kingdee.ERP.HRMS.Base.Apps;
    using Kingdee.ERP.HRMS.Base.Application;
    using Kingdee.ERP.HRMS.BusinessFacade;
    using Kingdee.ERP.HRMS.BusinessFacade.CommonBase;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
    using Kingdee.ERP.HRMS.Common.Utils;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Base.Workflow;
    using Kingdee.ERP.HRMS.Human;
    using Kingdee.ERP.HRMS.Human.Struct;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.Common;

	public class HumanRankChange : ServiceOperationPage {
		protected LinkButton lbnInit;
		protected LinkButton lbnSubmit;
		protected LinkButton lbDelete;
		/// <summary>
		/// Comma-separated employee GUIDs that drive the table. InitData reads it on every request,
		/// and after submit it is rewritten to hold only the employees whose submission failed.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden empIds;
		protected Table myTable;
		protected Literal ltScript;
		/// <summary>
		/// Prefix for each row's validity hidden field. A row number is appended, so row 3 gets the
		/// ID "hdIsValid3".
		/// </summary>
		protected string _hdIsValid="hdIsValid";
		/// <summary>
		/// Number of employee rows as text, excluding the header. Set to "0" when no IDs are
		/// present.
		/// </summary>
		protected string _rowCount="0";
        /// <summary>
        /// Query result behind the rendered rows. Row k of this table backs table row k+1, because
        /// table row 0 is the header, and PutData relies on that offset.
        /// </summary>
        protected DataTable m_selectEmpList;

        #region 成员变量
        protected Kingdee.ERP.HRMS.Human.Service _service = null;
        /// <summary>
        /// Fetched lazily by a fixed GUID on first access and cached in _service for the rest of
        /// this page instance.
        /// </summary>
        protected override Service Service
        {
            get
            {
                if (_service == null)
                {
                    _service = ServiceFactory.Instance.GetService(new Guid("{FA952CF9-604D-4B24-9702-3D9E1D8174EF}"));
                }
                return _service;
            }
        }
        /// <summary>
        /// Kept in ViewState so it survives postbacks. When nothing has been stored, it reads as an
        /// empty string rather than null.
        /// </summary>
        protected string RangesCode
        {
            set
            {
                ViewState["RangesCode"] = value;
            }
            get
            {
                if (ViewState["RangesCode"] == null)
                    return String.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
        }
        #endregion

		private void Page_Load(object sender, System.EventArgs e) 
		{
            this.PrepareResources(typeof(HumanRankChange));
            ltScript.Text = "";
            // Login, CheckDog, permission and profile setup run only on the first request.
            // Postbacks skip straight to rebuilding the table.
            if (!Page.IsPostBack)
            {
                if (Session.Contents["ConnectionString"] == null)
                {
                    // Without a connection string in session, an alert script is written and
                    // Response.End stops the request, so nothing below runs.
                    string retStr = "<script>alert('" + Resources["501045"] + "');</script>";//系统尚未登陆，请重新登录！
                    Response.Write(retStr);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // Any exception from CheckDog sends the user to the error page, and the
                        // return skips the rest of Page_Load, including InitData.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception exp)
                    {
                        KDBasePage.RedirectErrorPage(this, exp);
                        return;
                    }
                }
                // Joins the permission codes with commas and no trailing separator, so codes "a"
                // and "b" become "a,b" and an empty array yields an empty string.
                string[] tagperObjectIds = WebUtils.GetPermissionCode(new Guid("42E109C4-7195-4085-9724-7D476AA409E6"));
                string rangesCodeList = string.Empty;
                foreach (string tagperObjectId in tagperObjectIds)
                {
                    if (rangesCodeList != string.Empty)
                    {
                        rangesCodeList += ",";
                    }
                    rangesCodeList += tagperObjectId;
                }
                RangesCode = rangesCodeList;

                // Decides whether the pay-effective-date column exists. The column layout read on
                // postback depends on this property returning the same value then as when the rows
                // were built.
                IsAutoSynPa = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("SynEmployeeRankChangeToPay");
            }
            // Runs on postbacks too. Recreating the dynamic controls here, with the same IDs, lets
            // ASP.NET load their posted values before click handlers such as lbnSubmit_Click read
            // them.
            InitData();
		}

        /// <summary>
        /// 初始化页面
        /// </summary>
		private void InitData()
		{
            // The table is not kept between requests. It is cleared and rebuilt from empIds each
            // time, header first, so header and data rows never double up.
            myTable.Controls.Clear();
            BuildControlHeader();

            // 取得选择的员工ID
            string strEmpIds = this.empIds.Value;
            // With no IDs, only the header row is rendered and m_selectEmpList keeps its previous
            // value, which on a fresh request is null.
            if (strEmpIds == "")
            {
                _rowCount = "0";
                return;
            }
            // Entries may be blank or malformed. GetSelectEmpInfo filters them, so the row count
            // can be lower than the number of split entries.
            string[] arrEmpId = strEmpIds.Split(',');
            m_selectEmpList = GetSelectEmpInfo(arrEmpId);

            _rowCount = m_selectEmpList.Rows.Count.ToString();
            ShowVocationInfo(m_selectEmpList);
		}

        /// <summary>
        /// 构建表格头
        /// </summary>
        private void BuildControlHeader()
        {
            TableRow tbRow = new TableRow();
            tbRow.CssClass = "DataListTitle";
            tbRow.Height = new Unit("28px");
            List<string> lstHeads = new List<string>();
            lstHeads.Add(HRResource.GetResource("序号", "009019048409"));
            lstHeads.Add(HRResource.GetResource("姓名", "009019048410"));
            lstHeads.Add(HRResource.GetResource("组织单元", "009019048411"));
            lstHeads.Add(HRResource.GetResource("职位", "009019048412"));
            lstHeads.Add(HRResource.GetResource("职务", "009019048413"));
            lstHeads.Add(HRResource.GetResource("变动前职级", "009019048414"));
            lstHeads.Add(HRResource.GetResource("变动后职级", "009019048415"));
            lstHeads.Add(HRResource.GetResource("变动类型", "009019048416"));
            lstHeads.Add(HRResource.GetResource("申请日期", "009019048417"));
            lstHeads.Add(HRResource.GetResource("生效日期", "009019048418"));
            // The optional column goes before the reason column. This is why GetValuesFromTable
            // and IsDataValid look for the reason cell at index 11 rather than 10 when IsAutoSynPa
            // is true.
            if (IsAutoSynPa)
            {
                lstHeads.Add(HRResource.GetResource("同步工资生效日期", "009019052346"));
            }
            lstHeads.Add(HRResource.GetResource("原因", "009019048419"));
            AddCells(tbRow, lstHeads);
            myTable.Rows.Add(tbRow);
        }

        /// <summary>
        /// 显示待选择员工的详细信息
        /// </summary>
        /// <param name="dt"></param>
        private void ShowVocationInfo(DataTable dt)
        {
            // Starts at 1 so that each control ID suffix equals the row's position in myTable,
            // where the header holds position 0.
            int index = 1;
            foreach (DataRow dr in dt.Rows)
            {
                TableRow tbRow = new TableRow();
                string emid = dr["EM_ID"].ToString();
                string emName = dr["Name"].ToString();

                // The submit handler reads the employee ID back from this itemid attribute, not
                // from the query result.
                tbRow.Attributes.Add("itemid", emid);
                tbRow.Attributes.Add("EName", emName);

                TableCell cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = index.ToString();
                cell.Attributes.Add("Align", "center");
                tbRow.Cells.Add(cell);

                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = emName;
                tbRow.Cells.Add(cell);

                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = dr["UnitName"].ToString();               
                tbRow.Cells.Add(cell);

                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = dr["PositionName"].ToString();
                tbRow.Cells.Add(cell);

                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = dr["JobName"].ToString();
                tbRow.Cells.Add(cell);

                // 变动前职级
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Text = dr["JobLevelName"].ToString();
                tbRow.Cells.Add(cell);

                // 变动后职级  DropList
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                // Cell 6 holds only the dropdown, so GetValuesFromTable can take it as
                // Controls[0].
                cell.Controls.Add(GetJobLevelDropList(emid, index.ToString()));
                tbRow.Cells.Add(cell);

                // 变动类型
                tbRow.Cells.Add(GetSelectTreeCell(index.ToString(), "RankChangeType", "SelectRankChangeTypeTree"));

                // 申请日期
                tbRow.Cells.Add(GetDateCell(index.ToString(), "ApplicationDate"));

                // 生效日期
                tbRow.Cells.Add(GetDateCell(index.ToString(), "ValidDate"));

                if (IsAutoSynPa)
                {
                    tbRow.Cells.Add(GetDateCell(index.ToString(), "PAEffectiveDate"));
                }

                // 原因
                cell = GetInputCell(index.ToString(), "Reason");

                // The reason cell's controls run in a fixed order: text box [0], name hidden [1],
                // validity hidden [2], position hidden [3]. IsDataValid depends on the validity
                // field being at index 2.
                HtmlInputHidden hd_emp = new HtmlInputHidden();
                hd_emp.ID = "hdEmpName" + index.ToString();
                hd_emp.Value = emName;
                cell.Controls.Add(hd_emp);

                cell.Controls.Add(GetIsValidHiddenCtrl(index.ToString()));

                HtmlInputHidden hd_PositionId = new HtmlInputHidden();
                // This field's ID is keyed by employee ID rather than row number, unlike the other
                // per-row controls.
                hd_PositionId.ID = "hdPositionId_" + emid;
                hd_PositionId.Value = dr["PositionID"].ToString();
                cell.Controls.Add(hd_PositionId);
                tbRow.Cells.Add(cell);
                myTable.Rows.Add(tbRow);

                index++;
            }
        }

        /// <summary>
        /// 增加多个single Cell
        /// </summary>
        /// <param name="tbRow"></param>
        /// <param name="cellNames"></param>
        private void AddCells(TableRow tbRow, List<string> cellNames)
        {
            foreach (string content in cellNames)
            {
                TableCell cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Attributes.Add("Align", "center");
                cell.Attributes.Add("NoWrap", "true");
                cell.Text = content;
                tbRow.Cells.Add(cell);
            }
        }

        /// <summary>
        /// 获取职级下拉框
        /// </summary>
        /// <param name="emId"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private DropDownList GetJobLevelDropList(string emId, string num)
        {
            // 获取员工
            Employee employee = Employee.GetEmployee(new Guid(emId));
            // Level options come from the job of the employee's primary position. If that job is
            // null, the list holds only the placeholder.
            Job job = employee.PrimaryPosition.Job;
            DropDownList ddl = new DropDownList();
            ddl.ID = "ddlJobLevel_" + num;
            ddl.Width = new Unit("180px");
            ddl.CssClass = "selectStyle";
            // The placeholder has an empty value, so a row left unselected submits an empty
            // new-level ID and the placeholder text as its name.
            ListItem li = new ListItem(HRResource.GetResource("--未选--", "009019032084"), "");
            ddl.Items.Add(li);
            if (job != null)
            {
                ArrayList jobLevels = job.JobLevels;
                foreach (JobLevel jobLevel in jobLevels)
                {
                    li = new ListItem(jobLevel.Name, jobLevel.ID.ToString());
                    ddl.Items.Add(li);
                }
            }
            return ddl;
        }

        /// <summary>
        /// 选择目录产生一个控件
        /// </summary>
        /// <param name="num"></param>
        /// <param name="fieldName"></param>
        /// <param name="selectFunctionName"></param>
        /// <returns></returns>
        private TableCell GetSelectTreeCell(string num, string fieldName, string selectFunctionName)
        {
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Wrap = false;

            // Control order matters to the readers: the hidden field [0] carries the chosen ID and
            // the text box [1] carries its display text.
            HtmlInputHidden hd = new HtmlInputHidden();
            hd.ID = "hd_" + fieldName + num;
            hd.Value = "";
            cell.Controls.Add(hd);

            TextBox tb = new TextBox();
            tb.Text = "";
            tb.CssClass = "f7textbox";
            tb.ID = "txt_" + fieldName + num;
            // The double-click, F7 and image click all call the same client-side function with the
            // row number, for example SelectRankChangeTypeTree('2') for row 2.
            tb.Attributes.Add("doubleclick", selectFunctionName + "('" + num + "')");
            tb.Attributes.Add("onF7click", selectFunctionName + "('" + num + "')");
            cell.Controls.Add(tb);

            Image img = new Image();
            img.Attributes.Add("onclick", selectFunctionName + "('" + num + "')");
            img.Style.Add("CURSOR", "hand");
            img.Height = new Unit("18px");
            img.Width = new Unit("18px");
            img.ImageUrl = "../images/lookup.gif";
            img.ID = fieldName + "_IMG_" + num;
            img.ImageAlign = ImageAlign.AbsMiddle;
            cell.Controls.Add(img);

            // Validates the visible text box, not the hidden ID, so a typed value passes
            // validation even if no ID was chosen.
            RequiredFieldValidator rfv = new RequiredFieldValidator();
            rfv.ControlToValidate = tb.ID;
            rfv.ErrorMessage = "*";
            cell.Controls.Add(rfv);

            return cell;
        }

        /// <summary>
        /// 产生一个Input控件
        /// </summary>
        /// <param name="num"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private TableCell GetInputCell(string num, string fieldName)
        {
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");

            TextBox tb = new TextBox();
            tb.CssClass = "kdtext";
            // The ID is the field name plus the row number, e.g. "Reason_2", so IDs stay stable
            // between rebuilds of the same row.
            tb.ID = fieldName + "_" + num;
            cell.Wrap = false;
            cell.Controls.Add(tb);
            return cell;
        }

        private TableCell GetDateCell(string num, string fieldName)
        {
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");

            // Defaults to today's short date. On postback, the posted value replaces this default,
            // and it is this hidden field, not the picker, that GetValuesFromTable reads.
            HtmlInputHidden hd = new HtmlInputHidden();
            hd.ID = "hd" + fieldName + "_" + num;
            hd.Value = DateTime.Now.ToShortDateString();
            cell.Controls.Add(hd);

            Literal ltDate = new Literal();
            string dateId = fieldName + "_" + num;
            // The picker is emitted as literal markup, so the server never sees it as a control.
            // Its onchange calls a client function named after the field, e.g.
            // ValidDate_Onchange('2').
            ltDate.Text = "<kdweb:DatePicker cultureName='" + CultureName + "'  id='" + dateId +
                "' value='" + hd.Value + "' enabled='true' onchange=\"" + fieldName + "_Onchange('" + num +
                "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
            cell.Controls.Add(ltDate);

            return cell;
        }

        private HtmlInputHidden GetIsValidHiddenCtrl(string num)
        {
            HtmlInputHidden hd = new HtmlInputHidden();
            hd.ID = _hdIsValid + num;
            // Starts as "True". IsDataValid parses it with bool.Parse, which throws on any text
            // other than true or false.
            hd.Value = true.ToString();
            return hd;
        }

        /// <summary>
        /// 获取选中的职员
        /// </summary>
        /// <param name="arrEmpId"></param>
        /// <returns></returns>
        private DataTable GetSelectEmpInfo(string[] arrEmpId)
        {
            string empIds = string.Empty;
            foreach (string empId in arrEmpId)
            {
                // Blank entries and strings that do not parse as GUIDs are dropped silently.
                if (empId.Trim() == "")
                    continue;

                Guid parsedId;
                if (!Guid.TryParse(empId, out parsedId))
                    continue;

                if (empIds != string.Empty)
                {
                    empIds += ",";
                }
                // Each kept ID is wrapped in single quotes for the SQL IN list, so two IDs become
                // 'id1','id2'.
                empIds += "'";
                empIds += empId;
                empIds += "'";
            }

            string strSQL = @"
								SELECT hm.EM_ID, hm.Name, ou.name as UnitName,ou.FullName as UnitFullName,op.name as PositionName, ou.id as UnitID,op.id as PositionID,
										oj.id as JobLevelId,oj.Name as JobLevelName,orj.ID as JobID,orj.Name as JobName,hw.GradeID
									FROM hm_employees hm
                                    JOIN Org_position_employee ope ON hm.em_id = ope.emid
                                    JOIN Org_position op ON op.id = ope.positionid
                                    JOIN Org_unit ou ON ou.id = op.UnitID 
									LEFT JOIN hm_em_workinfo hw on hw.em_id = hm.em_id 
									LEFT JOIN org_jobclass oj on oj.id = hw.gradeid  
									LEFT JOIN org_job orj on orj.id = op.jobid 
							";
            // Inner joins and these filters limit results to employees with a primary, undeleted
            // position in a unit whose status is 1. The LEFT JOINs leave level and job columns
            // null when unmatched, and ToString turns those into empty text.
            strSQL += @" WHERE ope.isprimary=1 and op.isdelete=0 and ou.statusid=1 and hm.EM_ID IN (" + empIds + 
                @")
                        ORDER BY ou.ordercode,op.code,ope.index_";
            // Row order comes from ORDER BY, not from the order of IDs in empIds, and that order
            // fixes each row's number and control IDs.
            DataTable dt;
            DbUtils.RunSelectCommand(strSQL, out dt);
            return dt;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void lbnInit_Click(object sender, System.EventArgs e) 
		{
		}

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
		private void lbDelete_Click(object sender, System.EventArgs e) 
		{
		}

        /// <summary>
        /// 获取员工姓名
        /// </summary>
        /// <param name="emid">员工id</param>
        /// <returns>员工姓名</returns>
        private string GetEmpName(string emid)
        {
            Employee em = Employee.GetEmployee(new Guid(emid));
            return em.Name;
        }

        /// <summary>
        /// 提交动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lbnSubmit_Click(object sender, System.EventArgs e)  
		{
            string failEmpNames = "";
            string failEmpIds = "";
            StringBuilder msg = new StringBuilder();
            // Counts employee rows by leaving out the header. Row i+1 of the table corresponds to
            // loop index i.
            int coun = myTable.Rows.Count-1;
            for (int i = 0; i < coun; i++)
            {
                // The ID comes from the row attribute, so it matches the employee whose inputs are
                // in that row.
                string emid = myTable.Rows[i + 1].Attributes["itemid"];
                // Rows whose validity field reads false are skipped without any message and are
                // not kept for another attempt.
                if (IsDataValid(i + 1))
                {
                    Employee emp = Employee.GetEmployee(new Guid(emid));
                    try
                    {
                        // A missing employee goes to the catch block. Because emp is null there,
                        // it adds no name to the message and is left out of the failed list, so it
                        // drops from the next rebuild.
                        if(emp==null)
                        {
                            throw new Exception("可能职员已经被删除！");
                        }
                        msg.Append(HRResource.GetResource("职员", "009019031785") + "[");
                        msg.Append(emp.Name);
                        msg.Append("]");
                        // Passes the table row number, the same 1-based index that PutData uses
                        // with myTable and, minus one, with m_selectEmpList.
                        Operate(i + 1);
                        msg.Append(HRResource.GetResource("提交成功，将在生效日期正式生效！", "009019032106"));
                        msg.Append(Environment.NewLine.ToString());
                    }
                    catch (Exception exc)
                    {
                        msg.Append(HRResource.GetResource("提交失败！", "009019031450"));
                        msg.Append(exc.Message);
                        msg.Append(Environment.NewLine.ToString());
                        // Each failure is prefixed with a comma, giving e.g. ",A,B". The leading
                        // comma is removed after the loop.
                        if (emp != null)
                        {
                            failEmpIds = failEmpIds + "," + emid;
                        }
                        if (failEmpNames.Length > 0)
                        {
                            if (emp != null)
                            {
                                failEmpNames = failEmpNames + "," + emp.Name;
                            }
                        }
                        else
                        {
                            if (emp != null)
                            {
                                failEmpNames = emp.Name;
                            }
                        }
                    }
                }
            }
            string strMsg = msg.ToString();
            string labelNoun = HRResource.GetResource("员工职级变动对话框", "009019032108");//操作信息
            string labelVerb = HRResource.GetResource("员工职级变动结果", "009019032109");//操作结果
            // Leaves only the failed employees selected, so ",A,B" becomes "A,B". Full success
            // clears the form.
            if (failEmpIds != string.Empty)
                empIds.Value = failEmpIds.Substring(1);
            else
                empIds.Value = "";
            // Rebuilds the rows for the remaining employees before the result message is
            // registered.
            InitData();
            // A new GUID key each time keeps this script block from being merged with an earlier
            // one registered under the same key.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(HumanRankChange), Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", labelNoun, labelVerb, strMsg));
		}

        protected override void PutData(int index, IProcessData data)
        {
            // Nothing is written when the query returned no rows. Otherwise index must lie between
            // 1 and the row count, or the Rows[index - 1] lookups below go out of range.
            if (m_selectEmpList.Rows.Count == 0)
            {
                return;
            }
            // 取得界面上员工信息
            Hashtable hsTag = GetValuesFromTable(index);

            //设置id
            SetProcessDataID("职员", m_selectEmpList.Rows[index - 1]["EM_ID"].ToString(), data);
            SetProcessDataID("组织单元", m_selectEmpList.Rows[index - 1]["UnitID"].ToString(), data);
            SetProcessDataID("职位", m_selectEmpList.Rows[index - 1]["PositionID"].ToString(), data);
            SetProcessDataID("职务", m_selectEmpList.Rows[index - 1]["JobID"].ToString(), data);
            SetProcessDataID("变动前职级", m_selectEmpList.Rows[index - 1]["JobLevelId"].ToString(), data);
            // IDs for the employee, unit, position, job and old level come from the query row. The
            // new level and change type come from the posted inputs in the same table row.
            SetProcessDataID("变动后职级", hsTag["newJobLevelId"].ToString(), data);
            SetProcessDataID("变动类型", hsTag["rankChangeTypeId"].ToString(), data);

            // 设置名称
            SetProcessData("职员", hsTag["empName"].ToString(), data);
            SetProcessData("组织单元", hsTag["unitName"].ToString(), data);
            SetProcessData("组织单元全称", m_selectEmpList.Rows[index - 1]["UnitFullName"].ToString(), data);
            SetProcessData("职位", hsTag["postionName"].ToString(), data);
            SetProcessData("职务", hsTag["jobName"].ToString(), data);
            SetProcessData("变动前职级", hsTag["oldJobLevelName"].ToString(), data);
            SetProcessData("变动后职级", hsTag["newJobLevelName"].ToString(), data);            
            SetProcessData("变动类型", hsTag["rankChangeType"].ToString(), data);
            SetProcessData("申请日期", hsTag["applicationDate"].ToString(), data);
            SetProcessData("生效日期", hsTag["validDate"].ToString(), data);            
            SetProcessData("原因", hsTag["reason"].ToString(), data);
            
            // 同步工资生效日期
            string PAEffectiveDate = string.Empty;
            // The && short-circuits, so when IsAutoSynPa is false the absent "paeffectivedate"
            // key, which is null, is never dereferenced. With sync on and the pay date left empty,
            // the valid date is used instead.
            if (IsAutoSynPa && !String.IsNullOrEmpty(hsTag["paeffectivedate"].ToString()))
            {
                PAEffectiveDate = hsTag["paeffectivedate"].ToString();
            }
            else
            {
                PAEffectiveDate = hsTag["validDate"].ToString();
            }

            SetProcessData("同步工资生效日期", PAEffectiveDate, data);
        }

        /// <summary>
        /// 取出界面输入项值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Hashtable GetValuesFromTable(int index)
        {
            // Reads by fixed cell and control positions set by ShowVocationInfo, GetSelectTreeCell
            // and GetDateCell. Reordering columns or controls there requires matching changes
            // here.
            Hashtable tags = new Hashtable();
            //职员
            tags["empName"] = myTable.Rows[index].Cells[1].Text;
            //组织单元
            tags["unitName"] = myTable.Rows[index].Cells[2].Text;
            //职位
            tags["postionName"] = myTable.Rows[index].Cells[3].Text;
            //职务
            tags["jobName"] = myTable.Rows[index].Cells[4].Text;
            //变动前职级
            tags["oldJobLevelName"] = myTable.Rows[index].Cells[5].Text;
            //变动后职级ID
            tags["newJobLevelId"] = ((DropDownList)myTable.Rows[index].Cells[6].Controls[0]).SelectedItem.Value;
            //变动后职级
            tags["newJobLevelName"] = ((DropDownList)myTable.Rows[index].Cells[6].Controls[0]).SelectedItem.Text;
            //变动类型ID
            tags["rankChangeTypeId"] = ((HtmlInputHidden)myTable.Rows[index].Cells[7].Controls[0]).Value;
            //变动类型
            tags["rankChangeType"] = ((TextBox)myTable.Rows[index].Cells[7].Controls[1]).Text;
            //申请日期
            tags["applicationDate"] = ((HtmlInputHidden)myTable.Rows[index].Cells[8].Controls[0]).Value;
            //生效日期
            tags["validDate"] = ((HtmlInputHidden)myTable.Rows[index].Cells[9].Controls[0]).Value;
            // With the pay-date column, cell 10 is the pay date and cell 11 the reason. Without
            // it, the reason is at cell 10 and no "paeffectivedate" key is set.
            if (IsAutoSynPa)
            {
                //工资生效日期
                tags["paeffectivedate"] = ((HtmlInputHidden)myTable.Rows[index].Cells[10].Controls[0]).Value;
                // 原因
                tags["reason"] = ((TextBox)myTable.Rows[index].Cells[11].Controls[0]).Text;
            }
            else
            {
                // 原因
                tags["reason"] = ((TextBox)myTable.Rows[index].Cells[10].Controls[0]).Text;
            }
            return tags;
        }

        private bool IsDataValid(int index)
        {
            string strIsValid = string.Empty;
            // Picks the reason cell by the same column shift as GetValuesFromTable, then takes its
            // third control, the validity hidden field.
            if (IsAutoSynPa)
            {
                strIsValid = ((HtmlInputHidden)myTable.Rows[index].Cells[11].Controls[2]).Value;
            }
            else
            {
                strIsValid = ((HtmlInputHidden)myTable.Rows[index].Cells[10].Controls[2]).Value;
            }
            return bool.Parse(strIsValid);
        }

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the click and Load handlers are attached
		/// before the base class raises any later page events.
		/// </summary>
		override protected void OnInit(EventArgs e) 
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{ 
			this.lbnInit.Click += new System.EventHandler(this.lbnInit_Click);
            this.lbnSubmit.Click += new System.EventHandler(this.lbnSubmit_Click);
			this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new EventHandler(Page_Load);
		}
		#endregion
	}
}
