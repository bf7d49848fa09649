/*
 * Builds a left-hand navigation tree of target categories for one employee. On the first request,
 * Page_Load copies EM_ID and EmployeeName from the query string into view state. It then adds a
 * root node that opens a welcome page, with one child node per category returned by
 * TargetCategory.GetAllCategory. Each category node opens a right-hand list page in the "frmright"
 * frame and carries the category id, EM_ID and the URL-encoded employee name. Postbacks skip all
 * of this.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using System.Web.UI.Design;
using HrWebUIV92.CommonPages;
using Kingdee.ERP.HRMS.Common;
using HSWebUIV92.WeblHRStaticTarget;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using System.Resources;
using Kingdee.HR.Base;
namespace HSWebUI.SysManage
{
    public class HrTargetUserAuthorizedLeftTree : KDBasePage
    {
        /// <summary>
        /// Base link for category nodes. The category id is appended right after "Category_ID=", so
        /// this string must end with that parameter.
        /// </summary>
        string _url = "HrTargetUserAuthorizedRightList.aspx?Category_ID=";
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

        /// <summary>
        /// The employee id survives postbacks in view state. The setter stores the Guid itself and
        /// the getter re-parses its string form. The getter returns Guid.Empty when nothing was
        /// stored or the stored text is empty.
        /// </summary>
        public Guid EM_ID
        {
            get
            {
                if (this.ViewState["EM_ID"] != null && this.ViewState["EM_ID"].ToString() != "")
                {
                    return new Guid(this.ViewState["EM_ID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                this.ViewState["EM_ID"] = value;
            }
        }

        /// <summary>
        /// The employee name is kept in view state. It reads as an empty string when nothing was
        /// stored.
        /// </summary>
        public string EmployeeName
        {
            get
            {
                if (this.ViewState["EmployeeName"] != null && this.ViewState["EmployeeName"].ToString() != "")
                {
                    return this.ViewState["EmployeeName"].ToString();
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                this.ViewState["EmployeeName"] = value;
            }
        }

        #region 事件处理

        /// <summary>
        /// The tree is built only on the first request. Later postbacks leave it as it was built
        /// then.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrTargetUserAuthorizedLeftTree));
            if (!IsPostBack)
            {
                #region Parameter

                // If the parameter is present but is not Guid text, the Guid constructor throws a
                // FormatException and the page fails.
                if (Request.QueryString["EM_ID"] != null && Request.QueryString["EM_ID"] != "")
                {
                    EM_ID = new Guid(Request.QueryString["EM_ID"].ToString());
                }

                if (Request.QueryString["EmployeeName"] != null && Request.QueryString["EmployeeName"] != "")
                {
                    EmployeeName = Request.QueryString["EmployeeName"].ToString();
                }

                #endregion
                ArrayList theAllCategory = TargetCategory.GetAllCategory();
                KDTreeNode rNode = new KDTreeNode();

                //用来获取根目录
                rNode.Text = HRResource.GetResource("所有指标项分配方案", "009019028123");
                // "frmright" names the frame that the root's link opens in; category nodes use the
                // same frame.
                rNode.Target = "frmright";
                rNode.NavigateUrl = "../Public/EmpWelcome.aspx";
                // NodeData tells the root ("NonCategoryNode") apart from category nodes
                // ("CategoryNode").
                rNode.NodeData = "NonCategoryNode";
                kdtreeview.Nodes.Add(rNode);

                // If the category list is null, only the root node is shown.
                if (theAllCategory != null)
                {
                    for (int i = 0; i < theAllCategory.Count; i++)
                    {
                        TargetCategory theCategory = (TargetCategory)theAllCategory[i];
                        KDTreeNode childNode = new KDTreeNode();
                        childNode.ID = theCategory.Category_ID.ToString();
                        childNode.Target = "frmright";
                        // Example: with no EM_ID given, the link ends
                        // "&EM_ID=00000000-0000-0000-0000-000000000000&EmployeeName=". The name is
                        // URL-encoded because it may hold spaces or non-ASCII text. The Guid is
                        // not encoded because its text is only hex digits and hyphens.
                        childNode.NavigateUrl = this._url + childNode.ID + "&EM_ID=" + this.EM_ID + "&EmployeeName=" + Server.UrlEncode(this.EmployeeName);
                        childNode.NodeData = "CategoryNode";
                        childNode.Text = theCategory.CategoryName;
                        rNode.Nodes.Add(childNode);
                    }
                }
            }
        }

        #endregion

        #region 方法处理

        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load during Init, so the handler is in place before
        /// the Load event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {

            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region 代码隐藏生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
    #endregion
}
