/*
 * Builds the workflow management landing page. On the first load it runs the "gr" CheckDog call.
 * It then fills a tree whose root links back to default.aspx and whose children are the services
 * from ServiceFactory that use workflow. It also raises IsNeedUpgrade when Process.IsNeedUpgrade
 * reports older business processes. Each service child opens WfProcDefList.aspx for that service
 * in the "frmright" frame. Page_Load is wired in InitializeComponent, which OnInit calls before
 * the base class runs.
 */
using System;
using System.Web;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Workflow
{
    /// <summary>
    /// 流程管理首页
    /// </summary>
    public class _Default : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeview;

        /// <summary>
        /// Exposed to the page as a string, "0" by default. Page_Load sets it to "1" only on a
        /// first, non-postback load that needs an upgrade, so on postbacks it stays "0".
        /// </summary>
        protected string IsNeedUpgrade = "0";

        #region Events

        /// <summary>
        /// 页面载入并绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, before the banner text is looked up.
            PrepareResources(typeof(_Default),true);
            MyBanner1.text = HRResource.GetResource("工作流管理", "009001024524");
            if (!IsPostBack)
            {
                try
                {
                    // Any exception here sends the user to the error page and ends the load, so
                    // neither the tree nor the upgrade flag is set.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("gr");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                InitPage(); 
                //如果当前数据表中存在以前的业务流程，则需要提示升级
                if (Kingdee.Erp.Base.Workflow.Process.IsNeedUpgrade(this.ConnectionInfo))
                {
                    IsNeedUpgrade = "1";
                }
            }
        }
        #endregion

        #region Control_Event

        private void InitPage()
        {
            InitTreeView();
        }

        #region treeview

        /// <summary>
        /// 绑定树形视图
        /// </summary>
        private void InitTreeView()
        {
            KDTreeNode _node = new KDTreeNode();
            _node.Text = HRResource.GetResource("业务流程", "009001024534");
            _node.Expanded = true;
            // The root reloads default.aspx in the same frame ("_self"), while the service nodes
            // target "frmright".
            _node.NavigateUrl = "default.aspx";
            _node.Target = "_self";
            AddServcie(_node);
            treeview.Nodes.Add(_node);
        }

        /// <summary>
        /// 向树形视图中添加服务类型和服务
        /// </summary>
        /// <param name="rootNode">根树形视图节点</param>
        private void AddServcie(KDTreeNode rootNode)
        {
            ServiceCollection _serviceList = ServiceFactory.Instance.GetServiceList();
            // A null or empty service list leaves the root with no children; InitTreeView still
            // adds the root.
            if (_serviceList == null || _serviceList.Count <= 0)
                return;

            // Keeps the order returned by GetServiceList; only services whose IsUseWorkflow is 1
            // or 2 get a node, and other values are skipped.
            for (int i = 0; i < _serviceList.Count; i++)
            {
                // 改变vshr对流程的调用方式，所有流程都需使用的全部显示（使用流程标识为1）
                if (_serviceList[i].IsUseWorkflow == 1 || _serviceList[i].IsUseWorkflow == 2)
                    rootNode.Nodes.Add(MakeNode(_serviceList[i]));
            }

        }

        private string GetUrl(Service service)
        {
            // The query string carries service.Id, so a service with Id g yields
            // "WfProcDefList.aspx?ServiceId=" followed by g's string form.
            return "WfProcDefList.aspx?ServiceId=" + service.Id;
        }

        /// <summary>
        /// 根据给定的服务ID来构造一个树形视图节点
        /// </summary>
        /// <param name="list"></param>
        /// <param name="serviceid">服务ID</param>
        /// <returns>树形视图节点</returns>
        private KDTreeNode MakeNode(ServiceCollection list, Guid serviceid)
        {
            // Looks the service up by ID with GetService, then builds the node with the
            // single-argument overload.
            return MakeNode(GetService(list, serviceid));
        }

        /// <summary>
        /// 构造服务树形视图节点
        /// </summary>
        /// <param name="service">服务对象</param>
        /// <returns>树形视图节点</returns>
        private KDTreeNode MakeNode(Service service)
        {
            KDTreeNode node = new KDTreeNode();
            node.NavigateUrl = GetUrl(service);
            node.Text = service.Name;
            node.Target = "frmright";
            // The node ID is the service's ID as text, so a node can be matched back to its
            // service.
            node.ID = service.ID.ToString();
            // Built-in services get the blue leaf image and all others the green one.
            if (service.IsBuildIn)
            {
                //默认图片放这里
                node.LeafImageUrl = "../images/litle_blue.gif";
            }
            else
            {
                node.LeafImageUrl = "../images/litle_green.gif";
            }
            return node;
        }

        #region 个人理解

        /// <summary>
        /// Linear search by ID that returns the first match, or null when the list is null, empty
        /// or has no match.
        /// </summary>
        private Service GetService(ServiceCollection list, Guid serviceid)
        {
            if (list == null || list.Count <= 0)
                return null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ID == serviceid)
                    return list[i];
            }
            return null;
        }

        #endregion

        #endregion

        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load handler is attached before
            // the page's load phase.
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
