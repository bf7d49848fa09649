/*
 * Lists one employee's contracts in a KDGrid whose columns are partly generated from a table
 * definition. Every load appends two hidden status columns, then one bound column for each field
 * of that table that is neither built in nor a uniqueidentifier, and then localizes headers 1 to
 * 11. On the first request the employee, category and source IDs are read from the query into view
 * state and the grid is bound. Later binds call GetDataSource, which chooses a
 * Contract.ListFromEmployee overload from those IDs and the trainflag parameter. Bit columns are
 * remembered by index so that ItemDataBound can show True/False as localized yes/no, and the
 * remaining protected methods format cell values for the markup.
 */
namespace HrWebUIV92.HumanManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.HR.Base;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using KDGrid = Kingdee.Web.UI.WebControls.KDGrid;
    using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

    public class ContractManage : KDBasePage
    {
        protected LinkButton DoSearch;
        protected HtmlInputHidden hdSearchCondition;
        protected KDGrid dgItemList;
        /// <summary>
        /// Grid indices of generated bit columns. The list starts empty on each request and is
        /// filled by CreateGridColumn during Page_Load, before any binding.
        /// </summary>
        private List<int> m_boolenColumns = new List<int>();

        protected void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only a cell whose text is exactly "True" or "False" is replaced; blanks and other
            // text stay as they are.
            foreach (int columnIndex in this.m_boolenColumns)
            {
                if (bool.TrueString.Equals(e.Item.Cells[columnIndex].Text))
                {
                    e.Item.Cells[columnIndex].Text = HRResource.GetResource("是", "009019028241");
                }
                else if (bool.FalseString.Equals(e.Item.Cells[columnIndex].Text))
                {
                    e.Item.Cells[columnIndex].Text = HRResource.GetResource("否", "009019028242");
                }
            }
        }

        /// <summary>
        /// The field collection is not used; only the two status columns are added.
        /// </summary>
        private void CreateBuildInGridColumn(TableFieldCollection fields)
        {
            this.CreateContractStatusColumn();
        }

        /// <summary>
        /// Both columns use the tdDisplay CSS class on item, header and footer. IsCurrentStatus is
        /// also on the built-in list, so the field loop never adds it a second time.
        /// </summary>
        private void CreateContractStatusColumn()
        {
            BoundColumn column = new BoundColumn
            {
                HeaderText = "ContractStatus",
                DataField = "ContractStatus"
            };
            column.ItemStyle.CssClass = "tdDisplay";
            column.HeaderStyle.CssClass = "tdDisplay";
            column.FooterStyle.CssClass = "tdDisplay";
            column.ItemStyle.Wrap = false;
            this.dgItemList.Columns.Add(column);
            column = new BoundColumn
            {
                HeaderText = "IsCurrentStatus",
                DataField = "IsCurrentStatus"
            };
            column.ItemStyle.CssClass = "tdDisplay";
            column.HeaderStyle.CssClass = "tdDisplay";
            column.FooterStyle.CssClass = "tdDisplay";
            column.ItemStyle.Wrap = false;
            this.dgItemList.Columns.Add(column);
        }

        private void CreateGridColumn(TableField field)
        {
            // Uniqueidentifier fields never get a column, so they also never enter the bit-column
            // list.
            if (field.DataType != SqlDbType.UniqueIdentifier)
            {
                BoundColumn column = new BoundColumn
                {
                    HeaderText = field.Name,
                    DataField = field.SysName,
                    ItemStyle = { Wrap = false }
                };
                if (field.DataType == SqlDbType.Bit)
                {
                    // Columns.Count is read before the Add, so it equals the new column's index.
                    // For example, with 14 columns already present, the bit field becomes column
                    // 14.
                    this.m_boolenColumns.Add(this.dgItemList.Columns.Count);
                }
                this.dgItemList.Columns.Add(column);
            }
        }

        /// <summary>
        /// Same as the single-argument overload, but it binds to the given name and does not record
        /// bit columns for yes/no translation.
        /// </summary>
        private void CreateGridColumn(TableField field, string sysName)
        {
            if (field.DataType != SqlDbType.UniqueIdentifier)
            {
                BoundColumn column = new BoundColumn
                {
                    HeaderText = field.Name,
                    DataField = sysName,
                    ItemStyle = { Wrap = false }
                };
                this.dgItemList.Columns.Add(column);
            }
        }

        private void DoSearch_Click(object sender, EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = this.GetDataSource();
            // Rows are keyed on ID, so every list returned by GetDataSource must contain that
            // column.
            grid.DataKeyField = "ID";
        }

        private DataTable GetDataSource()
        {
            DataTable contracts = null;
            // trainflag=trainnote lists by a fixed category together with SourceID. Otherwise a
            // non-empty ContractCategoryID narrows the list, and with neither, all of the
            // employee's contracts are returned.
            if (((base.Request["trainflag"] != null) && (base.Request["trainflag"] != string.Empty)) && (base.Request["trainflag"] == "trainnote"))
            {
                contracts = Contract.ListFromEmployee(this.EmployeeID, new Guid("FC6B2570-641E-4E97-9F41-CAFCAE3A219A"), this.SourceID);
            }
            else if (this.ContractCategoryID != Guid.Empty)
            {
                contracts = Contract.ListFromEmployee(this.EmployeeID, this.ContractCategoryID);
            }
            else
            {
                contracts = Contract.ListFromEmployee(this.EmployeeID);
            }
            return contracts;
        }

        /// <summary>
        /// The value goes through its string form and DateTime.Parse under the current culture,
        /// then is shown as a short date; null and DBNull give "".
        /// </summary>
        protected string GetSignatureDate(object obj)
        {
            string signatureDate = "";
            if ((obj != DBNull.Value) && (obj != null))
            {
                signatureDate = DateTime.Parse(obj.ToString()).ToShortDateString();
            }
            return signatureDate;
        }

        protected string GetTerminateDate(object obj)
        {
            string terminateDate = "";
            if ((obj != DBNull.Value) && (obj != null))
            {
                // A parsed value equal to DateTime.MaxValue counts as no termination date and is
                // shown blank.
                if (DateTime.Parse(obj.ToString()) == DateTime.MaxValue)
                {
                    return terminateDate;
                }
                terminateDate = DateTime.Parse(obj.ToString()).ToShortDateString();
            }
            return terminateDate;
        }

        /// <summary>
        /// Adds the employee's contracts of the given category to sourceTable. When sourceTable is
        /// null or has no rows, it uses a new, empty copy of the fetched table's schema instead,
        /// and any schema of an empty sourceTable is ignored. Values are copied by column name, so
        /// a non-empty sourceTable must contain every fetched column; its own instance is changed
        /// and handed back.
        /// </summary>
        private void GetTrainContractListByCategoryID(Guid categoryID, DataTable sourceTable, out DataTable table)
        {
            DataTable contracts = Contract.ListFromEmployee(this.EmployeeID, categoryID, this.SourceID);
            if ((sourceTable == null) || (sourceTable.Rows.Count == 0))
            {
                table = contracts.Clone();
            }
            else
            {
                table = sourceTable;
            }
            for (int i = 0; i < contracts.Rows.Count; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < contracts.Columns.Count; j++)
                {
                    string columnName = contracts.Columns[j].ColumnName;
                    row[columnName] = contracts.Rows[i][columnName];
                }
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// The value must be a GUID string, or the Guid constructor throws. The icon is produced
        /// only when that contract info has a template.
        /// </summary>
        protected string HasFile(object obj)
        {
            string fileLink = "";
            if (obj != null)
            {
                Guid gctID = new Guid(obj.ToString());
                ContractInfo instance = ContractInfo.GetInstance(gctID);
                if (instance.Template != null)
                {
                    fileLink = "<img src='../images/amail_1.gif 'style='cursor:hand' onclick=\"hrefclick('" + gctID.ToString() + "','" + base.Page.Session["ConnectionString"].ToString() + "')\" border='0' /></a>";
                }
            }
            return fileLink;
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The generated columns come after the existing ones, so indices 1 to 11 refer to columns
        /// already in the grid before Page_Load adds any.
        /// </summary>
        private void InitGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("是否单行信息显示", "009019031209");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("合同编号", "009019031204");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("合同名称", "009019031155");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("合同类别", "009019031154");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("签定日期", "009019031205");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("生效日期", "009019031206");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("到期日期", "009019031207");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("终止日期", "009019031208");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("合同模板", "009019031157");
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource("合同属性", "009019031211");
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("备注", "009019031159");
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.DoSearch.Click += new EventHandler(this.DoSearch_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Only non-empty parameters are stored, and a malformed GUID throws FormatException. A
        /// missing EmployeeID leaves Guid.Empty.
        /// </summary>
        private void InitPage()
        {
            if ((base.Request["EmployeeID"] != null) && (base.Request["EmployeeID"] != string.Empty))
            {
                this.EmployeeID = new Guid(base.Request["EmployeeID"]);
            }
            if ((base.Request["ContractCategoryID"] != null) && (base.Request["ContractCategoryID"] != string.Empty))
            {
                this.ContractCategoryID = new Guid(base.Request["ContractCategoryID"]);
            }
            if ((base.Request["SourceID"] != null) && (base.Request["SourceID"] != string.Empty))
            {
                this.SourceID = new Guid(base.Request["SourceID"]);
            }
        }

        /// <summary>
        /// Returns true for fields that must not get a generated column, either because the page
        /// shows them in its own columns or does not show them. The match on SysName is exact and
        /// case-sensitive.
        /// </summary>
        internal static bool IsBuildInColumn(TableField field)
        {
            switch (field.SysName)
            {
                case "SerialNo":
                case "ContractCategoryID":
                case "ContractID":
                case "Expiration":
                case "SignatureDate":
                case "TerminateDate":
                case "BeginDate":
                case "EndDate":
                case "Remark":
                case "IsDefaultSingletonValue":
                case "IsCurrentStatus":
                case "A_Address":
                case "B_Address":
                case "B_CardID":
                case "ChangeReason":
                case "ContinueReason":
                case "EndReason":
                case "FIsWorkContract":
                case "FWorkContractType":
                case "FIsServiceTimeLimit":
                case "FServiceTime":
                case "FIsHasTrain":
                case "FTrainFee":
                case "FTrainFellBackFee":
                case "FIsWorkLimit":
                case "FWorkLimitTime":
                case "FWorkFellBackFee":
                case "FIsBreakOtherContract":
                case "FBreakPreContractTime":
                case "FIsEconomyRepair":
                case "FEconomyRepairTime":
                case "FEconomyRepairFee":
                case "FEndWorkContractReason":
                case "FIsReceiveEndCredence":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Null and DBNull give blank, any case of "true" gives yes, and every other value gives
        /// no.
        /// </summary>
        protected string ShowDefaultSingletonValue(object obj)
        {
            string yesNoText = "";
            if ((obj != DBNull.Value) && (obj != null))
            {
                if (obj.ToString().ToLower() == "true")
                {
                    yesNoText = HRResource.GetResource("是", "009019028241");
                }
                else
                {
                    yesNoText = HRResource.GetResource("否", "009019028242");
                }
            }
            return yesNoText;
        }

        protected string ShowExpiration(object obj)
        {
            string expiration = "";
            // 0x7fffffff is int.MaxValue, the "no period" marker, so it shows blank just as it
            // does on the contract-info page.
            if (((obj != DBNull.Value) && (obj != null)) && (int.Parse(obj.ToString()) != 0x7fffffff))
            {
                expiration = obj.ToString();
            }
            return expiration;
        }

        /// <summary>
        /// Only an Accessory object gets a download link built from its ID and the given text; null
        /// or any other type gives "-".
        /// </summary>
        protected string ShowLine(object accessory, string message)
        {
            if (accessory == null)
            {
                return "-";
            }
            Accessory attachment = accessory as Accessory;
            if (attachment != null)
            {
                return string.Format(" <a href='../HumanManage/AsscessoryDownload.aspx?AccessoryID={0}'>{1}</a> ", attachment.ID, message);
            }
            return "-";
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ContractManage));
            Guid bosID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");
            // The columns are built on every request, before the IsPostBack check, so the
            // bit-column indices exist for any bind, including one caused by a postback.
            TableFieldCollection fields = new Table(bosID).Fields;
            this.CreateBuildInGridColumn(fields);
            foreach (TableField field in fields)
            {
                if (!IsBuildInColumn(field))
                {
                    this.CreateGridColumn(field);
                }
            }
            // InitGrid has to run after the generated columns are added, so that header
            // localization happens on every request.
            this.InitGrid();
            if (!base.IsPostBack)
            {
                this.InitPage();
                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Stored as a Guid and read back by parsing its string form; a missing or empty entry
        /// gives Guid.Empty.
        /// </summary>
        protected Guid ContractCategoryID
        {
            get
            {
                if ((this.ViewState["ContractCategoryID"] != null) && (this.ViewState["ContractCategoryID"].ToString() != string.Empty))
                {
                    return new Guid(this.ViewState["ContractCategoryID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["ContractCategoryID"] = value;
            }
        }

        protected Guid EmployeeID
        {
            get
            {
                // Unlike the other two ID properties, this one casts the stored object straight to
                // Guid.
                object storedId = this.ViewState["EmployeeID"];
                if (storedId == null)
                {
                    return Guid.Empty;
                }
                return (Guid) storedId;
            }
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        protected Guid SourceID
        {
            get
            {
                if ((this.ViewState["SourceID"] != null) && (this.ViewState["SourceID"].ToString() != string.Empty))
                {
                    return new Guid(this.ViewState["SourceID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["SourceID"] = value;
            }
        }
    }
}
