/*
 * Lets a user enter a new contract for each of several chosen employees at once. On the first
 * request it fetches the user's permission range codes and keeps them in ViewState. On every
 * request it rebuilds the results table: a header row, then, when hdEmpId holds comma-separated
 * employee ids, one editable row per matching employee. The employee query keeps only units whose
 * code starts with one of those range codes. On save, each id's row is found by its control ID,
 * its cells are read by fixed position, and one insert statement per employee writes the contract
 * to HM_EM_Contracts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.CommonProxy;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PropertyObjects;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// The table rows and their input controls are created in code, and the Table control does not
    /// keep its rows in view state, so they are built again on every request.
    /// </summary>
    public class ContractOfEmployeesMutliModifyStep1 : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected string SqlString
        {
            get{return (string)ViewState["SqlString"];}
            set { this.ViewState["SqlString"] = value; }
        }
        /// <summary>
        /// Holds the permission range codes joined by commas, fetched once on the first request and
        /// reused on postbacks. Before anything is stored it reads as an empty string, which
        /// GetDataSource turns into a query that returns no rows.
        /// </summary>
        protected string RangesCode
        {
            get 
            {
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
        /// Overwritten by GetSqlString from hdEmpId each time the query is built, so it holds the
        /// ids posted with the current request.
        /// </summary>
        protected string EmpIds
        {
            get { return (string)ViewState["EmpIds"]; }
            set { this.ViewState["EmpIds"] = value; }
        }
        protected int recordCount;
        /// <summary>
        /// Runs on postbacks too, so the dynamic rows exist again before lbSave_click looks them
        /// up. The header is added before the data rows so it becomes the first row of mytable.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ContractOfEmployeesMutliModifyStep1));
            MyBanner1.text = HRResource.GetResource("批增加合同", "009019031319");
            // Cleared on every request, so the close-window script set by lbSave_click is sent
            // only in the response to that save.
            this.ltscript.Text = "";
            // The id returned here is passed to LogEnd once the page is built, so the log entry
            // wraps the whole build.
            int saveLogID = SystemManager.K3Log.LogStart(this);
            // Permission ranges are read only on the first request; postbacks keep the ViewState
            // value.
            if (!IsPostBack)
            {
                string machinDescription = "539FA153-B9FD-4270-9939-E9E13F5E347A";
                string[] codes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(machinDescription));
                if (codes.Length > 0)
                {
                    string permissionString = string.Empty;
                    // Joins the codes with commas and no trailing separator: {"01","0203"} becomes
                    // "01,0203".
                    foreach (string strcode in codes)
                    {
                        if (permissionString != string.Empty)
                        {
                            permissionString += ",";
                        }
                        permissionString += strcode;
                    }
                    this.RangesCode = permissionString;
                }
                else
                {
                    // No range codes leaves an empty string, so GetDataSource's range clause
                    // matches nothing.
                    this.RangesCode = "";
                }
            }
            AddTitleControl();
            BuildChildControls();
            SystemManager.K3Log.LogEnd(saveLogID);
        }

        /// <summary>
        /// 职员列表
        /// </summary>
        private void AddTitleControl()
        {
            // Builds thirteen header cells in the same order as the data cells in
            // BuildChildControls; SaveRow reads data cells by index, so both orders must stay in
            // step.
            TableRow row = new TableRow();
            row.CssClass = "DataListTitle";
            row.Height = new Unit("28px");
            TableCell cell;

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Attributes.Add("nowrap", "");
            cell.Text = HRResource.GetResource("序号","009019027994");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("职员代码","009019028259");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("姓名","009019027988");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("组织单元", "009019027990");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("职位","009019027989");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同类别", "009019031154");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            // The red asterisk for a required column is raw HTML appended to the resource text,
            // since cell text is written out as markup.
            cell.Text = HRResource.GetResource("合同名称", "009019031155")  + "<font color=red>*</font>";
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同编号", "009019031204") + "<font color=red>*" +
                HRResource.GetResource("（必填）", "009019031320") + "</font>";
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同签订日期","009019031301");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同生效日期", "009019031302") + "<font color=red>*</font>";
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同到期日期", "009019031321");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("合同终止日期","009019031304");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("备注", "009019031159");
            cell.HorizontalAlign = HorizontalAlign.Center;
            cell.Attributes.Add("NoWrap", "true");
            row.Cells.Add(cell);

            // Added before any data row so it is row 0 of the table.
            mytable.Rows.Add(row);
        }
        protected void BuildChildControls()
        {
            // With no employee ids posted nothing but the header is shown.
            if (hdEmpId.Value != string.Empty)
            {
                Guid categoryid = Guid.Empty; //合同类别
                {
                    // The category list is loaded once and reused as the data source of every
                    // row's category dropdown.
                    DataTable entry = GetDataSource();
                    DataTable dataSource = ContractCategory.LeafageList();
                    // An optional ContractID in the query string preselects both that contract and
                    // its category in every row.
                    if (Request["ContractID"] != null && Request["ContractID"] != string.Empty)
                    {
                        categoryid = ContractCategory.GetContractCategoryID(Request["ContractID"]);
                    }

                    for (int i = 0; i < entry.Rows.Count; i++)
                    {
                        DataRow dr = entry.Rows[i];
                        TableRow row = new TableRow();
                        row.Height = new Unit("19px");
                        // The row ID is the employee id, which is how SaveRow finds this row from
                        // an id in hdEmpId.
                        row.ID = dr["Em_ID"].ToString();
                        // Odd indexes are shaded, so the second, fourth and later even-numbered
                        // rows get the background.
                        if (i % 2 != 0)
                        {
                            row.Style.Add("background-color", "#EFF3F4");
                        }
                        TableCell cell = new TableCell();

                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        cell.Text = (i + 1).ToString();
                        row.Cells.Add(cell);

                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        cell.Text = dr["employeeCode"].ToString();
                        row.Cells.Add(cell);

                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        cell.Text = dr["EmployeeName"].ToString();
                        row.Cells.Add(cell);

                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        cell.Text = dr["UnitName"].ToString();
                        row.Cells.Add(cell);

                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        cell.Text = dr["PositionName"].ToString();
                        row.Cells.Add(cell);

                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        //设置合同类别控件
                        DropDownList dropContractCateGory = new DropDownList();
                        // Every control ID ends with the employee id, so each row's controls are
                        // distinct and the client handlers can be given row-specific ids.
                        dropContractCateGory.ID = "ContractCategory" + dr["EM_ID"].ToString();
                        dropContractCateGory.DataValueField = "ID";
                        dropContractCateGory.DataTextField = "Name";
                        dropContractCateGory.DataSource = dataSource;
                        dropContractCateGory.DataBind();
                        // Passes the ids of this category dropdown and of the same row's contract
                        // dropdown to f_changecategory.
                        dropContractCateGory.Attributes.Add("onchange", "f_changecategory('" + dropContractCateGory.ID + "','contract" + dr["EM_ID"].ToString() + "')");
                        cell.Controls.Add(dropContractCateGory);
                        row.Cells.Add(cell);

                        //合同类别控件赋值
                        if (Request["ContractID"] != null && Request["ContractID"] != string.Empty)
                        {
                            dropContractCateGory.SelectedItem.Selected = false;
                            foreach (ListItem li in dropContractCateGory.Items)
                            {
                                // Compared in upper case on both sides, so the match ignores the
                                // letter case of the GUID text.
                                if (li.Value.ToUpper() == categoryid.ToString().ToUpper())
                                {
                                    li.Selected = true;
                                    break;
                                }
                            }
                        }

                        //设置合同名称控件
                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");

                        DropDownList drContractName = new DropDownList();
                        drContractName.ID = "contract" + dr["EM_ID"].ToString();
                        drContractName.DataValueField = "ContractID";
                        drContractName.DataTextField = "Name";
                        
                        // The contract list is bound from whatever category is selected. With no
                        // preselection, the first category is selected after binding, so its
                        // contracts are listed.
                        string selectedValue = dropContractCateGory.SelectedItem.Value;
                        drContractName.DataSource = ContractInfo.List(new Guid(selectedValue));
                        drContractName.DataBind();
                        // Passes the ids of the contract dropdown and of its hidden field to
                        // f_ChangeContract.
                        drContractName.Attributes.Add("onchange", "f_ChangeContract('contract" + dr["EM_ID"].ToString() + "','hdcontract" + dr["EM_ID"].ToString() + "')");

                        cell.Controls.Add(drContractName);
                        // SaveRow reads the contract id from this hidden field as Controls[1] of
                        // cell 6, not from the dropdown.
                        HtmlInputHidden hdContractId = new HtmlInputHidden();
                        hdContractId.ID = "hdcontract" + dr["EM_ID"].ToString();
                        cell.Controls.Add(hdContractId);
                        row.Cells.Add(cell);
                        //名称控件赋值
                        if (Request["ContractID"] != null && Request["ContractID"] != string.Empty)
                        {
                            drContractName.SelectedItem.Selected = false;
                            foreach (ListItem li in drContractName.Items)
                            {
                                // Matches the query-string contract id against the item values,
                                // ignoring case.
                                if (li.Value.ToUpper() == Request["ContractID"].ToString().ToUpper())
                                {
                                    li.Selected = true;
                                    break;
                                }
                            }
                        }
                        //Hidden
                        if (drContractName.Items.Count > 0)
                        {
                            hdContractId.Value=drContractName.SelectedItem.Value;
                        }

                        //编号
                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        // Cell 7; SaveRow reads its Text as the serial number.
                        TextBox txtSerialNo = new TextBox();
                        txtSerialNo.MaxLength = 50;
                        txtSerialNo.CssClass = "kdtext";
                        txtSerialNo.Text = "";
                        txtSerialNo.ID = "SerialNo" + dr["EM_ID"].ToString();
                        cell.Controls.Add(txtSerialNo);
                        row.Cells.Add(cell);

                        //合同签订日期
                        string culture = CultureName; //当前区域						
                        // Builds cells 8 to 11 in the order signature, begin, end and terminate
                        // date, the indexes SaveRow reads for those dates.
                        for (int k = 0; k < 4; k++)
                        {
                            cell = new TableCell();
                            cell.BorderWidth = new Unit("1px");
                            cell.Attributes.Add("nowrap", "");
                            // The hidden field is added before the Literal, so it is Controls[0]
                            // of the cell, where SaveRow looks for the date.
                            HtmlInputHidden hd = new HtmlInputHidden();
                            cell.Controls.Add(hd);
                            Literal liDataPicker = new Literal();
                            string DateControlID;
                            switch (k)
                            {
                                case 0:
                                    hd.ID = "hdsignatureDate_" + dr["EM_ID"].ToString();
                                    // The signature date starts as today in the server's short
                                    // date format; the other three dates start empty.
                                    hd.Value = DateTime.Today.ToShortDateString();
                                    DateControlID = "SignatureDate_" + dr["EM_ID"].ToString();

                                    // The DatePicker is written as raw markup through a Literal,
                                    // not created as a server control. Its onchange passes the
                                    // picker id and hidden id to Date_Onchange, and the date
                                    // reaches the server only through the hidden field.
                                    liDataPicker.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='"
                                    + DateControlID + "' value='" + hd.Value
                                    + "' enabled='true' onchange=\"Date_Onchange('"
                                    + DateControlID + "','" + hd.ID
                                    + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                                    break;
                                case 1:
                                    hd.ID = "hdbeginDate_" + dr["EM_ID"].ToString();
                                    hd.Value = "";
                                    DateControlID = "beginDate_" + dr["EM_ID"].ToString();

                                    liDataPicker.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='"
                                    + DateControlID + "' value='" + hd.Value
                                    + "' enabled='true' onchange=\"Date_Onchange('"
                                    + DateControlID + "','" + hd.ID
                                    + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                                    break;
                                case 2:
                                    hd.ID = "hdendDate_" + dr["EM_ID"].ToString();
                                    hd.Value = "";
                                    DateControlID = "endDate_" + dr["EM_ID"].ToString();

                                    liDataPicker.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='"
                                    + DateControlID + "' value='" + hd.Value
                                    + "' enabled='true' onchange=\"Date_Onchange('"
                                    + DateControlID + "','" + hd.ID
                                    + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                                    break;
                                case 3:
                                    hd.ID = "hdTerminatedate_" + dr["EM_ID"].ToString();
                                    hd.Value = "";
                                    DateControlID = "Terminatedate_" + dr["EM_ID"].ToString();

                                    liDataPicker.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='"
                                    + DateControlID + "' value='" + hd.Value
                                    + "' enabled='true' onchange=\"Date_Onchange('"
                                    + DateControlID + "','" + hd.ID
                                    + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
                                    break;
                                default:
                                    break;
                            }
                            cell.Controls.Add(liDataPicker);
                            row.Cells.Add(cell);
                        }

                        //备注
                        cell = new TableCell();
                        cell.BorderWidth = new Unit("1px");
                        cell.Attributes.Add("nowrap", "");
                        // Cell 12; SaveRow reads its Text as the remark.
                        TextBox txtremark = new TextBox();
                        txtremark.MaxLength = 500;
                        txtremark.CssClass = "textArea";
                        txtremark.TextMode = TextBoxMode.MultiLine;
                        txtremark.ID = "remark" + dr["EM_ID"].ToString();
                        cell.Controls.Add(txtremark);
                        row.Cells.Add(cell);

                        mytable.Rows.Add(row);
                    }
                }
            }
        }
        /// <summary>
        /// 从数据层获取查询数据集
        /// </summary>
        /// <returns></returns>
        private string GetSqlString()
        {
            // Taken from hdEmpId each time, so the filter follows the ids posted with this
            // request.
            EmpIds = "";
            if (hdEmpId.Value != string.Empty)
            {
                EmpIds = hdEmpId.Value;
            }
            // Lists active employees with their primary position, where the position is not
            // deleted and its unit is active. GetDataSource appends the permission range clause
            // after this text.
            string strSql = @"select a.em_id,a.code as employeeCode,a.name as employeeName,d.id,d.name as positionName,e.id,e.name as unitName from hm_employees a	                    
	                    join org_position_employee c on a.em_id = c.emid
	                    join org_position d on c.positionid = d.id
	                    join org_unit e on d.unitid= e.id
	                    where 
	                    a.status =1
	                    and c.isprimary =1 
	                    and d.isdelete =0
	                    and e.statusID =1 ";

            if (EmpIds != string.Empty)
            {
                // Quotes are doubled, then each comma becomes a closing and opening quote pair:
                // "12,15" gives " And a.em_id in('12','15')".
                strSql += " And a.em_id in('" + EmpIds.Replace("'", "''").Replace(",", "','") + "')";
            }
            return strSql;
        }


        /// <summary>
        /// 加载查询数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            DataTable dt;
            // Empty entries are dropped, so "" gives no codes and ",01," gives only "01".
            string[] codes = RangesCode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            IDbDataParameter[] prams = new IDbDataParameter[codes.Length];
            // Opening with 1=2 lets every code add an "or" branch; with no codes the clause is "
            // and (1=2)" and no rows come back.
            string rangeSql = " and (1=2";
            for (int i = 0; i < codes.Length; i++)
            {
                rangeSql += " or e.code like ?";
                // Each ? is paired with the parameter at the same index, holding the code plus "%"
                // for a prefix match. For codes "01" and "0203" the clause becomes " and (1=2 or
                // e.code like ? or e.code like ?)" with values "01%" and "0203%".
                prams[i] = DbUtils.MakeNVarCharInParam("Code" + i.ToString(), codes[i] + "%", 255);
            }
            // The closing parenthesis of the range clause is added here, after the base query.
            DbUtils.RunSelectCommand(GetSqlString() + rangeSql + ")", out dt, prams);
            return dt;
        }

        private string sendFailed = string.Empty;
        private DataTable hasResignationList = new DataTable();
        protected bool submit = true;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load and the click handlers are
        /// attached before the load and event phases.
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
            this.lbCreate.Click += new EventHandler(this.lbCreate_Click);
            this.lbDelete.Click += new EventHandler(this.lbDelete_Click);
            this.lbSave.Click += new EventHandler(this.lbSave_click);
        }
        #endregion

        protected System.Web.UI.WebControls.Table mytable;

        protected Kingdee.ERP.HRMS.Human.Service service;

        protected System.Web.UI.HtmlControls.HtmlInputHidden ownerType;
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


        /// <summary>
        /// 新建明细行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCreate_Click(object sender, System.EventArgs e)
        {
            return;
        }

        /// <summary>
        /// 删除明细行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            return;
        }

        /// <summary>
        /// Splits hdEmpId on commas and saves each employee's row in turn. Each row is written by
        /// its own statement, so rows saved before a failure stay written.
        /// </summary>
        private void lbSave_click(object sender, System.EventArgs e)
        {
            string ids = hdEmpId.Value;
            if (ids != null && ids != "")
            {
                char[] str = { ',' };
                string[] idArr = ids.Split(str);
                for (int i = 0; i < idArr.Length; i++)
                {
                    SaveRow(idArr[i]);
                }
                // The script sets PageRtnValue to true and closes the window. It goes out through
                // ltscript, which Page_Load clears on every other request.
                ltscript.Text = "PageRtnValue=true;" + "window.close();";
            }
        }

        /// <summary>
        /// 保存合同
        /// </summary>
        private void SaveRow(string id)
        {
            // The row is looked up before id is rewritten below, using the raw id
            // BuildChildControls set as the row ID.
            TableRow row = (TableRow)(this.FindControl(id));

            // Each value becomes either the SQL word NULL or a quoted literal with quotes doubled,
            // so a'b becomes 'a''b'. The literal "undefined" is treated like an empty value.
            if (id.Trim() == string.Empty || id == "undefined")
                id = "NULL";
            else
                id = "'" + id.Replace("'", "''") + "'";

            //编号
            string serialNo = ((TextBox)row.Cells[7].Controls[0]).Text;
            // The serial number, contract and category checks trim before testing for empty; the
            // date and remark checks compare the untrimmed value.
            if (serialNo.Trim() == string.Empty || serialNo == "undefined")
                serialNo = "NULL";
            else
                serialNo = "'" + serialNo.Replace("'", "''") + "'";

            //合同ID

            string contractId = ((HtmlInputHidden)row.Cells[6].Controls[1]).Value;
            if (contractId.Trim() == string.Empty || contractId == "undefined")
                contractId = "NULL";
            else
                contractId = "'" + contractId.Replace("'", "''") + "'";

            //合同类别ID
            string contractCategoryId = ((DropDownList)row.Cells[5].Controls[0]).SelectedValue;
            if (contractCategoryId.Trim() == string.Empty || contractCategoryId == "undefined")
                contractCategoryId = "NULL";
            else
                contractCategoryId = "'" + contractCategoryId.Replace("'", "''") + "'";

            //开始日期
            string beginDate = ((HtmlInputHidden)row.Cells[9].Controls[0]).Value;
            if (beginDate == string.Empty || beginDate == "undefined")
                beginDate = "NULL";
            else
                beginDate = "'" + beginDate.Replace("'", "''") + "'";

            //到期日期
            string endDate = ((HtmlInputHidden)row.Cells[10].Controls[0]).Value;
            if (endDate == string.Empty || endDate == "undefined")
                endDate = "NULL";
            else
                endDate = "'" + endDate.Replace("'", "''") + "'";

            //签订日期
            string signatureDate = ((HtmlInputHidden)row.Cells[8].Controls[0]).Value;
            if (signatureDate == string.Empty || signatureDate == "undefined")
                signatureDate = "NULL";
            else
                signatureDate = "'" + signatureDate.Replace("'", "''") + "'";

            //终止日期
            string terminateDate = ((HtmlInputHidden)row.Cells[11].Controls[0]).Value;
            if (terminateDate == string.Empty || terminateDate == "undefined")
                terminateDate = "NULL";
            else
                terminateDate = "'" + terminateDate.Replace("'", "''") + "'";

            //备注
            string remark = ((TextBox)row.Cells[12].Controls[0]).Text;
            if (remark == string.Empty || remark == "undefined")
                remark = "NULL";
            else
                remark = "'" + remark.Replace("'", "''") + "'";

            // Only the employee's first default contract is flagged: with no row where
            // isdefaultsingletonvalue is 1, the insert sets it to 1, otherwise to 0. The
            // expiration column is always written as NULL.
            string sql = @" if not exists(select 1 from HM_EM_Contracts where em_id = {0} and isdefaultsingletonvalue = 1)
                               begin
									INSERT INTO HM_EM_Contracts(ID,SerialNo,ContractID, contractCategoryID,expiration, signatureDate,terminateDate, beginDate,endDate,remark,isdefaultsingletonvalue,EM_ID)
                                    values({1},{2},{3},{4},NULL,{5},{6},{7},{8},{9},1,{10})
                               end
                               else
                               begin
									INSERT INTO HM_EM_Contracts(ID,SerialNo,ContractID, contractCategoryID,expiration, signatureDate,terminateDate, beginDate,endDate,remark,isdefaultsingletonvalue,EM_ID)
                                    values({11},{12},{13},{14},NULL,{15},{16},{17},{18},{19},0,{20})
                               end";

            // {0}, {10} and {20} are the employee id. {1} and {11} are two new GUIDs, one per
            // branch; only the branch that runs uses its GUID. Placeholders 2 to 9 and 12 to 19
            // repeat the same values in column order.
            sql = string.Format(sql, 
                              id, 
                              "'" + Guid.NewGuid() + "'", 
                              serialNo, 
                              contractId, 
                              contractCategoryId, 
                              signatureDate, 
                              terminateDate,                              
                              beginDate,
                              endDate, 
                              remark, 
                              id, 

                              "'" + Guid.NewGuid() + "'", 
                              serialNo, 
                              contractId, 
                              contractCategoryId, 
                              signatureDate, 
                              terminateDate, 
                              beginDate, 
                              endDate,
                              remark, 
                              id);
            // The finished statement runs once per employee as plain SQL text with no parameters.
            DbUtils.RunCommand(sql);        //--数据库执行
        }
        protected System.Web.UI.WebControls.Literal ltscript;
    }
}
