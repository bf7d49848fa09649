/*
 * Shows the business group's position structure as a tree. Organizational units nest by order
 * code, and each unit lists its positions, with subordinates under their superiors. Unit nodes
 * open ShowNoPersonPosition.aspx and position nodes open PropPosition.aspx in the frmright frame.
 * On the first request Page_Load reads an optional psid. While the tree is built, the builders
 * record that position's node index in m_treeid, and ExpandNode then opens the path down to it;
 * otherwise three levels are expanded. The Dept variants skip team units.
 */
#region Using directives

using Microsoft.Web.UI.WebControls;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionSetting : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Position to preselect; Guid.Empty when psid is absent. Not kept across requests.
        /// </summary>
        private Guid m_selectedpsid = Guid.Empty;
        /// <summary>
        /// Dot-separated index of the selected position's node, filled while the tree is built;
        /// stays empty when psid is absent or no matching position is added.
        /// </summary>
        private String m_treeid = String.Empty;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected TreeView treeveiw;
        protected Literal ltscript;
        /// <summary>
        /// Base framework name, set only on the first request.
        /// </summary>
        protected string m_orgname;
        protected Guid m_pdid;

        public PositionSetting()
        {
            // Hooks Init from the constructor so InitializeComponent, and with it the Load
            // handler, is wired before Load fires.
            Page.Init += new System.EventHandler(Page_Init);
        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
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

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PositionSetting));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位设置", "009019029376");


            if (!IsPostBack)
            {
                Framework rootunit = Framework.BaseFramework;
                m_orgname = rootunit.Name;

                if (Request.QueryString["psid"] != null)
                {

                    // Must be set before BuiltTreeNode, which compares each position ID with it; a
                    // malformed psid makes new Guid throw.
                    m_selectedpsid = new Guid(Request.QueryString["psid"]);
                    ltscript.Text = "frmright.navigate('PropPosition.aspx?pid=" + Request.QueryString["psid"] + "');";
                }

                // With no business group the page returns with an empty tree and no expansion.
                OrganizationalUnit rootUnit = OrganizationalUnit.GetBusinessGroup();
                if (rootUnit == null)
                {
                    return;
                }

                BuiltTreeNode(treeveiw, rootUnit);
                // m_treeid is only known once the tree is built, so expansion must come after
                // BuiltTreeNode.
                if (m_treeid != string.Empty)
                {
                    ExpandNode(m_treeid);
                }
                else
                {
                    // Any exception from setting ExpandLevel is swallowed.
                    try
                    {
                        treeveiw.ExpandLevel = 3;
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void ExpandNode(string tnid)
        {
            // Expands each ancestor prefix of the index and the node itself; e.g. "0.2.1" expands
            // "0", then "0.2", then "0.2.1".
            string[] nodes = tnid.Split('.');
            int level = nodes.Length;
            string s = "";
            for (int i = 0; i < level; i++)
            {
                s = s + nodes[i] + ".";
                // Drops the trailing dot added above to form the prefix.
                string nid = s.Substring(0, s.Length - 1);
                Microsoft.Web.UI.WebControls.TreeNode tn = treeveiw.GetNodeFromIndex(nid);
                tn.Expanded = true;
            }
        }

        /// <summary>
        /// Adds under tn each position in dt whose ParentID is psprid and whose unitid is unitid,
        /// then recurses with that position as the new parent. A subordinate in another unit is
        /// therefore not placed here; it becomes a top post of its own unit.
        /// </summary>
        private void AddSubPositoin(TreeNode tn, DataTable dt, Guid psprid, Guid unitid)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                Guid pid;
                // A null ParentID is treated as Guid.Empty, so passing Guid.Empty as psprid would
                // select posts with no superior.
                if (dr["ParentID"] == DBNull.Value)
                {
                    pid = Guid.Empty;
                }
                else
                {
                    pid = (Guid)dr["ParentID"];
                }

                Guid sunitid = (Guid)dr["unitid"];

                if (pid == psprid && unitid == sunitid)
                {
                    TreeNode sn = new TreeNode();
                    string name = (String)dr["Name"];
                    Guid id = (Guid)dr["ID"];
                    sn.Text = name;
                    sn.ID = id.ToString();
                    sn.NodeData = "Position";
                    sn.NavigateUrl = "PropPosition.aspx?pid=" + id.ToString();
                    sn.Target = "frmright";
                    sn.ImageUrl = "../images/icon-contact-dl.gif";
                    tn.Nodes.Add(sn);
                    // Recorded right after the node is attached, when its ancestors are already in
                    // the tree, so the index runs from the root.
                    if (m_selectedpsid == id)
                    {
                        m_treeid = sn.GetNodeIndex();
                    }

                    AddSubPositoin(sn, dt, id, unitid);
                }
            }
        }

        /// <summary>
        /// Adds each post of unitid whose superior is not in the unit, and hangs that post's
        /// subordinate posts under it.
        /// </summary>
        private void BuiltPositionTreeNode(TreeNode tn, DataTable dt, Guid unitid)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                Guid sunitid = (Guid)dr["unitid"];
                if (sunitid == unitid)
                {
                    // A post counts as top unless some row in the same unit is its superior; this
                    // inner scan makes the method quadratic in the table size. E.g. A (unit U, no
                    // parent), B (U, parent A), C (V, parent A): for U only A is top and B is
                    // added under it; for V, C is top.
                    bool top = true;
                    foreach (DataRow pr in dt.Rows)
                    {
                        if (dr["ParentID"] != DBNull.Value && (Guid)pr["ID"] == (Guid)dr["ParentID"] && (Guid)pr["unitid"] == unitid)
                            top = false;
                    }
                    if (!top)
                        continue;
                    TreeNode sn = new TreeNode();
                    string name = (String)dr["Name"];
                    Guid id = (Guid)dr["ID"];

                    sn.Text = name;
                    sn.ID = id.ToString();
                    sn.NodeData = "Position";
                    sn.Target = "frmright";
                    sn.NavigateUrl = "PropPosition.aspx?pid=" + id.ToString();
                    sn.ImageUrl = "../images/icon-contact-dl.gif";
                    tn.Nodes.Add(sn);
                    if (id == m_selectedpsid)
                    {
                        m_treeid = sn.GetNodeIndex();
                    }

                    AddSubPositoin(sn, dt, id, unitid);
                }
            }
        }

        /// <summary>
        /// Unit nodes carry no NodeData, unlike position nodes, which carry "Position".
        /// </summary>
        private void BuiltTreeNode(TreeView tv, Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit rootunit)
        {
            DataTable dt = rootunit.UnitAllPositionsDT;
            Guid rootid = rootunit.ID;
            TreeNode tn = new TreeNode();
            tn.ID = rootid.ToString();
            tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid="+rootid.ToString() ;
            tn.Target = "frmright";
            tn.Text = rootunit.Name;


            tv.Nodes.Add(tn);

            // The root's own positions are added before its sub-units, so under each unit the
            // positions come first.
            BuiltPositionTreeNode(tn, rootunit.UnitAllPositionsDT, rootid);
            // The whole tree is built from the positions table taken from the root unit and from
            // the root's SubUnitsDT; children are found by the root's order code, as deeper levels are.
            InitTreeViewSubNode(tn, rootunit.SubUnitsDT, rootunit.OrderCode, dt);
        }
        private void InitTreeViewSubNode(TreeNode treenode, DataTable datatable, String code, DataTable psdt)
        {
            TreeNode tn;
            Guid id;
            String name;
            String ocode;
            String ncode;
            foreach (DataRow dr in datatable.Rows)
            {
                id = (Guid)dr["ID"];
                name = (String)dr["Name"];
                ocode = (String)dr["OrderCode"];

                // Same parent rule as the other builders: OrderCode minus its last five characters
                // must equal code, and codes of five characters or fewer are skipped.
                if (ocode.Length > 5)
                {
                    ncode = ocode.Remove(ocode.Length - 5, 5);

                    if (ncode == code)
                    {
                        tn = new TreeNode();
                        tn.ID = id.ToString();
                        tn.Text = name;
                        tn.Target = "frmright";
                        tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid=" + id.ToString();
                        treenode.Nodes.Add(tn);

                        // Each unit node is attached before its positions and sub-units, so
                        // indexes recorded below include it.
                        BuiltPositionTreeNode(tn, psdt, id);
                        InitTreeViewSubNode(tn, datatable, ocode, psdt);
                    }
                }
            }
        }
        private void BuiltTreeNodeDept(TreeView tv, Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit rootunit)
        {
            DataTable dt = rootunit.UnitAllPositionsDT;
            Guid rootid = rootunit.ID;
            TreeNode tn = new TreeNode();
            tn.ID = rootid.ToString();
            tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid=" + rootid.ToString();
            tn.Target = "frmright";
            tn.Text = rootunit.Name;


            tv.Nodes.Add(tn);

            BuiltPositionTreeNode(tn, rootunit.UnitAllPositionsDT, rootid);
            // Unlike BuiltTreeNode, the first level is matched against the root's Code rather than
            // its OrderCode; deeper levels pass each child's OrderCode.
            InitTreeViewSubNodeDept(tn, rootunit.SubUnitsDT, rootunit.Code, dt);
        }

        private void InitTreeViewSubNodeDept(TreeNode treenode, DataTable datatable, String code, DataTable psdt)
        {
            TreeNode tn;
            Guid id;
            String name;
            String ocode;
            String ncode;
            byte category;
            foreach (DataRow dr in datatable.Rows)
            {
                id = (Guid)dr["ID"];
                name = (String)dr["Name"];
                ocode = (String)dr["OrderCode"];
                category = (byte)dr["Categoryid"];

                // Team rows are skipped before the parent test, so their sub-units and positions
                // are left out too.
                if (category != (byte)OrganizationalUnitCategory.Team)
                {
                    if (ocode.Length > 5)
                    {
                        ncode = ocode.Remove(ocode.Length - 5, 5);

                        if (ncode == code)
                        {
                            tn = new TreeNode();
                            tn.ID = id.ToString();
                            tn.Text = name;
                            tn.Target = "frmright";
                            tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid=" + id.ToString();
                            treenode.Nodes.Add(tn);

                            BuiltPositionTreeNode(tn, psdt, id);
                            InitTreeViewSubNodeDept(tn, datatable, ocode, psdt);
                        }
                    }
                }
            }
        }
    }
}
