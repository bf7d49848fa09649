/*
 * Builds a page that shows a fixed two-level tree of relation choices: a root list node with four
 * children for superior, junior, fellow and self. On load it looks up each caption through
 * HRResource, assembles the tree XML from those captions, gives it to the tree control and sets
 * its expand level. OnInit attaches Page_Load to the Load event before the base initialization
 * runs.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.Erp.Base.Workflow
{
    public class WfRelationList : Kingdee.HR.Base.KDBasePage
    {
        protected KDButton btnOk;
        protected KDButton btnCancel;
        protected KDTreeView trvRelationList;

        /// <summary>
        /// These captions start empty and are filled in Page_Load; CreateXml reads them, so they
        /// hold real text only if it runs afterwards.
        /// </summary>
        protected string sTitle = "";
        protected string sSelf = "";
        protected string sJunior = "";
        protected string sFellow = "";
        protected string sSuperior = "";
        protected string sList = "";

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(WfRelationList), true);
            sTitle = HRResource.GetResource("关系树", "009001025187"); // 关系树
            sSelf = HRResource.GetResource("自己", "009001025192"); // 自己
            sJunior = HRResource.GetResource("下级", "009001025191"); // 下级
            sFellow = HRResource.GetResource("同事", "009001025190"); // 同事
            sSuperior = HRResource.GetResource("上级", "009001025189"); // 上级
            sList = HRResource.GetResource("关系列表", "009001025188"); // 关系列表
            // This call comes after all six captions are assigned, so every node text in the XML
            // is filled.
            this.trvRelationList.DataXML = CreateXml();
            this.trvRelationList.ExpandLevel = 2;
        }

        #region 创建org树
        private string CreateXml()
        {
            StringBuilder sb = new StringBuilder("");
            // The root node has an empty ID. Its children get fixed IDs in this order: superior 0,
            // junior 1, fellow 2, self 3.
            sb.Append("<TreeViewData><TreeNode Text='" + sList + "' ID=''>");
            sb.Append("<TreeNode Text='" + sSuperior + "' ID='0'>");
            sb.Append("</TreeNode>");
            sb.Append("<TreeNode Text='" + sJunior + "' ID='1'>");
            sb.Append("</TreeNode>");
            sb.Append("<TreeNode Text='" + sFellow + "' ID='2'>");
            sb.Append("</TreeNode>");
            sb.Append("<TreeNode Text='" + sSelf + "' ID='3'>");
            sb.Append("</TreeNode>");
            // This closes the root node and then the TreeViewData wrapper, in that order, so the
            // tags stay nested.
            sb.Append("</TreeNode></TreeViewData>");
            return sb.ToString();
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is already attached when the
        /// Load event fires.
        /// </summary>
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
