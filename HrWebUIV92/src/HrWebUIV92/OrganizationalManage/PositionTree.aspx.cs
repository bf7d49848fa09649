/*
 * Builds a tree of organizational units with each unit's positions hung beneath it, for a pop-up
 * picker. The starting units come from a company code in the query string, or else from the
 * current user's permission ranges. Sub-units are attached by matching order-code prefixes, and
 * positions are attached by following parent-position links within each unit. Node data differs by
 * kind: "Position,name,id" for positions, "name~id~code" for sub-units, and "false" or
 * "false~~code" for roots. An empty tree ends in an alert and the window closing.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Microsoft.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;
    using Kingdee.ERP.HRMS.Common;

    public class PositionTree : KDBasePage
    {
        
        
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Microsoft.Web.UI.WebControls.TreeView treeveiw;
        protected string RootName = "树型目录";	
		protected System.Web.UI.WebControls.Literal ltscript;
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionTree));
            RootName = HRResource.GetResource("树型目录", "009019030816");
           
            // Makes the response expire at once, so the browser fetches a fresh tree rather than a
            // cached one.
            Response.Expires=0;
            if(!IsPostBack)
            {                
                if(Request.QueryString["CompanyCode"] != null &&  Request.QueryString["CompanyCode"] != "")
                {
                    string code=Request.QueryString["CompanyCode"];
                    OrganizationalUnit ou=OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.ID,code);
                    BuiltTreeNodeHaveCode(this.treeveiw,ou);
                }
                else
                {
                    string username = WebUtils.GetCurrentUserName();
                    User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
                    string permission = Request.QueryString["permission"];
                    string[] arr;
                    if(permission == "" || permission == null)
                    {
                        // Without an explicit permission ID, this session flag picks which of two
                        // permission objects supplies the ranges; a missing flag counts as true.
                        if(Session["IsFromRenShiGuanLiPosition"] == null || Session["IsFromRenShiGuanLiPosition"].ToString().ToLower()== "true")
                        {
                            //组织结构权限               
                            arr=WebUtils.GetUserPermissionRanges(new Guid("ce990c5c-0939-4c44-9942-1bc7bfbc6f70")); 
                        }
                        else
                        {
                            //分配结构权限，与组织结构权限区别设置
                            arr=WebUtils.GetUserPermissionRanges(new Guid("5456cd48-9639-453e-8dbd-edc7bae00294")); 
                        }
                    }
                    else
                    {
                        // A permission value that is not a valid GUID makes the Guid constructor
                        // throw.
                        arr=WebUtils.GetUserPermissionRanges(new Guid(permission));   
                    }                  
                    // Tracks the companies already drawn, so several permitted departments of one
                    // company yield a single company tree.
                    CompanyCollection cc=new CompanyCollection();
                    foreach(string s in arr)
                    {
                        OrganizationalUnit ou=OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.ID,s);
                        // Each range code is resolved to a unit and drawn by kind. A department is
                        // replaced by its whole company, and any other non-company unit is drawn
                        // as its own subtree. A company is drawn with BuiltTreeNode and ends the
                        // loop, so later ranges are ignored.
                        if(ou.Category == OrganizationalUnitCategory.department)
                        {
                            Department dep=(Department)ou;
                            Company com=dep.Company;
                            if(cc.IndexOf(com)==-1)
                            {
                                cc.Add(com);
                                BuiltTreeNodeHaveCode(this.treeveiw,com);
                            }                    
                        }
                        else if (ou.Category == OrganizationalUnitCategory.company)
                        {
                            BuiltTreeNode(this.treeveiw, ou);
                            break;
                        }
                        else
                        {
                            BuiltTreeNodeHaveCode(this.treeveiw,ou);    
                        }
                    }  
                }

                try
                {
                    // Opens the tree three levels deep and turns off its view state; any exception
                    // from these two settings is swallowed.
                    this.treeveiw.ExpandLevel = 3;
                    this.treeveiw.EnableViewState = false;
                }
                catch
                { }

                // A unit whose positions table is empty adds no node, so an empty tree means no
                // reached unit had positions. The rendered script then alerts and closes the
                // window.
                if(this.treeveiw.Nodes.Count == 0)
                {
                    string showMsg = "alert('" + HRResource.GetResource("没有职位，请确认是否有足够权限", "009019030818") + "');window.close();";
                    ltscript.Text = showMsg;
                }
                else
                {
                    ltscript.Text = "";
                }
            }
            else
            {
                // Clears the script on postback so the alert-and-close script is not emitted
                // again.
                this.ltscript.Text = "";    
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
            this.imgBtn1.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtn2.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        /// <summary>
        /// 增加职位树
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="dt"></param>
        /// <param name="psprid"></param>
        /// <param name="unitid"></param>
        private void AddSubPositoin(TreeNode tn, DataTable dt,Guid psprid,Guid unitid)
        {
            // Recursively attaches every position in unitid whose ParentID equals psprid; a null
            // ParentID reads as Guid.Empty. Each match becomes the parent for the next call, so a
            // chain A→B→C in one unit yields nested nodes A, B, C. The whole table is scanned at
            // every level.
            for(int i=0; i<dt.Rows.Count; i++)
            {
                DataRow mydr=dt.Rows[i];  
                Guid parentid;
                if (  mydr["ParentID"]==System.DBNull.Value)
                {
                    parentid=System.Guid.Empty;
                }
                else
                {
                    parentid=(Guid)mydr["ParentID"];
                }
                Guid proid=(Guid)mydr["unitid"];

                if(parentid==psprid && unitid==proid)
                {                    
                    TreeNode tn1 = new TreeNode();
                    tn1 = new TreeNode();	
                    string name=(string)mydr["Name"];
                    Guid id=(Guid)(mydr["ID"]);
                    tn1.Text = name;
                    tn1.NodeData = "Position" + "," + name + "," + id.ToString();
                    ((TreeBase)tn1).ImageUrl = "../images/icon-contact.gif";
                    tn.Nodes.Add(tn1);
                    AddSubPositoin(tn1,dt, id,unitid);                   
                }
            }       
        }

        /// <summary>
        /// 生成职位树
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="unitid"></param>
        private void BuiltPositionTreeNode(TreeNode tn,DataTable dt,Guid unitid)
        {
            for(int i=0; i<dt.Rows.Count; i++)
            {       
                DataRow mydr=dt.Rows[i];            
                Guid proid=(Guid)mydr["unitid"];
                if(proid==unitid)
                {
                    // A position is top-level in this unit unless another row of the same unit has
                    // its ParentID as its ID. So a position with no parent, or with a parent in
                    // another unit, starts a branch here. If B's parent A is in this unit, B is
                    // skipped here and added under A by AddSubPositoin.
                    bool top=true;
                    foreach(DataRow pr in dt.Rows)
                    {
                        if(mydr["ParentID"]!=System.DBNull.Value && (Guid)pr["ID"]==(Guid)mydr["ParentID"] && (Guid)pr["unitid"]==unitid)
                            top=false;
                    }
                    if(!top)
                        continue;
                    TreeNode tn2= new TreeNode();
                    string name=(string)mydr["Name"];
                    Guid id=(Guid)(mydr["ID"]);
                    tn2.Text = name;
                    tn2.NodeData = "Position" + "," + name + "," + id.ToString();
                    ((TreeBase)tn2).ImageUrl = "../images/icon-contact.gif";
                    tn.Nodes.Add(tn2);
                    AddSubPositoin(tn2,dt ,id,unitid);
                }                
            }
        }

        /// <summary>
        /// 生成树节点一般直接递归就创建了，增加了要在单位下面显示职位树
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="rootunit"></param>
        private void BuiltTreeNode(Microsoft.Web.UI.WebControls.TreeView tv, OrganizationalUnit rootunit)
        {
            //职位所在的所有单位                
            DataTable dt = rootunit.UnitAllPositionsDT;            
            // With no rows the unit adds no node, not even its name, so units without positions
            // never show.
            if(dt.Rows.Count == 0)
                return;

            Guid rootid=rootunit.ID;
            TreeNode tn=new TreeNode();
            tn.Text = rootunit.Name;
            // Root NodeData here is just "false", unlike the "false~~code" form set by
            // BuiltTreeNodeHaveCode.
            tn.NodeData="false";
            BuiltPositionTreeNode(tn,dt,rootid);
            tv.Nodes.Add(tn);
            InitTreeViewSubNode(tn,rootunit.SubUnitsDT,rootunit.OrderCode,dt);
        }
        /// <summary>
        /// 初始化树结点，递归初始化操作。
        /// </summary>
        /// <param name="treenode"></param>
        /// <param name="datatable"></param>
        /// <param name="code"></param>
        /// <param name="psdt"></param>
        private void InitTreeViewSubNode(TreeNode treenode,DataTable datatable,string code,DataTable psdt)
        {
            foreach (DataRow dr in datatable.Rows)
            {
                Guid id=(Guid)dr["ID"];
                string name=(string)dr["Name"];
                string unitcode=(string)dr["Code"];
                string nodecode=(string)dr["OrderCode"];
                // OrderCode grows by five characters per level, so dropping the last five gives
                // the parent's code: "0000100003" has parent "00001". Codes of five characters or
                // fewer have no parent code and are skipped.
                if( nodecode.Length<=5 )
                    continue;
                string parentcode = nodecode.Remove(nodecode.Length - 5 , 5);             
                // Only direct children of the node whose order code is code match. The recursion
                // passes the child's own order code, so rows whose parent never matched are never
                // reached. The whole table is rescanned for every node.
                if(parentcode==code)
                {
                    TreeNode tmpnode = new TreeNode();
                    tmpnode.ID = id.ToString();
                    tmpnode.Text = name;
                    tmpnode.NodeData=name+"~"+id.ToString()+"~"+unitcode;

                    // Positions are added to the new node before its sub-units are, so under each
                    // unit the positions come first.
                    BuiltPositionTreeNode(tmpnode,psdt,id);

                    treenode.Nodes.Add(tmpnode);
                    InitTreeViewSubNode(tmpnode,datatable,nodecode,psdt);
                }                
            }
        }
        /// <summary>
        /// 生成树节点一般直接递归就创建了，增加了要在单位下面显示职位树
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="rootunit"></param>
        private void BuiltTreeNodeHaveCode(Microsoft.Web.UI.WebControls.TreeView tv, OrganizationalUnit rootunit)
        {
            //职位所在的所有单位                
            DataTable dt = rootunit.UnitAllPositionsDT;
            if (dt.Rows.Count == 0)
                return;

            Guid rootid = rootunit.ID;
            TreeNode tn = new TreeNode();
            tn.Text = rootunit.Name;
            // Gives, for example, "false~~C001": the same three '~' fields as sub-unit nodes, with
            // an empty middle field where the ID would be.
            tn.NodeData = "false" + "~" + "~" + rootunit.Code;
            BuiltPositionTreeNode(tn, dt, rootid);
            tv.Nodes.Add(tn);
            InitTreeViewSubNodeHaveCode(tn, rootunit.SubUnitsDT, rootunit.OrderCode, dt);
        }
        /// <summary>
        /// 初始化树结点，递归初始化操作。
        /// </summary>
        /// <param name="treenode"></param>
        /// <param name="datatable"></param>
        /// <param name="code"></param>
        /// <param name="psdt"></param>
        private void InitTreeViewSubNodeHaveCode(TreeNode treenode, DataTable datatable, string code, DataTable psdt)
        {
            foreach (DataRow dr in datatable.Rows)
            {
                Guid id = (Guid)dr["ID"];
                string name = (string)dr["Name"];
                string unitcode = (string)dr["Code"];
                string nodecode = (string)dr["OrderCode"];
                byte CategoryID = (byte)dr["Categoryid"];
                // Unlike InitTreeViewSubNode, rows with Categoryid 2 are skipped, and with them
                // every unit beneath them, since descendants are only reached through their
                // parent's node.
                if (CategoryID == 2 || nodecode.Length <= 5)
                    continue;
                string parentcode = nodecode.Remove(nodecode.Length - 5, 5);
                if (parentcode == code)
                {
                    TreeNode tmpnode = new TreeNode();
                    tmpnode.ID = id.ToString();
                    tmpnode.Text = name;
                    tmpnode.NodeData = name + "~" + id.ToString() + "~" + unitcode;

                    BuiltPositionTreeNode(tmpnode, psdt, id);

                    treenode.Nodes.Add(tmpnode);
                    InitTreeViewSubNodeHaveCode(tmpnode, datatable, nodecode, psdt);
                }
            }
        }
    }
}
