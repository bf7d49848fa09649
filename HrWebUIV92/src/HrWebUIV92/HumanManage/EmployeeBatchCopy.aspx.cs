/*
 * Runs a batch-edit page for employees. On every request Page_Load rebuilds two tables: the left
 * one has one checkbox per employee row in Session["BatchCopyDT"], and the right one has an input
 * and a batch checkbox for each field in Session["BatchCopyFields"]. Saving gathers the ticked
 * employee IDs and the ticked fields' values and passes each employee to
 * ControlUtils.IntegrationProcess. When that call returns false, it creates a sync job and logs
 * the change. It then shows the messages gathered in errorMsg and reruns the filter held in
 * Session["BatchSql"]. IsValidValue checks the proposed values, mostly the order of dates, and
 * writes each result into errorMsg.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.DataSource;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.ControlHelper;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.K3.HR.Common;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// EmployeeBatchCopy 的摘要说明。
    /// </summary>
    public class EmployeeBatchCopy : KDBasePage, IControlUtils
    {
        protected System.Web.UI.WebControls.Panel LeftPanel;
        protected System.Web.UI.WebControls.Panel RightPanel;
        protected System.Web.UI.WebControls.Table RightTable;
        protected System.Web.UI.WebControls.LinkButton lb_Save;
        protected System.Web.UI.WebControls.Table LeftTable;
        /// <summary>
        /// The hidden inputs below carry values between the browser and the server; hdSql acts only
        /// as a trigger for lbFilter_OnClick, which replaces its posted content with a session
        /// value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden windowMode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSql;
        protected System.Web.UI.WebControls.LinkButton lbFilter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden refresh;
        protected Literal message;
        /// <summary>
        /// Collects per-employee result lines for one save; lb_Save_Click resets it before its
        /// employee loop, IsValidValue appends both failure and success lines, and a non-empty
        /// result is shown in a dialog.
        /// </summary>
        private StringBuilder errorMsg;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Set to hrcMsg after each employee that goes through the post-save steps in
        /// lb_Save_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySynSucess;
        /// <summary>
        /// Receives the literal script text "window_info();" after an employee passes the post-save
        /// steps, and is cleared at the start of every request.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltInfo;

        #region Property
        /// <summary>
        /// Employee rows to edit; each row must supply EM_ID (parsed as a Guid on save), EName,
        /// UName, PName and the InPosDate, InDueDate and EnterDate columns read by IsValidValue.
        /// </summary>
        private DataTable EmployeeTable
        {
            get
            {
                return this.Session["BatchCopyDT"] as DataTable;
            }
        }

        /// <summary>
        /// Fields offered for batch editing; both CreateRightPanel and lb_Save_Click walk this
        /// collection in the same order and skip the same hardcoded ID, so that the controls they
        /// build and read match.
        /// </summary>
        private TableFieldCollection TableFieldCollection
        {
            get
            {
                return this.Session["BatchCopyFields"] as TableFieldCollection;
            }
        }

        /// <summary>
        /// Comma-joined permission range codes kept in ViewState and passed to
        /// ControlUtils.BuildF7; returns an empty string when never set.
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
                ViewState["RangesCode"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeBatchCopy));
            this.MyBanner1.text = HRResource.GetResource("批修改", "009019031228");
            // Message outputs are cleared on every request so that text from an earlier postback
            // is not shown again.
            message.Text = "";
            hdSalarySyn.Value = "";
            ltInfo.Text = "";
            errorMsg = new StringBuilder("");

            // The dynamic controls are rebuilt on every request, postbacks included, so that the
            // click handlers can find the checkboxes and inputs with their posted values; with no
            // session table, neither panel is built.
            if (EmployeeTable != null)
            {
                CreateLeftPanel();
                CreateRightPanel();

                string PermissionItemGUID = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";

                // The ranges for this permission item are joined with commas, so ["A","B"] becomes
                // "A,B"; an empty array stores an empty string.
                string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(PermissionItemGUID));

                if (ranges.Length > 0)
                {
                    string res = string.Empty;
                    foreach (string s in ranges)
                    {
                        if (res != string.Empty)
                        {
                            res += ",";
                        }

                        res += s;
                    }

                    RangesCode = res;
                }
                else
                {
                    RangesCode = "";
                }
            }
        }

        /// <summary>
        /// 显示将要批修改的员工
        /// </summary>
        private void CreateLeftPanel()
        {
            // Clearing first avoids duplicate rows when lbFilter_OnClick rebuilds a panel that
            // Page_Load has already built in the same request.
            LeftTable.Rows.Clear();
            foreach (DataRow row in EmployeeTable.Rows)
            {
                TableRow tr = new TableRow();
                TableCell td = new TableCell();
                CheckBox cb = new CheckBox();
                // The checkbox ID is the employee ID, and lb_Save_Click turns it back into a Guid,
                // so EM_ID must hold a GUID string.
                cb.ID = row["EM_ID"].ToString();
                cb.Text = row["EName"].ToString();

                // The tooltip shows UName and PName joined by a slash, for example "U1/P1".
                cb.Attributes.Add("title", row["UName"].ToString() + "/" + row["PName"].ToString());
                // lb_Save_Click reads Cells[0].Controls[0] of each row, so the checkbox must stay
                // the first control in the first cell.
                td.Controls.Add(cb);
                tr.Cells.Add(td);

                LeftTable.Rows.Add(tr);
            }
        }

        /// <summary>
        /// 显示将要批修改的项目类别
        /// </summary>
        private void CreateRightPanel()
        {
            RightTable.Rows.Clear();
            // The counter is increased before the skip test, so it counts every field including
            // the skipped one; if the skipped field comes first, the next field passes i = 2 to
            // BuildF7.
            int i = 0;
            foreach (TableField tableField in TableFieldCollection)
            {
                i++;
                if (tableField.ID.ToString().ToUpper() == "C5D5AEE2-56A5-4607-901D-33A1383E64B9")//id
                {
                    continue;
                }
                // Each row has three cells: the field name, the input control(s) and the "cb_"
                // batch checkbox.
                TableRow tr = new TableRow();
                TableCell td = new TableCell();

                td.Width = new Unit("10px");
                td.BorderWidth = new Unit("0px");
                Label lb = new Label();
                lb.Text = tableField.Name;
                lb.Style.Add("BorderColor", "#edebdb");
                td.Width = new Unit("120px");
                td.Controls.Add(lb);
                td.Style.Add("BorderColor", "#edebdb");
                tr.Cells.Add(td);

                td = new TableCell();
                // Every input starts empty, so the page never shows the current values of the
                // selected employees.
                object val = "";

                Control control;
                string controlID = tableField.ID.ToString();
                // F7 fields use the lookup builder; on save their value is read from a hidden
                // input named "hdF7Return_" plus the field ID and not from this control.
                if (tableField.InputControlType.ToString().ToLower().Trim() == "f7")
                {
                    control = ControlUtils.BuildF7(tableField, val, controlID, true, RangesCode, i, 0);
                    td.Controls.Add(control);
                }
                else
                {
                    control = ControlUtils.BuildFieldControl(tableField, val, controlID);
                    td.Controls.Add(control);
                    // For this field the textbox is read-only and a hidden input suffixed
                    // "_SpecialityID" is added; the lookup button's script gets both IDs, and on
                    // save the value comes from the hidden input only.
                    if (tableField.ID.ToString().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")//专业
                    {
                        TextBox tb = (TextBox)control;
                        tb.ReadOnly = true;
                        HtmlInputHidden hi = new HtmlInputHidden();
                        hi.ID = tableField.ID.ToString() + "_SpecialityID";
                        hi.Value = "";
                        td.Controls.Add(hi);
                        ImageButton flg = new ImageButton();
                        flg.Attributes.Add("src", "../images/lookup.gif");
                        flg.Attributes.Add("onclick", "showSpecialityTree('" + hi.ID + "','" + controlID + "');");
                        td.Controls.Add(flg);
                    }
                    else if (tableField.ID.ToString().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")//任职单位
                    {
                        TextBox tb = (TextBox)control;
                        tb.ReadOnly = true;
                        HtmlInputHidden hi = new HtmlInputHidden();
                        hi.ID = tableField.ID.ToString() + "_employeementUnit";
                        hi.Value = "";
                        td.Controls.Add(hi);
                        HtmlImage flg = new HtmlImage();
                        flg.Src = "../images/lookup.gif";
                        flg.Attributes.Add("onclick", "showEmployeementUnitTree('" + hi.ID + "','" + controlID + "');");
                        td.Controls.Add(flg);
                    }
                }

                // lb_Save_Click finds this checkbox by the "cb_" prefix, and only fields whose
                // checkbox is ticked go into the update list.
                CheckBox cb = new CheckBox();
                cb.ID = "cb_" + tableField.ID.ToString();
                cb.Text = HRResource.GetResource("批维护字段", "009019031429");

                // 把某些字段的批维护复选框禁用
                if (tableField.Table.SysName.ToUpper() == "HM_EMPLOYEES")
                {
                    bool isDisableCb =
                        tableField.SysName.ToUpper() == "NAME"
                        || tableField.SysName.ToUpper() == "IDCARDID"
                        || tableField.SysName.ToUpper() == "BANKACCOUNTNUM"
                        || tableField.SysName.ToUpper() == "CODE"
                        || tableField.SysName.ToUpper() == "SOCIALSECURITYNUM"
                        || tableField.SysName.ToUpper() == "SKILLID"
                        || tableField.SysName.ToUpper() == "EMID"
                        || tableField.SysName.ToUpper() == "PASTPORTNUM"
                        ;

                    if (isDisableCb)
                    {
                        cb.Checked = false;
                        cb.Enabled = false;

                        // The input is also locked so that no value can be typed for a field that
                        // cannot be submitted.
                        if (control is TextBox)
                        {
                            TextBox tb = ((TextBox)control);
                            tb.ReadOnly = true;
                        }

                        if (control is DropDownList)
                        {
                            DropDownList dl = ((DropDownList)control);
                            dl.Enabled = false;
                        }
                    }
                    else
                    {
                        if (control is TextBox)
                        {
                            TextBox tb = (TextBox)control;
                            // DateTime textboxes start with the literal text "2002-10-23", so a
                            // field that is ticked but not edited submits that date.
                            if (tableField.DataType == System.Data.SqlDbType.DateTime)
                            {
                                tb.Text = "2002-10-23";
                            }
                            // The validator is added only to enabled HM_EMPLOYEES textboxes here
                            // and to textboxes of other tables below; dropdowns and F7 lookups get
                            // no validator.
                            Control ct = ControlUtils.BuildValidateControl(this, tableField, control, false);
                            td.Controls.Add(ct);
                        }
                    }
                }
                else if (control is TextBox)
                {
                    TextBox tb = (TextBox)control;
                    if(tableField.DataType == System.Data.SqlDbType.DateTime)
                    {
                        tb.Text = "2002-10-23";
                    }
                    Control ct = ControlUtils.BuildValidateControl(this, tableField, control, false);
                    td.Controls.Add(ct);
                }

                tr.Cells.Add(td);

                td = new TableCell();
                td.Controls.Add(cb);
                tr.Cells.Add(td);

                RightTable.Rows.Add(tr);
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that the Load and Click handlers are
        /// attached before the page lifecycle raises them.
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
            this.lb_Save.Click += new System.EventHandler(this.lb_Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbFilter.Click+=new EventHandler(lbFilter_OnClick);
		}
		#endregion

        /// <summary>
        /// Collects the ticked employees and ticked fields, applies the fields to each employee,
        /// then reports the results and reruns the stored filter.
        /// </summary>
        private void lb_Save_Click(object sender, System.EventArgs e)
        {
            ArrayList employeeIdList = new ArrayList();

            foreach (TableRow row in LeftTable.Rows)
            {
                // Depends on CreateLeftPanel's layout; new Guid throws if a checkbox ID is not a
                // GUID.
                CheckBox cb = (CheckBox)row.Cells[0].Controls[0];
                if (cb.Checked == true)
                {
                    Guid emId = new Guid(cb.ID);
                    employeeIdList.Add(emId);
                }
            }

            Guid employmentUnitID = Guid.Empty;
            ArrayList FieldValueList = new ArrayList();
            foreach (TableField tableField in TableFieldCollection)
            {
                // This skip must match the one in CreateRightPanel, or the controls looked up
                // below would not exist.
                if (tableField.ID.ToString().ToUpper() == "C5D5AEE2-56A5-4607-901D-33A1383E64B9")//id
                {
                    continue;
                }
                string tableFieldId = tableField.ID.ToString();
                object val;
                if (tableField.ID.ToString().Trim().ToUpper() == "1CC9063C-52D1-416D-AB69-F25A5F9F7E37")//任职单位
                {
                    val = ControlUtils.GetValue(RightTable, tableFieldId, tableField.DataType);
                    string controlId = tableField.ID.ToString() + "_employeementUnit";
                    // FindControl on the page finds the hidden input created in CreateRightPanel;
                    // an empty value leaves employmentUnitID as Guid.Empty.
                    HtmlInputHidden hi = (HtmlInputHidden)this.FindControl(controlId);
                    if (hi.Value != null && hi.Value != string.Empty)
                    {
                        employmentUnitID = new Guid(hi.Value);
                    }
                }
                else if (tableField.ID.ToString().Trim().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")//专业
                {
                    string controlId = tableField.ID.ToString() + "_SpecialityID";
                    HtmlInputHidden hi = (HtmlInputHidden)this.FindControl(controlId);
                    val = hi.Value;
                }
                else if (tableField.InputControlType.ToString().ToLower().Trim() == "f7")
                {
                    string controlId = "hdF7Return_" + tableFieldId;
                    val = ((HtmlInputHidden)this.FindControl(controlId)).Value;
                }
                else
                {
                    val = ControlUtils.GetValue(RightTable, tableFieldId, tableField.DataType);             
                }

                // Values are read for every field, but only fields whose batch checkbox is ticked
                // are kept; disabled checkboxes stay unticked.
                CheckBox cb = (CheckBox)RightTable.FindControl("cb_" + tableField.ID.ToString());

                if (cb != null && cb.Checked == true)
                {
                    FieldValue fieldValue = new FieldValue(tableField, val);
                    FieldValueList.Add(fieldValue);
                }
            }

            // With no ticked field the method returns at once: no employee is processed, no dialog
            // is shown and the filter is not rerun.
            if (FieldValueList.Count <= 0)
            {
                return;
            }

            string hrcMsg = string.Empty;
            errorMsg = new StringBuilder("");
            foreach (Guid emId in employeeIdList)
            {                
                ControlUtils CU = new ControlUtils();
                
                // The post-save steps below run only when IntegrationProcess returns false; this
                // page is passed as the IControlUtils argument.
                if (CU.IntegrationProcess(FieldValueList, emId, this) == false)
                {
                    if (employmentUnitID != Guid.Empty)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo workinf = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(emId);
                        workinf.EmploymentUnitID = employmentUnitID;
                    }
                    // If CreatePaSyncJobForModify throws, the exception is swallowed and that
                    // employee's remaining steps (hidden value, info script and log entry) are
                    // skipped.
                    try
                    {
                        Employee.CreatePaSyncJobForModify(emId, System.DateTime.Now);
                    }
                    catch
                    {
                        continue;
                    }

                    hdSalarySyn.Value = hrcMsg;
                    ltInfo.Text = "window_info();";

                    Employee emp = Employee.GetEmployee(emId);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), emp.Name, emp.Code));
                }
            }

            // errorMsg also holds success lines from IsValidValue, so the dialog can show
            // successes as well as failures.
            if (errorMsg.ToString() != string.Empty)
            {
                string strTitle = HRResource.GetResource("职员信息批维护结果", "009019031451");
                string strContent = HRResource.GetResource("职员批维护结果对话框", "009019031449");
                // A new Guid key registers a separate script block on each save.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("../Public/", "notice", strContent, strTitle,
                    errorMsg.ToString()));
            }

            // The filter saved by lbFilter_OnClick is run again; this reads Session["BatchSql"],
            // so the filter must have been applied earlier in the session.
            EmployeeBatchXmlDoc xmlDoc = new EmployeeBatchXmlDoc();
            xmlDoc.GetDataSourceByFilter(Session["BatchSql"].ToString());
        }

        /// <summary>
        /// Runs only when the client has put a non-empty value in hdSql; the posted text itself is
        /// then replaced by the report filter kept in Session["ReportFilter:YGPCX"].
        /// </summary>
        private void lbFilter_OnClick(object sender, EventArgs e)
        {
            if(hdSql.Value == null || hdSql.Value == string.Empty)
            {
                return;
            }

            hdSql.Value = Convert.ToString(Session["ReportFilter:YGPCX"]);
            Session["BatchSql"] = hdSql.Value;
            // When a multi-table selection is in session, the advanced SQL is the text before the
            // first '$'; for "A$B" it stores "A", and otherwise it is cleared.
            if(Session["BatchSelectedMultiTable"] != null
                && Session["BatchSelectedMultiTable"].ToString() != string.Empty)
            {
                string[] sqlParts = hdSql.Value.Split('$');
                if (sqlParts.Length > 0)
                {
                    Session["BatchAdvanceSql"] = sqlParts[0];
                }
                else
                {
                    Session["BatchAdvanceSql"] = null;
                }
            }
            else
            {
                Session["BatchAdvanceSql"] = null;
            }

            EmployeeBatchXmlDoc xmlDoc = new EmployeeBatchXmlDoc();
            xmlDoc.GetDataSourceByFilter(hdSql.Value);
            // Clearing the hidden value makes the next postback return early unless the client
            // sets it again.
            hdSql.Value = "";
            // Both panels are rebuilt after the filter call so that they match EmployeeTable as it
            // stands after that call, not as Page_Load saw it.
            if (EmployeeTable != null)
            {
                CreateLeftPanel();
                CreateRightPanel();
            }
        }

        /// <summary>
        /// Checks one employee's proposed values and returns false with a message in errorMsg on
        /// the first broken rule. DateTime.MinValue means a date was not supplied, and a comparison
        /// involving MinValue is always won by the other date. An empty list, or any null or empty
        /// value, returns false with no message.
        /// </summary>
        public bool IsValidValue(ArrayList fieldValueList, Guid emId)
        {
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table table = null;
            if (fieldValueList.Count > 0)
            {
                table = ((FieldValue)fieldValueList[0]).Field.Table;
            }
            if (table == null)
            {
                return false;
            }

            foreach (FieldValue fieldValueTemp in fieldValueList)
            {
                if (fieldValueTemp.Value == null || fieldValueTemp.Value.ToString() == string.Empty)
                {
                    return false;
                }
            }

            Guid inPosDateId = new Guid("0314703F-843C-46F1-8887-DF363372523A");
            Guid inDueDateId = new Guid("C5187708-EDE6-4130-94F1-558B980DC906");
            Guid enterDateId = new Guid("8762B980-A695-4C87-8BF3-B21060D8C920");
            Guid comTrainDateId = new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16");
            Guid InDateOfBeyondTheProvinceId = new Guid("44879B49-3073-4331-B6AD-02777D27C211");
            Guid InAgainDateofBeyondTheProvinceId = new Guid("63405BD7-BC77-4496-B27F-D1D7AC5E2799");
            Guid InDateOfrecognizedId = new Guid("C1647046-78CA-48D8-9DFA-08C88776E1B1");
            DateTime inPosDate = DateTime.MinValue;
            DateTime inDueDate = DateTime.MinValue;
            DateTime enterDate = DateTime.MinValue;
            DateTime inDate = DateTime.MinValue;
            DateTime inDateOfBeyondTheProvince = DateTime.MinValue;
            DateTime InDateOfrecognized = DateTime.MinValue;
            
            // Loads the employee's current work info; its primary position, name and code are used
            // for the checks and messages.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo emwk = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(emId);
            Position position = (Position)emwk.PrimaryPosition;
            string name = emwk.Name;
            string code = emwk.Code;
            // Each matching field's text is parsed into its date slot; DateTime.Parse throws on
            // text that is not a date.
            foreach (FieldValue fieldValue in fieldValueList)
            {
                if (fieldValue.Field.ID.Equals(inPosDateId)//入职日期
                    && fieldValue.Value != null 
                    && fieldValue.Value.ToString() != "")
                {
                    inPosDate = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(inDueDateId)//转正日期
                    && fieldValue.Value != null 
                    && fieldValue.Value.ToString() != "")
                {
                    inDueDate = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(enterDateId)//入司日期
                    && fieldValue.Value != null
                    && fieldValue.Value.ToString() != "")
                {
                    enterDate = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(InDateOfBeyondTheProvinceId)//入集团日期
                    && fieldValue.Value != null
                    && fieldValue.Value.ToString() != "")
                {
                    inDate = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(InAgainDateofBeyondTheProvinceId)//再次加入集团日期
                    && fieldValue.Value != null
                    && fieldValue.Value.ToString() != "")
                {
                    inDateOfBeyondTheProvince = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(InDateOfrecognizedId)//单位工龄统一认定日期
                    && fieldValue.Value != null
                    && fieldValue.Value.ToString() != "")
                {
                    InDateOfrecognized = DateTime.Parse(fieldValue.Value.ToString());
                }
                if (fieldValue.Field.ID.Equals(comTrainDateId))//职员类别
                {
                    if (fieldValue.Value != null && fieldValue.Value.ToString() != "")
                    {
                        string employeeType = "";
                        employeeType = fieldValue.Value.ToString();
                        // The change is rejected when the current type is not a counted type, the
                        // new type differs and is a counted type, and the position is already
                        // full; for example, with Number 5 and 5 InNumberOwners it is rejected.
                        if (!Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.IsInPositionNumberType(emwk.WorkInfo.Type)
                            && emwk.WorkInfo.Type != byte.Parse(employeeType)
                            && Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.IsInPositionNumberType(short.Parse(employeeType))
                            && position.InNumberOwners.Count >= position.Number)
                        {
                            errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的员工类别为在编类别，会导致职位编制超编！", "009019031432"), code, name) + "\n");
                            return false;
                        }
                    }
                }
            }
            //只修改某些字段时,日期为空
            if (inPosDate == DateTime.MinValue && inDueDate == DateTime.MinValue 
                && enterDate == DateTime.MinValue)
            {
                return true;
            }

            // If any of the three dates is missing and the group-entry date was not supplied, the
            // employee's stored EnterGroupDate is used instead.
            if (inPosDate == DateTime.MinValue || inDueDate == DateTime.MinValue || enterDate == DateTime.MinValue)
            {
                if (inDate == DateTime.MinValue)
                {
                    inDate = emwk.EnterGroupDate;
                }
            }
            
            // Dates that were not supplied are filled from the matching session row, so each
            // supplied date is checked against the stored ones.
            foreach (DataRow row in EmployeeTable.Rows)
            {
                if (row["EM_ID"].ToString() == emId.ToString())
                {
                    if (inPosDate == DateTime.MinValue 
                        && row["InPosDate"] != DBNull.Value 
                        && row["InPosDate"].ToString() != "")
                    {
                        inPosDate = DateTime.Parse(row["InPosDate"].ToString());
                    }
                    if (inDueDate == DateTime.MinValue 
                        && row["InDueDate"] != DBNull.Value 
                        && row["InDueDate"].ToString() != "")
                    {
                        inDueDate = DateTime.Parse(row["InDueDate"].ToString());
                    }
                    if (enterDate == DateTime.MinValue 
                        && row["EnterDate"] != DBNull.Value
                        && row["EnterDate"].ToString() != "")
                    {
                        enterDate = DateTime.Parse(row["EnterDate"].ToString());
                    }
                }
            }

            // Rejects an entry date earlier than the company date; an entry date of 2020-01-01
            // against a company date of 2020-03-01 fails.
            if (DateTime.Compare(inPosDate, enterDate) < 0
                && inPosDate != DateTime.MinValue
                && enterDate != DateTime.MinValue)
            {
                errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入司日期大于当前人员的入职日期，请重新输入！", "009019031433"), code, name) + "\n");
                return false;
            }

            if (DateTime.Compare(inDate, inDueDate) > 0
                && inDate != DateTime.MinValue
                && inDueDate != DateTime.MinValue)
            {
                errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的转正日期小于当前人员的入集团日期，请重新输入！", "009019031434"), code, name) + "\n");
                return false;
            }

            // The last history row gives the latest dimission date and the first row gives the
            // earliest in-position date, so the checks depend on the order of the returned rows.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo.GetInPositionHistoryInfo(emId);
            DateTime InPosofMinDateDimission = DateTime.MinValue;
            if (dt.Rows.Count > 0 && dt.Rows[dt.Rows.Count - 1][1] != DBNull.Value)
            {
                InPosofMinDateDimission = DateTime.Parse(dt.Rows[dt.Rows.Count - 1]["DimissionDate"].ToString());
            }

            DateTime InPosofMinDate = DateTime.MinValue;
            if (dt.Rows.Count > 0 && dt.Rows[0]["InPositionDate"] != DBNull.Value)
            {
                InPosofMinDate = DateTime.Parse(dt.Rows[0]["InPositionDate"].ToString());
            }

            // Fails when the group date is later than the earliest in-position date in the
            // history.
            if (InPosofMinDate != DateTime.MinValue && DateTime.Compare(inDate, InPosofMinDate) > 0)
            {
                errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的历史最小入职日期在加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031435"), code, name) + "\n");
                return false;
            }

            if (inDateOfBeyondTheProvince != DateTime.MinValue && DateTime.Compare(inDate, inDateOfBeyondTheProvince) > 0)
            {
                errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的再次加入集团日期在加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031436"), code, name) + "\n");
                return false;
            }

            // The first condition passes whenever the recognized date is MinValue and inDate is
            // set, because any real date is later than MinValue.
            if (enterDate != DateTime.MinValue && DateTime.Compare(inDate, InDateOfrecognized) > 0)
            {
                if (DateTime.Compare(inDate, enterDate) > 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入公司日期在加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031437"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inDateOfBeyondTheProvince, enterDate) > 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入公司日期在再次加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031438"), code, name) + "\n");
                    return false;
                }
            }

            if (InDateOfrecognized != DateTime.MinValue)//单位工龄统一认定日期
            {
                if (DateTime.Compare(inDate, InDateOfrecognized) > 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031439"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inDateOfBeyondTheProvince, InDateOfrecognized) > 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在再次加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031440"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(enterDate, InDateOfrecognized) > 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的加入部门日期在加入公司日期之前,数据不合法,此职员信息保存失败。", "009019031441"), code, name) + "\n");
                    return false;
                }
            }
            
            // With no history dimission date, InPosofMinDateDimission stays MinValue and the first
            // check below never fails.
            if (inPosDate != DateTime.MinValue)
            {
                if (DateTime.Compare(inPosDate,InPosofMinDateDimission) < 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期小于其上一个职位的离职日期，数据不合法,此职员信息保存失败。", "009019031446"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inPosDate, inDate) < 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031442"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inPosDate, inDateOfBeyondTheProvince) < 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在再次加入集团日期之前,数据不合法,此职员信息保存失败。", "009019031443"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inPosDate, enterDate) < 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入公司日期之前,数据不合法,此职员信息保存失败。", "009019031444"), code, name) + "\n");
                    return false;
                }

                if (DateTime.Compare(inPosDate, InDateOfrecognized) < 0)
                {
                    errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]的入职日期在加入部门日期之前,数据不合法,此职员信息保存失败。", "009019031445"), code, name) + "\n");
                    return false;
                }
            }
           
            // Reaching this point appends a success line, which is why errorMsg is not empty even
            // when every employee passes.
            errorMsg.Append(string.Format(HRResource.GetResource("职员代码为[{0}]的职员[{1}]保存成功。", "009019031447"), code, name) + "\n");
            return true;
        }
    }
}
