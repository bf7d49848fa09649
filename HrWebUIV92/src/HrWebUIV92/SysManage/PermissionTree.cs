/*
 * Shows the permission tree for one owner and saves the checked permissions back. The query value
 * Type selects the owner kind: "1" for a permission group, "2" for a position and "3" for a user.
 * Page_Load checks OwnerId and Type on every request and loads the owner's current rights into
 * m_ownedPermissionData. On the first request InitTreeView builds the checkbox tree from a
 * DataTable and writes the owned IDs into hdSeletedItems. On postback lkbUpdate_Click reads the
 * comma-separated selection from hdUserSelectedItems and dispatches to GroupUpdate, PositionUpdate
 * or CCUserRightUpdate, each of which ends by emitting a script that closes the window.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common; 
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.K3.HR.Common.Log;

namespace HrWebUIV92.SysManage
{
    public class PermissionTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Microsoft.Web.UI.WebControls.TreeView treeView;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUserSelectedItems;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeletedItems;
        protected System.Web.UI.WebControls.LinkButton lkbUpdate;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Rights the owner holds, loaded on every request; InitTreeView turns their IDs into the
        /// initial selection list.
        /// </summary>
        private System.Collections.ArrayList m_ownedPermissionData;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PermissionTree));


            // Written on every request; WindowClose extends this same script with window.close()
            // after a successful update.
            ltscript.Text = "m_dictReturn = true;";
            // Both OwnerId and Type must be present, and a missing one throws. An OwnerId that is
            // not a GUID makes the Guid constructor throw.
            if (Request["OwnerId"] != null && Request["OwnerId"] != String.Empty)
            {
                string type;
                if (Request["Type"] != null && Request["Type"] != String.Empty)
                {
                    type = Request["Type"];
                }
                else
                {
                    throw new Exception(HRResource.GetResource("Type 为空！","009019028333"));
                }

                Guid ownerID = new Guid(Request["OwnerId"]);

                //权限组
                if (type == "1")
                {
                    RightGroup rg = new RightGroup(ownerID);
                    m_ownedPermissionData = rg.Rights();
                }
                    //职位
                else if (type == "2")
                {
                    m_ownedPermissionData = Right.GetAllRights(ownerID);
                }
                    //用户
                else if (type == "3")
                {
                    m_ownedPermissionData = Right.GetCCUserRights(ownerID);
                }
            }
            else
            {
                throw new Exception(HRResource.GetResource("OwnerId 为空!", "009019028332"));
            }

            if (!IsPostBack)
            {
                this.treeView.ImageUrl = "../images/folder.gif";
                this.treeView.ExpandedImageUrl = "../images/folderopen.gif";

                // The tree images and the client check handler are set only on the first request,
                // together with building the tree.
                this.treeView.Attributes.Add("oncheck", "return f_OnTreeViewCheck(this);");

                InitTreeView();
            }
        }

        private void lkbUpdate_Click(object sender, System.EventArgs e)
        {
            string type;
            if (Request["Type"] != null && Request["Type"] != String.Empty)
            {
                type = Request["Type"];
            }
            else
            {
                throw new Exception("Type 为空！");
            }

            //权限组
            if (type == "1")
            {
                GroupUpdate();
            }
                //职位
            else if (type == "2")
            {
                PositionUpdate();
            }
                //用户
            else if (type == "3")
            {
                CCUserRightUpdate();
            }
        }

        /// <summary>
        /// Adds the selected rights first, then removes the group's rights that are absent from the
        /// selection, logs the change and closes the window.
        /// </summary>
        private void GroupUpdate()
        {
            Guid ownerID = new Guid(Request["OwnerId"]);
            RightGroup rightGroup = new RightGroup(ownerID);

            String[] myArray;

            //发送数据为空
            bool isEmpty;
            // An empty hidden field still splits into one empty string, so isEmpty, not the array
            // length, decides whether SetRights is called at all.
            if (hdUserSelectedItems.Value == null || hdUserSelectedItems.Value == String.Empty)
            {
                isEmpty = true;
            }
            else
            {
                isEmpty = false;
            }

            myArray = hdUserSelectedItems.Value.Split(',');

            // 先增后删，以避免触发器不成功
            if (!isEmpty)
            {
                // 设置权限
                rightGroup.SetRights(myArray);
            }

            //去除数据库中存在而前台选择中不存在的记录
            string allStr = "";
            Guid myguid;
            bool isfind;

            // Re-reads the group's rights after SetRights, so rights just added are found in the
            // selection and kept. Example: selection "A,B" with group rights A, B and C leaves
            // allStr as "C".
            foreach (Right right in rightGroup.Rights())
            {
                isfind = false;
                for (int i = 0; i < myArray.Length; i++)
                {
                    // Empty entries are skipped, so with an empty selection no right matches and
                    // every right of the group is collected for removal.
                    if (myArray[i] != "")
                    {
                        myguid = new Guid(myArray[i]);
                        if (myguid == right.ID)
                        {
                            isfind = true;
                            break;
                        }
                    }
                }
                if (!isfind)
                {
                    if (allStr == "")
                        allStr = right.ID.ToString();
                    else
                        allStr = allStr + "," + right.ID.ToString();

                }
            }

            // When every right was selected, allStr is empty and the array passed to DeleteRight
            // holds a single empty string.
            String[] myArray1 = allStr.Split(',');
            rightGroup.DeleteRight(myArray1);
            //日志
            LogProxy.Info("HRC00077",
                string.Format(HRResource.GetResource("权限组权限修改：{0}", "009019054787"), rightGroup.Name));

            // 退出
            WindowClose();

        }

        /// <summary>
        /// Passes the full selection to Right.SetRight for the position, or an empty array when
        /// nothing is selected. A log entry is written only when a userid is supplied in the
        /// request.
        /// </summary>
        private void PositionUpdate()
        {
            Guid positionID = new Guid(Request["OwnerId"]);

            String[] myArray;
            if (hdUserSelectedItems.Value == null || hdUserSelectedItems.Value == String.Empty)
            {
                myArray = new string[0];
            }
            else
            {
                myArray = hdUserSelectedItems.Value.Split(',');
            }

            Right.SetRight(positionID, myArray);
            //日志
            if (Request["userid"] != null)
            {
                // The log entry names the user's account, the employee name linked to that user
                // and the position name.
                Guid userid = new Guid(Request["userid"]);
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userid);
                string employeeName = Employee.GetNameByUserID(userid);
                Position position = new Position(positionID);
                LogProxy.Info("HRC00077",
                    string.Format(HRResource.GetResource("用户权限设置：{0}({1}，{2})", "009019054783"),
                        user.Account, employeeName, position.Name));
            }

            // 退出
            WindowClose();
        }

        /// <summary>
        /// Follows the same flow as PositionUpdate but for a user's rights, and writes no log
        /// entry.
        /// </summary>
        private void CCUserRightUpdate()
        {

            Guid userID = new Guid(Request["OwnerId"]);

            String[] myArray;
            if (hdUserSelectedItems.Value == null || hdUserSelectedItems.Value == String.Empty)
            {
                myArray = new string[0];
            }
            else
            {
                myArray = hdUserSelectedItems.Value.Split(',');
            }

            Right.SetCCUserRight(userID, myArray);

            // 退出
            WindowClose();

        }

        /// <summary>
        /// Builds the root node, then picks the source table and node builder from Type and OwnerId
        /// and attaches the top-level nodes with checkboxes. Finally it writes the owned rights
        /// into hdSeletedItems.
        /// </summary>
        private void InitTreeView()
        {
            DataTable dataTable = new System.Data.DataTable();

            ////根节点
            Microsoft.Web.UI.WebControls.TreeNode rootNode;
            rootNode = new Microsoft.Web.UI.WebControls.TreeNode();
            rootNode.Text = HRResource.GetResource("所有权限", "009019028334");
            rootNode.Expanded = true;
            this.treeView.Nodes.Add(rootNode);

            DataRow[] rows;
            // -1 is used when GroupClass is absent; a non-numeric value makes int.Parse throw.
            int groupClass = -1;

            if (Request["GroupClass"] != null && Request["GroupClass"] != String.Empty)
            {
                groupClass = int.Parse(Request["GroupClass"]);
            }
            if (Request["Type"].ToString() == "1")
            {
                // A group whose OwnerId matches either of these two IDs, compared in upper case,
                // gets its tree from the administrator list through GetTreeNodesOfAdministrator.
                // Every other group gets the list for groupClass.
                if (Request["OwnerId"].ToString().ToUpper() == "B17AE4A3-132E-440D-AB57-24104CBB6615" || Request["OwnerId"].ToString().ToUpper() == "371B2B86-53DE-41CA-B4AE-36D976EADDFC")
                {
                    dataTable = Right.GetStaticPermissionListOfAdministrtor();

                    rows = dataTable.Select("TreeLevel = 1", "Sequence");
                    Microsoft.Web.UI.WebControls.TreeNode[] nodes = GetTreeNodesOfAdministrator(rows, dataTable);
                    foreach (Microsoft.Web.UI.WebControls.TreeNode node in nodes)
                    {
                        node.CheckBox = true;
                        rootNode.Nodes.Add(node);
                    }
                }
                else
                {
                    dataTable = Right.GetPermissionListData(groupClass);

                    // Only the top-level rows are filtered by the name prefix and ordered by
                    // Sequence. Child rows found through ParentId are not filtered.
                    rows = dataTable.Select("(TreeLevel = 1) AND (Name Not Like '工作流权限%')", "Sequence");
                    Microsoft.Web.UI.WebControls.TreeNode[] nodes = GetTreeNodes(rows, dataTable);
                    foreach (Microsoft.Web.UI.WebControls.TreeNode node in nodes)
                    {
                        node.CheckBox = true;
                        rootNode.Nodes.Add(node);
                    }
                }
            }
            else
            {
                if (Request["Type"].ToString() == "3")
                {
                    // Type "3" uses the full user-rights list; any other Type, including "2", uses
                    // the list for groupClass.
                    dataTable = Right.GetCCUserAllRights();
                    rows = dataTable.Select("(TreeLevel = 1) AND (Name Not Like '工作流权限%')", "Sequence");
                    Microsoft.Web.UI.WebControls.TreeNode[] nodes = GetTreeNodes(rows, dataTable);
                    foreach (Microsoft.Web.UI.WebControls.TreeNode node in nodes)
                    {
                        node.CheckBox = true;
                        rootNode.Nodes.Add(node);
                    }
                }
                else
                {
                    dataTable = Right.GetPermissionListData(groupClass);
                    rows = dataTable.Select("(TreeLevel = 1) AND (Name Not Like '工作流权限%')", "Sequence");
                    Microsoft.Web.UI.WebControls.TreeNode[] nodes = GetTreeNodes(rows, dataTable);
                    foreach (Microsoft.Web.UI.WebControls.TreeNode node in nodes)
                    {
                        node.CheckBox = true;
                        rootNode.Nodes.Add(node);
                    }
                }

            }
            // Joins the owned IDs with commas; for example, owned A and B give "A,B". On the first
            // request the hidden field starts empty, so no leading comma is written.
            foreach (Right tempRight in m_ownedPermissionData)
            {
                String nodeID;
                nodeID = tempRight.ID.ToString();
                if (hdSeletedItems.Value == null || hdSeletedItems.Value.Length == 0)
                {
                    hdSeletedItems.Value = nodeID;
                }
                else
                {
                    hdSeletedItems.Value = hdSeletedItems.Value + ",";
                    hdSeletedItems.Value = hdSeletedItems.Value + nodeID;
                }
            }
        }

        /// <summary>
        /// Recursively builds one node per row. The text comes from Name_CHT, Name_EN or Name
        /// according to the resource culture, and NodeData holds the row ID. The children are the
        /// rows whose ParentId equals that ID, and recursion stops at rows that have none.
        /// </summary>
        private Microsoft.Web.UI.WebControls.TreeNode[] GetTreeNodes(DataRow[] dataRows, DataTable dataTable)
        {
            Microsoft.Web.UI.WebControls.TreeNode[] nodes = new Microsoft.Web.UI.WebControls.TreeNode[dataRows.Length];
            for (int i = 0; i < dataRows.Length; i++)
            {
                String nodeID = dataRows[i]["ID"].ToString();
                nodes[i] = new Microsoft.Web.UI.WebControls.TreeNode();
                if (base.Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    nodes[i].Text = (String)dataRows[i]["Name_CHT"];
                }
                else if (base.Resources.Culture.Name.ToLower() == "en")
                {
                    nodes[i].Text =(String)dataRows[i]["Name_EN"];
                }
                else
                {
                    nodes[i].Text =(String)dataRows[i]["Name"];
                }
                

                nodes[i].Expanded = false;
                nodes[i].NodeData = nodeID;
                DataRow[] rows = dataTable.Select("ParentId = '" + nodeID + "'");
                Microsoft.Web.UI.WebControls.TreeNode[] childNodes;
                childNodes = GetTreeNodes(rows, dataTable);
                foreach (Microsoft.Web.UI.WebControls.TreeNode childNode in childNodes)
                {
                    // Child nodes get their checkbox here; the caller sets it on the top-level
                    // nodes it receives.
                    childNode.CheckBox = true;
                    nodes[i].Nodes.Add(childNode);
                }
            }
            return nodes;
        }

        /// <summary>
        /// Unlike GetTreeNodes, every top-level node receives as direct children all rows whose
        /// TreeLevel is not 1, ordered by Sequence. Each of those children is then expanded further
        /// through ParentId by GetTreeNodes. With two top-level rows, both get the same full set of
        /// lower rows.
        /// </summary>
        private Microsoft.Web.UI.WebControls.TreeNode[] GetTreeNodesOfAdministrator(DataRow[] dataRows, DataTable dataTable)
        {
            Microsoft.Web.UI.WebControls.TreeNode[] nodes = new Microsoft.Web.UI.WebControls.TreeNode[dataRows.Length];
            for (int i = 0; i < dataRows.Length; i++)
            {
                String nodeID = dataRows[i]["ID"].ToString();
                nodes[i] = new Microsoft.Web.UI.WebControls.TreeNode();

                if (base.Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    nodes[i].Text = (String)dataRows[i]["Name_CHT"];
                }
                else  if (base.Resources.Culture.Name.ToLower() == "en")
                {
                    nodes[i].Text = (String)dataRows[i]["Name_EN"];
                }
                else
                {
                    nodes[i].Text = (String)dataRows[i]["Name"];
                }
                nodes[i].Expanded = false;
                nodes[i].NodeData = nodeID;
                DataRow[] rows = dataTable.Select("TreeLevel <> 1", "Sequence");
                Microsoft.Web.UI.WebControls.TreeNode[] childNodes;
                childNodes = GetTreeNodes(rows, dataTable);
                foreach (Microsoft.Web.UI.WebControls.TreeNode childNode in childNodes)
                {
                    childNode.CheckBox = true;
                    nodes[i].Nodes.Add(childNode);
                }
            }
            return nodes;
        }

        /// <summary>
        /// Leaves m_dictReturn set to true and closes the browser window when the response script
        /// runs.
        /// </summary>
        private void WindowClose()
        {
            ltscript.Text = "m_dictReturn = true;window.close();";

        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lkbUpdate.Click += new System.EventHandler(this.lkbUpdate_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtn1.Text = HRResource.GetResource("确定", "009019027594");
            imgBtn2.Text = HRResource.GetResource("取消", "009019027595");

        }
        #endregion
    }
}
