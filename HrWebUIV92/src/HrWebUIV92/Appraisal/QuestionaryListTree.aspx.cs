/*
 * Fills a tree with one child node per questionnaire the user may see, under a single expanded
 * root, so that questionnaires can be picked from it. Each child's NodeData carries the
 * questionnaire's Id as text. The tree is built only on the first request, while the button
 * captions are set on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using KDTreeView = Kingdee.ERP.Web.UI.WebControls.KDTreeView;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// QuestionaryListTree 选择问卷的树形选项窗口。
    /// </summary>
    public class QuestionaryListTree : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUserSelectedItems;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeletedItems;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected KDTreeView treeView;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(QuestionaryListTree));
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            if (!this.IsPostBack)
            {
                InitTreeView();
            }
        }

        private void InitTreeView()
        {
            KDTreeNode rootNode = new KDTreeNode();
            rootNode.Expanded = true;
            rootNode.Text = HRResource.GetResource("问卷列表", "009036043432");
            rootNode.ImageUrl = "../images/red-folder.gif";
            KDTreeNode subNode;
            string[] unitIdRange =null;
            ArrayList questionaryNames=null;
            // When the periodID query value is present and not empty, the list is limited to that
            // period and the permission codes come from one permission ID. Otherwise a different
            // permission ID is used and no period filter applies.
            if (Request.QueryString["periodID"] != null && Request.QueryString["periodID"] != string.Empty)
            {
                //获得调查权限
                unitIdRange = WebUtils.GetPermissionCode(new Guid("3d183818-b506-4b70-b468-344b07e0a730"));
                //获得问卷
                 questionaryNames = Questionary.QuestionaryList(unitIdRange, Request.QueryString["periodID"]);
            }
            else 
            {
                //获得调查权限
                unitIdRange = WebUtils.GetPermissionCode(new Guid("b01c8c01-0a8f-4b36-9079-141f25452195"));
                //获得问卷
                 questionaryNames= Questionary.QuestionaryList(unitIdRange);
            }
            
            // Children keep the order in which QuestionaryList returns them; an empty list leaves
            // the root with no children.
            foreach (Questionary questionary in questionaryNames)
            {
                subNode = new KDTreeNode();
                subNode.NodeData = questionary.Id.ToString();
                subNode.Text = questionary.Name;
                subNode.ImageUrl = "../images/icon-contact-dl.gif";
                rootNode.Nodes.Add(subNode);
            }
            treeView.Nodes.Add(rootNode);
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The Load handler is attached before base.OnInit so that Page_Load runs when Load fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
