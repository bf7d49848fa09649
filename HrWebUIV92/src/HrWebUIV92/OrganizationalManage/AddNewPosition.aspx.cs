/*
 * Builds a tree of organizational units and their positions, limited to the current user's
 * permission ranges, for choosing or adding a position. Each range code loads a unit; a department
 * is replaced by its company and built through the Dept variants, which skip subunits of category
 * 2. Unit nodes open ShowNoPersonPosition.aspx and position nodes open PropPosition.aspx, both in
 * the frmright frame. Subunits are found by code: a child's code is its parent's code plus five
 * characters. Positions nest under one another by ParentID within the same unit. When a psid is
 * passed, the node index of that position is recorded while the tree is built and then used to
 * expand and select it.
 */
#region	Using References

using System;
using System.Data;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem ;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem ;
using Kingdee.ERP.HRMS.BusinessFacade.Operation;
using Kingdee.HR.Base;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;


#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class AddNewPosition : KDBasePage
    {

        /// <summary>
        /// Position to highlight, parsed from psid before the tree is built, because the builders
        /// compare each new position node against it; Guid.Empty matches no row id read from the
        /// tables.
        /// </summary>
        Guid m_selectedpsid=Guid.Empty;
        /// <summary>
        /// Index path of the highlighted node, set by the builders when they create it; it stays
        /// empty if the position is not in the tree.
        /// </summary>
        string m_treeid=string.Empty;

        #region 控件
        protected Microsoft.Web.UI.WebControls.TreeView treeveiw;
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion

        #region 页面数据
        protected string m_orgname;
        protected Guid m_pdid;
        #endregion

        #region 页面初始化和加载
        private void Page_Load(object sender, System.EventArgs e)
        {            
			base.PrepareResources(typeof(AddNewPosition));
            if (!IsPostBack)
            {
                //完善组织管理的初处理服务
                Framework theframework = Framework.BaseFramework;
                m_orgname = theframework.Name ;

                if (Request.QueryString["psid"]!=null)
                {
                    // A malformed psid makes new Guid throw before any tree is built.
                    m_selectedpsid =new Guid ( Request.QueryString["psid"]);
                    ltscript.Text ="frmright.navigate('PropPosition.aspx?pid="+ Request.QueryString["psid"] +"');";
                }

                string theusrname = WebUtils.GetCurrentUserName();
                User theuser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(theusrname);
                //获取用户权限范围.
                string[] p = WebUtils.GetUserPermissionRanges(new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70"));
                // Every range code adds its own root, so two departments of the same company each
                // add that company's tree.
                foreach(string pid in p)
                {
                    OrganizationalUnit u = OrganizationalUnit.GetOrganizationalUnit(Framework.BaseFramework.ID, pid);
                    // A department in range is shown through its company, with the company as the
                    // root.
                    if (u.Category == OrganizationalUnitCategory.Department)
                    {
                        Department dept = (Department)u;
                     
                        //岗位管理调整为公司单元
                        BuiltTreeNodeDept(treeveiw, dept.Company);                                          

                    }
                    else
                    {
                        BuiltTreeNode(treeveiw,u); 
                    }

                }
                     
                // Three levels open by default. When the selected node was found, the depth
                // becomes its segment count; for example, index "0.2.1" gives an expand level of 3
                // before the node is selected.
                treeveiw.ExpandLevel = 3;
                if (m_treeid!=string.Empty)
                {
                    treeveiw.ExpandLevel=m_treeid.Split('.').Length;
                    treeveiw.SelectedNodeIndex = m_treeid;
                }
            }
        }
        #endregion

       
        /// <summary>
        /// Recursively adds the positions whose parent is psprid and whose unit is unitid under tn.
        /// Every level scans the whole table, so each position appears only under its parent. A
        /// null ParentID is read as Guid.Empty and therefore never matches a real parent id.
        /// </summary>
        private void AddSubPositoin(Microsoft.Web.UI.WebControls.TreeNode tn, DataTable dt, Guid psprid,Guid unitid)
        {
            for ( int i = 0 ; i < dt.Rows.Count; i++)
            {
                DataRow theposition = dt.Rows[i];
                //兼职职位，转为主职岗位进行调出或降级调整时，该职位挂到原职位ParentID下
                Guid pid;
                if ( theposition["ParentID"]==DBNull.Value)
                {
                    pid=Guid.Empty;
                }
                else
                {
                    pid=(Guid)theposition["ParentID"];
                }
                //添加判断部门相同
                Guid  dprtid=(Guid) theposition["unitid"];
                if ( pid == psprid  && unitid==dprtid  )
                {
                    TreeNode subnode = new TreeNode();
                    string _name=(string)theposition["Name"];
                    Guid theid = (Guid)theposition["ID"];
                    subnode.Text = _name;
                    subnode.ID = theid.ToString();
                    subnode.NodeData="Position";
                    subnode.NavigateUrl = "PropPosition.aspx?pid="+theid.ToString();
                    subnode.Target ="frmright";
                    subnode.ImageUrl = "../images/icon-contact.gif";
                    tn.Nodes.Add(subnode);
                    // Records the node index of the highlighted position once its node is in the
                    // tree.
                    if (m_selectedpsid==theid)
                    {
                        m_treeid = subnode.GetNodeIndex();
                    }
                    AddSubPositoin(subnode,dt,theid,unitid);
                }
            }
        }

        /// <summary>
		/// 创建加载岗位树.
		/// </summary>
        private void BuiltPositionTreeNode(TreeNode tn,DataTable dt,Guid unitid)
        {
           
            // Each post of the unit whose superior is not in the unit is a top position; the others
            // appear under it through ParentID.
            for ( int i = 0 ; i < dt.Rows.Count; i++)
            {
                DataRow theposition = dt.Rows[i];
                // Rows of other units are skipped, so one table of positions can serve every unit
                // in the tree.
                Guid unitid2 = (Guid)theposition["unitid"];
                if (unitid2 == unitid)
                {
                    bool top = true;
                    foreach (DataRow pr in dt.Rows)
                    {
                        // The row is not a top position only when its parent row exists in this
                        // table within the same unit; with a null ParentID, or a superior in
                        // another unit, it becomes a top node here.
                        if (theposition["ParentID"] != System.DBNull.Value && (Guid)pr["ID"] == (Guid)theposition["ParentID"] && (Guid)pr["unitid"] == unitid)
                            top = false;
                    }
                    if (!top)
                        continue;
                    TreeNode tn2 =new TreeNode();
                    string _name=(string)theposition["Name"];
                    Guid theid = (Guid)theposition["ID"]; 
                    tn2.Text = _name;
                    tn2.ID = theid.ToString();
                    tn2.NodeData="Position";
                    tn2.Target="frmright";
                    tn2.NavigateUrl = "PropPosition.aspx?pid="+theid.ToString();
                    tn2.ImageUrl = "../images/icon-contact.gif"; 
                    tn.Nodes.Add(tn2);
                    if (theid == m_selectedpsid)
                    {
                        m_treeid = tn2.GetNodeIndex();
                    }
                    AddSubPositoin(tn2,dt,theid,unitid);
				}
            }
            
        }

        #region 加载组织岗位树

        /// <summary>
        ///  构建加载组织树.
        /// </summary>
        private void BuiltTreeNode(Microsoft.Web.UI.WebControls.TreeView tv,OrganizationalUnit rootunit)
        {
          

            //增加倒挂岗位
            DataTable allpositiondt = rootunit.UnitAllPositionsDT;
          
            //始终加上倒挂岗位的父节点ID
            Guid curUnitID=rootunit.ID ;
            // Root node for the unit; its link lists the unit's positions that have no staff.
            TreeNode tn =new TreeNode();			
            tn.ID = curUnitID.ToString(); 
            tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid="+curUnitID.ToString();
            tn.Target="frmright"; 
            //根节点
            tn.Text = rootunit.Name;
            tv.Nodes.Add(tn);
            //部门下面的岗位
            BuiltPositionTreeNode(tn,rootunit.UnitAllPositionsDT,curUnitID);
            //添加根节点下面的逻辑结构（子公司下的部门).
            InitTreeViewSubNode(tn,rootunit.SubUnitsDT,rootunit.Code,allpositiondt);
        }


        /// <summary>
        /// 加载逻辑组织下属节点.
        /// </summary>
        private void InitTreeViewSubNode(TreeNode treenode,DataTable datatable,string code,DataTable psdt)
        {
            TreeNode tnode;            
            // Scans the whole subunit table at every level and attaches only the direct children
            // of the unit with the given code.
            foreach(DataRow ds in datatable.Rows)
            {
                Guid _id = (Guid)ds["ID"];
                string _name=(string)ds["Name"];
                string stcode= (string)ds["Code"];
                // Codes of five characters or fewer are never attached. Dropping the last five
                // characters gives the parent code; for example, "AAAAABBBBB" yields "AAAAA", so
                // that unit becomes a child of unit "AAAAA".
                if (stcode.Length>5)
                {
                    string pcode = stcode.Remove(stcode.Length-5,5);
                    if (pcode==code)
                    {
                        tnode = new TreeNode();
                        tnode.ID = _id.ToString();
                        tnode.Text = _name;
                        tnode.Target="frmright";
                        tnode.NavigateUrl = "ShowNoPersonPosition.aspx?unitid="+_id.ToString();
                        treenode.Nodes.Add(tnode);	
                        // Positions of each subunit are taken from the root unit's position table,
                        // so they appear only if that table holds them.
                        BuiltPositionTreeNode(tnode,psdt,_id);
                        InitTreeViewSubNode(tnode,datatable,stcode,psdt);                        
                    }
                }
                
            }
            
        }

                /// <summary>
        ///  构建加载组织树.
        /// </summary>
        private void BuiltTreeNodeDept(Microsoft.Web.UI.WebControls.TreeView tv,OrganizationalUnit rootunit)
        {
          

            //增加倒挂岗位
            DataTable allpositiondt = rootunit.UnitAllPositionsDT;
          
            //始终加上倒挂岗位的父节点ID
            Guid curUnitID=rootunit.ID ;
            TreeNode tn =new TreeNode();			
            tn.ID = curUnitID.ToString(); 
            tn.NavigateUrl = "ShowNoPersonPosition.aspx?unitid="+curUnitID.ToString();
            tn.Target="frmright"; 
            //根节点
            tn.Text = rootunit.Name;
            tv.Nodes.Add(tn);
            //部门下面的岗位
            BuiltPositionTreeNode(tn,rootunit.UnitAllPositionsDT,curUnitID);
            //添加根节点下面的逻辑结构（子公司下的部门).
            InitTreeViewSubNodeDept(tn,rootunit.SubUnitsDT,rootunit.Code,allpositiondt);
        }


        /// <summary>
        /// 加载逻辑组织下属节点.
        /// </summary>

        private void InitTreeViewSubNodeDept(TreeNode treenode,DataTable datatable,string code,DataTable psdt)
        {
            TreeNode tnode;            
            foreach (DataRow ds in datatable.Rows)
            {
                Guid _id            = (Guid)ds["ID"];
                string _name        = (string)ds["Name"];
                string stcode       = (string)ds["Code"];
                // The category column must hold a byte value or the cast throws.
                byte categoryID     = (byte)ds["Categoryid"];
                // A unit of category 2 is skipped together with all its descendants, since the
                // recursion never passes through it.
                if (categoryID != 2 &&
                    stcode.Length > 5)
                {
                    string pcode = stcode.Remove(stcode.Length - 5, 5);
                    if (pcode == code)
                    {
                        tnode = new TreeNode();
                        tnode.ID = _id.ToString();
                        tnode.Text = _name;
                        tnode.Target = "frmright";
                        tnode.NavigateUrl = "ShowNoPersonPosition.aspx?unitid=" + _id.ToString();
                        treenode.Nodes.Add(tnode);
                        BuiltPositionTreeNode(tnode, psdt, _id);
                        InitTreeViewSubNodeDept(tnode, datatable, stcode, psdt);
                    }
                }
                
            }
            
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Page_Load is attached here, before base.OnInit, so it runs on every request.
        /// </summary>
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
            this. Load     += new System.EventHandler(this.Page_Load);
        }
		#endregion

    }
}
