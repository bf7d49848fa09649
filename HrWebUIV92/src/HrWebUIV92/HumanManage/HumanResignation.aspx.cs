/*
 * Builds a batch resignation form for a set of employees whose IDs arrive comma-separated in a
 * hidden field, then submits one workflow request per employee on save. Each load checks the
 * session and fetches the employees that already have a pending record in any of four workflow
 * tables. It then rebuilds the table: a header row from AddTitleControl, then one input row per
 * eligible employee from BuildChildControls. The rows must be rebuilt on every request so that
 * lbSave_click and PutData can find the posted values by control ID. On save, PutData copies each
 * row into workflow process data, and the shared StringBuilder sb collects result lines that are
 * shown in a dialog once the table is rebuilt with only the employees still unsubmitted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// HumanResignation 的摘要说明。
    /// </summary>
    public class HumanResignation : ServiceOperationPage
    {

        /// <summary>
        /// Holds the header row and one row per employee. Both are rebuilt on every request, and
        /// PutData finds the posted inputs inside it through FindControl.
        /// </summary>
        protected Table mytable;

        /// <summary>
        /// Collects the result text across one save. PutData writes the employee prefix and any
        /// validation failure, lbSave_click writes the submit outcome, and the whole text goes into
        /// the final dialog. It starts empty on each request because each request gets a new page
        /// instance.
        /// </summary>
        protected StringBuilder sb = new StringBuilder();
        private string sendFailed = string.Empty;
        /// <summary>
        /// PutData sets this to false when a date check fails, so lbSave_click skips submitting
        /// that employee. lbSave_click sets it back to true after each employee, so one failure
        /// does not block the next one.
        /// </summary>
        protected bool submit = true;
        /// <summary>
        /// Counts the employee rows that BuildChildControls adds in this request.
        /// </summary>
        protected int recordCount;
        protected Kingdee.ERP.HRMS.Human.Service service;
        /// <summary>
        /// Resolves the workflow service by a fixed identifier on first use and caches it in the
        /// service field for the rest of the request. lbSave_click hands it to each
        /// ServiceOperation.
        /// </summary>
        protected override Kingdee.ERP.HRMS.Human.Service Service
        {
            get
            {
                if (this.service == null)
                {
                    this.service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new System.Guid("859816B9-5CB7-4B6D-9D06-63E61AF0F06D"));
                }
                return this.service;
            }
        }

        /// <summary>
        /// Kept in ViewState so it survives postbacks. A missing entry reads as the empty string.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                return this.ViewState["RangesCode"] == null ? string.Empty : this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Kept in ViewState because it is only set on the first request, and a missing entry reads
        /// as false. It picks the warning text in BuildChildControls and adds a source-type value
        /// in PutData.
        /// </summary>
        protected bool IsInOutOfPosManagement
        {
            get
            {
                return this.ViewState["IsInOutOfPosManagement"] != null && bool.Parse(this.ViewState["IsInOutOfPosManagement"].ToString());
            }
            set
            {
                this.ViewState["IsInOutOfPosManagement"] = value;
            }
        }

        #region Web 窗体设计器生成的代码
        protected System.Web.UI.HtmlControls.HtmlInputHidden ownerType;
        /// <summary>
        /// Comma-separated employee IDs that drive the whole page. BuildChildControls narrows it to
        /// the rows it shows, and lbSave_click narrows it again to the employees that were not
        /// submitted.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedOwnerIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden InOtherProcess;
        protected System.Web.UI.HtmlControls.HtmlInputHidden process_Id;
        protected System.Web.UI.WebControls.LinkButton lbCreate;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Holds Y or N. It is set only on the first request from a system profile flag and is
        /// carried back by the form post. When it is Y, both the header and each row get an extra
        /// salary effective date column, so both places must test it the same way.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSalaryDate;

        /// <summary>
        /// Handlers are wired here, before base initialisation, so Page_Load and the button clicks
        /// are attached on every request, postbacks included.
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
            this.lbCreate.Click += new System.EventHandler(this.lbCreate_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbSave.Click += new System.EventHandler(this.lbSave_click);
        }
        #endregion
        /// <summary>
        /// Runs before the button handlers, so hasResignationList and the dynamic rows exist by the
        /// time lbSave_click reads them. ASP.NET loads posted values into controls added during
        /// Load in a second pass, before it raises postback events, and that is how PutData sees
        /// the user's entries.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //防止未登录进行的操作
            if (Session.Contents["ConnectionString"] == null)
            {
                // When the session has no connection string, an alert script is written and
                // Response.End stops the request, so nothing below runs.
                string alertstr = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                Response.Write(alertstr);
                Response.End();
            }
            else
            {

                // If the check throws, the request is sent to the error page and returns before
                // any data is read or any row is built.
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs"); //检测Session的正确性
                }
                catch (Exception zj)
                {
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, zj);
                    return;
                }
            }

            PrepareResources(typeof(HumanResignation));
            this.sendFailed = string.Empty;
            // Copies the list saved by the last BuildChildControls run into hdEmpList. Only a
            // non-empty saved value overwrites the field.
            if (this.ViewState["hdEmpList"] != null && this.ViewState["hdEmpList"].ToString() != string.Empty)
            {
                this.hdEmpList.Value = this.ViewState["hdEmpList"].ToString();
            }
            ltscript.Text = "";
            // This is the default permission used for RangesCode. The first request switches to
            // another identifier when the source query value is outofposmanagement. The switch
            // sits inside the IsPostBack test, so later postbacks compute RangesCode from this
            // default.
            string permissionID = "6817FFA0-E7FF-49D7-930F-42AFD38729F5";
            if (!IsPostBack)
            {
                // The source comparison ignores case and surrounding whitespace. In this mode the
                // employee IDs come from the OutOfPosEmIds session entry rather than from the
                // form.
                if (this.Page.Request["source"] != null && this.Page.Request["source"].ToString() != string.Empty && this.Page.Request["source"].ToString().ToLower().Trim() == "outofposmanagement") //非在职离职
                {
                    permissionID = "36428A67-FB66-418D-8BC4-69BBC3DF0A63";

                    this.IsInOutOfPosManagement = true;
                    if (Session["OutOfPosEmIds"] != null && Session["OutOfPosEmIds"].ToString() != string.Empty)
                    {
                        this.hdEmpId.Value = "" + Session["OutOfPosEmIds"].ToString().Replace(",", ",") + "";
                    }
                }

                // Decides once per page whether the salary effective date column appears. After
                // that the value travels back and forth in the hidden field.
                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("SynEmployeeDemissionToPay"))
                    this.hdIsSalaryDate.Value = "Y";
                else
                    this.hdIsSalaryDate.Value = "N";

            }
            this.RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(permissionID));
            // Must run before BuildChildControls, which reads hasResignationList with no null
            // check. It must also run before lbSave_click, which uses this same snapshot.
            hasResignationList = HasResignation();//查询已有辞职，不能选
            AddTitleControl();// 添加列头控件
            BuildChildControls();// 添加列体控件
        }

        /// <summary>
        /// Upper-cased IDs of employees with a pending record, refilled in Page_Load on every
        /// request.
        /// </summary>
        private List<string> hasResignationList;
        /// <summary>
        /// The UNION merges the employee column from four tables, each filtered to IsValidStatus =
        /// 0, and drops duplicate rows. IDs are upper-cased so callers can compare against the
        /// upper-cased posted string. For example, a posted lowercase Guid still matches a record
        /// whatever its stored case.
        /// </summary>
        private List<string> HasResignation()
        {
            List<string> objectList = new List<string>();
            DataTable dt;
            string sql = @"Select Em_id, DimissionDate From Wf_biz_DimissionInfo where IsValidStatus = 0
									union select em_id, FireDate as DimissionDate from wf_biz_fireinfo  where IsValidStatus = 0
									union select em_id, RetireDate as DimissionDate from wf_biz_retireinfo where IsValidStatus = 0
                                    union select em_id, InUnActivatedServiceDate as DimissionDate from wf_biz_InUnActivatedServiceInfo
                                    where isValidStatus = 0";

            // The query takes no parameters, so an empty parameter array is passed.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[0]);

            foreach (DataRow row in dt.Rows)
            {
                objectList.Add(row["Em_id"].ToString().ToUpper());
            }

            return objectList;
        }
        /// <summary>
        /// Adds the header row. Its column order must match the cells BuildChildControls adds to
        /// each body row, including the optional salary date column, or headers and inputs will not
        /// line up. Required columns get a blue suffix taken from the resource text.
        /// </summary>
        private void AddTitleControl()
        {
            TableRow otr = new TableRow();
            otr.CssClass = "DataListTitle";
            otr.Height = new Unit("28px");
            TableCell otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("姓名", "009019027988");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("组织单元", "009019027990");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("职位", "009019027989");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("职称", "009019028216");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("入司日期", "009019029169");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("入职日期", "009019031877");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("辞职类别", "009019032304") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("辞职日期", "009019032305") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            // Shown only when hdIsSalaryDate is Y, the same condition that adds the matching cell
            // in each body row.
            if (this.hdIsSalaryDate.Value == "Y")
            {
                otc = new TableCell();
                otc.BorderWidth = new Unit("1px");
                otc.Text = HRResource.GetResource("同步工资生效日期", "009019052346");
                otc.Wrap = false;
                otc.HorizontalAlign = HorizontalAlign.Center;
                otr.Cells.Add(otc);
            }


            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("辞职原因", "009019032306") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("辞职后管理部门", "009019032314") + "<font color=blue>" + HRResource.GetResource("(必填)", "009019031493") + "</font>";
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            otc = new TableCell();
            otc.BorderWidth = new Unit("1px");
            otc.Text = HRResource.GetResource("备注", "009019027873");
            otc.Wrap = false;
            otc.HorizontalAlign = HorizontalAlign.Center;
            otr.Cells.Add(otc);

            this.mytable.Rows.Add(otr);
        }

        /// <summary>
        /// Reads the IDs in hdEmpId and adds one input row per employee that can be loaded, is not
        /// in a transfer and does not appear in hasResignationList. Afterwards hdEmpId and
        /// ViewState["hdEmpList"] hold only the shown IDs, and the names of skipped employees are
        /// collected for a warning. Example: with A,B,C where B has a pending record, rows are
        /// built for A and C, hdEmpId becomes A,C and B's name is reported.
        /// </summary>
        protected void BuildChildControls()
        {
            TableRow otr = new TableRow();
            TableCell otc = new TableCell();
            string notResignationName = "";
            string[] arrayEmId;
            RequiredFieldValidator rfv;
            // An empty list builds no rows and leaves hdEmpId as it is.
            if (this.hdEmpId.Value != string.Empty)
            {
                string listEmId = this.hdEmpId.Value;
                this.ViewState["hdEmpList"] = this.hdEmpId.Value;
                // Splits the value captured before the loop, so rewriting hdEmpId inside the loop
                // does not change the entries being walked. Every entry must parse as a Guid: new
                // Guid throws on anything else, and nothing in this method catches it.
                arrayEmId = listEmId.Split(',');
                string cultureName = CultureName;
                string tempEmId = string.Empty;
                for (int iLoop = 0; iLoop < arrayEmId.Length; iLoop++)
                {
                    bool isNotSubmit = false;
                    Employee emp = Employee.GetEmployee(new Guid(arrayEmId[iLoop]));
                    if (emp == null || Employee.IsTransfering(emp.ID)) //"转借调中"的不在显示
                    {
                        isNotSubmit = true;
                    }
                    else
                    {
                        // The ID is upper-cased here because HasResignation stores upper-cased
                        // IDs.
                        if (hasResignationList.Contains(arrayEmId[iLoop].ToUpper()))
                        {
                            isNotSubmit = true;
                        }
                    }

                    if (!isNotSubmit)
                    {
                        string strOrgName = emp.OrgUnitName;
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo ewinfo = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo(emp.ID);
                        Position pos = emp.PrimaryPosition;
                        // The posted ID string becomes the suffix of most control IDs below.
                        // PutData rebuilds the same IDs from the same string to find these
                        // controls again.
                        string selectvalue = arrayEmId[iLoop];
                        otr = new TableRow();
                        // Marks the rendered row with its employee ID as an HTML attribute.
                        otr.Attributes.Add("itemid", selectvalue);
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.HorizontalAlign = HorizontalAlign.Center;
                        otc.Text = emp.Name;
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;

                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.Text = strOrgName;
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;

                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.Text = pos.Name;
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;

                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        // The title column shows the speciality title name when a speciality
                        // record exists and is empty otherwise. PutData repeats the same lookup.
                        Speciality.EmployeeSpeciality employeeSpeciality = Speciality.GetEmployeeSpeciality(emp);
                        string strSpecialityName = "";
                        if (employeeSpeciality != null)
                        {
                            Guid id = employeeSpeciality.Title.ID;
                            string tempTitleId = id.ToString();
                            if (tempTitleId != null && tempTitleId != string.Empty)
                            {
                                strSpecialityName = employeeSpeciality.Title.Name;
                            }
                        }
                        otc.Text = strSpecialityName;
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;



                        // 入司日期
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.Text = ewinfo.EnterDate.ToShortDateString();
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;

                        //入职时间
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.Text = ewinfo.InPositionDate.ToShortDateString();
                        otc.Wrap = false;
                        otr.Cells.Add(otc);
                        otc = null;



                        // Type, reason and unit all use the same lookup pattern. A hidden field
                        // holds the chosen ID, a text box shows the chosen text, and both the text
                        // box and the image call a client-side picker function with the employee
                        // ID.
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        HtmlInputHidden hdSelectTypeText = new HtmlInputHidden();
                        hdSelectTypeText.ID = "hdselecttype_" + selectvalue;
                        hdSelectTypeText.Value = "";
                        otc.Controls.Add(hdSelectTypeText);

                        TextBox txtbox = new TextBox();
                        txtbox.CssClass = "f7textbox";
                        txtbox.ID = "txtselecttype" + emp.ID;
                        txtbox.Attributes.Add("doubleclick", "showSelectTypeTree('" + selectvalue + "')");
                        txtbox.Attributes.Add("onF7click", "showSelectTypeTree('" + selectvalue + "')");
                        otc.Controls.Add(txtbox);

                        System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
                        image.Attributes.Add("onclick", "showSelectTypeTree('" + selectvalue + "')");
                        image.Style.Add("CURSOR", "hand");
                        image.Height = new Unit("18px");
                        image.Width = new Unit("18px");
                        image.ImageUrl = "../images/lookup.gif";
                        image.ID = "selecttype_IMG_" + selectvalue;
                        image.ImageAlign = ImageAlign.AbsMiddle;
                        otc.Controls.Add(image);

                        // Required validator on the visible text box only, showing * when it is
                        // empty. The hidden ID field is not validated.
                        rfv = new RequiredFieldValidator();
                        rfv.ControlToValidate = txtbox.ID;
                        rfv.ErrorMessage = "*";
                        otc.Wrap = false;
                        otc.Controls.Add(rfv);

                        otr.Cells.Add(otc);
                        otc = null;

                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        // PutData reads the resignation date from this hidden field, not from the
                        // picker, which is emitted as literal markup rather than a server control.
                        // The field starts as today's short date in the current culture, and
                        // PutData parses it with DateTime.Parse, so the client must write it back
                        // in a format that parses.
                        HtmlInputHidden hdresignationdate = new HtmlInputHidden();
                        hdresignationdate.ID = "hdDate_" + selectvalue;
                        hdresignationdate.Value = System.DateTime.Today.ToShortDateString();
                        otc.Controls.Add(hdresignationdate);

                        Literal literal2 = new Literal();
                        string resignationDate = "ResignationDate_" + selectvalue;
                        literal2.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + resignationDate + "' value='" + hdresignationdate.Value + "' enabled='true' onchange=\"ResignationDate_Onchange('" + selectvalue + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                        otc.Controls.Add(literal2);

                        otr.Cells.Add(otc);
                        otc = null;

                        // Uses the same condition as the header column. The hidden field starts at
                        // today, and PutData falls back to the resignation date when this field is
                        // empty.
                        if (this.hdIsSalaryDate.Value == "Y")
                        {
                            otc = new TableCell();
                            otc.BorderWidth = new Unit("1px");
                            HtmlInputHidden hdeffectiveDate = new HtmlInputHidden();
                            hdeffectiveDate.ID = "hdeffectiveDate_" + selectvalue;
                            hdeffectiveDate.Value = System.DateTime.Today.ToShortDateString();
                            otc.Controls.Add(hdeffectiveDate);

                            Literal literal3 = new Literal();
                            string effectiveDate = "EffectiveDate_" + selectvalue;
                            literal3.Text = "<kdweb:DatePicker cultureName='" + cultureName + "' id='" + effectiveDate + "' value='" + hdeffectiveDate.Value + "' enabled='true' onchange=\"SalaryEffectiveDate_Onchange('" + selectvalue + "');\" onblur=\"SalaryEffectiveDate_Onblur('" + selectvalue + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                            otc.Controls.Add(literal3);
                            otr.Cells.Add(otc);
                            otc = null;
                        }

                        // Same lookup pattern as the type cell. PutData stores both the text and
                        // the hidden ID under the reason key.
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        otc.Wrap = false;
                        HtmlInputHidden hdReason = new HtmlInputHidden();
                        hdReason.ID = "hdReason_" + selectvalue;
                        hdReason.Value = "";
                        otc.Controls.Add(hdReason);

                        TextBox txtReason = new TextBox();
                        txtReason.CssClass = "f7textbox";
                        txtReason.ID = "Reason" + emp.ID.ToString();
                        txtReason.Attributes.Add("doubleclick", "showSelectReasonTree('" + selectvalue + "')");
                        txtReason.Attributes.Add("onF7click", "showSelectReasonTree('" + selectvalue + "')");
                        otc.Controls.Add(txtReason);
                        System.Web.UI.WebControls.Image imgReason = new System.Web.UI.WebControls.Image();
                        imgReason.Attributes.Add("onclick", "showSelectReasonTree('" + selectvalue + "')");
                        imgReason.Style.Add("CURSOR", "hand");
                        imgReason.Height = new Unit("18px");
                        imgReason.Width = new Unit("18px");
                        imgReason.ImageUrl = "../images/lookup.gif";
                        imgReason.ID = "Reason_IMG_" + selectvalue;
                        imgReason.ImageAlign = ImageAlign.AbsMiddle;
                        otc.Controls.Add(imgReason);
                        rfv = new RequiredFieldValidator();
                        rfv.ControlToValidate = txtReason.ID;
                        rfv.ErrorMessage = "*";
                        otc.Controls.Add(rfv);

                        otr.Cells.Add(otc);
                        otc = null;

                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        HtmlInputHidden hdUnit = new HtmlInputHidden();
                        hdUnit.ID = "hdUnit_" + selectvalue;
                        hdUnit.Value = "";

                        otc.Controls.Add(hdUnit);
                        TextBox txtUnit = new TextBox();
                        txtUnit.CssClass = "f7textbox";
                        txtUnit.ID = "Unit" + emp.ID.ToString();
                        // Defaults to the employee's current unit: its name in the text box and
                        // its unit ID in the hidden field. The required validator therefore passes
                        // unless the user clears the box.
                        txtUnit.Text = strOrgName;
                        hdUnit.Value = emp.OrganizationalUnit.ID.ToString(); //增加部门默认值
                        txtUnit.Attributes.Add("doubleclick", "showSelectUnitTree('" + selectvalue + "')");
                        txtUnit.Attributes.Add("onF7click", "showSelectUnitTree('" + selectvalue + "')");
                        otc.Controls.Add(txtUnit);
                        System.Web.UI.WebControls.Image imgUnit = new System.Web.UI.WebControls.Image();
                        imgUnit.Attributes.Add("onclick", "showSelectUnitTree('" + selectvalue + "')");
                        imgUnit.Style.Add("CURSOR", "hand");
                        imgUnit.Height = new Unit("18px");
                        imgUnit.Width = new Unit("18px");
                        imgUnit.ImageUrl = "../images/lookup.gif";
                        imgUnit.ID = "Unit_IMG_" + selectvalue;
                        imgUnit.ImageAlign = ImageAlign.AbsMiddle;
                        otc.Controls.Add(imgUnit);
                        rfv = new RequiredFieldValidator();
                        rfv.ControlToValidate = txtUnit.ID;
                        rfv.ErrorMessage = "*";
                        otc.Wrap = false;
                        otc.Controls.Add(rfv);
                        otr.Cells.Add(otc);
                        otc = null;

                        // Free-text remarks with no validator. PutData copies the text under the
                        // remarks key.
                        otc = new TableCell();
                        otc.BorderWidth = new Unit("1px");
                        TextBox txtDescription = new TextBox();
                        txtDescription.CssClass = "kdtext";
                        txtDescription.ID = "Description_" + selectvalue;
                        otc.Controls.Add(txtDescription);
                        otr.Cells.Add(otc);
                        otc = null;

                        // Body rows go after the header, so columns line up only while both
                        // methods add cells in the same order.
                        this.mytable.Controls.Add(otr);
                        this.recordCount++;
                        // tempEmId is built with a leading comma, e.g. ",A,C". The Substring(1)
                        // below strips that comma.
                        tempEmId = tempEmId + ",";
                        tempEmId = tempEmId + selectvalue + "";

                    }
                    else
                    {
                        // A missing employee adds no name to the warning, so it drops out of the
                        // list silently.
                        if (emp != null)
                        {
                            if (notResignationName == "")
                            {
                                notResignationName = emp.Name;
                            }
                            else
                            {
                                notResignationName = notResignationName + "," + emp.Name;
                            }
                        }
                    }
                    // Runs on every iteration, so hdEmpId and its ViewState copy always reflect
                    // the rows shown so far. After the last entry they hold exactly the shown IDs.
                    if (tempEmId != string.Empty)
                    {
                        this.hdEmpId.Value = tempEmId.Substring(1);
                    }
                    else
                    {
                        hdEmpId.Value = string.Empty;
                    }
                    this.ViewState["hdEmpList"] = this.hdEmpId.Value;
                }

            }

            // The warning wording depends on the mode. It is registered as a client script block
            // under a fresh Guid key, so two registrations never share a key.
            if (notResignationName != string.Empty)
            {
                string alertMsg = "";
                if (IsInOutOfPosManagement)
                {
                    alertMsg = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选职员：[{0}]已处于离职或离退休流程中，不能再次提交！", "009019031961"), notResignationName);
                }
                else
                {
                    alertMsg = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选职员：[{0}]已处于离职或借调流程中，不能再次提交！", "009019031960"), notResignationName);
                }
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！", "009019030052"), alertMsg));
            }
        }
        private void lbCreate_Click(object sender, System.EventArgs e)
        {
        }

        private void lbDelete_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Submits one workflow request per employee in hdEmpId. Employees that fail validation or
        /// throw are kept in tempEmId, then the table is rebuilt for just those and sb is shown in
        /// a dialog. Employees found in hasResignationList are neither submitted nor kept. Example:
        /// for A,B where A's date is before its enter date, A stays with a failure line, B is
        /// submitted, and hdEmpId becomes A.
        /// </summary>
        private void lbSave_click(object sender, System.EventArgs e)
        {
            string arrayEmId = this.hdEmpId.Value;
            string[] arrayPeople = arrayEmId.Split(',');
            string tempEmId = "";
            for (int iLoop = 0; iLoop < arrayPeople.Length; iLoop++)
            {
                bool isNotSubmit = false;
                //离职调动流程
                if (hasResignationList.Contains(arrayPeople[iLoop].ToUpper()))
                {
                    isNotSubmit = true;
                }

                if (!isNotSubmit)
                {

                    try
                    {
                        // A fresh process data object is created from ProcessId for each employee,
                        // so one employee's values never carry over to the next.
                        Kingdee.ERP.HRMS.Base.Workflow.IProcessData data
                            = Kingdee.ERP.HRMS.Base.Workflow.ProcessDataFactory.CreateProcessData(this.ProcessId.ToString());
                        // PutData splits the same hdEmpId value and uses the same index, so
                        // arrayPeople[iLoop] and the row it reads belong to the same employee.
                        this.PutData(iLoop, data);
                        if (this.submit)
                        {
                            Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation servOp = new Kingdee.ERP.HRMS.Base.Workflow.ServiceOperation(data, Service);
                            servOp.Submit();
                            sb.Append(HRResource.GetResource("提交成功，将在辞职日期正式生效！", "009019032307"));
                            sb.Append(Environment.NewLine.ToString());
                        }
                        else
                            tempEmId += "," + arrayPeople[iLoop];

                        // Reset after every employee, because PutData only ever sets it to false.
                        this.submit = true;
                    }
                    catch (Exception err)
                    {
                        tempEmId += "," + arrayPeople[iLoop];
                        sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败！", "009019032310"));
                        sb.Append(err.Message);
                        sb.Append(Environment.NewLine.ToString());

                    }
                }

            }

            // 显示提交结果
            string msg = sb.ToString();
            string title = HRResource.GetResource("员工辞职对话框", "009019032311");
            string boxtitle = HRResource.GetResource("员工辞职结果！", "009019032317");
            if (tempEmId != string.Empty)
            {
                hdEmpId.Value = tempEmId.Substring(1);
            }
            else
            {
                hdEmpId.Value = ""; //重置
            }
            // Page_Load already added rows for the old list in this request, so the table is
            // cleared first. Without that, the rebuilt rows would be appended after the old ones.
            mytable.Controls.Clear();
            AddTitleControl();// 添加列头控件
            BuildChildControls();// 添加列体控件
            // The dialog shows everything sb collected, one line or more per employee, under the
            // resignation result titles.
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("../Public/", "notice", title, boxtitle, msg));

        }

        /// <summary>
        /// Copies one row's inputs, plus the employee's current name, position, department and
        /// title, into data. Each field goes under a fixed key: its text through SetProcessData and
        /// its ID through SetProcessDataID. The employee prefix is written to sb first, so every
        /// result line is tied to a name. If a date check fails, the reason is written, submit is
        /// cleared, and the method returns before anything else is set.
        /// </summary>
        protected override void PutData(int index, Kingdee.ERP.HRMS.Base.Workflow.IProcessData data)
        {
            string listEmId = this.hdEmpId.Value;
            string[] arrayEmId = listEmId.Split(',');
            // index points into the same split of hdEmpId that lbSave_click walks.
            Employee emp = Employee.GetEmployee(new Guid(arrayEmId[index]));
            this.sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员", "009019031785") + "[");
            this.sb.Append(emp.Name);
            this.sb.Append("]");
            Position pos = emp.PrimaryPosition;
            // The department comes from the primary position's unit, not from the unit chosen in
            // the row, which is stored under its own key.
            OrganizationalUnit org = pos.OrganizationalUnit;
            Speciality.EmployeeSpeciality empSpec = Speciality.GetEmployeeSpeciality(emp);
            string speciaety = "";
            string tempTitleId = "";
            if (empSpec != null)
            {
                Guid id = empSpec.Title.ID;
                tempTitleId = id.ToString();
                if (tempTitleId != null && tempTitleId != string.Empty)
                {
                    speciaety = empSpec.Title.Name;
                }
            }

            string objectsstring = "hdDate_" + arrayEmId[index];
            Control tempcon = this.mytable.FindControl(objectsstring);
            // Starts as now but is replaced whenever the hidden field is non-null. DateTime.Parse
            // throws on a malformed string, and the caller records that as a failure.
            DateTime resDate = System.DateTime.Now;
            if (((HtmlInputHidden)tempcon).Value != null)
            {
                resDate = DateTime.Parse(((HtmlInputHidden)tempcon).Value);
                // Both checks compare against the employee's work info. For example, a resignation
                // date one day before the enter date fails the first check, and one day before the
                // in-position date fails the second. Either way the employee stays in the list.
                if (resDate < emp.WorkInfo.EnterDate)
                {
                    sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败！离职日期不能在加入公司日期之前！", "009019032312"));
                    sb.Append(Environment.NewLine.ToString());
                    this.submit = false;
                    return;
                }
                if (resDate < emp.WorkInfo.InPositionDate)
                {
                    sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交失败！离职日期不能在加入职位日期之前！", "009019032313"));
                    sb.Append(Environment.NewLine.ToString());
                    this.submit = false;
                    return;
                }

                SetProcessData("拟离职日期", ((HtmlInputHidden)tempcon).Value, data);
            }

            // tempcon still points at the resignation date field at this point. So the salary
            // effective date key gets the resignation date unless salary sync is on and the
            // effective date field is non-empty.
            if (this.hdIsSalaryDate.Value == "Y")
            {
                objectsstring = "hdeffectiveDate_" + arrayEmId[index];
                Control ctrCon = this.mytable.FindControl(objectsstring);
                if (((HtmlInputHidden)ctrCon).Value != "")
                {
                    tempcon = this.mytable.FindControl(objectsstring);
                }
            }
            SetProcessData("同步工资生效日期", ((HtmlInputHidden)tempcon).Value, data);
            objectsstring = "Reason" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            // For each lookup, the text box supplies the display text and the matching hidden
            // field supplies the ID, both under one key.
            if (((TextBox)tempcon).Text != null)
            {
                SetProcessData("离职原因", ((TextBox)tempcon).Text, data);
            }

            objectsstring = "hdReason_" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            if (((HtmlInputHidden)tempcon).Value != null)
            {
                SetProcessDataID("离职原因", ((HtmlInputHidden)tempcon).Value, data);
            }

            objectsstring = "Unit" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            if (((TextBox)tempcon).Text != null)
            {
                SetProcessData("辞职后管理部门", ((TextBox)tempcon).Text, data);
            }

            objectsstring = "hdUnit_" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            if (((HtmlInputHidden)tempcon).Value != null)
            {
                SetProcessDataID("辞职后管理部门", ((HtmlInputHidden)tempcon).Value, data);
            }

            objectsstring = "Description_" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            if (((TextBox)tempcon).Text != null)
            {
                SetProcessData("备注", ((TextBox)tempcon).Text, data);
            }

            // Type is written with no null check. FindControl returns null when no control has
            // that ID, the access to .Text then throws, and lbSave_click catches it.
            objectsstring = "txtselecttype" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            SetProcessData("辞职类别", ((TextBox)tempcon).Text, data);

            objectsstring = "hdselecttype_" + arrayEmId[index].ToString();
            tempcon = this.mytable.FindControl(objectsstring);
            SetProcessDataID("辞职类别", ((HtmlInputHidden)tempcon).Value, data);


            SetProcessData("姓名", emp.Name, data);
            SetProcessDataID("姓名", emp.ID.ToString(), data);
            SetProcessData("职位", pos.Name, data);
            SetProcessDataID("职位", pos.ID.ToString(), data);
            SetProcessData("部门", org.Name, data);
            SetProcessDataID("部门", org.ID.ToString(), data);
            SetProcessData("职称", speciaety, data);
            SetProcessDataID("职称", tempTitleId, data);

            // Marks the request as coming from out-of-position management. The other mode sets no
            // source type.
            if (IsInOutOfPosManagement) //非在职离职
            {
                data.SetTempValue("来源类型", "outofposition");
            }
        }


    }
}
