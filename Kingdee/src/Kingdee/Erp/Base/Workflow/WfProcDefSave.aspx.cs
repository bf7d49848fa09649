/*
 * Saves a workflow process definition that arrives as XML in a hidden field. Page_Load dispatches
 * on txtAction. "new" runs Add through RunInTransaction: it parses the XML, stamps the start
 * activity, copies the header values into a Process record, registers key data with the service,
 * stores the record and creates a ProcessOverReceiver record for the first transition out of the
 * start activity. "edit" parses inline, rebuilds the ActivityRelation approval-opinion relations,
 * updates the stored record and, for appraisal, releases it. The outcome is left in sMessage and
 * sSaveState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.Human;
using Activity = Kingdee.Erp.Base.Workflow.Model.Activity;

namespace Kingdee.Erp.Base.Workflow
{
	public class WfProcDefSave : Kingdee.HR.Base.KDBasePage
	{
        protected HtmlInputHidden txtServiceId;
        protected HtmlInputHidden txtAction;
        protected HtmlInputHidden txtItemId;
        protected HtmlInputHidden txtWfProcDef;
        protected HtmlInputHidden txtActionFrom;

        /// <summary>
        /// Escaped result text and "ok" or "failed"; both stay "" when the action is neither new
        /// nor edit.
        /// </summary>
        protected string sMessage = "";
        protected string sSaveState = "";
        protected string _sMsgTitle = "";
        protected string _action;
        /// <summary>
        /// Filled by Add from the SystemVersion extended attribute.
        /// </summary>
        protected string systemVersion; 

        protected string sItemId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 装载资源文件的内容到当前页面
            PrepareResources(typeof(WfProcDefSave), true);

            InitializeMultiLanResource();
			// Only "new" and "edit" are handled; any other value does nothing.
			_action = this.txtAction.Value;
            sItemId = this.txtItemId.Value;
                
			try
			{
				switch(_action)
				{
                    case "new":      //增加工作流定义
                        RunInTransaction tran = new RunInTransaction();
                        RunInTransactionDelegate runInTran = new RunInTransactionDelegate(Add);
                        tran.Run(runInTran);
							//新增
                        break;
                    case "edit":              // 编辑工作流定义
                        ProcessManage mg = new ProcessManage();
                        Process p = new Process();
                        string xml = this.txtWfProcDef.Value;  //取出Xml定义字符串
				
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // With a null resolver, LoadXml does not fetch external DTDs or entities.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(xml);
				
                        Package package = new Package(xmlDoc);
                        // Only the first WorkflowProcess in the package is used.
                        Kingdee.Erp.Base.Workflow.Model.Process process = package.Processes[0];//取出第一个WorkflowProcess的节点

                        //流程档案中的节点审批意见权限节点
                        string xpath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation/ApproveOpinionRight";
                        XmlNode nodeAppRight = xmlDoc.SelectSingleNode(xpath);

                        // Relations are rebuilt only when at least one ApproveOpinionRight node
                        // exists under ActivityRelation.
                        if (nodeAppRight != null)
                        {
                            WfClientManager manager = new WfClientManager();

                            Hashtable col = process.ActivityExtendedRelation;
                            Hashtable htActivity = new Hashtable();
                            // Collects the initiating activity id of every relation that carries
                            // ApproveOpinionRight, once per id.
                            foreach (DictionaryEntry entry in col)
                            {
                                ActivityExtendedRelation rela = (ActivityExtendedRelation)entry.Value;
                                if (rela.ApproveOpinionRight != null)
                                {
                                    string currentId = rela.InitiativeActivity;
                                    if (!htActivity.Contains(currentId))
                                    {
                                        htActivity.Add(currentId, currentId);
                                    }
                                }
                            }

                            xpath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']";

                            XmlNode _nodeExtAttrs = xmlDoc.SelectSingleNode(xpath);

                            ArrayList arrMoved = new ArrayList();

                            ArrayList actCol = manager.Client.GetActivityList(process);

                            // An activity with no Relation naming it as initiator goes to
                            // arrMoved; an activity that has one is removed from htActivity.
                            // Afterwards htActivity holds only ids that matched no activity in
                            // actCol with such a Relation.
                            foreach (Activity act in actCol)
                            {
                                string id = act.Id;
                                xpath = "Relation[@InitiativeActivity='" + id + "']";
                                XmlNode node = _nodeExtAttrs.SelectSingleNode(xpath);
                                if (node == null)
                                {
                                    arrMoved.Add(id);
                                }
                                else
                                {
                                    htActivity.Remove(id);
                                }
                            }

                            // For each leftover id, the first Relation naming it as initiator and
                            // the first naming it as passive are removed; SelectSingleNode finds
                            // only one node each time.
                            foreach (DictionaryEntry entry in htActivity)
                            {
                                string id = (string)entry.Value;
                                xpath = "Relation[@InitiativeActivity='" + id + "']";
                                XmlNode node = _nodeExtAttrs.SelectSingleNode(xpath);
                                if (node != null)
                                    _nodeExtAttrs.RemoveChild(node);

                                xpath = "Relation[@PassiveActivity='" + id + "']";
                                node = _nodeExtAttrs.SelectSingleNode(xpath);
                                if (node != null)
                                    _nodeExtAttrs.RemoveChild(node);
                            }

                            // Each activity in arrMoved gets a pair of Relations, one in each
                            // direction, with every activity in actCol, itself included. Every
                            // Relation gets a new Guid Id and ApproveOpinionRight "1". For
                            // example, moved A with activities A and B yields A→A, A→A, A→B and
                            // B→A, which is 2 × Count nodes per moved id.
                            foreach (string idStart in arrMoved)
                            {
                                foreach (Activity act in actCol)
                                {
                                    string idEnd = act.Id;
                                    //确定中间节点

                                    string newGuid = System.Guid.NewGuid().ToString();

                                    //创建子节点元素Relation
                                    XmlElement eleChild = xmlDoc.CreateElement("Relation");

                                    //设置Relation节点的属性
                                    eleChild.SetAttribute("Id", newGuid);
                                    eleChild.SetAttribute("InitiativeActivity", idStart);
                                    eleChild.SetAttribute("PassiveActivity", idEnd);
                                    //再建一个子节点添加到 Relation 上：ApproveOpinionRight 
                                    XmlElement eleChild1 = xmlDoc.CreateElement("ApproveOpinionRight");
                                    eleChild1.InnerText = "1";
                                    eleChild.AppendChild(eleChild1);

                                    _nodeExtAttrs.AppendChild(eleChild);

                                    newGuid = System.Guid.NewGuid().ToString();

                                    //创建子节点元素Relation
                                    eleChild = xmlDoc.CreateElement("Relation");

                                    //设置Relation节点的属性
                                    eleChild.SetAttribute("Id", newGuid);
                                    eleChild.SetAttribute("InitiativeActivity", idEnd);
                                    eleChild.SetAttribute("PassiveActivity", idStart);
                                    //再建一个子节点添加到 Relation 上：ApproveOpinionRight 
                                    eleChild1 = xmlDoc.CreateElement("ApproveOpinionRight");
                                    eleChild1.InnerText = "1";
                                    eleChild.AppendChild(eleChild1);

                                    _nodeExtAttrs.AppendChild(eleChild);
                                }
                            }
                        }


                        // Runs before serialization so the stored XML carries the start activity
                        // id.
                        SetStartActivity(xmlDoc);
				
                        //确定/Package节点，给它添加Id属性
                        XmlNode eleFirst = xmlDoc.SelectSingleNode("/Package");
                        // Adds Id="Global" to /Package only when the attribute is missing.
                        XmlNode eleFirstAttr = eleFirst.Attributes.GetNamedItem("Id");
                        if (eleFirstAttr == null)
                        {
                            XmlAttribute _attrNameFirst = xmlDoc.CreateAttribute("Id");
                            _attrNameFirst.Value = "Global";
                            XmlAttributeCollection Attrs = eleFirst.Attributes;
                            Attrs.SetNamedItem(_attrNameFirst);
                        }

                        XmlNode header = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ProcessHeader");
                        XmlNode extendAttributes = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
                        
                        //设置Process的属性
                        p.ProcessID  = this.sItemId;

                        XmlNode ele = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess");
                        ele.Attributes["Id"].Value = p.ProcessID; //给ProcessDefinition增加ID属性
                        XmlNode le = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
                        // A missing Code attribute makes nd null and the read throws, which ends
                        // in "failed".
                        XmlNode nd = le.SelectSingleNode("ExtendedAttribute[@Name='Code']"); //取出工作流编码
                        p.Code = nd.InnerText;
                        p.Name        = ele.Attributes["Name"].InnerText;
                        p.Description = header.SelectSingleNode("Description").InnerText;
                        p.CreateDate  = DateTime.Today;
                        // Dates are parsed by Convert.ToDateTime under the current culture;
                        // unparsable text throws and ends in "failed".
                        p.ValidFrom   = Convert.ToDateTime(header.SelectSingleNode("ValidFrom").InnerText);
                        p.ValidTo     = Convert.ToDateTime(header.SelectSingleNode("ValidTo").InnerText); 
                        // Serialized only after all edits, so the stored XML includes the rebuilt
                        // relations, start activity and ids.
                        p.ProcessXml  = xmlDoc.InnerXml.ToString();
                        p.SystemVersion = extendAttributes.SelectSingleNode("ExtendedAttribute[@Name='SystemVersion']").InnerText;
                        p.ServiceId = this.txtServiceId.Value;
                        mg.Update(this.ConnectionInfo, p);
                        //如果是绩效，则流程档案保存为自动发布状态
                        if (this.txtActionFrom.Value == "appraisal")
                        {
                            mg.ProceDefRelease(this.ConnectionInfo, p.ProcessID);
                        }
                        sMessage = EscapeString(HRResource.GetResource("成功保存!", "009001025089"));
                        sSaveState = "ok";
                        break;

				}
			}
			catch(Exception exp)
			{
                // Any exception, including one from Add, is turned into an escaped message and
                // "failed".
                sMessage = EscapeString(exp.Message);
				sSaveState = "failed";
			}
        }

        /// <summary>
        /// Runs inside RunInTransaction, so an exception here reaches Page_Load's catch through
        /// Run.
        /// </summary>
        private void Add()
        {
            ProcessManage mg = new ProcessManage();
            Process p = new Process();
            string xml = this.txtWfProcDef.Value; //取出Xml定义字符串
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            XmlNode header = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ProcessHeader");
            // 取出整个流程的节点
            XmlNode _refNode = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess");
            //流程的扩充属性节点
            XmlNode extendAttributes = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
            // A missing SystemVersion attribute makes the read throw.
            systemVersion = extendAttributes.SelectSingleNode("ExtendedAttribute[@Name='SystemVersion']").InnerText;

            SetStartActivity(xmlDoc);

            XmlNode nd = extendAttributes.SelectSingleNode("ExtendedAttribute[@Name='Code']"); //取出工作流编码

            XmlNode ele = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess");
            // The id is taken from the submitted XML and echoed into txtItemId, so the response
            // carries it.
            p.ProcessID = ele.Attributes["Id"].InnerText;
            this.txtItemId.Value = p.ProcessID;
            ele.Attributes["Id"].Value = p.ProcessID; //给ProcessDefinition增加ID属性

            p.Code = nd.InnerText;
            p.Name = _refNode.Attributes["Name"].InnerText;
            p.Description = header.SelectSingleNode("Description").InnerText;
            p.CreateDate = DateTime.Today;
            p.ValidFrom = Convert.ToDateTime(header.SelectSingleNode("ValidFrom").InnerText);
            p.ValidTo = Convert.ToDateTime(header.SelectSingleNode("ValidTo").InnerText);
            p.ProcessXml = xmlDoc.InnerXml.ToString();
            p.AuthorID = this.UserID;
            p.SystemVersion = systemVersion;
            p.ServiceId = txtServiceId.Value;
            // ServiceId must parse as a Guid, or this throws. DefineKeyData is called before the
            // record is added.
            Service service = ServiceFactory.Instance.GetService(new Guid(p.ServiceId));
            service.BizInfoHandler.DefineKeyData(p.ProcessID, service);
            mg.Add(this.ConnectionInfo, p);

            WfClientManager manager = new WfClientManager();
            // Reloads the saved definition through the client so its start activity and
            // transitions can be read.
            Kingdee.Erp.Base.Workflow.Model.Process proc = manager.Client.GetProcess(p.ProcessID);
            if (proc != null)
            {
                ICollection ivtrans = proc.StartActivity.OutgoingTransitions;
                if (ivtrans != null)
                {
                    // Only the first outgoing transition's target gets a record, because the loop
                    // breaks after one.
                    foreach (Kingdee.Erp.Base.Workflow.Model.Transition tran in ivtrans)
                    {
                        ProcessOverReceiver.CreateRecord(new Guid(p.ProcessID), new Guid(tran.ToActivity.Id), ReceiverTypes.None, Conditions.None);
                        break;
                    }
                }
            }
            sMessage = EscapeString(HRResource.GetResource("成功保存!", "009001025089"));
            sSaveState = "ok";
        }


        /// <summary>
        /// Writes the Id of the first Activity whose Type is "start" into the ExtendedAttribute
        /// named StartActivity. If no start activity exists, "" is written. Every Activity element
        /// needs a Type attribute and every ExtendedAttributes child needs a Name attribute, or the
        /// read throws.
        /// </summary>
        private void SetStartActivity(System.Xml.XmlDocument xmlDoc)
        {
            string id = "";
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Activity");
            for (int i = 0; i < nodeList.Count; i++)
            {
                string type = nodeList[i].Attributes["Type"].InnerText;
                if (type == "start")
                {
                    id = nodeList[i].Attributes["Id"].InnerText;
                    break;
                }
            }
            XmlNode nd = xmlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
            nodeList = nd.ChildNodes;
            for (int i = 0; i < nodeList.Count; i++)
            {
                string name = nodeList[i].Attributes["Name"].InnerText;
                if (name == "StartActivity")
                {
                    nodeList[i].InnerText = id;     //StartActivity
                    break;
                }
            }
        }

        private void InitializeMultiLanResource()
        {
            _sMsgTitle = HRResource.GetResource("保存", "009001025090");
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Init is hooked from the constructor through this.Page, which for a page is the page
		/// itself; Page_Init then attaches Page_Load.
		/// </summary>
		public WfProcDefSave()
		{
            this.Page.Init += new EventHandler(Page_Init);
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

        private void Page_Init(object sender, EventArgs e)
        {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
        }
	}
}
