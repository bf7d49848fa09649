/*
 * Builds a tree of organizational units to pick from. Each node's NodeData holds the name, ID,
 * code and category joined by '~'. On the first request, Page_Load picks the roots: either the
 * unit named by the CompanyCode query value, or, for the base framework, the units in the current
 * user's permission ranges, with departments replaced by their companies. Each root is added by a
 * BuiltTreeNode method, which passes the unit's SubUnitsDT and order code to a recursive
 * InitTreeViewSubNode method. The HaveCode variants drop team rows and so never descend through a
 * team. No tree is built on postbacks.
 */
#region Using directives

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Microsoft.Web.UI.WebControls;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
using TreeView = Microsoft.Web.UI.WebControls.TreeView;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class OrgUnitTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        /// <summary>
        /// Filled only on the first request; every root chosen in Page_Load is added at its top
        /// level.
        /// </summary>
        protected TreeView treeveiw;
        /// <summary>
        /// Framework ID from the frameworkid query value; set only when no CompanyCode is given,
        /// and compared with the team and base framework IDs to choose how roots are picked.
        /// </summary>
        protected Guid m_fid;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(OrgUnitTree));
            // Replaces the field's built-in default with the localized caption on every request,
            // postbacks included.
            RootName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元选择", "009019030294");
            if (!IsPostBack)
            {
                // An Expires of 0 makes the response stale at once, so the browser asks for a
                // fresh tree each time.
                Response.Expires = 0;
                // A non-empty CompanyCode takes precedence over frameworkid; the code is looked up
                // in the base framework, and that unit becomes the only root, with teams left out.
                if (Request.QueryString["CompanyCode"] != null && Request.QueryString["CompanyCode"] != "")
                {
                    string comporg = Request.QueryString["CompanyCode"];
                    OrganizationalUnit comOrg = OrganizationalUnit.GetOrganizationalUnit(Framework.BaseFramework.ID, comporg);
                    BuiltTreeNodeHaveCode(treeveiw, comOrg);
                }
                else
                {
                    // Throws when frameworkid is missing or is not a GUID, since new Guid accepts
                    // neither null nor a malformed string.
                    m_fid = new System.Guid(Request.QueryString["frameworkid"]);
                    string userName = WebUtils.GetCurrentUserName();
                    User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

                    // With the team framework no root is added here; a missing root unit also
                    // skips the ExpandLevel step below.
                    if (m_fid == Framework.TeamFramework.ID)
                    {
                        if (Framework.TeamFramework.RootUnit == null)
                        {
                            return;
                        }
                    }
                    else if (m_fid == Framework.BaseFramework.ID)
                    {
                        // Each returned range string is used below as a unit code within the base
                        // framework.
                        string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A"));
                        // Companies already added as roots, so several permitted departments of
                        // one company give a single root; e.g. two departments of company X add X
                        // once.
                        CompanyCollection comps = new CompanyCollection();
                        foreach (string range in ranges)
                        {
                            OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(m_fid, range);

                            if (ou.Category == OrganizationalUnitCategory.Department)
                            {
                                Department d = (Department)ou;
                                Company c = d.Company;
                                if (comps.IndexOf(c) == -1)
                                {
                                    comps.Add(c);
                                    BuiltTreeNodeHaveCode(treeveiw, c);
                                }
                            }
                            else if (ou.Category == OrganizationalUnitCategory.Company)
                            {
                                // A company range is built with teams included and ends the loop,
                                // so later ranges are ignored; roots added by earlier ranges stay.
                                BuiltTreeNode(treeveiw, ou);
                                break;
                            }
                            else
                            {
                                // Any other category becomes its own root without teams; it is not
                                // recorded in comps, so a repeated range adds it again.
                                BuiltTreeNodeHaveCode(treeveiw, ou);
                            }
                        }
                    }
                }
                // Setting ExpandLevel can throw; any exception is swallowed so the page still
                // loads with whatever nodes were built.
                try
                {
                    treeveiw.ExpandLevel = 3;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Its NodeData has four fields, including the category, like the other builders.
        /// </summary>
        private void BuiltTreeNode(TreeView tv, OrganizationalUnit rootunit)
        {
            String name = rootunit.Name; //名称
            Guid id = rootunit.ID; //id
            TreeNode tn = new TreeNode();
            tn.ID = id.ToString();
            tn.Text = name;
            tn.NodeData = name + "~" + id.ToString() + "~" + rootunit.Code + "~" + ((int)rootunit.Category).ToString();

            tv.Nodes.Add(tn);

            //构建下级公司
            InitTreeViewSubNode(tn, rootunit.SubUnitsDT, rootunit.OrderCode);
        }

        /// <summary>
        /// Builds the same root node as the single-argument overload, but takes children from the
        /// given datatable instead of the unit's SubUnitsDT, with teams included.
        /// </summary>
        private void BuiltTreeNode(TreeView tv, DataTable datatable, OrganizationalUnit rootunit)
        {
            Guid id;
            String name;
            String code;

            TreeNode tn = new TreeNode();
            id = rootunit.ID;
            name = rootunit.Name;
            code = rootunit.Code;

            tn.ID = id.ToString();
            tn.Text = name;
            tn.NodeData = name + "~" + id.ToString() + "~" + code + "~" + ((int)rootunit.Category).ToString();

            tv.Nodes.Add(tn);
            InitTreeViewSubNode(tn, datatable, rootunit.OrderCode);
        }
        /// <summary>
        /// 构建树控件
        /// </summary>
        /// <param name="datatable">部门属性信息</param>
        private void InitTreeViewSubNode(TreeNode treenode, DataTable datatable, string code)
        {
            TreeNode tn;
            Guid id;
            string name;
            string ocode;
            string ncode;
            Byte category;
            string ncompcode;
            // Finds the direct children of the node whose order code is code by scanning every
            // row: a row is a child when its OrderCode minus its last five characters equals code.
            // E.g. code "00001" matches "0000100003" but not "000010000300002", which is matched
            // one level down. Each match is added and searched again with its own OrderCode, so
            // the whole table is rescanned for every node.
            foreach (DataRow dr in datatable.Rows)
            {
                id = (Guid)dr["ID"];
                name = (String)dr["Name"];
                ncompcode = (String)dr["Code"];
                ocode = (String)dr["OrderCode"];
                // Categoryid must be stored as a byte, and ID, Name, Code and OrderCode must be
                // non-null, or these unboxing casts throw.
                category = (Byte)dr["Categoryid"];

                // Order codes of five characters or fewer have no parent segment and are never
                // attached here.
                if (ocode.Length > 5)
                {
                    ncode = ocode.Remove(ocode.Length - 5, 5);

                    if (ncode == code)
                    {
                        tn = new TreeNode();
                        tn.ID = id.ToString();
                        tn.Text = name;

                        // Same four-field layout as the root nodes, with the raw category byte as
                        // the last field.
                        tn.NodeData = name + "~" + id.ToString() + "~" + ncompcode + "~" + category.ToString();
                        treenode.Nodes.Add(tn);
                        InitTreeViewSubNode(tn, datatable, ocode);
                    }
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
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtn1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        /// <summary>
        /// Replaced by the localized text in every Page_Load.
        /// </summary>
        protected string RootName = "组织单元选择";

        public OrgUnitTree()
        {
        }
        /// <summary>
        /// Like BuiltTreeNode, but with teams left out.
        /// </summary>
        private void BuiltTreeNodeHaveCode(TreeView tv, OrganizationalUnit rootunit)
        {
            String name = rootunit.Name; //名称
            Guid id = rootunit.ID; //id
            TreeNode tn = new TreeNode();
            tn.ID = id.ToString();
            tn.Text = name;
            tn.NodeData = name + "~" + id.ToString() + "~" + rootunit.Code + "~" + ((int)rootunit.Category).ToString();

            // The root is attached even when it is itself a team; only the rows below it are
            // filtered.
            tv.Nodes.Add(tn);

            //构建下级公司
            InitTreeViewSubNodeHaveCode(tn, rootunit.SubUnitsDT, rootunit.OrderCode);
        }
        private void InitTreeViewSubNodeHaveCode(TreeNode treenode, DataTable datatable, string code)
        {
            TreeNode tn;
            Guid id;
            string name;
            string ocode;
            string ncode;
            Byte category;
            string ncompcode;
            foreach (DataRow dr in datatable.Rows)
            {
                id = (Guid)dr["ID"];
                name = (String)dr["Name"];
                ncompcode = (String)dr["Code"];
                ocode = (String)dr["OrderCode"];
                category = (Byte)dr["Categoryid"];

                // Team rows are skipped before the parent test, so any unit whose only path runs
                // through a team is left out as well.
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

                            tn.NodeData = name + "~" + id.ToString() + "~" + ncompcode + "~" + category.ToString();
                            treenode.Nodes.Add(tn);
                            InitTreeViewSubNodeHaveCode(tn, datatable, ocode);
                        }
                    }
                }
            }
        }
    }
}
