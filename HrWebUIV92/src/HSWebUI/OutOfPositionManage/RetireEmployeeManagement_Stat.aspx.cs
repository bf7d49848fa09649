/*
 * Builds the filter page for the retirement-employee statistics report. On first load it joins the
 * user's permission codes into RangesCode and fills the table dropdown from the report's
 * multi-table info. It then restores earlier choices, either from the saved filter scheme named by
 * the SchemaId request value or from the table id kept in session. The action link writes the
 * current table, scheme and unit choices into session and reloads the parent window. On the next
 * first load, init_PageInfo reads SelectedMultiTable back from session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.LoginSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.ERP.HRMS.SystemFrameworks.LogSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.QuerySystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HSWebUI.OutOfPositionManage
{
    /// <summary>
    /// RetireEmployeeManagement_Stat 的摘要说明。
    /// </summary>
    public class RetireEmployeeManagement_Stat : KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList ddlMultiTables;
        protected System.Web.UI.WebControls.TextBox txtEmp;
        protected System.Web.UI.WebControls.TextBox txtRetireType;
        protected System.Web.UI.WebControls.TextBox txtRetireReason;
        protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden retireReasonIds;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden retireTypeIds;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Comma-joined permission codes, kept in ViewState so they survive postbacks; reads as an
        /// empty string until init_PageInfo sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RetireEmployeeManagement_Stat));
            if (!IsPostBack)
            {
                init_PageInfo();
            }
        }

        private void init_PageInfo()
        {
            string[] arrPermissionCode = WebUtils.GetPermissionCode(new Guid("4B4EF567-B65B-4C24-8AD9-D8755DC05558"));
            // With no permission codes the method stops here, so the dropdown is left unfilled and
            // nothing is restored.
            if (arrPermissionCode.Length == 0)
            {
                return;
            }
            string strPermissionCode = string.Empty;
            // Joins the codes with commas and no trailing separator, e.g. {"A","B","C"} gives
            // "A,B,C".
            foreach (string str in arrPermissionCode)
            {
                if (strPermissionCode != string.Empty)
                    strPermissionCode += ",";
                strPermissionCode += str;
            }
            this.RangesCode = strPermissionCode;
            //分析方案中的报表的多维表
            ReportRefData reportRefData = new ReportRefData("RetireEmployeeReport");
            DataTable dt = reportRefData.MultiTableInfo;
            Init_MultiTable(dt);

            //查找报表参照类的报表的分析方案

            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                // StatMode must hold at least six '~'-separated fields: table id, employee text,
                // retire type ids, retire type text, reason ids and reason text, with fewer the
                // indexing below throws. For "T~E~1~X~2~Y", T picks the dropdown item and E, X and
                // Y fill the text boxes.
                string s = schema.StatMode;
                string[] temp = s.Split('~');
                this.txtEmp.Text = temp[1];
                this.retireTypeIds.Value = temp[2];
                this.txtRetireType.Text = temp[3];
                this.retireReasonIds.Value = temp[4];
                this.txtRetireReason.Text = temp[5];

                // The dropdown has a blank item at index 0 plus one item per row, so valid indexes
                // run from 0 to dt.Rows.Count inclusive; the first item whose value matches is
                // selected and the method returns.
                for (int i = 0; i <= dt.Rows.Count; i++)
                {
                    if (this.ddlMultiTables.Items[i].Value == temp[0].Trim())
                    {
                        this.ddlMultiTables.Items[i].Selected = true;
                        return;
                    }
                }
            }
            else if (Session["SelectedMultiTable"] != null)
            {
                // Same scan as above, matching the table id that lbAction_Click stored in session.
                for (int i = 0; i <= dt.Rows.Count; i++)
                {
                    if (this.ddlMultiTables.Items[i].Value == Session["SelectedMultiTable"].ToString())
                    {
                        this.ddlMultiTables.Items[i].Selected = true;
                        return;
                    }
                }
            }
        }

        private void lbAction_Click(object sender, System.EventArgs e)
        {
            // When nothing was chosen, SelectedItem is the blank first item, so an empty string
            // can be stored here.
            this.Session["SelectedMultiTable"] = this.ddlMultiTables.SelectedItem.Value;
            this.Session["selectedSchema"] = schemeid.Value;
            ArrayList arrList = new ArrayList();
            arrList.Add(unitName.Value);
            arrList.Add(unitCode.Value);
            // The list holds the unit name at index 0 and the unit code at index 1.
            this.Session["selectedUnitInfoRetire"] = arrList;
            // Script that assigns the parent window's location to itself, which reloads it after
            // the session values above are written.
            this.ltscript.Text = "parent.self.location = parent.self.location";
        }

        /// <summary>
        /// 统计表向导换表
        /// </summary>
        /// <param name="dt"></param>
        private void Init_MultiTable(DataTable dt)
        {
            // The empty first item lets the list show no table; the index scans in init_PageInfo
            // rely on it sitting at index 0.
            System.Web.UI.WebControls.ListItem LI1 = new System.Web.UI.WebControls.ListItem();
            LI1.Text = "";
            LI1.Value = "";
            this.ddlMultiTables.Items.Add(LI1);
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Web.UI.WebControls.ListItem LI = new System.Web.UI.WebControls.ListItem();
                    // Chooses the caption column by the session language in lower case: "en" uses
                    // TableEnName, "zh-cht" uses TableChtName, anything else uses TableName.
                    // CurrentLanguage must be present in session or ToString throws.
                    switch (Session["CurrentLanguage"].ToString().ToLower())
                    {
                        case "en":
                            LI.Text = dt.Rows[i]["TableEnName"].ToString();
                            break;
                        case "zh-cht":
                            LI.Text = dt.Rows[i]["TableChtName"].ToString();
                            break;
                        default:
                            LI.Text = dt.Rows[i]["TableName"].ToString();
                            break;
                    }
                    LI.Value = dt.Rows[i]["TableID"].ToString();
                    this.ddlMultiTables.Items.Add(LI);
                }
            }
        }

        protected override void OnInit(EventArgs e)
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
            this.lbAction.Click += new System.EventHandler(this.lbAction_Click);
        }

    }
}
