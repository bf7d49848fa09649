/*
 * Shows the properties of the business group named by the unitid query parameter: contact and
 * registration data, headcounts, its companies, and its principal positions with their holders. On
 * the first load it picks one of two permission sets from a session flag. It shows the edit
 * toolbar only when the group's code starts with one of the non-empty permission ranges, then
 * fills the labels and binds the company and principal lists. The string properties live in
 * ViewState so they survive postbacks, whereas m_unit does not. Every request, postbacks included,
 * reads TableID to set singleton and sets tagName for the attached-table section.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PropBusinessGroup 的摘要说明。
    /// </summary>
    public class PropBusinessGroup : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox lbname;
        protected System.Web.UI.WebControls.Label lbareacnt;
        protected System.Web.UI.WebControls.Label lbcompanycnt;
        protected System.Web.UI.WebControls.Label lballcompanycnt;
        protected System.Web.UI.WebControls.Label lballpositioncnt;
        protected System.Web.UI.WebControls.Label lbCorp;
        protected System.Web.UI.WebControls.DataList dlarea;
        protected System.Web.UI.WebControls.DataList dlcompany;
        protected System.Web.UI.WebControls.Label lbcreatetime;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Label lbSelfCode;//单位代码
        protected System.Web.UI.WebControls.Label lbUnitCode;//遗留的财务代码
        protected System.Web.UI.WebControls.Label lbUnitLevel;//规模
        protected System.Web.UI.WebControls.Label lbTrade;//行业
        protected System.Web.UI.WebControls.Label lbEconomyCategory;//经济类型
        protected System.Web.UI.WebControls.Label lbEmployeeNum;//编制人数
        protected System.Web.UI.WebControls.Label lbInPositionNum;//在岗人数
        protected System.Web.UI.WebControls.Label lbTel;//办公电话
        protected System.Web.UI.WebControls.Label lbFax;//传真
        protected System.Web.UI.WebControls.Label lbaddress;
        protected System.Web.UI.WebControls.Label lbPostCode;//邮编
        protected System.Web.UI.WebControls.Label lbEmail;
        protected System.Web.UI.WebControls.TextBox txtDesc;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiViewerControl MultiViewerControl;
        protected System.Web.UI.WebControls.DataList dlUnitPrincipal;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        /// <summary>
        /// This is assigned only on the first load and is not kept across postbacks; the group ID
        /// that survives is BusinessGroupID.
        /// </summary>
        private Guid m_unit;
        /// <value>首页</value>
        protected string Homepage
        {
            get
            {
                // Like the other ViewState-backed properties here, a missing entry reads as an
                // empty string, never null.
                if (ViewState["Homepage"] != null)
                    return ViewState["Homepage"].ToString();
                return String.Empty;
            }
            set
            {
                ViewState["Homepage"] = value;
            }
        }

        /// <summary>
        /// 集团名称
        /// </summary>
        protected string BusinessGroupName
        {
            get
            {
                if (ViewState["BusinessGroupName"] != null)
                    return ViewState["BusinessGroupName"].ToString();

                return String.Empty;
            }
            set
            {
                ViewState["BusinessGroupName"] = value;
            }
        }
        /// <summary>
        /// 集团Id
        /// </summary>
        protected string BusinessGroupID
        {
            get
            {
                if (ViewState["BusinessGroupID"] != null)
                    return ViewState["BusinessGroupID"].ToString();

                return String.Empty;
            }
            set
            {
                ViewState["BusinessGroupID"] = value;
            }
        }
        /// <summary>
        /// 是否单表
        /// </summary>
        protected string singleton
        {
            // This holds "yes" or "no" as text, chosen in Page_Load from the table type.
            get
            {
                if (ViewState["singleton"] != null)
                    return ViewState["singleton"].ToString();

                return String.Empty;
            }
            set
            {
                ViewState["singleton"] = value;
            }
        }
        /// <summary>
        /// 当 名称列的数据修改时 激发
        /// </summary>
        private void DoDataSourceChange(Object sender, EventArgs e)
        {
            Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview =
                (Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl)sender;
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PropBusinessGroup));

            if (!IsPostBack)
            {
                m_unit = new Guid(Request.QueryString["unitid"]);
                BusinessGroupID = Request.QueryString["unitid"];
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.BusinessGroup bpg = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.BusinessGroup(m_unit);
                string[] permissionData = null;
                #region 权限控制
                // A missing flag counts the same as "true" (compared case-insensitively), so the
                // first permission set is the default. Only an explicit other value selects the
                // second set.
                if (Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
                {
                    permissionData = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("203D5E11-F06B-4EA2-8835-1638C341E534"));
                }
                else
                {
                    permissionData = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33"));
                }

                //拿出权限范围来,准备判断用户是否有“修改”记录的权限
                string code = bpg.Code;

                //为访问 人事选人链接 做前期设置
                if (Request["hideHref"] == null || Request["hideHref"] == "")
                {
                    //设置按钮的显示状态
                    ltscript.Text = "window.parent.push_command('searchtoolbar();');";

                    // Permission ranges are code prefixes. For example, range "01" matches group
                    // code "0103" and switches the script to the group toolbar, and the loop stops
                    // at the first match. Empty ranges are skipped, because every code starts with
                    // an empty string. This block runs only when hideHref is absent or empty;
                    // otherwise no toolbar script is set.
                    for (int i = 0; i < permissionData.Length; i++)
                    {//有修改权限则显示修改按钮
                        if (permissionData[i].Length > 0 && code.StartsWith(permissionData[i]))
                        {
                            ltscript.Text = "window.parent.push_command('showgrouptoolbar();');";
                            break;
                        }
                    }
                }
                #endregion

                Homepage = bpg.Homepage;
                lbcreatetime.Text = bpg.CreateTime.ToShortDateString();
                lbCorp.Text = bpg.Corporator;
                BusinessGroupName = bpg.Name;
                lbname.Text = bpg.Name;
                lbaddress.Text = bpg.Address;
                lbEmail.Text = bpg.Email;
                lbEmployeeNum.Text = bpg.EmployeeNum.ToString();
                lbInPositionNum.Text = bpg.InPositionOwnerNum.ToString();
                lbFax.Text = bpg.Fax;
                lbPostCode.Text = bpg.PostCode;
                lbSelfCode.Text = bpg.SelfCode;
                lbUnitCode.Text = bpg.K3UnitCode;
                lbTel.Text = bpg.Telephone;
                txtDesc.Text = bpg.Description;
                // The economy category, trade and level lookups may return null. In that case the
                // matching label is set to an empty string rather than left unset.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitEconomyCategory economyCategory = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitEconomyCategory.GetOrgUnitEconomyCategory(bpg.EconomyCategoryID);
                if (economyCategory != null)
                {
                    lbEconomyCategory.Text = economyCategory.Name;
                }
                else
                {
                    lbEconomyCategory.Text = "";
                }
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitTrade trade = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrgUnitTrade.GetOrgUnitTrade(bpg.TradeID);
                if (trade != null)
                {
                    lbTrade.Text = trade.Name;
                }
                else
                {
                    lbTrade.Text = "";
                }
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnitLevel orgLevel = bpg.UnitLevel;
                if (orgLevel != null)
                {
                    lbUnitLevel.Text = orgLevel.Name;
                }
                else
                {
                    lbUnitLevel.Text = "";
                }

                // These totals come straight from the group, whereas lbcompanycnt below is counted
                // from the lower-unit rows.
                lballcompanycnt.Text = bpg.CompanyNum.ToString();
                lballpositioncnt.Text = bpg.PositionNum.ToString();

                // Counts distinct UnitIDs. Each new ID is appended to Units followed by "|", and a
                // row whose ID is already found in Units lowers count by one. For rows A, B, A,
                // count starts at 3 and the third row drops it to 2. The list still binds all
                // three rows.
                DataTable cusingdt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetLowerUnitByCategory(bpg.ID, OrganizationalUnitCategory.Company);
                int count = cusingdt.Rows.Count;
                String Units = String.Empty;
                String UnitList = String.Empty;
                int j, Cindex = -1;
                if (count > 0)
                {
                    for (int i = 0; i < cusingdt.Rows.Count; i++)
                    {
                        UnitList = cusingdt.Rows[i]["UnitID"].ToString();
                        Cindex = Units.IndexOf(UnitList);
                        if (UnitList != "" && Cindex >= 0)
                        {
                            count--;
                        }
                        else
                        {
                            Units += UnitList + "|";
                        }
                        UnitList = "";
                        Cindex = -1;
                    }
                }
                lbcompanycnt.Text = count.ToString();
                dlcompany.DataSource = cusingdt;
                dlcompany.DataKeyField = "UnitID";
                dlcompany.RepeatColumns = 1;
                dlcompany.DataBind();

               cusingdt = new DataTable();
                // The principal positions are filtered by the same permission ranges chosen above,
                // and each row is keyed by positionid.
                cusingdt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetPrincipalPositionByUnitId(bpg.ID, permissionData);
                dlUnitPrincipal.DataSource = cusingdt;
                dlUnitPrincipal.DataKeyField = "positionid";
                dlUnitPrincipal.RepeatColumns = 1;
                dlUnitPrincipal.DataBind();

                // The session value is consumed once: it is copied into the hidden field and then
                // cleared, so only the next first load after it is set sees it.
                if (Session["ModifyGroupSalarySyn"] != null && Session["ModifyGroupSalarySyn"].ToString() != string.Empty)
                {
                    hdSalarySyn.Value = Session["ModifyGroupSalarySyn"].ToString();
                    Session["ModifyGroupSalarySyn"] = null;
                }
                else
                {
                    hdSalarySyn.Value = "";
                }
            }

            Guid BusinessGroupPropertyInfo = new Guid("C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6");
            // TableID must be present on every request. Table type 2 gives "no", while type 1 or
            // any other value gives "yes".
            int tableType = TableFactory.GetTableType(new Guid(Request.QueryString["TableID"]));
            if (tableType == 1)
            {
                singleton = "yes";
            }
            else if (tableType == 2)
            {
                singleton = "no";
            }
            else
            {
                singleton = "yes";
            }
            // tagName is reset on every request to the localized caption for the group's attached
            // table.
            tagName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("集团信息附表", "009019030830");

        }

        
        /// <summary>
        /// 根据职位ID得到该职位对应的员工
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string GetEmpByPositionId(object id)
        {
            // Any argument that is not a Guid, such as a database null, yields an empty string
            // without a lookup.
            Guid gId;
            if (id is Guid)
            {
                gId = new Guid(id.ToString());
            }
            else
            {
                gId = Guid.Empty;
                return "";
            }
            System.Text.StringBuilder sbList = new System.Text.StringBuilder();
            DataTable dt = Position.GetEmpByPositionId(gId);
            // The holders' names are joined with commas and no trailing separator, so rows "A" and
            // "B" give "A,B".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sbList.Append("," + dt.Rows[i]["Name"].ToString());
                }
                else
                {
                    sbList.Append(dt.Rows[i]["Name"].ToString());
                }

            }
            if (dt.Rows.Count > 0)
            {
                // Taking the range from 0 to the full length returns the whole joined string.
                return sbList.ToString(0, sbList.Length);
            }
            else
            {
                return String.Empty;
            }
        }





        #region Web 窗体设计器生成的代码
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
        }
        #endregion

        /// <summary>
        /// This is public and starts empty; Page_Load fills it on every request.
        /// </summary>
        public string tagName = "";
    }
}
