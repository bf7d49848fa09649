/*
 * Asks the user to confirm deleting an organizational unit level, given by the "nodeid" query
 * value, through a DeleteDialogBox. The first load shows the level's name and the names of its
 * child levels. Deleting takes two steps tracked in the ViewState-backed Status. The first click
 * lists the organizational units that use the level and moves Status from "Load" to
 * "CheckOrgUnit". The next click deletes the level and closes the dialog. When no unit collection
 * comes back, the delete happens on the first click.
 */
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System;
using System.Collections;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
    public class OrgLevelDrop : Kingdee.HR.Base.KDBasePage //System.Web.UI.Page
    {

        #region 属性 
        protected HrWebUIV92.UserControls.DeleteDialogBox deleteDialogBox1;
        /// <summary>
        /// Parsed again from the query string on every request, because a plain field is not kept
        /// between postbacks.
        /// </summary>
        private System.Guid nodeId;

        /// <summary>
        /// Kept in ViewState so the delete step survives between clicks of the dialog's delete
        /// button. With no stored value it reads as "Load".
        /// </summary>
        protected string Status
        {
            get
            {
                if (ViewState["Status"] == null)
                    return "Load";
                else
                    return ViewState["Status"].ToString();
            }
            set
            {
                ViewState["Status"] = value;
            }
        }

        #endregion

        #region web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            base.PrepareResources(typeof(OrgLevelDrop));

            // A missing or empty nodeid stops the page. A value that is not a GUID makes the Guid
            // constructor throw a FormatException.
            if (Request["nodeid"] == string.Empty || Request["nodeid"] == null)
            {
                throw new Exception("nodeid is null");
            }
            nodeId = new Guid(Request["nodeid"]);

            if (!this.IsPostBack)
            {
                OrganizationalUnitLevel oul = OrganizationalUnitLevel.GetOrganizationalUnitLevel(nodeId);
                ArrayList children = new ArrayList();
                children = oul.Children;
                // Every name is HTML-encoded before it goes into the literal. Child names are
                // added after the level name, each with a leading comma.
                if (children.Count > 0)
                {
                    deleteDialogBox1.ltQuestionInfo.Text = HRResource.GetResource("该组织单元级别有下级级别，你真的要删除吗？", "009019028272");
                    deleteDialogBox1.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(oul.Name);
                    foreach (OrganizationalUnitLevel ndoeitem in children)
                    {
                        this.deleteDialogBox1.ltDeleteItemInfo.Text = deleteDialogBox1.ltDeleteItemInfo.Text + "," + HttpUtility.HtmlEncode(ndoeitem.Name);
                    }
                }
                else
                {
                    deleteDialogBox1.ltQuestionInfo.Text = HRResource.GetResource("你真的要删除下列数据吗？", "009019028273");
                    deleteDialogBox1.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(oul.Name);
                }
            }
        }



        #region web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.deleteDialogBox1.DeleteButtonClick += new System.EventHandler(this.DeleteData);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion



        #endregion

        #endregion

        private void DeleteData(object sender, System.EventArgs e)
        {
            // First click: the dialog switches to a question that lists the units using this level
            // or its children, separated by commas.
            if (Status == "Load")
            {
                OrganizationalUnitLevel oul = OrganizationalUnitLevel.GetOrganizationalUnitLevel(nodeId);
                OrganizationalUnitCollection cd = oul.GetAllOrgUnit();
                if (cd != null)
                {

                    if (cd.Count >= 0)
                    {

                        this.deleteDialogBox1.ltQuestionInfo.Text = HRResource.GetResource("当前级别，或者下级级别被下列组织单元引用，是否真的删除？", "009019028274");
                        for (int i = 0; i < cd.Count; i++)
                        {
                            if (i == 0)
                            {
                                deleteDialogBox1.ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(cd[i].Name);
                            }
                            else
                            {
                                this.deleteDialogBox1.ltDeleteItemInfo.Text = deleteDialogBox1.ltDeleteItemInfo.Text + "," + HttpUtility.HtmlEncode(cd[i].Name);
                            }
                        }
                        // The method returns here, so the user has to click delete again before
                        // the level is removed.
                        Status = "CheckOrgUnit";
                        return;
                    }
                }
                else
                {
                    // A null collection moves straight to the delete step, and the check below
                    // runs in this same click.
                    Status = "CheckOrgUnit";
                }
            }

            if (Status == "CheckOrgUnit")
            {
                try
                {
                    // On success the dialog closes. Any exception sends its message and a
                    // localized caption to the dialog's error page.
                    OrganizationalUnitLevel.Delete(nodeId);
                    deleteDialogBox1.WindowClose();
                }
                catch (Exception ex)
                {
                    deleteDialogBox1.RedirecErrorPage(HRResource.GetResource("删除失败！", "009019027882"), ex.Message.ToString());
                }
            }
        }
    }
}
