/*
 * Pop-up picker that shows one position and its job levels as a two-level tree. On first load it
 * reads positionId from the query string. Without that value it emits script that alerts, sets
 * m_dictReturn to null and closes the window. Otherwise Init_TreeView adds the position as an
 * expanded root node and adds one child node for each job level of the position's job. Each node's
 * NodeData joins a kind tag, the name and the id with '~', for example "level~Name~id", so client
 * script can split them apart.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// SelectGradeLevel 的摘要说明。
    /// </summary>
    public class SelectGradeLevel : Kingdee.HR.Base.KDBasePage
    {
        #region 控件

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Microsoft.Web.UI.WebControls.TreeView treeview;
        protected System.Web.UI.WebControls.Literal ltscript;

        #endregion
        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SelectGradeLevel));

            if (!IsPostBack)
            {
                // The value returned by LogStart is handed to LogEnd once the tree is built.
                int _iStart = SystemManager.K3Log.LogStart(this);

                //获取传入的positionId值。
                Guid _positionId;
                if ((Request.QueryString["positionId"] != null) && (Request.QueryString["positionId"] != ""))
                {
                    _positionId = new Guid(Request.QueryString["positionId"]);
                }
                else
                {
                    // The alert text is localized, and the window closes before any tree is built.
                    this.ltscript.Text = "alert('" + HRResource.GetResource("请先选择职位！", "009019030704") + "');m_dictReturn=null;window.close();";
                    return;
                }
                //初始化树型结构。
                Init_TreeView(_positionId);
                SystemManager.K3Log.LogEnd(_iStart,0);
            }
        }

        private void Init_TreeView(Guid positionId)
        {
            Position position = Position.GetPosition(positionId);
            Microsoft.Web.UI.WebControls.TreeNode positionNode = new Microsoft.Web.UI.WebControls.TreeNode();
            positionNode.Text = position.Name;
            positionNode.ID = position.ID.ToString();
            positionNode.ImageUrl = "../images/tree-task.gif";
            positionNode.NodeData = "position" + "~" + position.Name + "~" + position.ID.ToString();
            positionNode.Expanded = true;
            this.treeview.Nodes.Add(positionNode);

            // A position with no job gets only its root node and no level children.
            if (position.Job==null)return;

            System.Collections.ArrayList jobLevels = position.Job.JobLevels;
            Microsoft.Web.UI.WebControls.TreeNode levelNode;
            // The foreach casts each element of the ArrayList to JobLevel, so an element of any
            // other type throws InvalidCastException.
            foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLevel in jobLevels)
            {
                levelNode = new Microsoft.Web.UI.WebControls.TreeNode();
                levelNode.Text = jobLevel.Name;
                // The node ID and the last NodeData segment both carry the level's id.
                levelNode.ID = jobLevel.ID.ToString();
                levelNode.ImageUrl = "../images/icon-contact-dl.gif";
                levelNode.NodeData = "level" + "~" + jobLevel.Name + "~" + jobLevel.ID.ToString();
                positionNode.Nodes.Add(levelNode);
            }
        }
        #endregion

        #region  Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {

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
    }
}
