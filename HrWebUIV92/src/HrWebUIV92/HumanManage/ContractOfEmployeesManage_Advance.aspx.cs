/*
 * Advanced-query page for employee contracts. On the first load it passes the dog check, fills the
 * category and contract-name dropdowns, sets the default viewing-range text and the checkbox
 * caption, and stores the joined permission range codes in view state. When SchemaId is given, it
 * restores category, contract name, range and checkbox from the saved schema's HighLevels string,
 * but only for version-2 schemas. Changing the category rebinds the contract names for it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 合同高级查询界面
    /// </summary>
    public class ContractOfEmployeesManage_Advance : KDBasePage
    {
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdDate1;
        protected HtmlInputHidden hdempid;
        protected TextBox txtUnitName;
        protected TextBox txtContractName;
        protected DropDownList contractName;
        protected DropDownList category;
        protected CheckBox chooseContract;

        /// <summary>
        /// 当前栏规则号
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string until Page_Load stores the comma-joined range codes.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// 当前栏打印权限ID
        /// </summary>
        protected string PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] != null)
                    return this.ViewState["PermissionString"].ToString();
                return "";
            }
            set
            {
                this.ViewState["PermissionString"] = value;
            }
        }

        /// <summary>
        /// Compared with the "version:&lt;n&gt;" tail of a saved schema's HighLevels string.
        /// </summary>
        protected readonly string CurrentVersion = "2";
        /// <summary>
        /// Null when no SchemaId is given. It is "true" for a version-2 schema whose ProjectsXML
        /// does not name the v_hm_em_contractmanage table, and "false" otherwise.
        /// </summary>
        protected string IsSchemaNew;

        /// <summary>
        /// 页面事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            // Language Switch
            base.PrepareResources(typeof(ContractOfEmployeesManage_Advance));

            if (!IsPostBack)
            {
                //加密狗限制作用，不是hr高级版不可用。
                try
                {
                    // CheckDog signals failure by throwing; the page then redirects to the error
                    // page and returns.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
                category.DataValueField = "ID";
                category.DataTextField = "Name";
                category.DataSource = ContractCategory.LeafageList();
                category.DataBind();
                // Only when categories exist is the first one selected and its contract names
                // loaded; otherwise the name list stays empty.
                if (category.Items.Count > 0)
                {
                    category.SelectedIndex = 0;
                    Guid categoryId = new Guid(category.SelectedItem.Value);
                    contractName.DataValueField = "ContractID";
                    contractName.DataTextField = "Name";
                    contractName.DataSource = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractInfo.List(categoryId);
                    contractName.DataBind();
                }


                PermissionString = "539FA153-B9FD-4270-9939-E9E13F5E347A";
                txtUnitName.Text = HRResource.GetResource("默认查看范围", "009019031287");
                this.chooseContract.Text = HRResource.GetResource("选择合同", "009019031285");

                // The fixed permission ID yields the user's range codes, joined with commas, so
                // ["A","B"] becomes "A,B", and an empty result yields "".
                string[] rangesCode = WebUtils.GetUserPermissionRanges(new Guid(PermissionString));
                if (rangesCode.Length > 0)
                {
                    string tempRangesCode = string.Empty;
                    foreach (string item in rangesCode)
                    {
                        if (tempRangesCode != string.Empty)
                            tempRangesCode += ",";

                        tempRangesCode += item;
                    }

                    RangesCode = tempRangesCode;
                }
                else
                    RangesCode = "";
				
		// SchemaId must be a GUID, because new Guid throws otherwise.
		if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevelStr = schema.HighLevels;
                    string projectlevelXML = schema.ProjectsXML;

                    // The segments are read as category ID, contract ID, "range text!employee
                    // IDs", checkbox value, and a final "version:2", for example
                    // "cat~con~Unit!ids~True~version:2"; Split always returns at least one
                    // segment.
                    string[] strsAll = highLevelStr.Split('~');
                    if (strsAll.Length > 0)
                    {
                        string versionPart = strsAll[strsAll.Length - 1];
                        string[] strsHeader = versionPart.Split(':');

                        // Requires exactly one ":" and compares both parts without regard to case;
                        // any other tail sets "false" and returns without restoring anything.
                        if (strsHeader.Length == 2 && strsHeader[0].ToLower() == "version" && strsHeader[1].ToLower() == CurrentVersion)
                        {
                            IsSchemaNew = "true";

                            // A version-2 schema built on the contract-manage view is treated as
                            // not new and restores nothing.
                            if (projectlevelXML.ToLower().IndexOf("table=\"v_hm_em_contractmanage\"") != -1)
                            {
                                IsSchemaNew = "false";
                                return;
                            }

                        }
                        else
                        {
                            IsSchemaNew = "false";
                            return;
                        }


                        //合同类别
                        if (strsAll[0] != string.Empty)
                        {
                            // The current selection is cleared first, because a DropDownList
                            // throws when more than one item is marked selected.
                            if (this.category.SelectedItem != null)
                                this.category.SelectedItem.Selected = false;

                            foreach (ListItem li in category.Items)
                            {
                                if (li.Value == strsAll[0])
                                {
                                    li.Selected = true;

                                    // The category is restored before the contract name, because
                                    // the name list is rebound for the restored category here.
                                    Guid categoryId = new Guid(li.Value);
                                    contractName.DataValueField = "ContractID";
                                    contractName.DataTextField = "Name";
                                    contractName.DataSource = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractInfo.List(categoryId);
                                    contractName.DataBind();

                                    break;
                                }
                            }
                        }

                        //合同名称
                        if (strsAll[1] != string.Empty)
                        {
                            if (this.contractName.SelectedItem != null)
                                this.contractName.SelectedItem.Selected = false;

                            foreach (ListItem li in contractName.Items)
                            {
                                if (li.Value == strsAll[1])
                                {
                                    li.Selected = true;

                                    break;
                                }
                            }
                        }

                        //范围
                        if (strsAll[2] != string.Empty)
                        {
                            // The range segment must contain "!", because strs[1] is read without
                            // a check.
                            string[] strs = strsAll[2].Split('!');
                            txtUnitName.Text = strs[0];
                            hdempid.Value = strs[1];
                        }

                        //选择合同
                        if (strsAll[3] != string.Empty)
                        {
                            // bool.Parse accepts "True" or "False" in any case and throws on
                            // anything else.
                            this.chooseContract.Checked = bool.Parse(strsAll[3]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 合同类别的选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void category_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty category value leaves the current contract-name list unchanged.
            if (this.category.SelectedItem.Value != string.Empty)
            {
                Guid categoryId = new Guid(category.SelectedItem.Value);
                contractName.DataValueField = "ContractID";
                contractName.DataTextField = "Name";
                contractName.DataSource = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractInfo.List(categoryId);
                contractName.DataBind();
            }
        }

        /// <summary>
        /// InitializeComponent wires the Load and SelectedIndexChanged handlers before base.OnInit
        /// runs.
        /// </summary>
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
            this.category.SelectedIndexChanged += new System.EventHandler(this.category_SelectedIndexChanged);
        }
    }
}
