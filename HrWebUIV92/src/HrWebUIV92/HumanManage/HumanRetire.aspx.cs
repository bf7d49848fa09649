/*
 * Shows a table of the employees picked for leaving or retirement and submits one leave workflow
 * per employee. The IDs arrive as a comma list in hdEmpId, taken from the session on the first
 * request and posted back after that. Page_Load loads the IDs of employees already in a pending
 * leave workflow, then rebuilds the header and one input row per eligible employee on every
 * request, so the save handler can find those controls. lbSave_click walks the same ID list and
 * calls PutData to copy one row into a new process data object before submitting it. It then
 * rebuilds the table with only the IDs that failed and shows the collected messages in a dialog.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TableRow = System.Web.UI.WebControls.TableRow;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 档案管理－员工离职
    /// </summary>
    public class HumanRetire : ServiceOperationPage
    {
        /// <summary>
        /// Server table that holds the header row and one dynamically built row per eligible
        /// employee; it is cleared and refilled after a save.
        /// </summary>
        protected System.Web.UI.WebControls.Table mytable;
        protected Kingdee.ERP.HRMS.Human.Service service = null;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ownerType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedOwnerIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InOtherProcess;
        protected System.Web.UI.HtmlControls.HtmlInputHidden process_Id;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSalaryDate;
        protected System.Web.UI.WebControls.LinkButton lbCreate;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Collects the text of the result dialog across one save: PutData writes the employee
        /// prefix and any validation error, and lbSave_click writes the submit outcome.
        /// </summary>
        protected StringBuilder sb = new StringBuilder();
        private string sendFailed = string.Empty;
        /// <summary>
        /// Set to false by PutData when a date check fails, so lbSave_click skips submitting that
        /// employee; it is reset to true after each employee.
        /// </summary>
        protected bool submit = true;

        /// <summary>
        /// Creates the service on first use and reuses it for the rest of the request.
        /// </summary>
        protected override Kingdee.ERP.HRMS.Human.Service Service
        {
            get
            {
                if (service == null)
                {
                    service = ServiceFactory.Instance.GetService(new Guid("01BE7EE3-81FA-4542-BB1C-82C2477F428C"));
                }
                return service;
            }
        }
        /// <summary>
        /// Permission code string for the current function, kept in ViewState; it reads as an empty
        /// string when nothing was stored.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Returns an empty string instead of calling ToString on a null entry.
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// False when the flag was never stored; it is stored as a bool, so its ToString output
        /// parses back with bool.Parse.
        /// </summary>
        protected bool IsDialogWin
        {
            get
            {
                return (this.ViewState["IsDialogWin"] != null && bool.Parse(this.ViewState["IsDialogWin"].ToString()));
            }
            set
            {
                this.ViewState["IsDialogWin"] = value;
            }
        }

        /// <summary>
        /// 是否来源于离退休管理的离职
        /// </summary>
        protected bool IsInOutOfPosManagement
        {
            get
            {
                // Same storage pattern as IsDialogWin: an absent ViewState entry reads as false.
                return (this.ViewState["IsInOutOfPosManagement"] != null && bool.Parse(this.ViewState["IsInOutOfPosManagement"].ToString()));
            }
            set
            {
                this.ViewState["IsInOutOfPosManagement"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        /// Runs before the button click handlers, so the retired list and the rebuilt rows exist
        /// before lbSave_click needs them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HumanRetire));
            sendFailed = string.Empty;
            // BuildChildControls saves the filtered ID list under this key, and it is copied back
            // into the hidden field on each request.
            if ((this.ViewState["hdEmpList"] != null) && (this.ViewState["hdEmpList"].ToString() != string.Empty))
            {
                hdEmpList.Value = this.ViewState["hdEmpList"].ToString();
            }

            ltscript.Text = "";
            // 职员离职
            string functionID = "05002E0B-9163-4D45-A65D-F571648D010F";
            // Session checks, the dialog mode, the source of the IDs and the salary-date switch
            // are set only on the first request; later requests rely on ViewState and posted
            // hidden fields.
            if (!this.IsPostBack)
            {
                if (Session.Contents["ConnectionString"] == null)
                {
                    string strMsg = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    // Response.End stops the request here, so no table is built when the session
                    // has lost its connection string.
                    Response.Write(strMsg);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // When this check throws, the user is sent to the error page and the rest
                        // of the load, including building the table, is skipped.
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this, ex);
                        return;
                    }
                }
                if (Page.Request["IsDialogWin"] != null && Page.Request["IsDialogWin"].Trim().ToLower() != "true")
                {
                    IsDialogWin = true;
                }
                else
                {
                    IsDialogWin = false;
                }

                // The source parameter picks the session key that holds the comma-separated
                // employee IDs and, for out-of-position management, a different function ID for
                // the permission code.
                if (Page.Request["source"] != null && Page.Request["source"].ToString() != string.Empty)
                {
                    if (Page.Request["source"].ToString().ToLower().Trim() == "retire")
                    {
                        IsDialogWin = true;
                        if (Session["RetireEmIds"] != null && Session["RetireEmIds"].ToString() != string.Empty)
                        {
                            hdEmpId.Value = Session["RetireEmIds"].ToString();
                        }
                    }
                    if (Page.Request["source"].ToString().ToLower().Trim() == "outofposmanagement")
                    {
                        functionID = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";
                        IsInOutOfPosManagement = true;
                        if (Session["OutOfPosEmIds"] != null && Session["OutOfPosEmIds"].ToString() != string.Empty)
                        {
                            hdEmpId.Value = Session["OutOfPosEmIds"].ToString();
                        }
                    }
                }

                // The system setting decides once whether the extra salary effective date column
                // appears; the hidden field posts the choice back on later requests.
                if (BaseInfo.IsSystemProfileSetTrue("SynEmployeeOnRestToPay"))
                {
                    hdIsSalaryDate.Value = "Y";
                }
                else
                {
                    hdIsSalaryDate.Value = "N";
                }
            }

            // Recomputed on every request from functionID; the source branch runs only on the
            // first request, so postbacks use the value assigned at its declaration.
            RangesCode = WebUtils.GetPermissionCodeString(new Guid(functionID));

            // Built before the table so BuildChildControls and lbSave_click both check against the
            // same list of employees already in a workflow.
            hasRetiredList = HasRetired();

            // The header must be added before the employee rows because both go into mytable in
            // order.
            AddTitleControl();
            BuildChildControls();
        }

        /// <summary>
        /// 查询已经在离退休流程中的员工列表
        /// </summary>
        List<string> hasRetiredList;
        /// <summary>
        /// Unions four workflow tables, keeping only rows with IsValidStatus 0, into one list of
        /// employee IDs. IDs are upper-cased so the Contains checks, which also upper-case their
        /// input, match whatever letter case the posted ID uses. The date column is selected but
        /// not used.
        /// </summary>
        private List<string> HasRetired()
        {
            List<string> list = new List<string>();
            DataTable dt;
            string sql = @"Select Em_id, DimissionDate From Wf_biz_DimissionInfo where IsValidStatus = 0
									union select em_id, FireDate as DimissionDate from wf_biz_fireinfo  where IsValidStatus = 0
									union select em_id, RetireDate as DimissionDate from wf_biz_retireinfo where IsValidStatus = 0
                                    union select em_id, InUnActivatedServiceDate as DimissionDate from wf_biz_InUnActivatedServiceInfo
                                    where isValidStatus = 0";
            DbUtils.RunSelectCommand(sql, out dt);
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(dr["Em_id"].ToString().ToUpper());
            }
            return list;
        }

        /// <summary>
        /// Builds the single header row: fixed columns, then the leave category, leave date,
        /// optional salary date, reason, managing department and remark columns, with required ones
        /// marked in blue.
        /// </summary>
        private void AddTitleControl()
        {
            TableRow tr = new TableRow();
            tr.CssClass = "DataListTitle";
            tr.Height = new Unit("28px");
            TableCell tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("姓名", "009019027988");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("组织单元", "009019027990");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("职位", "009019027989");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("职称", "009019028216");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("入司日期", "009019029169");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("入职日期", "009019031877");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("离退类别", "009019032324") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("离/退休日期", "009019032319") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";

            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);

            // Uses the same condition as the row builder, so the header and the data rows keep the
            // same number of columns.
            if (hdIsSalaryDate.Value == "Y")
            {
                tc = new TableCell();
                tc.BorderWidth = new Unit("1px");
                tc.Text = HRResource.GetResource("同步工资生效日期", "009019052346");

                tc.Wrap = false;
                tc.HorizontalAlign = HorizontalAlign.Center;
                tr.Cells.Add(tc);
            }

            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("离/退休原因", "009019032320") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";

            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("离退休后管理部门", "009019032328") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);


            tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Text = HRResource.GetResource("备注", "009019027873");
            tc.Wrap = false;
            tc.HorizontalAlign = HorizontalAlign.Center;
            tr.Cells.Add(tc);

            mytable.Rows.Add(tr);
        }

        /// <summary>
        /// For each ID in hdEmpId it skips unknown employees, employees being transferred and
        /// employees already in a leave workflow, adds an input row for the rest, and writes the
        /// kept IDs back to hdEmpId and ViewState. Names of skipped employees are shown in one
        /// warning. An empty hdEmpId adds no rows and shows no warning.
        /// </summary>
        protected void BuildChildControls()
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            string nolist = "";

            if (hdEmpId.Value != string.Empty)
            {
                // Each element must parse as a Guid; new Guid throws on a malformed element.
                string[] temp = hdEmpId.Value.Split(',');
                string cultureName = CultureName;

                string hdempids = string.Empty;
                for (int i = 0; i < temp.Length; i++)
                {
                    bool isSkip = false;
                    //存在表示已经在流程中：离退休、辞退、借调流程
                    Employee tempEmployee = Employee.GetEmployee(new Guid(temp[i]));
                    // A null employee is skipped here and is also left out of the warning names
                    // below.
                    if (tempEmployee == null || Employee.IsTransfering(tempEmployee.ID))
                    {
                        isSkip = true;
                    }
                    else if (hasRetiredList.Contains(temp[i].ToUpper()))
                    {
                        isSkip = true;
                    }

                    if (!isSkip)
                    {
                        string orgName = tempEmployee.OrgUnitName;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo employeeWork = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(tempEmployee.ID);
                        Position position = tempEmployee.PrimaryPosition;
                        string itemId = temp[i];

                        //----职员姓名
                        tr = new TableRow();
                        // Tags the row with the raw ID string from the list.
                        tr.Attributes.Add("itemid", itemId);

                        //第一列
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        tc.HorizontalAlign = HorizontalAlign.Center;
                        tc.Text = tempEmployee.Name;
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第二列 组织单元
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        tc.Text = orgName;
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第三列 职位
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        tc.Text = position.Name;
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第四列 职称
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        Speciality.EmployeeSpeciality tempSpeciality = Speciality.GetEmployeeSpeciality(tempEmployee);
                        string titleName = "";
                        if (tempSpeciality != null)
                        {

                            Guid ID = tempSpeciality.Title.ID;
                            String strID = ID.ToString();
                            // A Guid's string is never empty, so once a speciality is found the
                            // title name is always used.
                            if (strID != null && strID != string.Empty)
                            {
                                titleName = tempSpeciality.Title.Name;
                            }
                        }
                        tc.Text = titleName;
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第五列 入司日期
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        // Dates are shown with the current culture's short date format.
                        tc.Text = employeeWork.EnterDate.ToShortDateString();
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第六列 入职日期
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        tc.Text = employeeWork.InPositionDate.ToShortDateString();
                        tc.Wrap = false;
                        tr.Cells.Add(tc);
                        tc = null;

                        //第七列 离退类型
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        // Each lookup column pairs a hidden field named with the raw item ID,
                        // which holds the selected ID, with a text box that shows the selected
                        // name; PutData reads both.
                        HtmlInputHidden hdselecttype = new HtmlInputHidden();
                        hdselecttype.ID = "hdselecttype_" + itemId;
                        hdselecttype.Value = "";
                        tc.Controls.Add(hdselecttype);
                        TextBox txtselecttype = new TextBox();
                        txtselecttype.CssClass = "f7textbox";
                        // Text box IDs use the employee's Guid string while hidden field IDs use
                        // the raw item ID, and PutData builds both from the raw ID, so they match
                        // when the posted IDs are in the Guid's standard string form.
                        txtselecttype.ID = "txtselecttype" + tempEmployee.ID.ToString();
                        txtselecttype.Attributes.Add("doubleclick", "showSelectTypeTree('" + itemId + "')");
                        txtselecttype.Attributes.Add("onF7click", "showSelectTypeTree('" + itemId + "')");
                        tc.Controls.Add(txtselecttype);
                        Image img = new Image();
                        img.Attributes.Add("onclick", "showSelectTypeTree('" + itemId + "')");
                        img.Style.Add("CURSOR", "hand");
                        img.Height = new Unit("18px");
                        img.Width = new Unit("18px");
                        img.ImageUrl = "../images/lookup.gif";
                        img.ID = "selecttype_IMG_" + itemId;
                        img.ImageAlign = ImageAlign.AbsMiddle;
                        tc.Controls.Add(img);
                        // Marks the text box with an asterisk when it is left empty.
                        RequiredFieldValidator reqvalidator = new RequiredFieldValidator();
                        reqvalidator.ControlToValidate = txtselecttype.ID;
                        reqvalidator.ErrorMessage = "*";
                        tc.Wrap = false;
                        tc.Controls.Add(reqvalidator);
                        tr.Cells.Add(tc);
                        tc = null;

                        //第八列 离退日期
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        System.Web.UI.HtmlControls.HtmlInputHidden hdDate = new HtmlInputHidden();
                        hdDate.ID = "hdDate_" + itemId;
                        // The leave date defaults to today; the server reads the date from this
                        // hidden field, not from the picker markup.
                        hdDate.Value = System.DateTime.Today.ToShortDateString();
                        tc.Controls.Add(hdDate);

                        Literal literal = new Literal();
                        string dateId = "RetireDate_" + itemId;
                        // The picker is emitted as raw markup inside a Literal, so it is not a
                        // server control; its onchange calls a client function with the item ID.
                        literal.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + dateId +
                                               @"' value='" + hdDate.Value + @"' enabled='true' onchange=""RetireDate_Onchange('" + itemId + @"');"" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                        tc.Controls.Add(literal);
                        tr.Cells.Add(tc);
                        tc = null;

                        // The salary effective date column exists only when the system setting is
                        // on, matching the header.
                        if (hdIsSalaryDate.Value == "Y")
                        {
                            //第N＋1列 同步工资生效日期
                            tc = new TableCell();
                            tc.BorderWidth = new Unit("1px");
                            HtmlInputHidden hdeffectiveDate = new HtmlInputHidden();
                            hdeffectiveDate.ID = "hdeffectiveDate_" + itemId;
                            hdeffectiveDate.Value = System.DateTime.Today.ToShortDateString();
                            tc.Controls.Add(hdeffectiveDate);

                            literal = new Literal();
                            string effectiveDate = "EffectiveDate_" + itemId;
                            literal.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + effectiveDate +
                                                   @"' value='" + hdeffectiveDate.Value + @"' enabled='true' onchange=""SalaryEffectiveDate_Onchange('" + itemId + @"');"" onblur=""SalaryEffectiveDate_Onblur('" + itemId + @"');"" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                            tc.Controls.Add(literal);
                            tr.Cells.Add(tc);
                            tc = null;
                        }

                        //第九列 离退原因
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        HtmlInputHidden hdReason = new HtmlInputHidden();
                        hdReason.ID = "hdReason_" + itemId;
                        hdReason.Value = "";
                        tc.Controls.Add(hdReason);
                        TextBox txtReason = new TextBox();
                        txtReason.CssClass = "f7textbox";
                        txtReason.ID = "Reason" + tempEmployee.ID.ToString();
                        txtReason.Attributes.Add("doubleclick", "showSelectReasonTree('" + itemId + "')");
                        txtReason.Attributes.Add("onF7click", "showSelectReasonTree('" + itemId + "')");
                        tc.Controls.Add(txtReason);
                        Image imgReason = new Image();
                        imgReason.Attributes.Add("onclick", "showSelectReasonTree('" + itemId + "')");
                        imgReason.Style.Add("CURSOR", "hand");
                        imgReason.Height = new Unit("18px");
                        imgReason.Width = new Unit("18px");
                        imgReason.ImageUrl = "../images/lookup.gif";
                        imgReason.ID = "Reason_IMG_" + itemId;
                        imgReason.ImageAlign = ImageAlign.AbsMiddle;
                        tc.Controls.Add(imgReason);

                        reqvalidator = new RequiredFieldValidator();
                        reqvalidator.ControlToValidate = txtReason.ID;
                        reqvalidator.ErrorMessage = "*";
                        tc.Wrap = false;
                        tc.Controls.Add(reqvalidator);
                        tr.Cells.Add(tc);
                        tc = null;

                        //第十列 离退后管理单位
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        HtmlInputHidden hdUnit = new HtmlInputHidden();
                        hdUnit.ID = "hdUnit_" + itemId;
                        hdUnit.Value = "";
                        tc.Controls.Add(hdUnit);
                        TextBox txtUnit = new TextBox();
                        txtUnit.CssClass = "f7textbox";
                        txtUnit.ID = "Unit" + tempEmployee.ID.ToString();
                        // Defaults the managing department after leaving to the employee's current
                        // unit, name in the text box and ID in the hidden field.
                        txtUnit.Text = orgName;
                        hdUnit.Value = tempEmployee.OrganizationalUnit.ID.ToString();
                        txtUnit.Attributes.Add("doubleclick", "showSelectUnitTree('" + itemId + "')");
                        txtUnit.Attributes.Add("onF7click", "showSelectUnitTree('" + itemId + "')");
                        tc.Controls.Add(txtUnit);

                        Image imgUnit = new Image();
                        imgUnit.Attributes.Add("onclick", "showSelectUnitTree('" + itemId + "')");
                        imgUnit.Style.Add("CURSOR", "hand");
                        imgUnit.Height = new Unit("18px");
                        imgUnit.Width = new Unit("18px");
                        imgUnit.ImageUrl = "../images/lookup.gif";
                        imgUnit.ID = "Unit_IMG_" + itemId;
                        imgUnit.ImageAlign = ImageAlign.AbsMiddle;
                        tc.Controls.Add(imgUnit);

                        reqvalidator = new RequiredFieldValidator();
                        reqvalidator.ControlToValidate = txtUnit.ID;
                        reqvalidator.ErrorMessage = "*";
                        tc.Controls.Add(reqvalidator);
                        tr.Cells.Add(tc);
                        tc = null;

                        //第十一列 备注
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("1px");
                        TextBox txtDescription = new TextBox();
                        txtDescription.CssClass = "kdtext";
                        txtDescription.ID = "Description_" + itemId;
                        tc.Controls.Add(txtDescription);
                        tr.Cells.Add(tc);
                        tc = null;

                        // Each employee row is added after the header row.
                        mytable.Controls.Add(tr);
                        recordCount++;
                        // Builds a list with a leading comma, for example ",A,B", which
                        // Substring(1) later turns into "A,B".
                        hdempids += "," + itemId + "";
                    }
                    else
                    {
                        if (tempEmployee != null)
                        {
                            if (nolist == "")
                            {
                                nolist = tempEmployee.Name;
                            }
                            else
                            {
                                nolist = nolist + "," + tempEmployee.Name;
                            }
                        }
                    }
                }
                // When every ID was skipped the list becomes empty, so a later save has no rows to
                // read.
                if (hdempids != string.Empty)
                {
                    hdEmpId.Value = hdempids.Substring(1);
                }
                else
                {
                    hdEmpId.Value = string.Empty;
                }
                // Keeps the filtered list so the next request restores it into hdEmpList.
                this.ViewState["hdEmpList"] = hdEmpId.Value;
            }

            // Only the names of existing employees that were skipped get here; the wording depends
            // on whether the page came from out-of-position management.
            if (nolist != string.Empty)
            {
                string msg;
                if (IsInOutOfPosManagement)
                {
                    msg = string.Format(HRResource.GetResource("所选职员：[{0}]已处于离职或离退休流程中，不能再次提交！", "009019031961"), nolist);
                }
                else
                {
                    msg = string.Format(HRResource.GetResource("所选职员：[{0}]已处于离职或借调流程中，不能再次提交！", "009019031960"), nolist);
                }

                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn",
                    "",
                    HRResource.GetResource("操作提示", "009019031879"),
                    msg));
            }
        }

        /// <summary>
        /// 创建新一行（职员离职）
        /// </summary>
        private void lbCreate_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// 删除选中行（职员离职）
        /// </summary>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Submits one workflow per ID in hdEmpId, in list order, gathering messages in sb; IDs
        /// that fail validation or throw are kept in errorempids so the table is rebuilt for them
        /// alone.
        /// </summary>
        private void lbSave_click(object sender, System.EventArgs e)
        {
            // Split the same way as in PutData, so index i picks the same employee there.
            string[] temp = hdEmpId.Value.Split(',');
            string errorempids = "";
            for (int i = 0; i < temp.Length; i++)
            {
                bool isSkip = false;

                // IDs already in a pending workflow when the page loaded are not submitted again.
                if (hasRetiredList.Contains(temp[i].ToUpper()))
                {
                    isSkip = true;
                }
                if (!isSkip)
                {
                    try
                    {
                        // A new process data object is created for each employee, so field values
                        // never carry over between employees.
                        IProcessData data = ProcessDataFactory.CreateProcessData(ProcessId.ToString());
                        PutData(i, data);
                        // PutData sets submit to false when a date check fails; such an employee
                        // is kept for retry without being submitted.
                        if (submit)
                        {
                            ServiceOperation serv = new ServiceOperation(data, Service);
                            serv.Submit();
                            sb.Append(HRResource.GetResource("提交成功,将在离退休日期正式生效!", "009019031889"));
                            sb.Append(Environment.NewLine.ToString());
                        }
                        else
                        {
                            errorempids += "," + temp[i];
                        }
                        // Reset so the next employee starts from a passing state.
                        submit = true;
                    }
                    catch (Exception ex)
                    {
                        // 失败处理
                        errorempids += "," + temp[i];
                        sb.Append(HRResource.GetResource("提交失败！", "009019031450"));
                        sb.Append(ex.Message);
                        sb.Append(Environment.NewLine.ToString());
                    }
                }
            }

            string tipMsg;
            string hideCode;
            tipMsg = sb.ToString();
            hideCode = HRResource.GetResource("员工离退休对话框", "009019031890");
            string title = HRResource.GetResource("员工离退休结果！", "009019031891");
            if (errorempids != string.Empty)
            {
                // Only the failed IDs remain, for example ",B" becomes "B"; with no failures the
                // list is emptied.
                hdEmpId.Value = errorempids.Substring(1);
            }
            else
            {
                hdEmpId.Value = "";
            }
            // Clearing also drops the header, which is why AddTitleControl runs again before the
            // rows are rebuilt.
            mytable.Controls.Clear();
            AddTitleControl();
            BuildChildControls();

            // Shows the collected messages in a notice dialog registered as a client script block.
            Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                ShowMessage.ShowMsg("../Public/", "notice",
                hideCode,
                title,
                tipMsg));
        }


        #region 设置流程数据
        /// <summary>
        /// Copies one row of the table into the process data: it writes the employee name prefix to
        /// sb, checks the leave date, then sets every workflow field as display text with
        /// SetProcessData and as an ID with SetProcessDataID under the same field name. On a failed
        /// date check it sets submit to false and returns before setting any field.
        /// </summary>
        protected override void PutData(int index, IProcessData data)
        {

            // Index comes from the caller's loop over the same split list.
            string[] temp = hdEmpId.Value.Split(',');
            Employee employee = Employee.GetEmployee(new Guid(temp[index]));
            sb.Append(HRResource.GetResource("职员", "009019031785") + "[");
            sb.Append(employee.Name);
            sb.Append("]");
            Position position = employee.PrimaryPosition;
            OrganizationalUnit org = position.OrganizationalUnit;
            Speciality.EmployeeSpeciality tempSpeciality = Speciality.GetEmployeeSpeciality(employee);
            string titleName = "";
            string titleId = "";
            if (tempSpeciality != null)
            {
                Guid ID = tempSpeciality.Title.ID;
                titleId = ID.ToString();
                if (titleId != null && titleId != string.Empty)
                {
                    titleName = tempSpeciality.Title.Name;
                }
            }

            //离退休日期
            string funid = "hdDate_" + temp[index];
            // The controls are found by ID in mytable, so this relies on the rows having been
            // rebuilt for the current list before the save runs.
            Control con = mytable.FindControl(funid);
            if (((HtmlInputHidden)con).Value != null)
            {
                // Parsed with the current culture, matching the short date format used to fill the
                // field.
                DateTime retireDate = DateTime.Parse(((HtmlInputHidden)con).Value);
                // For example, a leave date one day before the company join date appends the
                // failure text, sets submit to false and returns, leaving the data object partly
                // filled and unsubmitted.
                if (retireDate < employee.WorkInfo.EnterDate)
                {
                    sb.Append(HRResource.GetResource("提交失败！~离退休日期不能在加入公司日期之前！", "009019032326"));
                    sb.Append(Environment.NewLine.ToString());
                    submit = false;
                    return;
                }

                // Checked after the join date test, so the position date error appears only when
                // the company join date passes.
                if (retireDate < employee.WorkInfo.InPositionDate)
                {
                    sb.Append(HRResource.GetResource("提交失败！~离退休日期不能在加入职位日期之前！", "009019032327"));
                    sb.Append(Environment.NewLine.ToString());
                    submit = false;
                    return;
                }
                SetProcessData("离退日期", ((HtmlInputHidden)con).Value, data);
            }
            //同步工资生效日期
            if (hdIsSalaryDate.Value == "Y")
            {
                funid = "hdeffectiveDate_" + temp[index];
                Control con1 = mytable.FindControl(funid);
                if (((HtmlInputHidden)con1).Value != "")
                {
                    con = mytable.FindControl(funid);
                }
            }
            this.SetProcessData("同步工资生效日期", ((HtmlInputHidden)con).Value, data);


            //离退原因
            funid = "Reason" + temp[index].ToString();
            con = mytable.FindControl(funid);
            if (((TextBox)con).Text != null)
            {
                SetProcessData("离退原因", ((TextBox)con).Text, data);
            }
            funid = "hdReason_" + temp[index].ToString();
            con = mytable.FindControl(funid);
            if (((HtmlInputHidden)con).Value != null)
            {
                SetProcessDataID("离退原因", ((HtmlInputHidden)con).Value, data);
            }

            //离退休后管理部门
            funid = "Unit" + temp[index].ToString();
            con = mytable.FindControl(funid);
            if (((TextBox)con).Text != null)
            {
                SetProcessData("离退休后管理部门", ((TextBox)con).Text, data);
            }
            funid = "hdUnit_" + temp[index].ToString();
            con = mytable.FindControl(funid);
            if (((HtmlInputHidden)con).Value != null)
            {
                SetProcessDataID("离退休后管理部门", ((HtmlInputHidden)con).Value, data);
            }

            //备注
            funid = "Description_" + temp[index].ToString();
            con = mytable.FindControl(funid);
            if (((TextBox)con).Text != null)
            {
                SetProcessData("备注", ((TextBox)con).Text, data);
            }

            //离退类别
            funid = "txtselecttype" + temp[index].ToString();
            con = mytable.FindControl(funid);
            SetProcessData("离退类别", ((TextBox)con).Text, data);
            funid = "hdselecttype_" + temp[index].ToString();
            con = mytable.FindControl(funid);
            SetProcessDataID("离退类别", ((HtmlInputHidden)con).Value, data);

            // 员工
            SetProcessData("离退休人员", employee.Name, data);
            SetProcessDataID("离退休人员", employee.ID.ToString(), data);
            // 员工职位
            SetProcessData("职位", position.Name, data);
            SetProcessDataID("职位", position.ID.ToString(), data);
            // 员工部门
            SetProcessData("部门", org.Name, data);
            SetProcessDataID("部门", org.ID.ToString(), data);
            // 员工职称
            SetProcessData("职称", titleName, data);
            SetProcessDataID("职称", titleId, data);

            // Marks the data so the workflow can tell the request came from out-of-position
            // management.
            if (IsInOutOfPosManagement)
            {
                data.SetTempValue("来源类型", "outofposition");
            }

        }

        #endregion

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires the Load and button handlers before base initialization runs.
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbCreate.Click += new EventHandler(lbCreate_Click);
            this.lbDelete.Click += new EventHandler(lbDelete_Click);
            this.lbSave.Click += new EventHandler(lbSave_click);
        }
        #endregion

        /// <summary>
        /// 记录行数
        /// </summary>
        protected int recordCount = 0;
    }
}
