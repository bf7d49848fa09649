/*
 * Serves a page for creating or editing one employee's attendance record within an attendance
 * period. Page_Load reads the mode, employee, record and period from the request and hidden
 * fields, then BuildChildControls picks the attendance items to show. DoCreate or DoUpdate then
 * adds one table row per item, each holding a dropdown, a hidden date field or a textbox. These
 * rows are rebuilt on every request, including postbacks, so the save handlers can find the posted
 * controls by their ID prefix. On save, the inputs are validated and the dates checked against the
 * period and the employee's other records. The values are then joined into SQL fragments for the
 * record facade, and a script closes the window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92
{
	/// <summary>
	/// ModifyAttendanceRecord 的摘要说明。
	/// </summary>
	public class ModifyAttendanceRecord : Kingdee.HR.Base.KDBasePage
	{ 

		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Table myTable;
		protected System.Web.UI.WebControls.TextBox txtEmpName;
		protected System.Web.UI.WebControls.TextBox txtCompany;
		protected System.Web.UI.WebControls.TextBox txtUnit;
		protected System.Web.UI.WebControls.TextBox txtpostion;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopDate;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpID;
    protected LinkButton lbSave;
    protected String fields;     // 当前字段
    protected String sqlWhere;   // 当前筛选条件
    /// <summary>
    /// Set only in edit mode, from the record's audit state; when true, DoUpdate makes dropdowns
    /// and textboxes read-only and updateSave skips the database update.
    /// </summary>
    protected bool ISAudit = false;
    protected DataTable DisplayItems;
    /// <summary>
    /// Loaded again on every edit-mode request; DoUpdate removes columns from this same table, so
    /// Page_Load must read BeginDate and EndDate before BuildChildControls runs.
    /// </summary>
    protected DataTable Record;
    /// <summary>
    /// Kept in ViewState but overwritten on every load from Request["Mode"], so the request always
    /// decides whether the page creates ("add") or edits.
    /// </summary>
    protected String Mode
    {
      get
      {
        return (String)ViewState["Mode"];
      }
      set
      {
        ViewState["Mode"] = value;
      }
    }
    /// <summary>
    /// In add mode this comes from the hdEmpID hidden field; in edit mode DoUpdate sets it from the
    /// record's EM_ID. The overlap checks and the create call use it.
    /// </summary>
    protected Guid EmployeeID = Guid.Empty;
    protected Guid RecordID = Guid.Empty;
    protected Guid PeriodID = Guid.Empty;
    /// <summary>
    /// Returns an empty string rather than null when nothing has been stored yet.
    /// </summary>
    protected String RangesCode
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
    /// <summary>
    /// Script text for the page; every load clears it, and a later step may put an alert or the
    /// close-window script into it.
    /// </summary>
    protected System.Web.UI.WebControls.Literal ltscript;
    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;
	/// <summary>
	/// Null unless a PeriodID was supplied; checkDateTime skips all of its date checks when this is
	/// null.
	/// </summary>
	private AttBizPeriod period;
	
    /// <summary>
    /// Runs on every request, including postbacks, before lbSave_Click, so the fields and child
    /// controls it sets up are ready when the save handler runs.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
    	base.PrepareResources(typeof(ModifyAttendanceRecord));
      AttendanceRecord attRecord = new AttendanceRecord();
      Mode = Request["Mode"];
      string moduleID = "F8957A2D-5645-4DFA-96F3-DD16B94125D9";
      // Gets the permission code string for this fixed module ID and keeps it in ViewState.
      RangesCode = WebUtils.GetPermissionCodeString(new Guid(moduleID));
      ltscript.Text = "";
      if (Mode == "add")
      {
        MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增考勤记录","009019033062");
        //创建
        if (hdEmpID.Value != null && hdEmpID.Value != string.Empty)
        {
          // When hdEmpID is empty, EmployeeID stays Guid.Empty and DoCreate builds no input rows.
          EmployeeID = new Guid(hdEmpID.Value);

          // A missing or empty PeriodID shows an alert and returns early, so no input rows are
          // built and saving has nothing to read.
          if (Request["PeriodID"] != null && Request.QueryString["PeriodID"] != string.Empty)
          {
            PeriodID = new Guid(Request.QueryString["PeriodID"]);
            period = new AttBizPeriod(PeriodID);
            // The period's bounds are the default range only on the first request; on postback the
            // hidden fields keep whatever was posted.
            if (!IsPostBack)
            {
              hdStartDate.Value = period.FromDate.ToShortDateString();
              hdStopDate.Value = period.ToDate.ToShortDateString();
            }
          }
          else
          {
            ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("选择的记录有误，考勤周期不能为空，请重新选择！","009019033049")+"');";
            return;
          }
        }
      }
      else
      {

        MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改考勤记录","009019033042");
        //修改
        if (Request["ID"] != null && Request.QueryString["ID"] != string.Empty)
        {
          // An ID that is not a valid GUID throws here; the Guid constructor does no tolerant
          // parsing.
          RecordID = new Guid(Request.QueryString["ID"]);
          AttendanceRecord aRecord = new AttendanceRecord();
          Record = aRecord.GetAttendanceRecord(RecordID);
          if (Request["PeriodID"] != null && Request.QueryString["PeriodID"] != string.Empty)
          {
            PeriodID = new Guid(Request.QueryString["PeriodID"]);
            this.period = new AttBizPeriod(PeriodID);
          }
          else
          {
            ltscript.Text ="alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("选择的记录有误，考勤周期不能为空，请重新选择！","009019033049")+"');";
            return;
          }
          if (!IsPostBack)
          {
            // Uses the stored range of the record rather than the period's bounds, and only on the
            // first request, so posted edits survive postbacks.
            hdStartDate.Value = Record.Rows[0]["BeginDate"].ToString();
            hdStopDate.Value = Record.Rows[0]["EndDate"].ToString();
          }

          // Read once per request; it drives both the read-only state in DoUpdate and the skipped
          // update in updateSave.
          ISAudit = attRecord.ISAudit(RecordID);
        }
      }
      BuildChildControls();
    }

    /// <summary>
    /// Chooses which attendance items to show, either all configured display items or only those
    /// named by a schema given in the Type parameter, and then builds the matching rows.
    /// </summary>
    protected void BuildChildControls()
    { 
      //获取需要显示的考勤项目列
	    AttendanceItemDisplayRecord itemrecord= new AttendanceItemDisplayRecord();	
      if(Request["Type"]!=null && Request["Type"]!="")
      {
        string[]  sqlField=null;
        string[]  tableField=null;
        string fileds=string.Empty;
        //采用指定表单进行维护
        SchemaSession scheam = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
        // An empty SqlSelect becomes "*", which matches no qualified column, so the field list
        // ends up empty.
        String fieldsql = scheam.SqlSelect=="" ? "*" : scheam.SqlSelect;
        sqlField=fieldsql.Split(',');
        for(int i=0;i<sqlField.Length;i++)
        {
          // Only entries that mention the attendance-record table count; other tables in the
          // select are ignored.
          if(sqlField[i].IndexOf("HM_EM_Attendance_Records")!=-1)
          {
            tableField=sqlField[i].Split(' ');
            // Takes the first space-separated token and strips its first 25 characters, the length
            // of "HM_EM_Attendance_Records." with the dot. So "HM_EM_Attendance_Records.Overtime
            // AS OT" becomes "Overtime". BeginDate and EndDate are left out because the hidden
            // range fields edit them.
            if(tableField[0].Trim().Remove(0,25).ToLower()!="begindate" && tableField[0].Trim().Remove(0,25).ToLower()!="enddate")
            {
              fileds=fileds+tableField[0].Trim().Remove(0,25)+",";
            }
          }
          tableField=null;
        }
        // For example, the list "Overtime,Remark," becomes "Overtime,Remark" before it is passed
        // to GetAttendanceRecodeItem.
        fileds=fileds.TrimEnd(',');
        DisplayItems = itemrecord.GetAttendanceRecodeItem(fileds);
      }
      else
      {
        DisplayItems = itemrecord.GetItemDisplayList();
      }
      // Any mode other than "add" is treated as editing.
      if (Mode == "add")
      {
        DoCreate(DisplayItems);
      }
      else
      {
        DoUpdate(DisplayItems);
      }
    }
    /// <summary>
    /// Fills the employee header boxes and adds one blank input row for each displayable item. The
    /// header uses the company name, or the unit name when there is no company, and the first
    /// position.
    /// </summary>
    private void DoCreate(DataTable showItems)
    {
      if (EmployeeID != Guid.Empty)
      {
        Employee employee = new Employee(EmployeeID);
        txtEmpName.Text = employee.Name;
        if (employee.Company != null)
        {
          txtCompany.Text = employee.Company.Name;
        }
        else
        {
          txtCompany.Text = employee.OrganizationalUnit.Name;
        }
        // Assumes the employee has at least one position; an empty Positions list throws here.
        txtpostion.Text = employee.Positions[0].Name;
        txtUnit.Text = employee.OrganizationalUnit.Name;

        Guid positionID = employee.Positions[0].ID;
        string str = positionID.ToString();
        str = employee.OrganizationalUnit.ID.ToString();

        TableRow row = new TableRow();
        row.CssClass = "DataListTitle";
        TableCell cell = new TableCell();
        for (int i = 0; i < showItems.Rows.Count; i++)
        {
          string dataType = showItems.Rows[i]["DataType"].ToString();
          string field = showItems.Rows[i]["sys_field_name_"].ToString();
          // Skips GUID-typed columns and the audit, recorder, period and reference fields, which
          // the user does not edit. The save methods find no control for these fields and leave
          // them out.
          if (dataType.ToLower() != "uniqueidentifier" && field != "AuditDate" && field != "AuditOperator" && field != "AuditStatus" && field != "RecorderID" && field != "RecorderName" && field != "periodID"&& field != "IsReference")
          {
            row = new TableRow();
            cell = null;

            cell = new TableCell();
            cell.BorderWidth = Unit.Pixel(1);
            cell.HorizontalAlign = HorizontalAlign.Left;

            string columnName = showItems.Rows[i]["name"].ToString();
            cell.Text = columnName;
            cell.Style.Add("WIDTH", "121px");
            cell.BackColor = Color.FromName("#dfe3e6");
            cell.Height = Unit.Pixel(19);
            row.Cells.Add(cell);

            cell = null;
            cell = new TableCell();
            cell.BorderWidth = Unit.Pixel(1);
            cell.BackColor = Color.FromName("#f9faf3");
            cell.Height = Unit.Pixel(19);
            cell.HorizontalAlign = HorizontalAlign.Left;
            // The ID prefix chosen here ("ddl_", "hdDate_", "txt_") must match the prefixes
            // createSave and updateSave use with FindControl. Otherwise a field is silently left
            // out of the save.
            if (dataType.ToLower() == "bit")
            {
              DropDownList ddl = new DropDownList();
              ddl.ID = "ddl_" + field;
              // When the column allows null, a blank item is listed first and selected. Its empty
              // value is later written as NULL.
              if ((bool)showItems.Rows[i]["AllowNull"])
              {
                ListItem nullItem = new ListItem();
                nullItem.Value = "";
                nullItem.Text = "";
                ddl.Items.Add(nullItem);
                nullItem.Selected = true;
              }
              ListItem trueitem = new ListItem();
              trueitem.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是","009019028241");
              trueitem.Value = "1";
              ddl.Items.Add(trueitem);
              ListItem falseitem = new ListItem();
              falseitem.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("否","009019028242");
              falseitem.Value = "0";
              ddl.Items.Add(falseitem);

              cell.Controls.Add(ddl);
            }
			else if(dataType.ToLower()=="datetime")
			{
				// The posted date is read from this hidden field, not from the DatePicker markup.
				// The markup's onchange is passed the hidden field's ID.
				HtmlInputHidden hid=new HtmlInputHidden();
				hid.ID="hdDate_"+field;
				hid.Value="";
				cell.Controls.Add(hid);
				
				Literal lit=new Literal();
				string cDate="DatePicker_"+field;
				// Required dates get a red asterisk after the picker; nothing on the server
				// enforces it.
				if((bool)showItems.Rows[i]["AllowNull"]==false)
				{
					lit.Text="<kdweb:DatePicker cultureName='"+field+"' "+ " id='"+cDate+"' "+" value='"+hid.Value+"' enabled='true' onchange=\"hdDate_Onchange('hdDate_"+field+"');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker><font color=red>*</font>";
				}
				else
				{
					lit.Text="<kdweb:DatePicker cultureName='"+field+"' "+ " id='"+cDate+"' "+" value='"+hid.Value+"' enabled='true' onchange=\"hdDate_Onchange('hdDate_"+field+"');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
				}
				cell.Controls.Add(lit);
			}
            else
            {
              TextBox textbox = new TextBox();
              textbox.CssClass = "kdtext";
              textbox.ID = "txt_" + field;
              textbox.Text = "";
              cell.Controls.Add(textbox);
            }
            row.Cells.Add(cell);
            cell = null;

            // Each item becomes its own two-cell row: a caption cell, then the input cell.
            myTable.Controls.Add(row);
            row = null;
          }
        }


      }
    }

    /// <summary>
    /// Builds the same rows as DoCreate, filled from the loaded record. When the record is audited,
    /// dropdowns are disabled and textboxes made read-only.
    /// </summary>
    private void DoUpdate(DataTable showItems)
    {
      if (RecordID != Guid.Empty)
      {
        string EmID = Record.Rows[0]["EM_ID"].ToString();
        // dt refers to Record itself, so the removals below change Record for the rest of the
        // request. They keep the employee and range columns out of the generic field handling.
        DataTable dt = Record;
        dt.Columns.Remove("em_id");
        dt.Columns.Remove("BeginDate");
        dt.Columns.Remove("EndDate");

        // EmployeeID is taken from the record so that the overlap checks in updateSave look at the
        // right employee.
        Employee employee = new Employee(new Guid(EmID));
        EmployeeID = employee.ID;
        txtEmpName.Text = employee.Name;
        if (employee.Company != null)
        {
          txtCompany.Text = employee.Company.Name;
        }
        else
        {
          txtCompany.Text = employee.OrganizationalUnit.Name;
        }
        txtpostion.Text = employee.Positions[0].Name;
        txtUnit.Text = employee.OrganizationalUnit.Name;

        Guid positionID = employee.Positions[0].ID;
        string str = positionID.ToString();
        str = employee.OrganizationalUnit.ID.ToString();

        TableRow row = new TableRow();
        row.CssClass = "DataListTitle";
        TableCell cell = new TableCell();
        for (int i = 0; i < showItems.Rows.Count; i++)
        {
          string dataType = showItems.Rows[i]["DataType"].ToString();
          string field = showItems.Rows[i]["sys_field_name_"].ToString();
          if (dataType.ToLower() != "uniqueidentifier" && field != "AuditDate" && field != "AuditOperator" && field != "AuditStatus" && field != "RecorderID" && field != "RecorderName" && field != "periodID"&& field != "IsReference")
          {
            row = new TableRow();
            cell = null;

            cell = new TableCell();
            cell.BorderWidth = Unit.Pixel(1);
            cell.HorizontalAlign = HorizontalAlign.Left;

            string columnName = showItems.Rows[i]["name"].ToString();
            cell.Text = columnName;
            cell.Style.Add("WIDTH", "121px");
            cell.BackColor = Color.FromName("#dfe3e6");
            cell.Height = Unit.Pixel(19);
            row.Cells.Add(cell);

            cell = null;
            cell = new TableCell();
            cell.BorderWidth = Unit.Pixel(1);
            cell.BackColor = Color.FromName("#f9faf3");
            cell.Height = Unit.Pixel(19);
            cell.HorizontalAlign = HorizontalAlign.Left;
            if (dataType.ToLower() == "bit")
            {
              DropDownList ddl = new DropDownList();
              ddl.ID = "ddl_" + field;
              if ((bool)showItems.Rows[i]["AllowNull"])
              {
                ListItem nullItem = new ListItem();
                nullItem.Value = "";
                nullItem.Text = "";
                ddl.Items.Add(nullItem);
              }

              ListItem trueitem = new ListItem();
              trueitem.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是","009019028241");
              trueitem.Value = "1";
              // The stored bit is matched by its text form, "True" or "False" in any letter case.
              // A null value selects neither item, so the blank item, or the first item when there
              // is none, is shown.
              if (dt.Rows[0][field].ToString().ToLower() == "true")
              {
                trueitem.Selected = true;
              }
              ddl.Items.Add(trueitem);
              ListItem falseitem = new ListItem();
              falseitem.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("否","009019028242");
              falseitem.Value = "0";
              if (dt.Rows[0][field].ToString().ToLower() == "false")
              {
                falseitem.Selected = true;
              }
              ddl.Items.Add(falseitem);
              cell.Controls.Add(ddl);
              if (ISAudit)
              {
                ddl.Enabled = false;
              }
            }
			else if(dataType.ToLower()=="datetime")
			{
				HtmlInputHidden hid=new HtmlInputHidden();
				hid.ID="hdDate_"+field;
				// An empty stored date and the short date "1900-1-1" both show an empty picker.
				// Any other value is reduced to its short date string.
				if(dt.Rows[0][field] == null || dt.Rows[0][field].ToString()==string.Empty)
				{
					hid.Value="";
				}
				else
				{
					DateTime date=DateTime.Parse(dt.Rows[0][field].ToString());
					// The comparison is by text, so it only matches when the current culture
					// prints the short date as "1900-1-1".
					if(date.ToShortDateString() == "1900-1-1")
					{
						hid.Value="";
					}
					else
					{
						hid.Value=DateTime.Parse(dt.Rows[0][field].ToString()).ToShortDateString();
					}
				}
				
				cell.Controls.Add(hid);
				
				Literal lit=new Literal();
				string cDate="DatePicker_"+field;
				if((bool)showItems.Rows[i]["AllowNull"]==false)
				{
					lit.Text="<kdweb:DatePicker cultureName='"+field+"' "+ " id='"+cDate+"' "+" value='"+hid.Value+"' enabled='true' onchange=\"hdDate_Onchange('hdDate_"+field+"');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker><font color=red>*</font>";
				}
				else
				{
					lit.Text="<kdweb:DatePicker cultureName='"+field+"' "+ " id='"+cDate+"' "+" value='"+hid.Value+"' enabled='true' onchange=\"hdDate_Onchange('hdDate_"+field+"');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
				}
				cell.Controls.Add(lit);
			}
            else
            {
              TextBox textbox = new TextBox();
              textbox.CssClass = "kdtext";
              textbox.ID = "txt_" + field;
              // A DBNull value shows as an empty textbox, and saving an empty box writes NULL.
              textbox.Text = dt.Rows[0][field].ToString();
              cell.Controls.Add(textbox);
              if (ISAudit)
              {
                textbox.ReadOnly = true;
              }
            }
            row.Cells.Add(cell);
            cell = null;

            myTable.Controls.Add(row);
            row = null;
          }
        }
      }
    }

    /// <summary>
    /// Validates the range and every input, builds matching column and value lists, and creates the
    /// record. Any failed check returns early and leaves its alert or warning script in place.
    /// </summary>
    private void createSave(DataTable showItems)
    {
		// DateTime.Parse throws if a hidden range field is empty or not a date, for example after
		// Page_Load returned early without setting them.
		DateTime Begin_Date = DateTime.Parse(hdStartDate.Value);
		DateTime End_Date = DateTime.Parse(hdStopDate.Value);
		if(checkDateTime(Begin_Date,End_Date) == false) return;
      CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);
      AttendanceRecord attRecord = new AttendanceRecord();
      string fields = "";
      string values = "";
      for (int i = 0; i < showItems.Rows.Count; i++)
      {
        string field = showItems.Rows[i]["sys_field_name_"].ToString();
        string dataType = showItems.Rows[i]["DataType"].ToString();
        // Unlike the row builders, this does not exclude GUID columns; those fields have no
        // control, so FindControl returns null and they are skipped.
        if (field != "AuditDate" && field != "AuditOperator" && field != "AuditStatus" && field != "RecorderID" && field != "RecorderName" && field != "periodID"&& field != "IsReference")
        {

          string controlName;
          if (dataType.ToLower() == "bit")
          {
            controlName = "ddl_" + field;
          }
		  else if(dataType.ToLower()=="datetime")
		  {
		  	controlName="hdDate_"+field;
		  }
          else
          {
            controlName = "txt_" + field;
          }
          // The controls were rebuilt during Load with the same IDs, so their posted values are
          // already loaded when this click handler runs.
          Control control = myTable.FindControl(controlName);
          if (control != null)
          {
            string fieldValue;
            if (dataType.ToLower() == "bit")
            {
              fieldValue = ((DropDownList)control).SelectedItem.Value;
            }
			else if(dataType.ToLower()=="datetime")
			{
				fieldValue = ((HtmlInputHidden)control).Value;
			}
            else
            {
              fieldValue = ((TextBox)control).Text;
            }
            if(fieldValue != null)
			{
			  // The first invalid value stops the whole save, with its alert already set in
			  // ltscript.
			  if (this.BuildValidateForRecord(dataType, fieldValue))
			  {
				if (fields == "")
				{
				  fields += field;
				}
				else
				{
				  fields += "," + field;
				}

				if (values == "")
				{
				  // Both lists grow in the same order. For example, Overtime "1.5" and Remark
				  // "it's" give fields "Overtime,Remark" and values "'1.5','it''s'". An empty
				  // input or the literal text "NULL" becomes the unquoted NULL.
				  if (fieldValue == "NULL" || fieldValue == "")
				  {
					values += " NULL ";
				  }
				  else
				  {
					values += "'" + fieldValue.Replace("'", "''") + "'";
				  }
				}
				else
				{
				  if (fieldValue == "NULL" || fieldValue == "")
				  {
					values += ", NULL ";
				  }
				  else
				  {
					values += ",'" + fieldValue.Replace("'", "''") + "'";
				  }
				}
			  }
			  else
			  {
				return;
			  }
            }
          }
        }
      }
      // With no employee, nothing is created, but the close-window script below is still set.
      if (EmployeeID != Guid.Empty)
      {
        Employee employee = Employee.GetEmployee(EmployeeID);
        attRecord.CreateRecord(employee, CurrentUser, fields, values,PeriodID.ToString(),hdStartDate.Value,hdStopDate.Value);
      }
      ltscript.Text = "pageReturnValue=true;window.close();";
    }

    /// <summary>
    /// Validates the range against other records, then builds a SET-style list of assignments for
    /// UpdateAttendanceRecord. The recorder and range columns always come first.
    /// </summary>
    private void updateSave(DataTable showItems)
    {
		DateTime Begin_Date = DateTime.Parse(hdStartDate.Value); 
		DateTime End_Date = DateTime.Parse(hdStopDate.Value);
		// This overload passes RecordID to the lookups and does not run the whole-range overlap
		// check that the create path does.
		if(checkDateTime(Begin_Date,End_Date,RecordID) == false) return;
		
      CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name);
      AttendanceRecord attRecord = new AttendanceRecord();
      // The list already starts with the current user as recorder plus the new begin and end
      // dates. Because queryString is never empty, each field is appended after a comma, as in
      // "..., EndDate='…',Overtime='1.5',Note= NULL".
      string queryString = "RecorderID ='" + CurrentUser.Owner.ID + "', RecorderName='" + CurrentUser.Owner.Name.Replace("'", "''")+"', BeginDate='"+Begin_Date.ToShortDateString()+"', EndDate='"+End_Date.ToShortDateString()+"'";
      for (int i = 0; i < showItems.Rows.Count; i++)
      {
        string field = showItems.Rows[i]["sys_field_name_"].ToString();
        string dataType = showItems.Rows[i]["DataType"].ToString();
        if (field != "AuditDate" && field != "AuditOperator" && field != "AuditStatus" && field != "RecorderID" && field != "RecorderName" && field != "periodID"&& field != "IsReference")
        {
			
          string controlName;
          if (dataType.ToLower() == "bit")
          {
            controlName = "ddl_" + field;
          }
		  else if(dataType.ToLower()=="datetime")
		  {
			controlName="hdDate_"+field;
		  }
          else
          {
            controlName = "txt_" + field;
          }
          Control control = myTable.FindControl(controlName);
          if (control != null)
          {
            string fieldValue;
            if (dataType.ToLower() == "bit")
            {
              fieldValue = ((DropDownList)control).SelectedItem.Value;
            }
			else if(dataType.ToLower()=="datetime")
			{
				fieldValue = ((HtmlInputHidden)control).Value;
				
			}
            else
            {
              fieldValue = ((TextBox)control).Text;
            }
            if(fieldValue != null)
			{
			  if (this.BuildValidateForRecord(dataType, fieldValue))
			  {
				// Empty input or the literal text "NULL" gives "field= NULL"; other values are
				// quoted with embedded single quotes doubled.
				if (queryString == "")
				{
				  if (fieldValue == "NULL" || fieldValue == "")
				  {
					queryString += field + "= NULL";
				  }
				  else
				  {
					queryString += field + "='" + fieldValue.Replace("'", "''") + "'";
				  }
				}
				else
				{
				  if (fieldValue == "NULL" || fieldValue == "")
				  {
					queryString += "," + field + "= NULL";
				  }
				  else
				  {
					queryString += "," + field + "='" + fieldValue.Replace("'", "''") + "'";
				  }
				}
			  }
			  else
			  {
				return;
			  }	
            }
          }
        }
      }
      // For an audited record the update is skipped, yet the window is still closed as if it had
      // saved.
      if (RecordID != Guid.Empty && !ISAudit)
      {
        attRecord.UpdateAttendanceRecord(queryString, RecordID);
      }
       ltscript.Text = "pageReturnValue=true;window.close();";
    }

    /// <summary>
    /// DisplayItems was set by BuildChildControls during Load, which runs before click events, so
    /// it holds the same item list the rows were built from.
    /// </summary>
    private void lbSave_Click(object sender, System.EventArgs e)
    {
      if (Mode == "add")
      {
        createSave(DisplayItems);
      }
      else
      {
        updateSave(DisplayItems);
      }
    }
    /// <summary>
    /// Returns false and sets an alert when a non-empty value cannot be parsed as the column's
    /// type. Empty input passes, and the callers turn it into NULL themselves.
    /// </summary>
    private bool BuildValidateForRecord(string fieldType, string fieldValue)
    {
      // The type name is matched exactly, with no lowercasing, so types such as "bit" or text
      // types always pass. "Int" would also skip the check.
      switch (fieldType)
      {
        case "int":
          try
          {
            int.Parse(fieldValue);
          }
          catch
          {
            // The value is only changed in this method's own copy; the caller still sees the empty
            // string.
            if (fieldValue == "" || fieldValue == string.Empty)
            {
              fieldValue = "NULL";
            }
            else
            {
              ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 输入的内容","009019033052")+"["+HttpUtility.JavaScriptStringEncode(fieldValue)+"]"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不符合要求，应为整数，请查实！","009019033051")+"')";
              return false;
            }
          }
          break;
        case "decimal":
          try
          {
            decimal.Parse(fieldValue);
          }
          catch
          {
            if (fieldValue == "" || fieldValue == string.Empty)
            {
              fieldValue = "NULL";
            }
            else
            {
              ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 输入的内容","009019033052")+ "["+HttpUtility.JavaScriptStringEncode(fieldValue)+"]"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不符合要求，应为数字，请查实！","009019033053")+"')";
              return false;
            }
          }
          break;
        case "float":
          try
          {
            float.Parse(fieldValue);
          }
          catch
          {
            if (fieldValue == "" || fieldValue == string.Empty)
            {
              fieldValue = "NULL";
            }
            else
            {
              ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 输入的内容","009019033052")+"[" + HttpUtility.JavaScriptStringEncode(fieldValue) + "]"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不符合要求，应为数字，请查实！","009019033053")+"')";
              return false;
            }
          }
          break;
        // "real" columns are checked with decimal.Parse, so a value such as "1e5" is rejected here
        // while float.Parse would accept it.
        case "real":
          try
          {
            decimal.Parse(fieldValue);
          }
          catch
          {
           if (fieldValue == "" || fieldValue == string.Empty)
           {
              fieldValue = "NULL";
           }
           else
           {
              ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 输入的内容","009019033052")+"[" + HttpUtility.JavaScriptStringEncode(fieldValue) + "]"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不符合要求，应为数字，请查实！","009019033053")+"')";
              return false;
           }
          }
          break;
        case "datetime":
          try
          {
			// For dates, empty input passes, and only a non-empty string that DateTime.Parse
			// rejects gives the alert.
			if(fieldValue == "" || fieldValue == string.Empty)
			{
				fieldValue = "NULL";
			}
			else
			{
				DateTime.Parse(fieldValue);
			}
          }
          catch
          {
            ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 输入的内容","009019033052")+"[" + HttpUtility.JavaScriptStringEncode(fieldValue) + "]"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("不符合要求，应为日期，请查实！","009019033054")+"')";
            return false;
          }
          break;
      }
      return true;
    }

	/// <summary>
	/// Collects every range problem for a new record into one message. It checks whether either
	/// date falls inside another record of the employee, whether either lies outside the period,
	/// and whether the whole range overlaps another record.
	/// </summary>
	protected bool checkDateTime(DateTime Begin_Date, DateTime End_Date)
	{ 
		string Return_Message = "";
		// Without a loaded period, none of the checks run and the method returns true.
		if (period != null)
		{
			string DateInOtherRecord = AttendanceRecord.DateInOtherAttendanceRecord(Begin_Date.ToShortDateString(),EmployeeID.ToString());
			if(DateInOtherRecord != null && DateInOtherRecord != string.Empty)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期不应存在于以下起止日期中     ","009019033055") + "   \r\n  " + DateInOtherRecord + " \r\n";
			}
			if(Begin_Date < this.period.FromDate || Begin_Date > this.period.ToDate)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期不能在考勤周期之外！","009019033060");
			}
			DateInOtherRecord = AttendanceRecord.DateInOtherAttendanceRecord(End_Date.ToShortDateString(),EmployeeID.ToString());
			if(DateInOtherRecord != null && DateInOtherRecord != string.Empty)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期不应存在于以下起止日期中     ","009019033061") + "   \r\n  " + DateInOtherRecord + " \r\n";
			} 
			if(End_Date < this.period.FromDate || End_Date > this.period.ToDate)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期不能在考勤周期之外！","009019033056");
			}   
			// The whole-range check is separate from the two single-date checks. It catches a new
			// range that fully encloses another record, where neither endpoint falls inside it.
			DateInOtherRecord = AttendanceRecord.PeriodInOtherAttendanceRecord(Begin_Date.ToShortDateString(),End_Date.ToShortDateString(),EmployeeID.ToString());
			if(DateInOtherRecord != null && DateInOtherRecord != string.Empty)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始、结束日期与以下起止日期有重叠     ","009019033057") + "   \r\n  " + DateInOtherRecord + " \r\n" ;
			} 
		}
      
		if(Return_Message == "") return true;
		// Each warning is registered under a new GUID key, so repeated failures never collide with
		// an earlier script block.
		Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤结果保存失败！","009019033058") ,Return_Message));
		return false;
	} 
		
	/// <summary>
	/// Edit-mode counterpart of the check above. It passes the edited record's ID to the
	/// single-date lookups and runs no whole-range overlap check.
	/// </summary>
	protected bool checkDateTime(DateTime Begin_Date, DateTime End_Date,Guid id)
	{ 
		string Return_Message = "";
		if (period != null)
		{
			string DateInOtherRecord = AttendanceRecord.DateInOtherAttendanceRecord(Begin_Date.ToShortDateString(),EmployeeID.ToString(),id.ToString());
			if(DateInOtherRecord != null && DateInOtherRecord != string.Empty)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期不应存在于以下起止日期中     ","009019033055") + " \r\n  " + DateInOtherRecord + " \r\n";
			}
			if(Begin_Date < this.period.FromDate || Begin_Date > this.period.ToDate)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期不能在考勤周期之外！","009019033060");
			}
			DateInOtherRecord = AttendanceRecord.DateInOtherAttendanceRecord(End_Date.ToShortDateString(),EmployeeID.ToString(),id.ToString());
			if(DateInOtherRecord != null && DateInOtherRecord != string.Empty)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期不应存在于以下起止日期中     ","009019033061") + "   \r\n  " + DateInOtherRecord + " \r\n";
			} 
			if(End_Date < this.period.FromDate || End_Date > this.period.ToDate)
			{
				Return_Message = Return_Message + Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期不能在考勤周期之外！","009019033056");
			}   
		}
		if(Return_Message == "" ) return true;
	  	Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤结果保存失败！","009019033058"), Return_Message));
		return false;
	} 

    /// <summary>
    /// The event handlers are wired before base.OnInit, so Page_Load and lbSave_Click are attached
    /// before the page lifecycle continues.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    /// Attaches lbSave_Click and Page_Load; without this, neither handler runs and the page builds
    /// no rows.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }

  }
}
