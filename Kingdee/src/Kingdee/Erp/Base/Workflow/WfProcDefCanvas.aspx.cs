/*
 * Builds the XML document that the workflow process definition canvas displays through an Xml
 * control. Each load runs the same sequence: fill the localized captions and messages, read the
 * action, then either load a stored definition or build an empty Package skeleton. Caption loading
 * must come first, because two of its strings become attribute values inside the skeleton. The
 * protected string fields are filled during this load for the page to emit. The constructor wires
 * Init, Init wires Load, and no handler runs for postback events.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.SessionState;

using Kingdee.ERP.BusinessEntity.Message;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.Erp.Base.Workflow
{
    public class WfProcDefCanvas : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Its Document is replaced by a fresh XmlDocument on every load, postbacks included, so no
        /// definition state survives between requests.
        /// </summary>
        protected System.Web.UI.WebControls.Xml XmlWfProcDef;
        //操作
        protected string sAction;
        //流程ID
        protected string sItemId;
        //### 注 ### 实际业务中建议采用资源文件此动态生成JS文件，否则实现多语言时麻烦……
        protected string sStartNodeText;
        /// <summary>
        /// These node captions are set only in InitializeMultiLanguageResource, on every request.
        /// </summary>
        protected string sEndNodeText;
        protected string sRouterNodeText;
        protected string sManPowerText;
        protected string sApplicationText;
        protected string sSubFlowText;
        protected string sTransitionText;
        protected string sBlockText;

        /// <summary>
        /// These start as empty strings so they hold a value even before the resource lookups run.
        /// </summary>
        protected string _sErrProcPropNotSet = "";
        protected string _sMsgTitle = "";
        protected string msgStartNode = "";
        /// <summary>
        /// These become the Name attributes of the two system DataFields in a new definition, so
        /// they must be filled before the skeleton is built.
        /// </summary>
        protected string processConnInfo;
        protected string processInitiator;
        protected string sUrlUtilityService;

        public WfProcDefCanvas()
        {
            // Init is wired in the constructor because this page does not override OnInit; Page is
            // the page itself here.
            this.Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // If this call came after the skeleton is built, processConnInfo and processInitiator
            // would still be null, and concatenation would write Name='' into both DataFields.
            this.InitializeMultiLanguageResource();

            // sAction must be set here, because the branch below reads it.
            this.GetTransferParameter();

            XmlDocument xmlDoc = new XmlDocument();
            // The control and xmlDoc share one document object, so nodes appended to xmlDoc later
            // still appear in the control.
            this.XmlWfProcDef.Document = xmlDoc;
            // Only the converted action "edit" loads a stored definition; every other action
            // builds a new empty package.
            if (this.sAction == "edit")
            {
                // Without sID an empty id is passed to the definition lookup.
                this.sItemId = Request["sID"] == null ? "" : Request["sID"];
                ProcessManage wfProcessDefinition = new ProcessManage();

                // The returned text replaces the shared document's content; text that is not
                // well-formed XML makes the InnerXml assignment throw.
                string procDefXmlStr = wfProcessDefinition.GetProcDefXml(base.ConnectionInfo, this.sItemId);
                XmlWfProcDef.Document.InnerXml = procDefXmlStr;
            }
            else
            {
                // A fresh Guid becomes the WorkflowProcess Id in the new document.
                this.sItemId = Guid.NewGuid().ToString();
                // The Package root gets Id set to Global; SetNamedItem replaces any existing
                // attribute with the same name.
                XmlElement root = xmlDoc.CreateElement("Package");
                XmlAttribute nameSpace = xmlDoc.CreateAttribute("Id");
                nameSpace.Value = "Global";
                root.Attributes.SetNamedItem(nameSpace);
                //流程定义节点
                XmlElement flows = xmlDoc.CreateElement("WorkflowProcesses");
                XmlElement flow = xmlDoc.CreateElement("WorkflowProcess");
                flow.SetAttribute("Id", this.sItemId);
                // The user name and the two resource strings are spliced in as raw markup, so a
                // quote or angle bracket in any of them makes this parse throw.
                flow.InnerXml = "<ProcessHeader></ProcessHeader>"
                    + "<RedefinableHeader>"
                    + "<Version></Version>"
                    + "<Responsibles></Responsibles>"
                    + "<Author>" + WebUtils.CurrentUser.Name + "</Author>"
                    + "</RedefinableHeader>"
                    + "<FormalParameters></FormalParameters>"
                    + "<DataFields>"
                    + "<DataField Id = '@Process.ConnInfo' Name='" + processConnInfo + "' IsArray='False' ParameterType='Sys'>"
                    + "<DataType>"
                    + "<BasicType Type='string'></BasicType>"
                    + "</DataType>"
                    + "<InitialValue></InitialValue>"
                    + "</DataField>"
                    + "<DataField Id = '@Process.InitiatorId' Name='" + processInitiator + "' IsArray='False' ParameterType='Sys'>"
                    + "<DataType>"
                    + "<BasicType Type='string'></BasicType>"
                    + "</DataType>"
                    + "<InitialValue></InitialValue>"
                    + "</DataField>"
                    + "</DataFields>"
                    + "<Participants></Participants>"
                    + "<Activities></Activities>"
                    + "<Applications></Applications>"
                    + "<ActivitySets></ActivitySets>"
                    + "<Transitions></Transitions>"
                    + "<ExtendedAttributes>"
                    + "<ExtendedAttribute Name='DefinitionModelType'>Wf</ExtendedAttribute>"
                    + "<ExtendedAttribute Name='SystemVersion'>1.1.0.0</ExtendedAttribute>"
                    + "</ExtendedAttributes>";
                // Appending in this order nests WorkflowProcess under WorkflowProcesses under
                // Package, and then makes Package the single document element.
                flows.AppendChild(flow);
                root.AppendChild(flows);
                xmlDoc.AppendChild(root);
                // Cleared after use so the page reports no saved id for a new definition, while
                // the document keeps the generated one.
                this.sItemId = "";
            }

            // Resolved relative to this page, so the web service must stay one folder up under
            // webservice.
            this.sUrlUtilityService = this.ResolveUrl("../webservice/utility.asmx");
        }
        /// <summary>
        /// 过程:初始化资源文件:InitializeMultiLanguageResource()
        /// 功能:进行完成多语言资源文件初始化
        /// 输入参数:无
        /// 输出参数:无
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            // This has to run before every GetResource call below, or those lookups have no
            // prepared resources for this page type.
            this.PrepareResources(typeof(WfProcDefCanvas), true);

            //添加资源
            #region resource
            msgStartNode = HRResource.GetResource("一个流程只能有一个开始节点!", "009001025044");
            sStartNodeText = HRResource.GetResource("开始节点", "009001024699");
            sEndNodeText = HRResource.GetResource("结束节点", "009001024700");
            sRouterNodeText = HRResource.GetResource("空节点", "009001024709");
            sManPowerText = HRResource.GetResource("人工型活动", "009001024701");
            sApplicationText = HRResource.GetResource("自动应用", "009001024702");
            sSubFlowText = HRResource.GetResource("子工作流", "009001024782");
            // A single space rather than empty text leaves transitions unlabelled.
            sTransitionText = " ";
            sBlockText = HRResource.GetResource("活动块", "009001025041");
            _sErrProcPropNotSet = HRResource.GetResource("请先定义流程属性!", "009001025042");
            _sMsgTitle = HRResource.GetResource("流程属性", "009001025043");
            processConnInfo = HRResource.GetResource("连接属性", "009001025046");
            processInitiator = HRResource.GetResource("流程发起人Id", "009001025047");
            #endregion
        }

        //过程名:GetTransferParameter()
        //功能:外部传输数据获取
        //传入参数:
        //	action  操作动作名称
        private void GetTransferParameter()
        {
            // The raw action value is normalized here; only the converted result is compared with
            // "edit".
            this.sAction = ProcessActionControl.Convert(Request["action"]);
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// This handler runs on Init because the constructor wires it. InitializeComponent then
        /// registers Page_Load, so the load handler is attached before Load fires.
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
