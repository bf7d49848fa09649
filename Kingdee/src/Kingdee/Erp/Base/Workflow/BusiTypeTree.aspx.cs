/*
 * Builds a two-level workflow selection tree: business types from T_WF_BusinessType become
 * children of a root node, and published processes are listed beneath each business type.
 * Page_Load first loads localized messages and the process model type from the request. It then
 * fills a flat DataTable of Id/Name/ParentId/Tag rows. CreateXml and the recursive createNodeXml
 * turn those rows into the nested TreeViewData XML that is assigned to the tree control. The
 * protected string fields carry localized prompts and request values to the page markup.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.Erp.Base.Workflow;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.Erp.Base.Workflow
{
    public class BusiTypeTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDTreeView tvBusiType;//树控件
        protected string ProcessModelType;//流程种类
        protected string copySuccessed;//流程复制成功
        protected string copyFailed;//流程复制失败
        protected System.Web.UI.WebControls.Xml xmlProcDef;
        protected string nodeNotSelectedProcess;//"请在流程树中选择选择流程定义结点","009001024363";
        protected string sFromType = "";//说明从什么地方传调用请求
        protected string sTip = "";//弹出窗口的提示
        protected string sTitle = "";//界面资源设置管理器标题

        public BusiTypeTree()
        {
        }

        #region Event

        /// <summary>
        ///页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //多语言设置
            this.InitializeMultiLanguageResource();

            //接收传递参数
            this.GetTransferParameter();

            //获取业务类型列表
            string strSql = "select * from T_WF_BusinessType where FID <> '083f00f6-8b2c-485c-a01e-cbbd74e807dd'";
            DataTable dtBusiType;
            DbUtils.RunSelectCommand(strSql, out dtBusiType);

            //设置datatable用于生成xml数据
            DataTable dtXml = new DataTable();
            // This is a flat adjacency table: each row points to its parent through FParentId, and
            // FTag marks the level (1 for a business type, 2 for a process). createNodeXml later
            // nests the rows by following these parent links.
            dtXml.Columns.Add("FId", System.Type.GetType("System.String"));
            dtXml.Columns.Add("FName", System.Type.GetType("System.String"));
            dtXml.Columns.Add("FParentId", System.Type.GetType("System.String"));
            dtXml.Columns.Add("FTag", System.Type.GetType("System.String"));

            string busiTypeID = "";
            string busiTypeName = "";
            // '*' is the ID that CreateXml gives the root node, so every business type becomes a
            // direct child of the root.
            string busiTypeParentID = "*";

            sTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程树", "009001024360");

            foreach (DataRow dr in dtBusiType.Rows)
            {
                busiTypeID = dr["FID"].ToString();
                busiTypeName = dr["FName"].ToString();

                //添加到xml数据表
                dtXml.Rows.Add(new object[] { busiTypeID, busiTypeName, busiTypeParentID, "1" });

                // Only processes whose FPublishStatus is 1 are fetched; each returned row is added
                // with the current business type ID as its parent.
                DataSet ds = Process.GetList(this.ConnectionInfo, "FPublishStatus=1", "");

                foreach (DataRow processRow in ds.Tables[0].Rows)
                {
                    //添加到xml数据表
                    dtXml.Rows.Add(new object[] { processRow["FProcessID"].ToString(), processRow["FName"].ToString(), busiTypeID, "2" });
                }
            }

            //构造树列表Xml并绑定
            this.tvBusiType.DataXML = this.CreateXml(dtXml);
            this.tvBusiType.ExpandLevel = 1;
            // A missing FromType query value becomes an empty string rather than null.
            this.sFromType = (Request["FromType"] == null ? "" : Request["FromType"].ToString());
            sTip = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请选择子工作流结点！", "009001024359").ToString();
        }

        #region 初始化函数
        /// <summary>
        /// 创建树节点的Xml数据
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns></returns>
        private string CreateXml(DataTable dt)
        {
            StringBuilder innerCod = new StringBuilder("");
            // The root node carries ID '*' and Tag '0', matching the parent ID given to
            // business-type rows, so the recursion that starts from '*' finds them.
            innerCod.Append("<TreeViewData><TreeNode Text='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务流程列表", "009001024358") + "' ID='*' Tag='0'>");
            innerCod.Append(createNodeXml("*", dt));
            innerCod.Append("</TreeNode></TreeViewData>");
            return innerCod.ToString();
        }
        /// <summary>
        /// 根据数据表创建树节点的Xml数据
        /// </summary>
        /// <returns></returns>    
        private string createNodeXml(string sParentId, DataTable dt)
        {
            // Selects the rows whose FParentId equals sParentId, emits one TreeNode per row and
            // recurses with that row's ID to fill its children, so nesting depth follows the
            // parent chain. Example: business type B with parent '*' yields a TreeNode with ID B
            // whose inner XML holds the process nodes whose parent is B. Process IDs have no child
            // rows, so their recursion returns an empty string.
            StringBuilder innerCod = new StringBuilder("");
            DataView dv = new DataView(dt);
            dv.RowFilter = "FParentId='" + sParentId + "'";
            foreach (DataRowView child in dv)
            {
                string ID = child["FId"].ToString();
                string Text = child["FName"].ToString();
                string Tag = child["FTag"].ToString();

                string Src = "tree_wf.gif";
                string Src2 = "";
                // Icons follow the tag: tags 1 and 2 get collapsed/expanded image pairs, and any
                // other tag keeps tree_wf.gif with an empty Src2.
                switch (Tag)
                {
                    case "1":
                        Src = "tree_node2.gif";
                        Src2 = "tree_nodedown2.gif";
                        break;
                    case "2":
                        Src = "tree_node3.gif";
                        Src2 = "tree_nodedown3.gif";
                        break;
                }

                // Text and ID pass through SecurityElement.Escape, which replaces XML special
                // characters such as &, <, > and quotes, so a quote in a name does not end the
                // attribute; Src comes only from the fixed values above.
                innerCod.Append("<TreeNode Text='" + System.Security.SecurityElement.Escape(Text) + "' ID='" + System.Security.SecurityElement.Escape(ID) + "' Src='" + Src + "' Src2='" + Src2 + "' Tag='" + Tag + "'>");
                innerCod.Append(createNodeXml(ID, dt));
                innerCod.Append("</TreeNode>");
            }
            return innerCod.ToString();
        }
        #endregion

        /// <summary>
        /// 接收传递参数
        /// </summary>
        private void GetTransferParameter()
        {
            this.ProcessModelType = ProcessModelTypeControl.Convert(Request["ProcessModelType"]);

        }
        /// <summary>
        /// 多语言资源初始化
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            this.PrepareResources(typeof(BusiTypeTree), true);
            // Localized messages are stored in protected fields so the page markup can read them.
            this.copySuccessed = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程复制成功！", "009001024361");
            this.copyFailed = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程复制失败！", "009001024362");
            this.nodeNotSelectedProcess = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请在流程树中选择选择流程定义结点！", "009001024363");
        }
        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the Load handler is attached before
            // the page raises Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
