using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.SysManage
{
    public class SystemSettingOrgLevel : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemSettingOrgLevel));
            if (!Page.IsPostBack)
            {
                Init_TreeView();
                this.kdtreeview.ExpandLevel = 10;
            }
            
        }

        protected LinkButton lbsave;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

        private void Init_TreeView()
        {
            DataTable dt = OrganizationalUnitLevel.GetOrgUnitLevelDataTable();

            Kingdee.Web.UI.WebControls.KDTreeNode rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
            rootNode.ID = dt.Rows[0]["ID"].ToString();
            rootNode.Text = dt.Rows[0]["Name"].ToString();
            rootNode.NodeData = dt.Rows[0]["ID"].ToString() + "~" + dt.Rows[0]["Name"].ToString() + "~" + dt.Rows[0]["Code"].ToString();
            kdtreeview.Nodes.Add(rootNode);
            AddSubNode(rootNode,dt.Rows[0]["Code"].ToString(),dt);            
        }

        private void AddSubNode(Kingdee.Web.UI.WebControls.KDTreeNode parentNode,string parentCode,DataTable dt)
        {
            DataRow[] childRows = dt.Select("Code like '" + parentCode + ".%'");
            int codeLen = parentCode.Length + 5;
            foreach (DataRow dr in childRows)
            {
                Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
                if (dr["Code"].ToString().Length == codeLen)
                {
                    node.ID = dr["ID"].ToString();
                    node.Text = dr["Name"].ToString();
                    node.NodeData = dr["ID"].ToString() + "~" + dr["Name"].ToString() + "~" + dr["Code"].ToString();
                    parentNode.Nodes.Add(node);
                    AddSubNode(node,dr["Code"].ToString(), dt);
                }
            }
            
        }

        #region Web 窗体设计器生成的代码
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
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lbsave_Click(object sender, System.EventArgs e)
        {
        }
    }
}
