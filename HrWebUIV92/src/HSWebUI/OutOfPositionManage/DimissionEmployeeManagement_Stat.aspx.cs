/*
 * Builds the filter panel for the dimission statistics report. On first load it joins the user's
 * permitted range codes, fills the multi-table drop-down from the report's table metadata, and
 * restores earlier choices. Those choices come from a saved filter schema named in the query
 * string, or else from session. Clicking the action link writes the chosen table, schema and unit
 * into session and reloads the parent frame. The next first-time load reads the table choice back
 * from that session key.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HSWebUI.OutOfPositionManage
{
    public class DimissionEmployeeManagement_Stat : KDBasePage
    {
        
        protected System.Web.UI.HtmlControls.HtmlInputHidden dimTypeIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden dimReasonIds;
        protected System.Web.UI.WebControls.TextBox txtDimType;
        protected System.Web.UI.WebControls.TextBox txtDimReason;
        protected System.Web.UI.WebControls.DropDownList ddlMultiTables;
        protected System.Web.UI.WebControls.TextBox txtEmp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitCode;
        /// <summary>
        /// Comma-joined permission range codes, kept in ViewState so they survive postbacks; it
        /// reads as an empty string until Init_PageInfo sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null) return string.Empty;
                return this.ViewState["RangesCode"].ToString();
            }
            set { this.ViewState["RangesCode"] = value; }
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {            
            this.PrepareResources(typeof(DimissionEmployeeManagement_Stat));
            // Controls are filled only on the first request; on postback their state comes back
            // from ViewState.
            if (!IsPostBack)
            {
                Init_PageInfo();
            }
        }

        private void Init_PageInfo()
        {
            string[] rangelist = WebUtils.GetPermissionCode(new Guid("736fc811-3103-4a42-9392-4a7205da60a6")); //离职分析报表权限
            // With no permitted ranges the method stops here, so RangesCode stays empty and the
            // drop-down gets no items at all, not even the blank entry.
            if (rangelist.Length == 0)
                return;
            string rangeArr = string.Empty;
            // Puts a comma only before the second and later codes, so ["A","B"] becomes "A,B".
            foreach (string i in rangelist)
            {
                if (rangeArr != string.Empty)
                {
                    rangeArr += ",";
                }
                rangeArr += i;
            }    
            this.RangesCode = rangeArr;
            ReportRefData Datasource = new ReportRefData("DimissionEmployeeReport");
            DataTable MultiTables = Datasource.MultiTableInfo;
            this.Init_MultiTable(MultiTables);
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                string schemaStatMode = schema.StatMode;
                // StatMode holds '~'-separated fields in a fixed order: 0 is the table ID, 1 the
                // employee text, 2 and 3 the dimission type IDs and text, 4 and 5 the reason IDs
                // and text. Fewer than six fields makes the indexing throw.
                string[] schemaStatModes = schemaStatMode.Split('~');
                this.txtEmp.Text = schemaStatModes[1];
                this.dimTypeIds.Value = schemaStatModes[2];
                this.txtDimType.Text = schemaStatModes[3];
                this.dimReasonIds.Value = schemaStatModes[4];
                this.txtDimReason.Text = schemaStatModes[5];
                // The bound is inclusive because the drop-down holds one more item than the table
                // has rows: the blank entry that Init_MultiTable adds first. The loop stops at the
                // first item whose value matches.
                for (int i = 0; i <= MultiTables.Rows.Count; i++)
                {
                    if (ddlMultiTables.Items[i].Value == schemaStatModes[0].Trim())
                    {
                        ddlMultiTables.Items[i].Selected = true;
                        return;
                    }
                }
            }
            else
            {
                // Without a schema, falls back to the table chosen on the last lbAction click.
                if (Session["SelectedMultiTable"] != null)
                {
                    for (int i = 0; i <= MultiTables.Rows.Count; i++)
                    {
                        if (ddlMultiTables.Items[i].Value == Session["SelectedMultiTable"].ToString())
                        {
                            ddlMultiTables.Items[i].Selected = true;
                            return;
                        }
                    }
                }
            }
        }

        private void lbAction_Click(object sender,EventArgs e)
        {
            Session["SelectedMultiTable"] = ddlMultiTables.SelectedItem.Value;
            Session["selectedSchema"] = schemeid.Value;
            ArrayList unitList = new ArrayList();
            unitList.Add(this.unitName.Value);
            unitList.Add(this.unitCode.Value);                       
            Session["selectedUnitInfoDimission"] = unitList;
            // The rendered script reloads the parent window by assigning its own location, so the
            // parent reloads after the new session values are stored.
            ltscript.Text = "parent.self.location = parent.self.location";
        }

        private void Init_MultiTable(DataTable dt)
        {
            // The blank first item means nothing is selected by default; the loops in
            // Init_PageInfo depend on this one-item offset.
            ListItem item = new ListItem();
            item.Text = "";
            item.Value = "";
            ddlMultiTables.Items.Add(item);
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListItem li = new ListItem();
                    // Picks the display-name column by session language, lower-cased first. For
                    // example, "EN" uses TableEnName, "zh-CHT" uses TableChtName and anything else
                    // uses TableName; the value is always TableID.
                    switch (Session["CurrentLanguage"].ToString().ToLower())
                    {
                        //英文
                        case "en":
                            li.Text = dt.Rows[i]["TableEnName"].ToString();
                            break;
                        //繁体
                        case "zh-cht":
                            li.Text = dt.Rows[i]["TableChtName"].ToString();
                            break;
                        default:
                            li.Text = dt.Rows[i]["TableName"].ToString();
                            break;
                    }
                    li.Value = dt.Rows[i]["TableID"].ToString();
                    ddlMultiTables.Items.Add(li);
                }
            }
        }

        #region Web 窗体设计器生成的代码
        
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so Page_Load is registered before the Load
            // event is raised.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbAction.Click += new System.EventHandler(this.lbAction_Click);
        }
        #endregion
    }
}
