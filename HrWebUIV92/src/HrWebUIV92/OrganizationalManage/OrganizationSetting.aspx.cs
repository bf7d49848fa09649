/*
 * Builds the organization tree page: the root business group and its descendants are loaded into a
 * TreeView whose nodes open the matching property page in the frmright frame. Parent-child links
 * come from OrderCode values, a child's code being its parent's code plus five characters. A
 * unitid in the query string selects a unit; while the tree is built its node index is recorded in
 * m_treeid, and afterwards the path to it is expanded and script opens its page and toolbar.
 * Without a root unit the user is sent to create a business group or to an error page.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using System;
    using System.Data;
    using Microsoft.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.WebUI;

    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;

    /// <summary>
    /// 组织架构菜单初始化.
    /// </summary>
    public class OrganizationSetting : KDBasePage
    {
        /// <summary>
        /// Compared against each unit id while the tree is built; it is set from the unitid query
        /// value in Page_Load before BuiltTreeNode runs, and that order matters.
        /// </summary>
        private Guid m_selectedunitid = Guid.Empty;	//由表格的「下级」点选进来的部门id
        /// <summary>
        /// Dotted node index such as "0.2.1" from GetNodeIndex; it stays empty when no node matches
        /// m_selectedunitid, which selects the default expansion path.
        /// </summary>
        private string m_treeid = string.Empty;		//选中的树节点的编号.
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Microsoft.Web.UI.WebControls.TreeView treeview;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string m_orgname;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(OrganizationSetting));//注入多语言资源

            this.MyBanner1.text = HRResource.GetResource("组织架构", "009019029425");
            // Expires = 0 marks the response as already expired, so the browser does not reuse a
            // cached copy of the tree.
            Response.Expires = 0;
            if (!this.IsPostBack)
            {
                //显示树形菜单
                string userName = WebUtils.GetCurrentUserName();
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);
                Framework baseFramework = Framework.BaseFramework;
                Guid frameworkID = Framework.BaseFramework.ID;
                // Without a root unit there is no tree to build: a system administrator is
                // redirected to create the business group, and anyone else goes to the error page
                // with the localized message URL-encoded into ErrorText.
                if (baseFramework.RootUnit == null)
                {
                    if (SysManager.GetAdminType(userName) == SysManagerType.SYSTEM_ADMINISTRATOR_USER)
                        this.Response.Redirect("CreateBusinessGroup.aspx");
                    else
                    {
                        string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                        //您没有足够的权限，必须是超级管理员才能新建集团！
                        url += Server.UrlEncode(HRResource.GetResource("您没有足够的权限，必须是超级管理员才能新建集团！", "009019030214"));
                        Response.Redirect(url);
                    }

                    return;
                }
                if (Request.QueryString["unitid"] != null)
                {
                    // A unitid that is not a GUID makes this constructor throw FormatException.
                    this.m_selectedunitid = new Guid(Request.QueryString["unitid"]);
                }
                OrganizationalUnit gp = OrganizationalUnit.GetBusinessGroup();
                // BuiltTreeNode fills m_treeid as a side effect, so the check below must come
                // after it.
                this.BuiltTreeNode(this.treeview, gp);
                if (m_treeid != string.Empty)
                {
                    this.ExpandNode(m_treeid);
                    // The unit is loaded again by id to choose the right-frame page and toolbar
                    // script for it.
                    this.initlbs(OrganizationalUnit.GetOrganizationalUnit(m_selectedunitid));
                }
                else
                {
                    try
                    {
                        // Without a selection the tree opens two levels deep; any exception from
                        // setting ExpandLevel is swallowed so the page still renders.
                        this.treeview.ExpandLevel = 2;
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Expands every ancestor of the node and the node itself by rebuilding each prefix of the
        /// dotted index: for "0.2.1" it expands "0", "0.2" and "0.2.1" in turn.
        /// </summary>
        private void ExpandNode(string tnid)
        {
            string[] ids = tnid.Split('.');
            int len = ids.Length;

            string temp = "";

            for (int i = 0; i < len; i++)
            {
                temp = temp + ids[i] + ".";

                // temp carries a trailing dot after each append, so it is trimmed before the
                // lookup.
                string temp2 = temp.Substring(0, temp.Length - 1);
                TreeNode t = this.treeview.GetNodeFromIndex(temp2);
                t.Expanded = true;
            }
            return;
        }

        /// <summary>
        /// Writes script that navigates the right frame to the unit's property page and shows the
        /// toolbar for its category; a category other than the three listed leaves ltscript
        /// unchanged.
        /// </summary>
        private void initlbs(OrganizationalUnit unit)
        {
            switch (unit.Category)
            {

                case OrganizationalUnitCategory.BusinessGroup:
                    ltscript.Text = "frmright.navigate('PropBusinessGroup.aspx?TableID=C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6&unitid=" + unit.ID + "');showgrouptoolbar();";
                    break;

                case OrganizationalUnitCategory.Company:
                    ltscript.Text = "frmright.navigate('PropCompany.aspx?TableID=F001F1DF-66BC-41B0-85D0-F49805E0F1CD&unitid=" + unit.ID + "');showcompanytoolbar();";
                    break;
                case OrganizationalUnitCategory.Department:
                    ltscript.Text = "frmright.navigate('PropDepartment.aspx?TableID=2CAABC99-56F9-47FA-AA23-734C5A350044&unitid=" + unit.ID + "');showdepttoolbar();";
                    break;
            }
        }

        /// <summary>
        /// Adds the root unit as a top-level node, then hangs its descendants under it from the
        /// root's SubUnitsDT rows; a category outside the three cases gets a node with text but no
        /// link.
        /// </summary>
        private void BuiltTreeNode(TreeView tv, OrganizationalUnit rootunit)
        {
            TreeNode tn = new TreeNode();
            System.Guid nodeid = rootunit.ID;

            tn.ID = nodeid.ToString();
            tn.Text = rootunit.Name;
            switch (rootunit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    tn.NavigateUrl = "PropBusinessGroup.aspx?TableID=C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "BusinessGroup";
                    break;
                case OrganizationalUnitCategory.Company:
                    tn.NavigateUrl = "PropCompany.aspx?TableID=F001F1DF-66BC-41B0-85D0-F49805E0F1CD&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "Company";
                    break;
                case OrganizationalUnitCategory.Department:
                    tn.NavigateUrl = "PropDepartment.aspx?TableID=2CAABC99-56F9-47FA-AA23-734C5A350044&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "Department";
                    break;
                default:
                    break;
            }

            tv.Nodes.Add(tn);
            // The root can itself be the selected unit, which gives m_treeid the root's index.
            if (this.m_selectedunitid.Equals(nodeid))
            {
                this.m_treeid = tn.GetNodeIndex();
            }
            this.InitTreeViewSubNode(tn, rootunit.SubUnitsDT, rootunit.OrderCode);
        }

        /// <summary>
        /// Recursively attaches every row whose OrderCode, minus its last five characters, equals
        /// code. For example, with code "00001" a row coded "0000100003" becomes a child, and its
        /// own code is then used to find rows such as "000010000300002". Each call scans the whole
        /// table, and rows with codes of five characters or fewer are never attached. Unlike the
        /// root switch, any category other than business group or company is linked as a
        /// department.
        /// </summary>
        private void InitTreeViewSubNode(TreeNode treenode, DataTable datatable, string code)
        {
            TreeNode tn;
            Guid id;
            string name, orderCode;
            byte category;
            foreach (DataRow row in datatable.Rows)
            {
                id = (Guid)row["ID"];
                name = (string)row["Name"];
                orderCode = (string)row["OrderCode"];
                // The casts assume the column types: ID is a Guid, Name and OrderCode are strings,
                // and Categoryid is a byte; a DBNull or any other type throws
                // InvalidCastException.
                category = (byte)row["Categoryid"];
                if (orderCode.Length > 5)
                {
                    string ordcode = orderCode.Remove(orderCode.Length - 5, 5);

                    if (ordcode == code)		//子节点.
                    {
                        tn = new TreeNode();
                        tn.ID = id.ToString();
                        tn.Text = name;
                        if (category == (byte)OrganizationalUnitCategory.BusinessGroup)
                        {
                            tn.NavigateUrl = "PropBusinessGroup.aspx?TableID=C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "BusinessGroup";
                        }
                        else if (category == (byte)OrganizationalUnitCategory.Company)
                        {
                            tn.NavigateUrl = "PropCompany.aspx?TableID=F001F1DF-66BC-41B0-85D0-F49805E0F1CD&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "Company";
                        }
                        else
                        {
                            tn.NavigateUrl = "PropDepartment.aspx?TableID=2CAABC99-56F9-47FA-AA23-734C5A350044&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "Department";
                        }
                        treenode.Nodes.Add(tn);
                        // The selected unit can sit at any depth, and the last matching node found
                        // sets m_treeid.
                        if (this.m_selectedunitid.Equals(id))
                        {
                            this.m_treeid = tn.GetNodeIndex();
                        }
                        this.InitTreeViewSubNode(tn, datatable, orderCode);
                    }
                }
            }
        }


        /// <summary>
        /// Same as BuiltTreeNode, except that descendants go through InitTreeViewSubNodeDepart,
        /// which leaves out company rows.
        /// </summary>
        private void BuiltTreeNodeDepart(TreeView tv, OrganizationalUnit rootunit)
        {
            TreeNode tn = new TreeNode();
            System.Guid nodeid = rootunit.ID;

            tn.ID = nodeid.ToString();
            tn.Text = rootunit.Name;
            switch (rootunit.Category)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    tn.NavigateUrl = "PropBusinessGroup.aspx?TableID=C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "BusinessGroup";
                    break;
                case OrganizationalUnitCategory.Company:
                    tn.NavigateUrl = "PropCompany.aspx?TableID=F001F1DF-66BC-41B0-85D0-F49805E0F1CD&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "Company";
                    break;
                case OrganizationalUnitCategory.Department:
                    tn.NavigateUrl = "PropDepartment.aspx?TableID=2CAABC99-56F9-47FA-AA23-734C5A350044&unitid=" + nodeid.ToString();
                    tn.Target = "frmright";
                    tn.NodeData = "Department";
                    break;
                default:
                    break;
            }

            tv.Nodes.Add(tn);
            if (this.m_selectedunitid.Equals(nodeid))
            {
                this.m_treeid = tn.GetNodeIndex();
            }
            InitTreeViewSubNodeDepart(tn, rootunit.SubUnitsDT, rootunit.OrderCode);
        }

        private void InitTreeViewSubNodeDepart(TreeNode treenode, DataTable datatable, string code)
        {
            TreeNode tn;
            Guid id;
            string name, orderCode;
            byte category;
            foreach (DataRow row in datatable.Rows)
            {
                id = (Guid)row["ID"];
                name = (string)row["Name"];
                orderCode = (string)row["OrderCode"];
                category = (byte)row["Categoryid"];
                // Company rows are skipped, and their whole subtrees with them, since descendants
                // are only reached by recursing from their parent.
                if (category != (byte)OrganizationalUnitCategory.Company && orderCode.Length > 5)
                {
                    string ordcode = orderCode.Remove(orderCode.Length - 5, 5);

                    if (ordcode == code)		//子节点.
                    {
                        tn = new TreeNode();
                        tn.ID = id.ToString();
                        tn.Text = name;
                        if (category == (byte)OrganizationalUnitCategory.BusinessGroup)
                        {
                            tn.NavigateUrl = "PropBusinessGroup.aspx?TableID=C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "BusinessGroup";
                        }
                        else if (category == (byte)OrganizationalUnitCategory.Company)
                        {
                            tn.NavigateUrl = "PropCompany.aspx?TableID=F001F1DF-66BC-41B0-85D0-F49805E0F1CD&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "Company";
                        }
                        else
                        {
                            tn.NavigateUrl = "PropDepartment.aspx?TableID=2CAABC99-56F9-47FA-AA23-734C5A350044&unitid=" + id.ToString();
                            tn.Target = "frmright";
                            tn.NodeData = "Department";
                        }
                        treenode.Nodes.Add(tn);
                        if (this.m_selectedunitid.Equals(id))
                        {
                            this.m_treeid = tn.GetNodeIndex();
                        }
                        this.InitTreeViewSubNodeDepart(tn, datatable, orderCode);
                    }
                }
            }
        }
        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
