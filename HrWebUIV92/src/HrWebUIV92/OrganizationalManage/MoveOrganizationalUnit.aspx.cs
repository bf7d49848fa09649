/*
 * Moves an organizational unit under a new parent chosen from a tree. The "msg" query string
 * carries the unit ID and a flag. With flag "1" the page first shows a yes/no prompt, and its
 * confirm button (btnSure) builds the tree; otherwise Page_Load builds the tree directly from the
 * user's permission ranges. Choosing a node posts back through changp, which validates the move,
 * asks for confirmation when the target already has a child with the same name, and otherwise
 * records, applies and syncs the move. The confirmation posts back to btnConfirm, which repeats
 * those steps using the IDs saved in the unitid and parentUnitid hidden fields. Results reach the
 * browser as script in ltscript and ltscript2 and as a value in hdSalarySyn.
 */
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 移动组织单元页面
    /// 2006-12-28
    /// </summary>
    public class MoveOrganizationalUnit : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Label lbDelMsg;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltscript2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl yesno;
        protected Microsoft.Web.UI.WebControls.TreeView treeveiw;
        protected Microsoft.Web.UI.WebControls.ToolbarButton m_toobbarb;
        protected System.Web.UI.HtmlControls.HtmlGenericControl showtree;
        protected System.Web.UI.WebControls.Literal winload;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden parentUnitid;
        protected System.Web.UI.WebControls.Label advanceMsg;
        protected System.Web.UI.WebControls.Button changp;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.WebControls.Button btnConfirm;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;

        /// <summary>
        /// Set from the query string on every request, postbacks included, because instance fields
        /// do not survive between requests.
        /// </summary>
        private Guid m_unitid;

        private int m_level;

        /// <summary>
        /// The moving unit's code. Tree rows whose code equals it are skipped, which also leaves
        /// out the unit's whole subtree, since recursion only descends through nodes that were
        /// added.
        /// </summary>
        private string m_code;

        /// <summary>
        /// Framework name of the moving unit, refreshed on every load.
        /// </summary>
        protected string m_orgName = "";

        /// <summary>
        /// Attaches Page_Init here; Page_Init then wires every other handler, including Load.
        /// </summary>
        public MoveOrganizationalUnit()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(MoveOrganizationalUnit));
            string tmpAdvanceMsg = Request.QueryString["msg"];
            // Expects "id~flag"; a missing msg, or one with no '~', fails here.
            string[] myMsg = tmpAdvanceMsg.Split('~');
            m_unitid = new Guid(myMsg[0]);
            OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            m_orgName = org.Framework.Name;
            // Cleared on every request, so it only carries a value when a move has completed on
            // this request.
            hdSalarySyn.Value = "";
            if (!IsPostBack)
            {
                // Flag "1" shows the yes/no panel instead of the tree; in that case btnSure_Click
                // builds the tree later.
                if (myMsg[1] == "1")
                {
                    // The client function's return value decides whether the cancel postback
                    // happens.
                    btnCancel.Attributes.Add("onclick", "return btnCancel_onClick();");
                    lbDelMsg.Text = HRResource.GetResource("该组织单元下已有同名单元，您确定要移动吗？", "009019030149");
                    yesno.Visible = true;
                    showtree.Visible = false;
                }
                else
                {
                    yesno.Visible = false;
                    showtree.Visible = true;
                    OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
                    m_code = ou.OrderCode;

                    string userName = WebUtils.GetCurrentUserName();
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

                    // Team framework units get no tree, and in this path only base framework units
                    // get one.
                    if (ou.Framework.ID != Framework.TeamFramework.ID)
                    {
                        if (ou.Framework.ID == Framework.BaseFramework.ID)
                        {
                            // Each range is a unit code, looked up under the moving unit's
                            // framework.
                            string[] treeRange = WebUtils.GetUserPermissionRanges(new Guid("55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A"));
                            CompanyCollection companies = new CompanyCollection();

                            foreach (string s in treeRange)
                            {
                                //在有权限查看的单元树中去掉当前单元
                                OrganizationalUnit orgUnit3 = OrganizationalUnit.GetOrganizationalUnit(ou.Framework.ID, s);

                                // Keeps the moving unit itself from being offered as a target.
                                if (m_code != ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit)orgUnit3).OrderCode)
                                {
                                    // A department range is replaced by its company. The companies
                                    // collection ensures a company is added only once when several
                                    // department ranges share it. Any other unit becomes a root of
                                    // its own.
                                    if (orgUnit3.Category == OrganizationalUnitCategory.Department)
                                    {
                                        Department dtOrgUnit3 = orgUnit3 as Department;
                                        if (companies.IndexOf(dtOrgUnit3.Company) == -1)
                                        {
                                            companies.Add(dtOrgUnit3.Company);
                                            BuiltTreeNodeDept(treeveiw, dtOrgUnit3.Company);
                                        }
                                    }
                                    else
                                    {
                                        BuiltTreeNode(treeveiw, orgUnit3);
                                    }
                                }
                            }
                        }
                    }

                    // Shows the tree expanded two levels deep.
                    treeveiw.ExpandLevel = 2;
                }
            }
        }
        /// <summary>
        /// 用实体来建一级节点（如：集团）
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="rootunit"></param>
        private void BuiltTreeNode(Microsoft.Web.UI.WebControls.TreeView tv, OrganizationalUnit rootunit)
        {
            //获得根节点
            string rootname = rootunit.Name;
            // Builds one root node and its descendants from the unit's SubUnitsDT, matching
            // children by Code; NodeData holds the name, ID and code joined by '~'.
            Guid rootID = rootunit.ID;
            Microsoft.Web.UI.WebControls.TreeNode Rootnode = new Microsoft.Web.UI.WebControls.TreeNode();
            Rootnode.ID = rootID.ToString();
            Rootnode.Text = rootname;
            Rootnode.NodeData= rootname + "~" + rootID.ToString() + "~" + rootunit.Code;
            tv.Nodes.Add(Rootnode);
            //建立子节点
            InitTreeViewSubNode(Rootnode, rootunit.SubUnitsDT, rootunit.Code);
        }

        /// <summary>
        /// 用datatable建二级节点
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="datatable"></param>
        private void BuiltTreeNode(Microsoft.Web.UI.WebControls.TreeView tv, DataTable datatable, OrganizationalUnit rootunit)
        {
            Guid rootID = rootunit.ID;//获得根节点
            string rootname = rootunit.Name;
            string rootcode = rootunit.Code;
            Microsoft.Web.UI.WebControls.TreeNode Rootnode = new Microsoft.Web.UI.WebControls.TreeNode();
            Rootnode.ID = rootID.ToString();
            Rootnode.Text = rootname;
            tv.Nodes.Add(Rootnode);

            //建立子节点
            InitTreeViewSubNode(Rootnode, datatable, rootcode);
        }

        /// <summary>
        /// 建立子节点
        /// </summary>
        /// <param name="treenode"></param>
        /// <param name="datatable"></param>
        private void InitTreeViewSubNode(Microsoft.Web.UI.WebControls.TreeNode treenode, DataTable datatable, string code)
        {

            // Finds the children of treenode by scanning every row for codes whose parent code
            // equals code, where the parent code is the row's code minus its last five characters,
            // then recurses with the child's code. Example: with code "00001", a row coded
            // "0000100003" becomes a child, and its own children are rows whose shortened code is
            // "0000100003". Each level rescans the whole table.
            Microsoft.Web.UI.WebControls.TreeNode subnode;//子节点
            Guid nodeid;
            string nodename;
            string sunorgcode;
            string orgcode;//下级节点机构码

            foreach (DataRow dr in datatable.Rows)
            {
                nodeid = (Guid)dr["ID"];
                nodename = (string)dr["Name"];
                sunorgcode = (string)dr["Code"];

                //当前需移动组织单元机构码
                if (m_code != sunorgcode)
                {
                    // Codes of five characters or fewer are never children; the guard also keeps
                    // Remove from being called with a negative start index.
                    if (sunorgcode.Length > 5)
                    {
                        //获取下级节点机构码
                        orgcode = sunorgcode.Remove(sunorgcode.Length - 5, 5);
                        if (orgcode == code)
                        {
                            subnode = new Microsoft.Web.UI.WebControls.TreeNode();//子节点
                            subnode.ID = nodeid.ToString();
                            subnode.Text = nodename;
                            treenode.Nodes.Add(subnode);

                            InitTreeViewSubNode(subnode, datatable, sunorgcode);
                        }
                    }
                }
            }

        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Invoked through the Page.Init subscription made in the constructor.
        /// </summary>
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
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.changp.Click +=new EventHandler(changp_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.btnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.btnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }

        #endregion

        private void changp_Click(object sender, EventArgs e)
        {
            bool hasSameName = false;
            string OrgUnitMsg = "";

            // The selected node's ID is the target parent for the move.
            string nodeindex = treeveiw.SelectedNodeIndex;
            Microsoft.Web.UI.WebControls.TreeNode chosennode;//当前选中的节点
            chosennode = treeveiw.GetNodeFromIndex(nodeindex);
            Guid gid = new Guid(chosennode.ID);

            // Both IDs are saved in hidden fields so btnConfirm_Click can repeat the move after
            // the client confirmation posts back.
            unitid.Value = m_unitid.ToString();
            parentUnitid.Value = gid.ToString();
            try
            {
                //判断下：如果移动单元为部门,而移动到的目标父单元为集团时alert提示,并返回.
                OrganizationalUnit ouparent = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
                // Despite the names, ouparent is the unit being moved and oumoving is the selected
                // target. A department may not go under a framework unit; in that case the script
                // alerts, sets m_dictReturn to null and closes the window.
                OrganizationalUnit oumoving = OrganizationalUnit.GetOrganizationalUnit(gid);
                if (ouparent.Category == OrganizationalUnitCategory.Department && oumoving.Category == OrganizationalUnitCategory.Framework)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 部门不能移动到集团下面！  ", "009019030156") + "'); m_dictReturn=null;window.close();";
                    return;
                }

                // Compares the moving unit's name with each existing child of the target; the
                // first match stops the scan.
                OrganizationalUnitCollection ouc = oumoving.NextUnits;
                foreach (OrganizationalUnit ou in ouc)
                {
                    if (ou.Name == ouparent.Name)
                    {
                        hasSameName = true;
                        OrgUnitMsg = ouparent.Name;
                        break;
                    }


                }

                if (hasSameName)
                {
                    // Only the unit name is escaped, backslashes before quotes, for the
                    // single-quoted confirm literal. The if governs the __doPostBack line appended
                    // next: confirming posts back to btnConfirm, and cancelling leaves the dialog
                    // open.
                    ltscript2.Text = "if(confirm('" + HRResource.GetResource("该组织单元下已设有", "009019030157") + OrgUnitMsg.Replace("\\", "\\\\").Replace("'", "\\'") + HRResource.GetResource("，您确定要移动吗？ ", "009019029460") + "'))" + "\n";
                    ltscript2.Text += "__doPostBack('btnConfirm','');";

                }
                else
                {
                    //移动之前验证该单元是否已存在（外协部分传来的机构码在薪酬中是否已经存在） 2013-7-26
                    DataTable dt = OrganizationalUnit.ExistK3UnitCode(ouparent.K3UnitCode, oumoving.K3UnitCode);
                    // Any returned rows are units whose code clashes; their names are joined with
                    // ';' and passed to the error page.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string existedOrgs = "";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            existedOrgs = existedOrgs + dt.Rows[i]["Name"].ToString() + ";";
                        }
                        string erroMsg = Server.UrlEncode(HRResource.GetResource("移动组织单元失败！", "009019030160"));
                        string desc = Server.UrlEncode(HRResource.GetResource("组织架构码与以下组织单元有重复：", "009019030158") + "\r\n" + existedOrgs);
                        // The message and the description are URL-encoded separately and joined
                        // with '~' in ErrMsg.
                        string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + erroMsg + "~" + desc;
                        // Redirect with false does not end the response, so the return is what
                        // stops the move.
                        Response.Redirect(url, false);
                        return;
                    }

                    //记录日志
                    OrgUnitRecoder recorder = new OrgUnitRecoder();
                    // Move receives the moving unit and the target before ChangeParent runs, and
                    // Record is called only after it.
                    recorder.OperatorID = WebUtils.CurrentUser.ID;
                    recorder.Move(ouparent, oumoving);
                    OrganizationalUnit.ChangeParent(m_unitid, gid);
                    recorder.Record();
                    
                    //触发薪酬接口
                    string res = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~2");
                    // The salary call's reply is split on '|', and its second segment on '~'; the
                    // second part goes into hdSalarySyn. Example: a reply "a~0|b~1" yields "1". A
                    // reply with fewer parts throws, and the catch rethrows it.
                    string[] arrLowerLevel = res.Split(new Char[] { '|' });
                    string[] isOrNotExit = arrLowerLevel[1].Split(new Char[] { '~' });
                    hdSalarySyn.Value = isOrNotExit[1];
                    ltscript.Text = "m_dictReturn=true;window.close();";

                }

            }
            catch (Exception ex)
            {
                // Rethrows as a new Exception that keeps only the original message.
                throw new Exception(ex.Message);                	
            }
            
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="toBeChanged"></param>
        /// <param name="parent"></param>
        private void ChangeRecord(OrganizationalUnit toBeChanged, OrganizationalUnit parent)
        {
            OrgUnitRecoder recorder = new OrgUnitRecoder();
            recorder.OperatorID = WebUtils.CurrentUser.ID;
            recorder.Move(toBeChanged, parent);
            recorder.Record();
        }

        private void btnConfirm_Click(object sender, System.EventArgs e)
        {

            // Reads the IDs saved by changp_Click. Here ouparent is the target and oumoving the
            // unit being moved, the reverse of changp_Click, yet both handlers pass (moving unit,
            // target) to ExistK3UnitCode and Move.
            Guid positionid = new Guid(unitid.Value);
            Guid parentPositionid = new Guid(parentUnitid.Value);
            try
            {

                //移动之前验证该单元是否已存在（外协部分传来的机构码在薪酬中是否已经存在） 2013-7-26
                OrganizationalUnit ouparent = OrganizationalUnit.GetOrganizationalUnit(parentPositionid);
                OrganizationalUnit oumoving = OrganizationalUnit.GetOrganizationalUnit(positionid);
                DataTable dt = OrganizationalUnit.ExistK3UnitCode(oumoving.K3UnitCode, ouparent.K3UnitCode);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string existedOrgs = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        existedOrgs = existedOrgs + dt.Rows[i]["Name"].ToString() + ";";
                    }
                    string erroMsg = Server.UrlEncode(HRResource.GetResource("移动组织单元失败！", "009019030160"));
                    string desc = Server.UrlEncode(HRResource.GetResource("组织架构码与以下组织单元有重复：", "009019030158") + "\r\n" + existedOrgs);
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + erroMsg + "~" + desc;
                    Response.Redirect(url, false);
                    return;
                }

                //记录日志
                OrgUnitRecoder recorder = new OrgUnitRecoder();
                recorder.OperatorID = WebUtils.CurrentUser.ID;
                recorder.Move(oumoving, ouparent);
                OrganizationalUnit.ChangeParent(positionid, parentPositionid);
                recorder.Record();

                //触发薪酬接口
                string res = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + positionid.ToString() + "|OperationType~2");
                string[] arrLowerLevel = res.Split(new Char[] { '|' });
                string[] isOrNotExit = arrLowerLevel[1].Split(new Char[] { '~' });
                hdSalarySyn.Value = isOrNotExit[1];

                ltscript.Text = "m_dictReturn=true;window.close();";

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        private void BuiltTreeNodeDept(Microsoft.Web.UI.WebControls.TreeView tv, OrganizationalUnit rootunit)
        {
            //获得根节点
            string rootname = rootunit.Name;
            // Works like BuiltTreeNode, but children are matched by OrderCode through
            // InitTreeViewSubNodeDept; it is used for the companies of department ranges.
            Guid rootID = rootunit.ID;
            Microsoft.Web.UI.WebControls.TreeNode Rootnode = new Microsoft.Web.UI.WebControls.TreeNode();
            Rootnode.ID = rootID.ToString();
            Rootnode.Text = rootname;
            Rootnode.NodeData= rootname + "~" + rootID.ToString() + "~" + rootunit.Code;
            tv.Nodes.Add(Rootnode);
            //建立子节点
            InitTreeViewSubNodeDept(Rootnode, rootunit.SubUnitsDT, rootunit.OrderCode);

        }


        /// <summary>
        /// 建立子节点
        /// </summary>
        /// <param name="treenode"></param>
        /// <param name="datatable"></param>
        private void InitTreeViewSubNodeDept(Microsoft.Web.UI.WebControls.TreeNode treenode, DataTable datatable, string code)
        {

            // Like InitTreeViewSubNode, but matches on OrderCode and skips rows whose Categoryid
            // is 2, which also leaves out everything below those rows.
            Microsoft.Web.UI.WebControls.TreeNode subnode;//子节点
            Guid nodeid;
            string nodename;
            string sunorgcode;
            byte category;
            string orgcode;//下级节点机构码

            foreach (DataRow dr in datatable.Rows)
            {
                nodeid = (Guid)dr["ID"];
                nodename = (string)dr["Name"];
                sunorgcode = (string)dr["OrderCode"];
               
                // Categoryid must be stored as a byte; any other type makes this cast throw.
                category = (byte)dr["Categoryid"];
                


                if (category != 2)
                {
                    //当前需移动组织单元机构码
                    if (m_code != sunorgcode)
                    {
                        if (sunorgcode.Length > 5)
                        {
                            //获取下级节点机构码
                            orgcode = sunorgcode.Remove(sunorgcode.Length - 5, 5);
                            if (orgcode == code)
                            {
                                subnode = new Microsoft.Web.UI.WebControls.TreeNode();//子节点
                                subnode.ID = nodeid.ToString();
                                subnode.Text = nodename;
                                treenode.Nodes.Add(subnode);

                                InitTreeViewSubNodeDept(subnode, datatable, sunorgcode);
                            }
                        }
                    }
                }
            }

        }

        private void btnSure_Click(object sender, System.EventArgs e)
        {
            // Resizes the dialog for the tree view before it is shown.
            ltscript.Text = "window.dialogWidth='258px';window.dialogHeight='385px';window.dialogLeft='250px';window.dialogTop='130px';";

            yesno.Visible = false;
            showtree.Visible = true;
            OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
            // Here m_code comes from Code, while the first-load path uses OrderCode.
            m_code = ou.Code;

            string userName = WebUtils.GetCurrentUserName();
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userName);

            if (ou.Framework.ID != Framework.TeamFramework.ID)
            {
                string[] treeRange = WebUtils.GetUserPermissionRanges(new Guid("55B31ED1-7D0F-4C49-B2B8-49C709BB2F4A"));

                // Unlike Page_Load, every range is added, only the team framework is excluded, and
                // a department range adds its company through BuiltTreeNode each time it appears.
                foreach (string s in treeRange)
                {
                    OrganizationalUnit orgUnit3 = OrganizationalUnit.GetOrganizationalUnit(ou.Framework.ID, s);

                    if (orgUnit3.Category == OrganizationalUnitCategory.Department)
                    {
                        Department dtOrgUnit3 = orgUnit3 as Department;
                        BuiltTreeNode(treeveiw, dtOrgUnit3.Company);
                    }
                    else
                    {
                        BuiltTreeNode(treeveiw, orgUnit3);
                    }
                }

            }

            // The expansion depth is m_level when below 5, and 4 otherwise.
            if (m_level < 5)
            {
                treeveiw.ExpandLevel = m_level;
            }
            else
            {
                treeveiw.ExpandLevel = 4;
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Clears any pending script, so nothing runs on the client after cancelling.
            ltscript.Text = "";
        }



    }
}
