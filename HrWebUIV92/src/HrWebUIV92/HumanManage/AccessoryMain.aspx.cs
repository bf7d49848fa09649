/*
 * Builds a navigation tree of document categories for a frame-based page. On the first request,
 * Page_Load checks that the session holds a connection string and runs
 * SystemManager.LoginLib.CheckDog before InitPage builds anything. InitPage loads the whole
 * category table once and creates the root node. AddNodes then walks that table recursively by
 * ParentID, adding one node per row. Every node opens AccessoryManage.aspx in the frame named
 * frmright, and every link carries the UsedByPreviseRule flag read from the request.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using HRMSUIV92.UserControls;

namespace HrWebUIV92.HumanManage
{
    public class AccessoryMain : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Filled once in InitPage, with the root node holding every category that AddNodes
        /// attaches beneath it.
        /// </summary>
        protected KDTreeView treeview;
        protected framebase MyBanner1;
        /// <summary>
        /// Either empty or "true". When the request did not carry "true", each node URL contains
        /// "UsedByPreviseRule=" with an empty value.
        /// </summary>
        protected string UsedByPreviseRule = string.Empty;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(AccessoryMain));
            MyBanner1.text = HRResource.GetResource("文档管理", "009019031027");
            // The session check, CheckDog and the tree build run only on the first request.
            // Postbacks only set the resources and the banner text.
            if (!IsPostBack)
            {
                // Without a connection string, the page writes an alert script and ends the
                // response, so no tree is rendered.
                if (Session.Contents["ConnectionString"] == null)
                {
                    string strScipt = "<script>alert('" + HRResource.GetResource("数据库连接已断开，请重新连接！", "009019031029") + "');</script>";
                    Response.Write(strScipt);
                    Response.End();
                    return;
                }
                else
                {
                    try
                    {
                        // Any exception from this check sends the user to the error page through
                        // RedirectErrorPage and skips InitPage.
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception ex)
                    {
                        Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                        return;
                    }
                }

                InitPage();
            }
        }

        private void InitPage()
        {
            // Only "true", after trimming whitespace, turns the flag on. For example, " true "
            // counts, but "True" and "1" do not.
            if (Request["UsedByPreviseRule"] != null && Request["UsedByPreviseRule"].Trim() == "true")
            {
                UsedByPreviseRule = "true";
            }
            KDTreeNode root = new KDTreeNode();
            root.ID = "treeroot";

            // The root link asks for Mode=All, while category nodes pass a CategoryID instead.
            root.NavigateUrl = "AccessoryManage.aspx?UsedByPreviseRule=" + UsedByPreviseRule + "&Mode=All";
            root.Expanded = true;
            root.ImageUrl = "../images/tree-folder.gif";
            root.Target = "frmright";
            root.Text = HRResource.GetResource("文件类别", "009019031028");
            // This replaces the "treeroot" ID set above. The same GUID is passed as the parent
            // key, so the top-level categories are the rows whose ParentID equals it.
            root.ID = "E3B1BBB4-6DAB-493E-A292-D8C8630F32C3";
            // The table is fetched once and each level is filtered in memory by AddNodes, not
            // queried per level.
            DataTable dataSource = AccessoryCategory.AccessoryCategories();
            this.AddNodes(root, new Guid("E3B1BBB4-6DAB-493E-A292-D8C8630F32C3"), dataSource);
            this.treeview.Nodes.Add(root);
        }

        private void AddNodes(KDTreeNode treeNode, Guid parentID, DataTable initCategoryData)
        {
            // Picks the direct children of parentID by comparing the ParentID column with the
            // GUID's text form.
            DataRow[] rows = initCategoryData.Select("ParentID = '" + parentID.ToString() + "'");
            if (rows.Length > 0)
            {
                // Only nodes with at least one child get NodeData "type"; leaves keep the default.
                treeNode.NodeData = "type";
            }
            foreach (DataRow row in rows)
            {
                KDTreeNode newNode = new KDTreeNode();
                newNode.ID = row["ID"].ToString();
                newNode.Text = (string)row["Name"];
                if (Request["UsedByPreviseRule"] != null && Request["UsedByPreviseRule"].Trim() == "true")
                {
                    UsedByPreviseRule = "true";
                }
                newNode.NavigateUrl = "AccessoryManage.aspx?UsedByPreviseRule=" + UsedByPreviseRule + "&CategoryID=" + row["ID"].ToString();
                newNode.Target = "frmright";
                treeNode.Nodes.Add(newNode);
                // Depth-first: each child's whole subtree is built before its next sibling. Every
                // ID must be GUID text, or new Guid throws FormatException.
                AddNodes(newNode, new Guid(row["ID"].ToString()), initCategoryData);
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
        }
        #endregion

    }
}
