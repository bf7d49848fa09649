/*
 * Shows and pre-fills a settings form for a view scheme: sequence, display level, version name,
 * description, colour scheme, default flag and whether unit principal information is shown.
 * Page_Load first replaces every label, checkbox and drop-down item text with a localized resource
 * string on every request. It then reads the scheme values from the query string and copies them
 * into the controls only on the first load, so posted-back edits are kept. A non-empty level locks
 * the level and colour controls. The principal-info checkbox is always disabled.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;

using System.Web;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebControls;

using Kingdee.Web.DataAccessControls;
using Kingdee.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using HistoryOrg = Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.OrganizationManage;
using Kingdee.ERP.HRMS.WebUI.OrgArch;

using Microsoft.Web.UI.WebControls;
using Kingdee.Web.UI.Utils.IOUtils;
using Kingdee.Web.UI.Controls;
using Kingdee.Web.Session;
using Kingdee.ERP.HRMS.UIUtils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationManage;
using Kingdee.ERP.HRMS.BusinessFacade.LogSystem;


namespace HSWebUI.OrganizationalManage
{
    public class ModifyOrgViewProp : Kingdee.HR.Base.KDBasePage
    {
        #region webcontrol declare
        protected System.Web.UI.WebControls.Label lblSequence;
        protected System.Web.UI.WebControls.Label lblLevel;
        protected System.Web.UI.WebControls.Label lblVerName;
        protected System.Web.UI.WebControls.Label lblDesc;
        protected System.Web.UI.WebControls.Label lblPlan;
        protected System.Web.UI.WebControls.Label lblOwner;
        protected System.Web.UI.WebControls.CheckBox chkDefault;
        protected System.Web.UI.WebControls.CheckBox chkShowUnitPrincipalInfo;

        protected System.Web.UI.WebControls.TextBox tbSequence;
        protected System.Web.UI.WebControls.TextBox tbLevel;
        protected System.Web.UI.WebControls.TextBox tbName;
        protected System.Web.UI.WebControls.TextBox tbDescription;
        protected System.Web.UI.WebControls.DropDownList ddlColor;

        protected HRMSUIV92.UserControls.framebase MyBanner1;

   
        #endregion



        #region property
        protected string Type;
        /// <summary>
        /// Kept in ViewState rather than a field so the value survives postbacks. The getter turns
        /// a missing entry into an empty string, so callers never see null.
        /// </summary>
        protected string Id
        {
            get
            {
                if (ViewState["id"] == null)
                    return string.Empty;
                return ViewState["id"].ToString();
            }
            set { ViewState["id"] = value; }
        }
        protected string f7Permission;

        
        #endregion
        #region event

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ModifyOrgViewProp));
            // Recomputed on every request from a single fixed function ID. It is protected so the
            // page markup can read it.
            f7Permission = WebUtils.GetPermissionCode(new Guid[] { new Guid("55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A") });

            lblSequence.Text = HRResource.GetResource("顺序号", "009019030064");
            lblLevel.Text = HRResource.GetResource("展现层次", "009019030065");
            lblVerName.Text = HRResource.GetResource("版本名称", "009019030066");
            lblDesc.Text = HRResource.GetResource("版本描述", "009019030067");
            lblPlan.Text = HRResource.GetResource("颜色方案", "009019030068");
            lblOwner.Text = HRResource.GetResource("方案拥有者", "009019030070");

            chkDefault.Text = HRResource.GetResource("是否当前用户默认方案", "009019030069");

            MyBanner1.text = HRResource.GetResource("设置方案", "009019030076");


            // Indexing items 0 to 4 requires the markup to declare at least five colour items.
            // Only the display texts are replaced; the item values stay as declared, so the
            // SelectedValue assignment below still matches them.
            ddlColor.Items[0].Text = HRResource.GetResource("默认方案", "009019030077");
            ddlColor.Items[1].Text = HRResource.GetResource("紫色橙", "009019030078");
            ddlColor.Items[2].Text = HRResource.GetResource("蓝色氖", "009019030079");
            ddlColor.Items[3].Text = HRResource.GetResource("刀尖蓝", "009019030080");
            ddlColor.Items[4].Text = HRResource.GetResource("金属黄", "009019030081");

            chkShowUnitPrincipalInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否显示负责人职位及负责人", "009019030082");

            // A missing type parameter becomes an empty string rather than null.
            if (Request["type"] != null)
                Type = Request["type"];
            else
                Type = "";

            // Reassigned from the URL on every request, postbacks included, so the ViewState copy
            // always mirrors the current query string. A missing id is stored as null and read
            // back as empty.
            Id = Request["id"];
            if (Id == null)
                Id = "";
            // Runs only on the first load; on postback the controls keep their posted values. Each
            // control is set only when its parameter is present, so an absent parameter leaves the
            // markup default in place.
            if (!Page.IsPostBack && Id != null)
            {
                if (Request["sequence"] != null)
                    tbSequence.Text = Request["sequence"];
                if (Request["level"] != null)
                    tbLevel.Text = Request["level"];
                // The value must match one of the drop-down's item values to be selectable.
                if (Request["color"] != null)
                    ddlColor.SelectedValue = Request["color"];
                if (Request["name"] != null)
                    tbName.Text = Request["name"];
                if (Request["description"] != null)
                    tbDescription.Text = Request["description"];
                if (Request["isdefault"] != null)
                {
                    // Only the exact string "1" checks the box; any other value, such as "true",
                    // clears it.
                    if (Request["isdefault"] == "1")
                        chkDefault.Checked = true;
                    else
                        chkDefault.Checked = false;

                }
                if (Request["isShowUnitPrincipal"] != null)
                {
                    // Only an exact match with the literal shown checks the box; any other text
                    // clears it.
                    if (Request["isShowUnitPrincipal"] == "是")
                        chkShowUnitPrincipalInfo.Checked = true;
                    else
                        chkShowUnitPrincipalInfo.Checked = false;
                }
                // The checkbox is display-only here. Because Enabled is kept in the control's view
                // state, it stays disabled on later postbacks.
                this.chkShowUnitPrincipalInfo.Enabled = false;

                // For example, level=2 in the URL fills tbLevel and locks both level and colour,
                // leaving only sequence, name, description and the default flag editable. An empty
                // or absent level leaves them editable.
                if (tbLevel.Text != "")
                {
                    tbLevel.Enabled = false;
                    ddlColor.Enabled = false;
                }
            }
        }
        #endregion




        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
