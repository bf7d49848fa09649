/*
 * Builds the left-hand tree of an expression editor for one workflow process definition and gives
 * the browser a lookup of every selectable leaf. On the first request Page_Load fills tvwRefObject
 * with two branches: the process's user-typed data fields, read from its definition XML, and the
 * fixed CONTAIN and MEMBER functions. It then walks that tree and writes a <Root> XML of leaf
 * paths and bracketed ids into hdNameIDXml. Leaves are recognised only by their LeafImageUrl,
 * which must equal _leafImageUrl, so the tree builders and the dictionary walk must agree on that
 * value. Postbacks rebuild nothing.
 */
using System;
using System.Web;
using System.Text;
using System.Xml;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Workflow
{
    /// <summary>
    /// WfExpressionEditFrame 的摘要说明。
    /// </summary>
    public class ExpressionEditFrame : Kingdee.HR.Base.KDBasePage
    {
        protected KDTreeView tvwRefObject;
        protected KDTreeView tvwFunction;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenFormula;

        /// <summary>
        /// Also serves as the leaf marker: BuildNameIDDic and BuildSubNameIDDic emit an entry only
        /// for nodes whose LeafImageUrl equals this string, so a leaf given any other image is left
        /// out of hdNameIDXml.
        /// </summary>
        private string _leafImageUrl = "../images/litle_blue.gif";

        /// <summary>
        /// Carries the &lt;Root&gt; XML built by BuildNameIDDic to the client, and it is filled
        /// only on the first request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNameIDXml;

        protected string ProcessId
        {
            get
            {
                // A missing or an empty processdefid both yield the empty string, which
                // GetProcessFieldNodes then uses as the process id.
                if (Request["processdefid"] != null && Request["processdefid"].Length > 0)
                {
                    return Request["processdefid"];
                }
                return "";
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ExpressionEditFrame));

            // Cleared on every request, postbacks included, so a script placed here reaches only
            // the response it was written for.
            ltscript.Text = "";

            if (!this.IsPostBack)
            {
                int nLogStart = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

                // The tree must be complete before BuildNameIDDic runs, because the dictionary is
                // produced by walking tvwRefObject.Nodes.
                BuildTree();

                BuildNameIDDic();

                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(nLogStart, 0);
            }
        }

        /// <summary>
        /// 根据流程定义，加载树的内容
        /// </summary>
        private void BuildTree()
        {
            // This order sets the root order in tvwRefObject: the process-variable branch comes
            // first and the function branch second.
            AddProcessVarNodes();
            AddFunctionNodes();
        }

        /// <summary>
        /// 加载填充流程变量节点
        /// </summary>
        private void AddProcessVarNodes()
        {
            //为了读取流程变量，依赖流程定义
            //读取流程定义，必须把流程定义和流程变量，解在一起
            KDTreeNode subRootNode = new KDTreeNode();
            subRootNode.ID = "ProcessVarNode";
            subRootNode.Text = HRResource.GetResource("流程变量", "009001024558"); //"流程变量";
            tvwRefObject.Nodes.Add(subRootNode);

            //加载流程变量信息
            XmlNodeList varNodeList = GetProcessFieldNodes();
            KDTreeNode varnNode;

            // Each matching DataField becomes one leaf whose ID and Text come from its Id and Name
            // attributes; with no matching fields the branch stays empty and adds nothing to
            // hdNameIDXml.
            foreach (XmlNode varNode in varNodeList)
            {
                varnNode = new KDTreeNode();
                varnNode.ID = varNode.Attributes["Id"].Value;
                varnNode.Text = varNode.Attributes["Name"].Value;
                varnNode.NodeData = "leaf";
                varnNode.LeafImageUrl = _leafImageUrl;
                subRootNode.Nodes.Add(varnNode);
            }
        }

        /// <summary>
        /// 加载填充函数节点
        /// </summary>
        private void AddFunctionNodes()
        {
            KDTreeNode subRootNode = new KDTreeNode();
            subRootNode.ID = "FunctionNode";
            subRootNode.Text = HRResource.GetResource("函数", "009001024559"); //"函数";
            tvwRefObject.Nodes.Add(subRootNode);

            // CONTAIN and MEMBER are fixed leaves whose ID equals their text, so their dictionary
            // entries read Text='<branch text>|||CONTAIN' ID='[CONTAIN]'.
            KDTreeNode containsNode = new KDTreeNode();
            containsNode.ID = "CONTAIN";
            containsNode.Text = "CONTAIN";
            containsNode.NodeData = "leaf";
            containsNode.LeafImageUrl = _leafImageUrl;
            subRootNode.Nodes.Add(containsNode);

            KDTreeNode memberNode = new KDTreeNode();
            memberNode.ID = "MEMBER";
            memberNode.Text = "MEMBER";
            memberNode.NodeData = "leaf";
            memberNode.LeafImageUrl = _leafImageUrl;
            subRootNode.Nodes.Add(memberNode);
        }

        /// <summary>
        /// 从ProcessId流程定义中读取角色变量节点
        /// </summary>
        /// <returns>角色变量节点列表</returns>
        private XmlNodeList GetProcessFieldNodes()
        {
            Kingdee.Erp.Base.Workflow.Process process = new Kingdee.Erp.Base.Workflow.Process(base.ConnectionInfo, ProcessId);

            XmlDocument processXmlDom = new XmlDocument();
            processXmlDom.LoadXml(process.ProcessXml);
            // Returns only DataField elements whose ParameterType is 'User', taken from every
            // WorkflowProcess in the package.
            XmlNodeList roleNodeList = processXmlDom.SelectNodes(
                "/Package/WorkflowProcesses/WorkflowProcess/DataFields/DataField[@ParameterType='User']");

            return roleNodeList;
        }

        /// <summary>
        /// 构建属性节点的名称 与　属性节点　的ＩＤ关系字典
        /// </summary>
        private void BuildNameIDDic()
        {
            // Root nodes are checked against the leaf marker too, but none of the roots added by
            // BuildTree carry it, so entries come from BuildSubNameIDDic.
            StringBuilder sbNameIDXml = new StringBuilder();

            KDTreeNodeCollection nodes = tvwRefObject.Nodes;

            int rootCount = nodes.Count;

            for (int i = 0; i < rootCount; i++)
            {
                string currentNodeText = nodes[i].Text;

                if (nodes[i].LeafImageUrl == _leafImageUrl)
                {
                    sbNameIDXml.Append("<Leaf Text='" + base.CovertToXmlTag(currentNodeText) + "' ID='[" + nodes[i].ID + "]'/>");
                }

                BuildSubNameIDDic(sbNameIDXml, nodes[i], currentNodeText);
            }

            // With no leaves at all the field still gets a well-formed empty document,
            // <Root></Root>.
            hdNameIDXml.Value = "<Root>" + sbNameIDXml.ToString() + "</Root>";
        }

        /// <summary>
        /// 递归构建子属性中Name与ID对照对象.
        /// </summary>
        /// <param name="dic">Name与ID对照对象</param>
        /// <param name="node">子属性节点.</param>
        private void BuildSubNameIDDic(StringBuilder dic, KDTreeNode node, string parentName)
        {
            KDTreeNodeCollection nodes = node.Nodes;

            for (int i = 0; i < nodes.Count; i++)
            {
                // A path joins every ancestor's text with '|||'. For example, a leaf Applicant
                // with id v1 under a root whose text is R is written as <Leaf Text='R|||Applicant'
                // ID='[v1]'/>, with the text passed through base.CovertToXmlTag and the id wrapped
                // in square brackets.
                string currentNodeText = parentName + "|||" + nodes[i].Text;

                if (nodes[i].LeafImageUrl == _leafImageUrl)
                {
                    dic.Append("<Leaf Text='" + base.CovertToXmlTag(currentNodeText) + "' ID='[" + nodes[i].ID + "]'/>");
                }

                BuildSubNameIDDic(dic, nodes[i], currentNodeText);
            }
        }

        #region 响应客户端事件
        /// <summary>
        /// 确定按钮响应.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">事件参数.</param>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
        /// before the page raises those events.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
