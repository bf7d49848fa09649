/*
 * Final wizard step that turns the approval levels stored in a session table into an XPDL workflow
 * definition, saves it and returns its id to the opener window. The first request copies the
 * session values into controls and keeps the level count and service id in view state. Finish
 * rechecks name and code, builds the XML in a fixed order, saves it, registers key data and a
 * receiver record, and may publish it. The builders share instance state: activity ids, a
 * dynamic-field record, a participant queue, route stacks, and a separate layout document drawn
 * with a moving cursor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// Wizard page whose Finish button builds and saves the process. Its Previous button only
    /// writes the edited name and code back to the session table.
    /// </summary>
    public class CreateProcessWizard_Step4 : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_last_1;
        protected Label labProcessServiceName;
        protected Label labProcessStep;
        protected Label Label1;
        protected Label labProcessValidFrom;
        protected Label labProcessValidThru;
        protected TextBox txtProcessName;
        protected TextBox txtProcessCode;
        protected Label lblMessage;
        protected Label labCodeMsg;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnNext;
        protected Literal ltscript;
        protected TextBox txtProcessDescribe;

        //各审批申请的Id
        private string[] _applicationIds = new string[]{"94b471c1-fcb3-4abc-9b2d-fed0a6dbc6ba", 
                                                        "cd87bc3b-bfcb-4fe4-a173-45ba37d2ef3f"};

        /// <summary>
        /// 审批环节号
        /// </summary>
        protected int iStep
        {
            // Number of approval levels, read back from view state so it survives postbacks. It is
            // 0 until InitPage stores the ProcessStep value. It sizes _activityIds and bounds the
            // per-level loops, so it must be set before any XML is built.
            get
            {
                if (ViewState["iStep"] == null)
                    return 0;
                else
                    return Convert.ToInt32(ViewState["iStep"]);
            }
            set
            {
                ViewState["iStep"] = value;
            }
        }

        protected Guid ServiceID
        {
            get
            {
                // A missing or empty entry reads as Guid.Empty; otherwise the stored text is
                // parsed back into a Guid. AddHasCondition compares its upper-case text with one
                // fixed service id to choose the condition and its wording.
                if (ViewState["ServiceID"] == null || ViewState["ServiceID"].ToString() == string.Empty)
                    return Guid.Empty;
                else
                    return new Guid(ViewState["ServiceID"].ToString());
            }
            set
            {
                ViewState["ServiceID"] = value;
            }
        }

        /// <summary>
        /// Dynamic data fields added by CreateDataFields, stored as entries joined by '|', each
        /// entry 'fieldId~SysName~description~basicType'. CreateApplications, AddActualParameters
        /// and CreateExtendedRalation split it again, so it has to be filled before they run. Null
        /// means no dynamic field was added.
        /// </summary>
        private string _newDataField;

        /// <summary>
        /// Wizard values from the session table, keyed by names such as activity2_handler. It is a
        /// plain field, not view state, so each request has to reload it from the session before
        /// GetParameter is used.
        /// </summary>
        private Hashtable htWorkflowInfo;

        /// <summary>
        /// One new Guid string per level, with index 0 for level 1. Finish creates them before any
        /// builder runs, and they serve as Activity ids, transition endpoints and layout group ids.
        /// </summary>
        private string[] _activityIds;

        /// <summary>
        /// Participant ids of the level being built. CreateParticipant enqueues one per handler and
        /// CreateActivity dequeues one per handler id, so the Participants of a level must be
        /// created before its Activity.
        /// </summary>
        private Queue _performerIds;

        /// <summary>
        /// Id of the start activity. It is set in CreateActivitiesAndTransitions and later written
        /// into the StartActivity extended attribute.
        /// </summary>
        private string _activityStartId;

        /// <summary>
        /// Ids of the forward routers. Each new id is pushed and then read with Peek while its
        /// transitions are built; nothing is popped.
        /// </summary>
        private Stack _aheadRouteIds;

        /// <summary>
        /// Ids of the send-back routers, handled the same way as the forward ones.
        /// </summary>
        private Stack _backRouteIds;

        /// <summary>
        /// Ids of the end activities created by CreateEndTransitions, at most one per level.
        /// </summary>
        private Stack _activityEndIds;

        /// <summary>
        /// W流程图布局信息
        /// </summary>
        private XmlDocument layoutXml;
        /// <summary>
        /// Root element of layoutXml. Every layout helper appends its drawing nodes here, so
        /// CreateStart, which creates both, must run before any other layout step.
        /// </summary>
        private XmlElement layoutRoot;
        #region Layout Helper
        /// <summary>
        /// Horizontal distance between two level activities in the drawing. Half of it, 150,
        /// separates an activity from the router beside it.
        /// </summary>
        double activityXoffset = 300;
        /// <summary>
        /// Vertical offset from the activity row to the send-back routers and end nodes above it.
        /// With the row at y 260, send-back routers sit at y 140.
        /// </summary>
        double rootActivityYoffset = 120;
        /// <summary>
        /// 前一个环节的画板位置
        /// </summary>
        private previousActivityPoint previousActivityXY;


        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">页面对象</param>
        /// <param name="e">事件参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            
            PrepareResources(typeof(CreateProcessWizard_Step4), true);
            // Cleared on each request so the closing script written after Finish is rendered only
            // in that one response.
            ltscript.Text = "";
            // Controls are filled only on the first request. On postback the text boxes keep the
            // user's edits, and iStep and ServiceID come from view state.
            if (!IsPostBack)
            {
                InitPage();
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {

            // Reads the table the earlier steps left in the session. ProcessName, ProcessCode,
            // ServiceId, ProcessStep, ValidFrom, ValidThru and ProcessDesc are read with ToString,
            // so each of them has to be present.
            htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];

            string sPName = htWorkflowInfo["ProcessName"].ToString().Trim();
            string sPCode = htWorkflowInfo["ProcessCode"].ToString().Trim();
            ServiceID = new Guid(htWorkflowInfo["ServiceId"].ToString());

            labProcessStep.Text = htWorkflowInfo["ProcessStep"].ToString();
            // iStep is parsed from the label text just set, so the level count shown and the one
            // used for building agree.
            iStep = Convert.ToInt32(labProcessStep.Text);
            // A duplicate name or code only shows a red warning here. The values are still loaded
            // so the user can change them before Finish, where the same checks block saving.
            if (ProcessInfo.IsExistSameName(sPName))
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程名称已经存在,请更换名称！","009001024456");
            }
            if (ProcessInfo.IsExistSameCode(sPCode))
            {
                labCodeMsg.ForeColor = System.Drawing.Color.Red;
                labCodeMsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程编码已经存在,请更换编码！","009001024469");
            }
            txtProcessName.Text = sPName;
            txtProcessCode.Text = sPCode;
            labProcessValidFrom.Text = htWorkflowInfo["ValidFrom"].ToString().Trim();
            labProcessValidThru.Text = htWorkflowInfo["ValidThru"].ToString().Trim();
            txtProcessDescribe.Text = htWorkflowInfo["ProcessDesc"].ToString().Trim();
            // The service name comes from the service factory, using the id just parsed from the
            // table.
            labProcessServiceName.Text = ERP.HRMS.Human.ServiceFactory.Instance.GetService(ServiceID).Name;
        }
        #endregion

        private void SetServiceInfo(Process process)
        {
        }

        /// <summary>
        /// InitializeComponent attaches the Load and Click handlers and sets the button texts
        /// during Init, ahead of Load and the postback events.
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
            this.imgBtnNext.Click += new EventHandler(this.imgBtnNext_Click);
            this.btn_last_1.Click += new EventHandler(this.btn_last_1_Click);  
            this.Load += new System.EventHandler(this.Page_Load);

            btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024330");
            btn_last_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("上一步", "009001024447");
            imgBtnNext.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("完成", "009001024470");
            
        }



        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="sender">页面对象</param>
        /// <param name="e">事件参数</param>
        private void imgBtnNext_Click(object sender, EventArgs e)
        {
            // Uniqueness is checked again on the edited text box values. A duplicate name stops at
            // once, and the code is not checked in that request. A passing check clears any
            // earlier warning.
            if (ProcessInfo.IsExistSameName(txtProcessName.Text))
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程名称已经存在,请更换名称！","009001024456");
                return;
            }
            else
                lblMessage.Text = "";
            // Same check for the code. Either failure returns before anything is built or saved.
            if (ProcessInfo.IsExistSameCode(txtProcessCode.Text))
            {
                labCodeMsg.ForeColor = System.Drawing.Color.Red;
                labCodeMsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程编码已经存在,请更换编码！","009001024469");
                return;
            }
            else
                labCodeMsg.Text = "";
            // htWorkflowInfo is not kept between requests, so it is reloaded here before
            // GetParameter and the builders read it.
            htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];
            // One activity id per level, from iStep in view state. For 3 levels this gives three
            // new Guid strings at index 0 to 2, which the builders use for levels 1 to 3.
            _activityIds = new string[iStep];
            for (int i = 0; i < _activityIds.Length; i++)
            {
                _activityIds[i] = Guid.NewGuid().ToString();
            }

            // The same process id goes into the WorkflowProcess Id attribute, the saved Process
            // record, the receiver record and the script returned to the opener.
            string processId = Guid.NewGuid().ToString();

            #region "WfXpdl.Length==109"
            //制作Xpdl
            XmlDocument xpdlDoc = new XmlDocument();
            //Create Package
            XmlElement packageNode = CreateXmlElement(xpdlDoc, "Package", "Id", "Global", null);
            // The tree is Package > WorkflowProcesses > WorkflowProcess. The children of
            // WorkflowProcess are appended in the order below, which fixes their order in the
            // saved XML.
            xpdlDoc.AppendChild(packageNode);

            //创建WorkflowProcesses
            XmlElement workflowProcessesNode = CreateXmlElement(xpdlDoc, "WorkflowProcesses", null, null, null);
            packageNode.AppendChild(workflowProcessesNode);

            //创建WorkflowProcess 
            string workflowProcessAttributes = "Id|Name";
            string workflowProcessValues = processId + "|" + txtProcessName.Text;
            XmlElement workflowProcessNode = CreateXmlElement(xpdlDoc, "WorkflowProcess", workflowProcessAttributes, workflowProcessValues, null);
            workflowProcessesNode.AppendChild(workflowProcessNode);

            //创建ProcessHeader
            XmlElement processHeaderNode = CreateProcessHeader(xpdlDoc);
            workflowProcessNode.AppendChild(processHeaderNode);

            //创建RedefinableHeader
            XmlElement redefinableHeaderNode = CreateRedefinableHeader(xpdlDoc);
            workflowProcessNode.AppendChild(redefinableHeaderNode);

            //创建FormalParameters
            workflowProcessNode.AppendChild(CreateXmlElement(xpdlDoc, "FormalParameters", null, null, null));

            //创建DataFields
            XmlElement datafieldsNode = CreateDataFields(xpdlDoc);
            // DataFields has to be built before Applications and the activities, because it fills
            // _newDataField, which both of them read.
            workflowProcessNode.AppendChild(datafieldsNode);

            //创建Applications
            XmlElement applicationsNode = CreateApplications(xpdlDoc);
            // Applications reads htWorkflowInfo for the service id and uses _applicationIds for
            // the two Application ids that the activities later point to.
            workflowProcessNode.AppendChild(applicationsNode);

            //创建ActivitySets
            workflowProcessNode.AppendChild(CreateXmlElement(xpdlDoc, "ActivitySets", null, null, null));

            //创建Participants（合并计算）
            //创建Activities
            //创建Transitions
            CreateActivitiesAndTransitions(xpdlDoc, workflowProcessNode);

            //创建ExtendedAttributes
            XmlElement extendedAttributesNode = CreateExtendedAttributes(xpdlDoc);
            // ExtendedAttributes is built last because it copies the start activity id and the
            // finished layout document. Both are produced while the activities and transitions are
            // built.
            workflowProcessNode.AppendChild(extendedAttributesNode);
            #endregion

            #region 保存到WF
            //保存数据
            ProcessManage pmanage = new ProcessManage();
            // The Process record keeps the generated id, the edited name, code and description,
            // and the whole XPDL as text. PublishStatus starts at 0.
            Process process = new Process();
            process.ProcessID = processId;
            process.Code = txtProcessCode.Text;
            process.Name = txtProcessName.Text;
            process.Description = txtProcessDescribe.Text;
            process.ProcessXml = xpdlDoc.OuterXml;
            process.CreateDate = DateTime.Today;
            process.AuthorID = base.UserID;
            process.PublishStatus = 0;
            // The dates are parsed from label text that came from the session table, so
            // Convert.ToDateTime reads them with the current culture.
            process.ValidFrom = Convert.ToDateTime(labProcessValidFrom.Text);
            process.ValidTo = Convert.ToDateTime(labProcessValidThru.Text);
            XmlNode attributesNode = xpdlDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes");
            // SystemVersion is read back from the document's own ExtendedAttributes, where
            // CreateExtendedAttributes wrote 1.1.0.0.
            string VersionNumber = attributesNode.SelectSingleNode("ExtendedAttribute[@Name='SystemVersion']").InnerText;
            process.SystemVersion = VersionNumber;
            
            string serviceId = htWorkflowInfo["ServiceId"].ToString().Trim();
            process.ServiceId = serviceId;
            // The record is added through ProcessManage with the page's connection. The next step
            // reads it back by id through the workflow client.
            pmanage.Add(ConnectionInfo, process);

            Client.WfClientManager clientMgr = new Client.WfClientManager();
            Model.Process savedProcess = clientMgr.Client.GetProcess(process.ProcessID) ;
            // A saved process is needed to register key data. If the client cannot find it by id,
            // the request ends with an exception and no closing script is sent.
            if (savedProcess != null)
            {
                ERP.HRMS.Human.Service service = ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid(process.ServiceId)) ;
                service.BizInfoHandler.DefineKeyData(savedProcess, service);
                // Only the first outgoing transition of the start activity is used: a receiver
                // record is created for the activity it leads to, then the loop breaks. With the
                // transitions built here, that target is the level 1 activity.
                ICollection outgoingNodes = savedProcess.StartActivity.OutgoingTransitions;
                if (outgoingNodes != null)
                {
                    foreach (Model.Transition tmpTrans in outgoingNodes)
                    {
                        Kingdee.ERP.HRMS.Base.Workflow.ProcessOverReceiver.CreateRecord(new Guid(process.ProcessID), new Guid(tmpTrans.ToActivity.Id),
                            Kingdee.ERP.HRMS.Base.Workflow.ReceiverTypes.AssignedPerson, Kingdee.ERP.HRMS.Base.Workflow.Conditions.Never);
                        break;
                    }
                }
            }
            else
            {
                throw new Exception("process is null");
            }

            //如果是多级审批引擎自动发布
            if (serviceId.ToUpper().Trim() == "149AD230-9097-4428-B344-C830E8F0734F")
            {
                // For the one service id compared here, the XPDL is also loaded into the workflow
                // client and released through ProcessManage right away. Other services stay at
                // PublishStatus 0.
                clientMgr.Client.LoadXpdlDocument(xpdlDoc);
                pmanage.Release(ConnectionInfo, processId, true);
            }
            #endregion
            // Script for the dialog's opener: m_dictReturn gets 'processId|serviceId' and the
            // window closes. Page_Load clears ltscript on the next request, so this runs once.
            ltscript.Text = "m_dictReturn =\"" + processId + "|" + serviceId + "\";window.close();" ;

        }

        #region 组合XmlDoc方法
        /// <summary>
        /// 创建XmlElement节点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="name"></param>
        /// <param name="attributes">节点属性名称, 每个属性名称用"|"截开</param>
        /// <param name="values">节点属性值, 每个属性值用"|"截开</param>
        /// <param name="innreText"></param>
        /// <returns></returns>
        private XmlElement CreateXmlElement(XmlDocument xmlDoc, string name, string attributes, string values, string innerText)
        {
            // Builds one element. Attribute names and values are both '|'-separated lists matched
            // by position, so no single value may contain '|'. Example: names 'Id|Name' with
            // values 'abc|Approve' give Id="abc" Name="Approve", and the value '|' splits into two
            // empty strings. Values are ignored when names is null, and a null innerText leaves
            // the element without text.
            XmlElement ele = xmlDoc.CreateElement(name);

            //设置节点属性
            if (attributes != null)
            {
                string[] attrs = attributes.Split('|');
                // values must split into at least as many parts as attrs. Extra value parts are
                // ignored.
                string[] valuesArray = values.Split('|');
                for (int i = 0; i < attrs.Length; i++)
                {
                    ele.SetAttribute(attrs[i], valuesArray[i]);
                }
            }

            //设置节点值
            if (innerText != null)
            {
                ele.InnerText = innerText;
            }

            return ele;
        }

        /// <summary>
        /// 创建ProcessaHeader
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <returns></returns>
        private XmlElement CreateProcessHeader(XmlDocument xmlDoc)
        {
            // ProcessHeader copies the description and the valid dates shown on the page. It adds
            // a fixed priority of 1, zero time estimates and an empty Cost.
            XmlElement processHeaderNode = CreateXmlElement(xmlDoc, "ProcessHeader", "DurationUnit", "year", null);
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Description", null, null, txtProcessDescribe.Text));
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "ValidFrom", null, null, labProcessValidFrom.Text));
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "ValidTo", null, null, labProcessValidThru.Text));
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Priority", null, null, "1"));
            XmlElement timeEstimationNode = CreateXmlElement(xmlDoc, "TimeEstimation", null, null, null);
            timeEstimationNode.AppendChild(CreateXmlElement(xmlDoc, "WorkingTime", null, null, "0"));
            timeEstimationNode.AppendChild(CreateXmlElement(xmlDoc, "WaitingTime", null, null, "0"));
            timeEstimationNode.AppendChild(CreateXmlElement(xmlDoc, "Duration", null, null, "0"));
            processHeaderNode.AppendChild(timeEstimationNode);
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Cost", null, null, null));
            // Created uses DateTime.Now in the short date format of the current culture.
            processHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Created", null, null, System.DateTime.Now.ToShortDateString()));

            return processHeaderNode;
        }

        /// <summary>
        /// 创建RedefinableHeader
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement CreateRedefinableHeader(XmlDocument xmlDoc)
        {
            // RedefinableHeader marks the definition as not published. It holds an empty Version,
            // one Responsible whose Id and Name are both empty, and the current user's name as
            // Author.
            XmlElement redefinableHeaderNode = CreateXmlElement(xmlDoc, "RedefinableHeader", "PublishStatus", "NO", null);
            redefinableHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Version", null, null, null));
            XmlElement responsiblesNode = CreateXmlElement(xmlDoc, "Responsibles", null, null, null);
            string responsibleAttributes = "Id|Name";
            string responsibleValues = "|";
            responsiblesNode.AppendChild(CreateXmlElement(xmlDoc, "Responsible", responsibleAttributes, responsibleValues, null));
            redefinableHeaderNode.AppendChild(responsiblesNode);
            redefinableHeaderNode.AppendChild(CreateXmlElement(xmlDoc, "Author", null, null, ERP.HRMS.WebUI.WebUtils.CurrentUser.Name));
            return redefinableHeaderNode;
        }

        /// <summary>
        /// 创建DataFields结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement CreateDataFields(XmlDocument xmlDoc)
        {
            // Declares the process variables in three groups. The first is four fixed ones: ID,
            // ApproveResult, connection info and initiator id. The second is one '<level 1
            // handler>_url' field tied to the first activity. The third is one field per distinct
            // reference field chosen for a level, and this group is also recorded in _newDataField
            // for the later builders.
            XmlElement datafieldsNode = CreateXmlElement(xmlDoc, "DataFields", null, null, null);

            #region 适应新架构
            // 发起人
            XmlElement datafieldInfoNode;
            // ID is the variable that AddActualParameters binds at index 0 for every activity.
            string strAttributes = "Id|Name|IsArray|ParameterType";
            string strValues = "ID|ID|false|User";
            string strBasicType = "string";
            datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
            datafieldsNode.AppendChild(datafieldInfoNode);

            // 审批结果
            strValues = "ApproveResult|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批结果", "009001024477") + "|false|User";
            strBasicType = "approve";
            datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
            datafieldsNode.AppendChild(datafieldInfoNode);

            strValues = "@Process.ConnInfo|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("连接属性", "009001024482") + "|False|Sys";
            strBasicType = "string";
            datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
            datafieldsNode.AppendChild(datafieldInfoNode);

            strValues = "@Process.InitiatorId|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程发起人", "009001024483") + "Id|False|Sys";
            strBasicType = "string";
            datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
            datafieldsNode.AppendChild(datafieldInfoNode);
            #endregion
            // 表信息
            // 发起人相关
            strAttributes = "Id|Name|IsArray|ActId|ParameterType";
            // The level 1 handler text plus '_url' names a variable that AddActualParameters
            // passes at index 1 for levels 2 and up. ActId ties it to the first activity id.
            string strParameter = GetParameter("activity1_handler");
            string target = strParameter + "_url";
            strValues = target + "|" + target + "|False|" + _activityIds[0] + "|Sys";
            strBasicType = "string";
            datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
            datafieldsNode.AppendChild(datafieldInfoNode);

            //各环节申请

            for (int i = 1; i <= iStep; i++)
            {
                // Each level may name a reference field in 'activity<i>_Ref'. Only a 36-character
                // value, the length of a Guid in its usual text form, is treated as a table field
                // id here. Shorter values such as '-1' or a level position are handled by
                // CreateExtendedRalation instead.
                string parameter = "activity" + i + "_Ref";
                string fieldId = GetParameter(parameter);
                if (fieldId.Length == 36)
                {
                    // A field id already in _newDataField is skipped, so two levels pointing at
                    // the same field produce one DataField and one entry.
                    if (_newDataField == null || _newDataField.IndexOf(fieldId) == -1)
                    {
                        ERP.HRMS.BusinessFacade.BaseSystem.TableField field = ERP.HRMS.BusinessFacade.BaseSystem.TableField.GetTableField(new Guid(fieldId));
                        string refXmlId = field.SysName;
                        string refDesc = GetParameter("activity" + i + "_RefText");
                        strAttributes = "Id|Name|IsArray|ParameterType";
                        strValues = refXmlId + "|" + refDesc + "|false|User";
                        // The basic type is position when the field's SysName contains POSITION in
                        // any case, otherwise employee. CreateExtendedRalation later reads this
                        // type back from the entry.
                        if (refXmlId.ToUpper().IndexOf("POSITION") != -1)
                        {
                            strBasicType = "position";
                        }
                        else
                        {
                            strBasicType = "employee";
                        }           
                       
                        datafieldInfoNode = CreateDataField(xmlDoc, strAttributes, strValues, strBasicType);
                        datafieldsNode.AppendChild(datafieldInfoNode);
                        //记录动态属性XmlDoc
                        if (_newDataField == null)
                        {
                            // Example: field id F, SysName Manager, description Boss and type
                            // employee give 'F~Manager~Boss~employee'. A second field is appended
                            // after a '|'.
                            _newDataField = fieldId + "~" + refXmlId + "~" + refDesc + "~" + strBasicType;
                        }
                        else
                        {
                            _newDataField += "|" + fieldId + "~" + refXmlId + "~" + refDesc + "~" + strBasicType;
                        }
                    }
                }
            }
            return datafieldsNode;
        }

        /// <summary>
        /// 创建DataField结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="attributes"></param>
        /// <param name="values"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        private XmlElement CreateDataField(XmlDocument xmlDoc, string attributes, string values, string basicType)
        {
            // Every DataField gets a DataType holding one BasicType of the given type, plus an
            // empty InitialValue.
            XmlElement datafieldNode = CreateXmlElement(xmlDoc, "DataField", attributes, values, null);
            XmlElement datatypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
            datatypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", basicType, null));
            datafieldNode.AppendChild(datatypeNode);
            datafieldNode.AppendChild(CreateXmlElement(xmlDoc, "InitialValue", null, null, null));
            return datafieldNode;
        }

        /// <summary>
        /// 创建Applications服务列表
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement CreateApplications(XmlDocument xmlDoc)
        {
            // Builds two Application definitions. The fixed approval one uses _applicationIds[1]
            // and serves levels 2 and up. The service-operation one uses _applicationIds[0] and
            // serves level 1, as chosen in CreateActivity. The second is skipped when the service
            // has no operation row.
            XmlElement applicationsNode = CreateXmlElement(xmlDoc, "Applications", null, null, null);
            #region 固定属性
            XmlElement applicationNode;
            XmlElement extendedAttributesNode;
            XmlElement extendedAttributeNode;
            XmlElement formalParaNode;
            XmlElement formalParaNodes;
            XmlElement dataTypeNode;

            string applicationNames = "Id|Name";
            // The fixed application's formal parameters line up with the actual parameters of
            // later levels. BillId at 0 receives ID, BillUrl at 1 receives the '_url' variable,
            // and the opinion at 2 receives ApproveResult.
            string applicationValues = _applicationIds[1] + "|Approve";
            applicationNode = CreateXmlElement(xmlDoc, "Application", applicationNames, applicationValues, null);
            applicationsNode.AppendChild(applicationNode);
            extendedAttributesNode = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
            applicationNode.AppendChild(extendedAttributesNode);
            string sURL = "workflow/multiapprove/multiapprove.aspx?BOT=MultiApprove&ShowBill=true";
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Url", sURL);
            extendedAttributesNode.AppendChild(extendedAttributeNode);
            string formalAttributes = "Name|IsStatic";
            string formalValues = "Operate|False";
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", formalAttributes, formalValues, "Approve");
            extendedAttributesNode.AppendChild(extendedAttributeNode);
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectName", "MultiApprove");
            extendedAttributesNode.AppendChild(extendedAttributeNode);
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectAlias", Kingdee.ERP.HRMS.Common.HRResource.GetResource("多级审批功能", "009001024484"));
            extendedAttributesNode.AppendChild(extendedAttributeNode);
            formalParaNode = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);

            formalAttributes = "Id|Name|Alias|Mode|Index|IsComplicated|SourceURL";
            // Each of these FormalParameter Ids is a new Guid. The trailing '|' gives SourceURL an
            // empty value, keeping seven values for seven names.
            formalValues = Guid.NewGuid().ToString() + "|BillId|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("单据", "009001024487") + "Id(BillId)|In|0|0|";
            formalParaNodes = CreateXmlElement(xmlDoc, "FormalParameter", formalAttributes, formalValues, null);
            dataTypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
            dataTypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "STRING", null));
            formalParaNodes.AppendChild(dataTypeNode);
            formalParaNode.AppendChild(formalParaNodes);

            formalAttributes = "Id|Name|Alias|Mode|Index|IsComplicated|SourceURL";
            formalValues = Guid.NewGuid().ToString() + "|BillUrl|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("单据", "009001024487") + "Id(BillUrl)|In|1|0|";
            formalParaNodes = CreateXmlElement(xmlDoc, "FormalParameter", formalAttributes, formalValues, null);
            dataTypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
            dataTypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "STRING", null));
            formalParaNodes.AppendChild(dataTypeNode);
            formalParaNode.AppendChild(formalParaNodes);

            formalAttributes = "Id|Mode|Index|RefObj|RefObjProperty|RefObjName|RefObjPropertyName";
            // The output parameter refers to the opinion property of the approval object and is
            // typed approve, matching the ApproveResult data field.
            formalValues = "MultiApprove_fApproveOpinion|Out|2|MultiApprove|fApproveOpinion|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("多级审批功能", "009001024484") + "|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批结果", "009001024477");
            formalParaNodes = CreateXmlElement(xmlDoc, "FormalParameter", formalAttributes, formalValues, null);
            dataTypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
            dataTypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "approve", null));
            formalParaNodes.AppendChild(dataTypeNode);
            formalParaNode.AppendChild(formalParaNodes);
            applicationNode.AppendChild(formalParaNode);
            #endregion
            //动态Application
            bool isMultiApp = false;

            // The service id from the session picks the operation row. For one service id, the
            // lookup uses another service id instead, and the application is then given no formal
            // parameters.
            string serviceId = htWorkflowInfo["ServiceId"].ToString().Trim();
            //根据流程动态添申请的数据源
            if (serviceId.ToUpper() == "753AC3D9-0190-4C87-8020-8933F78F62E9")
            {
                // isMultiApp makes the method stop after the extended attributes and attach an
                // empty FormalParameters element.
                isMultiApp = true;
                serviceId = "B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48";
            }
            //返回Model结果集
            Guid processId = new Guid(serviceId);
            // Only the first row of the operation table is used. A null or empty table returns
            // with just the fixed application.
            DataTable sysOtDataTable = ServiceDB.GetServiceOperate(processId);
            if (sysOtDataTable == null)
            {
                return applicationsNode;
            }
            if (sysOtDataTable.Rows.Count == 0)
            {
                return applicationsNode;
            }

            applicationNames = "Id|Name";
            // The operation alias from row 0 becomes the Application Name.
            applicationValues = _applicationIds[0] + "|" + sysOtDataTable.Rows[0]["OperateAlias"].ToString();

            applicationNode = CreateXmlElement(xmlDoc, "Application", applicationNames, applicationValues, null);
            applicationsNode.AppendChild(applicationNode);

            //扩充型性
            extendedAttributesNode = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
            applicationNode.AppendChild(extendedAttributesNode);
            // A DBNull or empty FTargetUrl is written as the text emptyUrl, so the Url attribute
            // is never blank.
            if (System.DBNull.Value == sysOtDataTable.Rows[0]["FTargetUrl"])
            {
                sURL = "emptyUrl";
            }
            else if (sysOtDataTable.Rows[0]["FTargetUrl"].ToString().Length == 0)
            {
                sURL = "emptyUrl";
            }
            else
            {
                sURL = sysOtDataTable.Rows[0]["FTargetUrl"].ToString();
            }

            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Url", sURL);
            extendedAttributesNode.AppendChild(extendedAttributeNode);

            formalAttributes = "Name|IsStatic";
            formalValues = "Operate|False";
            // sURL is reused for the operation name, business name and alias below; only its first
            // use holds a URL.
            sURL = sysOtDataTable.Rows[0]["OperateName"].ToString();
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", formalAttributes, formalValues, sURL);
            extendedAttributesNode.AppendChild(extendedAttributeNode);

            sURL = sysOtDataTable.Rows[0]["BusinessName"].ToString();
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectName", sURL);
            extendedAttributesNode.AppendChild(extendedAttributeNode);

            sURL = sysOtDataTable.Rows[0]["BusinessAlias"].ToString();
            extendedAttributeNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessObjectAlias", sURL);
            extendedAttributesNode.AppendChild(extendedAttributeNode);

            formalParaNode = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);
            // The same early exit as above: isMultiApp attaches the empty FormalParameters element
            // and disposes the table before returning.
            if (isMultiApp)
            {

                applicationNode.AppendChild(formalParaNode);
                sysOtDataTable.Dispose();
                sysOtDataTable = null;
                return applicationsNode;
            }
            formalParaNode = CreateXmlElement(xmlDoc, "FormalParameters", null, null, null);
            #region
            formalAttributes = "Id|Mode|Index|RefObj|RefObjProperty|RefObjName|RefObjPropertyName";
            string businessName = sysOtDataTable.Rows[0]["BusinessName"].ToString();
            // The first output, Index 0, is the service's own key field, named
            // '<BusinessName>_<sys_field_name_>'.
            string strDataFieldId = businessName + "_" + sysOtDataTable.Rows[0]["sys_field_name_"].ToString();
            string sysFieldName = sysOtDataTable.Rows[0]["sys_field_name_"].ToString();
            string refObjAlias = sysOtDataTable.Rows[0]["BusinessAlias"].ToString();
            string sFieldName = "";
            // The field caption column follows the page culture. A culture other than zh-chs,
            // zh-cht or en leaves the caption empty.
            switch (CultureName)
            {
                case "zh-chs":
                    sFieldName = sysOtDataTable.Rows[0]["field_name_Desc"].ToString();
                    break;
                case "zh-cht":
                    sFieldName = sysOtDataTable.Rows[0]["field_name_CHT_Desc"].ToString();
                    break;
                case "en":
                    sFieldName = sysOtDataTable.Rows[0]["field_name_En_Desc"].ToString();
                    break;
            }
            formalValues = strDataFieldId + "|Out|0|" + businessName + "|" + sysFieldName + "|" + refObjAlias + "|" + sFieldName;
            formalParaNodes = CreateXmlElement(xmlDoc, "FormalParameter", formalAttributes, formalValues, null);
            dataTypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
            dataTypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "string", null));
            formalParaNodes.AppendChild(dataTypeNode);
            formalParaNode.AppendChild(formalParaNodes);
            #endregion
            if (_newDataField != null)
            {
                string[] dynamicFields = _newDataField.Split('|');
                for (int i = 0; i < dynamicFields.Length; i++)
                {
                    string[] tmpValues = dynamicFields[i].Split('~');
                    strDataFieldId = businessName + "_" + tmpValues[1];
                    // Each dynamic field becomes an output parameter at Index i+1, typed employee.
                    // These are in the same order that AddActualParameters gives level 1 its
                    // actual parameters at Index 1, 2 and so on. Example: two entries give Index 1
                    // and 2 with ids '<BusinessName>_<SysName>'.
                    formalValues = strDataFieldId + "|Out|" + (i + 1) + "|" + businessName + "|" + tmpValues[1] + "|" + refObjAlias + "|" + tmpValues[2];
                    formalParaNodes = CreateXmlElement(xmlDoc, "FormalParameter", formalAttributes, formalValues, null);
                    dataTypeNode = CreateXmlElement(xmlDoc, "DataType", null, null, null);
                    dataTypeNode.AppendChild(CreateXmlElement(xmlDoc, "BasicType", "Type", "employee", null));
                    formalParaNodes.AppendChild(dataTypeNode);
                    formalParaNode.AppendChild(formalParaNodes);
                }
            }
            applicationNode.AppendChild(formalParaNode);
            // The table is disposed on both return paths that used it.
            sysOtDataTable.Dispose();
            sysOtDataTable = null;
            return applicationsNode;
        }
        #endregion

        #region "组合Activities"
        /// <summary>
        /// 创建Activities
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="workflowProcesses"></param>
        private void CreateActivitiesAndTransitions(XmlDocument xmlDoc, XmlElement workflowProcesses)
        {
            // Participants, Activities and Transitions are appended before any of them is filled.
            // This fixes their order under WorkflowProcess while the level loop adds children to
            // all three.
            XmlElement participantsNode = CreateXmlElement(xmlDoc, "Participants", null, null, null);
            workflowProcesses.AppendChild(participantsNode);		//创建Participants
            XmlElement activitiesNode = CreateXmlElement(xmlDoc, "Activities", null, null, null);
            workflowProcesses.AppendChild(activitiesNode);		//创建Activities
            XmlElement transitionsNode = CreateXmlElement(xmlDoc, "Transitions", null, null, null);
            workflowProcesses.AppendChild(transitionsNode);	//创建Transitions

            

            //创建Start活动节点, ActiveName跳过Start节点，取第1个TransName
            _activityStartId = Guid.NewGuid().ToString();
            // CreateStart also creates the layout document and sets the drawing cursor to (20,
            // 260), so it must run before any other node or transition is drawn.
            activitiesNode.AppendChild(CreateStart(xmlDoc, _activityStartId));

            // The first transition runs from start to level 1 with no condition. Layout type 5
            // draws it from (50, 270) to (155, 270) while the cursor is still at the start node.
            transitionsNode.AppendChild(AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _activityStartId, _activityIds[0], 5));

            //循环创建Activity节点和Transition节点
            CreateActivitieAndTransition(xmlDoc, participantsNode, activitiesNode, transitionsNode);
        }

        /// <summary>
        /// 创建活动和转向
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="participantsNode"></param>
        /// <param name="activitiesNode"></param>
        /// <param name="transitionsNode"></param>
        private void CreateActivitieAndTransition(XmlDocument xmlDoc, XmlElement participantsNodes, XmlElement activitiesNode, XmlElement transitionsNode)
        {
            // index is both the level number and the 1-based position in _activityIds, and it is
            // passed twice to CreateTransitions, as level and as index.
            int index = 1;											//当前级序号
            _aheadRouteIds = new Stack();							//正转路由
            _backRouteIds = new Stack();							//反转路由
            _activityEndIds = new Stack();							//对于一级节点，"同意通过"时要创建结束节点

            // Per level the order is participants, activity, transitions. The activity dequeues
            // the participant ids and moves the cursor, and the transitions are then drawn from
            // the moved cursor.
            for (; index <= iStep; index++)
            {
                //创建Participant参与者
                CreateParticipants(xmlDoc, participantsNodes, index);	//Add participants

                //创建Activity节点, ActiveName为当前级审批节点ActId
                activitiesNode.AppendChild(CreateActivity(xmlDoc, index));

                //创建Transition节点
                CreateTransitions(xmlDoc, activitiesNode, transitionsNode, index, index);
            }
        }

        /// <summary>
        /// 创建开始结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="startActivityId"></param>
        /// <returns></returns>
        private XmlElement CreateStart(XmlDocument xmlDoc, string startActivityId)
        {
            // The start node's name joins two resource strings. Its Activity has type start and an
            // empty Route.
            string name = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始", "009001024466") + Kingdee.ERP.HRMS.Common.HRResource.GetResource("节点", "009001024320");
            string attributes = "Id|Type|Name";
            string values = startActivityId + "|start|" + name;
            XmlElement activityNode = CreateXmlElement(xmlDoc, "Activity", attributes, values, null);
            //创建Route空节点
            activityNode.AppendChild(xmlDoc.CreateElement("Route"));		//创建Route节点

            #region "创建Layout"
            layoutXml = new XmlDocument();
            layoutRoot = layoutXml.CreateElement("Root");
            layoutXml.AppendChild(layoutRoot);
            // The cursor starts at (20, 260). Level activities later sit at x 170, 470, 770 and so
            // on, all at y 260.
            previousActivityXY = new previousActivityPoint(20d, 260d);
            string ltTransform = "(" + previousActivityXY.X + "," + previousActivityXY.Y + ")";
            XmlElement nodeStart = CreatePublicLayout(startActivityId, "NodeStart", ltTransform, name);
            layoutRoot.AppendChild(nodeStart);
            XmlElement gNode = layoutXml.CreateElement("g");
            nodeStart.AppendChild(gNode);
            attributes = "cx|cy|rx|ry|style|transform";
            values = "13|13.5|8.5|8.5|fill:rgb(163,0,0);stroke:rgb(160,41,35);stroke-width:1|matrix(0.941176 0 0 0.941176 0.764706 0.294118)";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            #endregion

            return activityNode;
        }

        /// <summary>
        /// 创建结束结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="endActivityId"></param>
        /// <returns></returns>
        private XmlElement CreateEnd(XmlDocument xmlDoc, string endActivityId)
        {
            string name = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束节点", "009001024486") + base.Resources["508060"];
            string attributes = "Id|Type|Name";
            string values = endActivityId + "|end|" + name;
            XmlElement activityNode = CreateXmlElement(xmlDoc, "Activity", attributes, values, null);
            //创建Route空节点
            activityNode.AppendChild(xmlDoc.CreateElement("Route"));		//创建Route节点

            #region "创建Layout"
            // The end node is drawn above the current activity. With the cursor at (470, 260) it
            // lands at (470, 105), which is 260 - 120 - 35.
            string ltTransform = "(" + previousActivityXY.X + "," + ((previousActivityXY.Y - rootActivityYoffset) - 35d) + ")";
            XmlElement nodeEnd = CreatePublicLayout(endActivityId, "NodeEnd", ltTransform, name);
            layoutRoot.AppendChild(nodeEnd);
            XmlElement gNode = layoutXml.CreateElement("g");
            nodeEnd.AppendChild(gNode);
            attributes = "cx|cy|rx|ry|style";
            values = "13|13.5|8.5|8.5|fill:rgb(163,0,0);stroke:rgb(160,41,35);stroke-width:1";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            attributes = "cx|cy|rx|ry|style";
            values = "13.2191|13.3427|6.5|6.5|stroke:rgb(255,255,255);stroke-width:1;fill:rgb(163,0,0)";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            #endregion

            return activityNode;
        }

        /// <summary>
        /// 创建路由结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="routeId"></param>
        /// <param name="inMode"></param>
        /// <param name="outMode"></param>
        /// <returns></returns>
        private XmlElement CreateRoute(XmlDocument xmlDoc, string routeId, string inMode, string outMode, int type)
        {
            //创建Route节点，并添加Transition集合
            string attributes = "Id|Name|Type";
            // A router is an automatic activity whose join and split restriction types come from
            // the caller. Its Name is a resource text, and its Type is router.
            string values = routeId + "|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("空节点", "009001024485") + "|router";
            XmlElement activityNode = CreateXmlElement(xmlDoc, "Activity", attributes, values, null);
            activityNode.AppendChild(xmlDoc.CreateElement("Route"));		//创建Route节点
            activityNode.AppendChild(xmlDoc.CreateElement("Description"));
            activityNode.AppendChild(xmlDoc.CreateElement("Documentation"));

            // Build the Activitity.TransitionRestrictions Element
            // Sub-elements: <Join Type=AND/XOR/> <Split Type=AND/XOR/>
            XmlElement transitionRestrictionsNode = xmlDoc.CreateElement("TransitionRestrictions");
            XmlElement transitionRestrictionNode = xmlDoc.CreateElement("TransitionRestriction");
            transitionRestrictionNode.AppendChild(CreateXmlElement(xmlDoc, "Join", "Type", inMode, null));
            transitionRestrictionNode.AppendChild(CreateXmlElement(xmlDoc, "Split", "Type", outMode, null));
            transitionRestrictionsNode.AppendChild(transitionRestrictionNode);
            activityNode.AppendChild(transitionRestrictionsNode);
            XmlElement startModeNode = xmlDoc.CreateElement("StartMode");
            startModeNode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
            activityNode.AppendChild(startModeNode);
            XmlElement finishModeNode = xmlDoc.CreateElement("FinishMode");
            finishModeNode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
            activityNode.AppendChild(finishModeNode);
            #region "创建Layout"
            string ltTransform;
            double x, y;
            // type picks the position relative to the cursor. Type 3 puts a forward router halfway
            // to the next activity, e.g. (320, 260) after an activity at 170. Type 2 puts it
            // straight above, 150 higher. Any other value puts a send-back router up and to the
            // left, e.g. (320, 140) after an activity at 470.
            if (type == 3)
            {
                x = previousActivityXY.X + activityXoffset / 2d;
                y = previousActivityXY.Y;
            }
            else if (type == 2)
            {
                x = previousActivityXY.X;
                y = previousActivityXY.Y - rootActivityYoffset - 30d;
            }
            else
            {
                x = previousActivityXY.X - activityXoffset / 2d;
                y = previousActivityXY.Y - rootActivityYoffset;
            }
            ltTransform = "(" + x + "," + y + ")";
            XmlElement nodeRouter = CreatePublicLayout(routeId, "NodeRouter", ltTransform, Kingdee.ERP.HRMS.Common.HRResource.GetResource("空节点", "009001024485"));
            layoutRoot.AppendChild(nodeRouter);

            attributes = "cx|cy|rx|ry|transform|style";
            values = "15|12.5|4|4|matrix(1.7706 0 0 1.74512 -14.9508 -9.95387)|stroke:rgb(90,148,183);fill:url(#black-white_5)";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));

            attributes = "d|style|transform";
            values = "|fill:none;stroke:rgb(0,0,0);stroke-width:1|matrix(0.928653 0 0 0.948945 0 0)";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));

            attributes = "transform|d|style";
            values = "matrix(0.827153 0.799651 -0.887189 0.958246 8.89181 -4.40975)|M19.8667 4.08472 L24 8 L19.9629 11.2754 L19.9629 8.84401 L1 9.56863 L1 6.35294 L19.8667 6.43766 z|fill:url(#black-white_9);stroke:rgb(108,166,202);stroke-width:1";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));

            attributes = "transform|d|style";
            values = "matrix(0.827694 -0.800178 -0.887191 -0.958244 9.1964 28.8519)|M19.8563 4.08447 L24 8 L19.5853 11.7032 L19.8681 9.27877 L1 9.56863 L1 6.35294 L19.7071 6.68352 z|fill:url(#black-white_8);stroke:rgb(107,166,203);stroke-width:1";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));

            attributes = "cx|cy|rx|ry|transform|style";
            values = "15|12.5|4|4|matrix(1.77059 0 0 1.74512 -14.9507 -9.95385)|fill:url(#black-white_13)";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));

            attributes = "cx|cy|rx|ry|transform|style";
            values = "15|12.5|4|4|matrix(0.917707 0 0 0.971312 -2.15744 -0.255913)|fill:url(#Copy_Of_black-white_5);stroke:rgb(4,112,160);stroke-width:1";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));

            attributes = "cx|cy|rx|ry|transform|style";
            values = "13|11|2|2|matrix(1.12831 0 0 0.847746 -2.91873 1.16109)|fill:url(#Copy_Of_Copy_Of_black-white_1)";
            nodeRouter.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            #endregion
            return activityNode;
        }

        /// <summary>
        /// 添加无条件转向结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="transId"></param>
        /// <param name="sFrom"></param>
        /// <param name="sTo"></param>
        /// <param name="layoutType">连线布局类型</param>
        /// <returns></returns>
        private XmlElement AddNoCondition(XmlDocument xmlDoc, string transId, string sFrom, string sTo, int layoutType)
        {
            // An unconditional automatic transition. The layout adds a straight arrow whose two
            // ends are computed from the cursor and layoutType.
            string attributes = "Id|From|To";
            string values = transId + "|" + sFrom + "|" + sTo;
            XmlElement transitionNode = CreateXmlElement(xmlDoc, "Transition", attributes, values, null);
            transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Type", null, null, "automatic"));
            #region "创建Layout"
            // The layout group reuses the transition id, and the path id is 'linkpath_' plus that
            // id so the label's textPath can point to it.
            XmlElement gNode = CreateXmlElement(layoutXml, "g", "id|style", transId + "|visibility:visible;", null);

            double xyOffset = 10d;
            string pathPoints1;
            string pathPoints2;
            // Layout types used by the callers are 5 from an activity to its forward router, 6
            // from that router to the next activity, 3 straight up to an end node, and 1 and 2
            // into and out of a send-back router. Example: with the cursor at (170, 260), type 6
            // gives M350,270 L450,270. With the cursor at (470, 260), type 2 gives M310,170
            // L200,255.
            switch (layoutType)
            {
                case 1:
                    pathPoints1 = (previousActivityXY.X - xyOffset * 0.4) + "," + (previousActivityXY.Y - xyOffset * 0.4);
                    pathPoints2 = (previousActivityXY.X - (activityXoffset / 2d) + xyOffset * 4) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset * 3);
                    break;
                case 2:
                    pathPoints1 = ((previousActivityXY.X - (activityXoffset / 2d)) - xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset * 3);
                    pathPoints2 = ((previousActivityXY.X - activityXoffset) + xyOffset * 3) + "," + (previousActivityXY.Y - xyOffset * 0.5);
                    break;
                case 3:
                    pathPoints1 = (previousActivityXY.X + xyOffset) + "," + previousActivityXY.Y;
                    pathPoints2 = (previousActivityXY.X + xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset);
                    break;
                case 4:
                    pathPoints1 = (previousActivityXY.X + xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset - xyOffset * 3);
                    pathPoints2 = (previousActivityXY.X + xyOffset) + "," + ((previousActivityXY.Y - rootActivityYoffset * 2) + xyOffset * 5);
                    break;
                case 5:
                    pathPoints1 = (previousActivityXY.X + xyOffset * 3) + "," + (previousActivityXY.Y + xyOffset);
                    pathPoints2 = (previousActivityXY.X + (activityXoffset / 2d) - xyOffset * 1.5) + "," + (previousActivityXY.Y + xyOffset);
                    break;
                case 6:
                    pathPoints1 = (previousActivityXY.X + (activityXoffset / 2d) + xyOffset * 3) + "," + (previousActivityXY.Y + xyOffset);
                    pathPoints2 = (previousActivityXY.X + activityXoffset - xyOffset * 2) + "," + (previousActivityXY.Y + xyOffset);
                    break;
                default:
                    pathPoints1 = previousActivityXY.X + "," + previousActivityXY.Y;
                    pathPoints2 = (previousActivityXY.X + activityXoffset / 2d) + "," + previousActivityXY.Y;
                    break;
            }

            string id = "linkpath_" + transId;
            string s = "M" + pathPoints1 + " L" + pathPoints2;
            attributes = "id|d|style|marker-end";
            values = id + "|" + s + "|stroke:black;stroke-width:2;|url(#Triangle)";
            gNode.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));

            XmlElement xText = CreateXmlElement(layoutXml, "text", "startOffset", "0", null);

            // The attribute is named xlinkhref because SetAttribute is used here without a
            // namespace. CreateExtendedAttributes replaces it with xlink:href in the final layout
            // text. The label of an unconditional arrow is a single space.
            attributes = "xlinkhref|startOffset";
            values = "#" + id + "|52.0081";
            XmlElement xTextPath = CreateXmlElement(layoutXml, "textPath", attributes, values, null);
            attributes = "dy|style";
            values = "-5|text-anchor: middle;font-size:14;font-family:SimSun,Arial";
            xTextPath.AppendChild(CreateXmlElement(layoutXml, "tspan", attributes, values, " "));
            xText.AppendChild(xTextPath);
            gNode.AppendChild(xText);

            layoutRoot.AppendChild(gNode);
            #endregion
            return transitionNode;
        }

        /// <summary>
        /// 添加有条件转向结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="transId"></param>
        /// <param name="sFrom"></param>
        /// <param name="sTo"></param>
        /// <param name="sdisplay" />
        /// <param name="resultCode" />
        /// <returns></returns>
        private XmlElement AddHasCondition(XmlDocument xmlDoc, string transId, string sFrom, string sTo, string sdisplay, int resultCode, string operate, int layoutType)
        {
            string attributes;
            string values;
            XmlElement extendedAttributesNode;
            // For every service except the one compared here, codes -1 and 2 add a second phrase
            // to the label so that it covers both results.
            if (!ServiceID.ToString().ToUpper().Trim().Equals("149AD230-9097-4428-B344-C830E8F0734F"))
            {
                if (-1 == resultCode || 2 == resultCode)
                {
                    sdisplay = sdisplay + Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009001024488") + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意并结束审批", "009001024489");
                }
            }
            attributes = "Id|Name|From|To";
            values = transId + "|" + sdisplay + "|" + sFrom + "|" + sTo;
            XmlElement transitionNode = xmlDoc.CreateElement("Transition");
            transitionNode = CreateXmlElement(xmlDoc, "Transition", attributes, values, null);
            extendedAttributesNode = xmlDoc.CreateElement("ExtendedAttributes");
            //增加属性
            attributes = "Name|Id";
            //增加XPDL属性VarShowText存储选择的流水线值
            values = "VarShowText|ApproveResult";

            // The VarShowText extended attribute names ApproveResult as the variable the condition
            // tests, with the resource text as its value.
            extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", attributes, values, Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批结果", "009001024477")));
            transitionNode.AppendChild(extendedAttributesNode);
            // ApproveResult is compared against a number picked by resultCode: 1 for agree, 0 for send
            // back, -1 for disagree. Example: resultCode 0 with "!=" gives "ApproveResult!=0". For the
            // non-published services, -1 or 2 gives "(ApproveResult==-1) || (ApproveResult==2)".
            if (1 == resultCode)
            {
                transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "1"));
                transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, base.Resources["508062"] + "`"));
            }
            else if (0 == resultCode)
            {
                transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "0"));
                transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, base.Resources["508061"] + "`"));
            }
            else if (-1 == resultCode || 2 == resultCode)
            {
                if (ServiceID.ToString().ToUpper().Trim() == "149AD230-9097-4428-B344-C830E8F0734F")
                {
                    transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "ApproveResult" + operate + "-1"));
                    transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, base.Resources["508063"] + base.Resources["508062"] + "`"));
                }
                else
                {
                    transitionNode.AppendChild(CreateXmlElement(xmlDoc, "Condition", null, null, "(ApproveResult" + operate + "-1) || (ApproveResult" + operate + "2)"));
                    transitionNode.AppendChild(CreateXmlElement(xmlDoc, "ConditionText", null, null, base.Resources["508063"] + base.Resources["508062"] + Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009001024488") + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意并结束审批", "009001024489") + "`"));
                }
            }

            transitionNode.AppendChild(xmlDoc.CreateElement("Description"));
            #region "创建Layout"
            attributes = "id|style";
            values = transId + "|visibility:visible;";
            XmlElement gNode = CreateXmlElement(layoutXml, "g", attributes, values, null);

            double xyOffset = 10d;
            string pathPoints1;
            string pathPoints2;
            // Same arrow geometry as AddNoCondition for each layout type. The only layout
            // difference is that this label shows sdisplay.
            switch (layoutType)
            {
                case 1:
                    pathPoints1 = (previousActivityXY.X - xyOffset * 0.4) + "," + (previousActivityXY.Y - xyOffset * 0.4);
                    pathPoints2 = (previousActivityXY.X - (activityXoffset / 2d) + xyOffset * 4) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset * 3);
                    break;
                case 2:
                    pathPoints1 = ((previousActivityXY.X - (activityXoffset / 2d)) - xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset * 3);
                    pathPoints2 = ((previousActivityXY.X - activityXoffset) + xyOffset * 3) + "," + (previousActivityXY.Y - xyOffset * 0.5);
                    break;
                case 3:
                    pathPoints1 = (previousActivityXY.X + xyOffset) + "," + previousActivityXY.Y;
                    pathPoints2 = (previousActivityXY.X + xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset + xyOffset);
                    break;
                case 4:
                    pathPoints1 = (previousActivityXY.X + xyOffset) + "," + (previousActivityXY.Y - rootActivityYoffset - xyOffset * 3);
                    pathPoints2 = (previousActivityXY.X + xyOffset) + "," + ((previousActivityXY.Y - rootActivityYoffset * 2) + xyOffset * 5);
                    break;
                case 5:
                    pathPoints1 = (previousActivityXY.X + xyOffset * 3) + "," + (previousActivityXY.Y + xyOffset);
                    pathPoints2 = (previousActivityXY.X + (activityXoffset / 2d) - xyOffset * 1.5) + "," + (previousActivityXY.Y + xyOffset);
                    break;
                case 6:
                    pathPoints1 = (previousActivityXY.X + (activityXoffset / 2d) + xyOffset * 3) + "," + (previousActivityXY.Y + xyOffset);
                    pathPoints2 = (previousActivityXY.X + activityXoffset - xyOffset * 2) + "," + (previousActivityXY.Y + xyOffset);
                    break;
                default:
                    pathPoints1 = previousActivityXY.X + "," + previousActivityXY.Y;
                    pathPoints2 = (previousActivityXY.X + activityXoffset / 2d) + "," + previousActivityXY.Y;
                    break;
            }

            string id = "linkpath_" + transId;
            string s = "M" + pathPoints1 + " L" + pathPoints2;
            attributes = "id|d|style|marker-end";
            values = id + "|" + s + "|stroke:black;stroke-width:2;|url(#Triangle)";
            gNode.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));

            XmlElement xText = CreateXmlElement(layoutXml, "text", "startOffset", "0", null);

            attributes = "xlinkhref|startOffset";
            values = "#" + id + "|52.0081";
            XmlElement xTextPath = CreateXmlElement(layoutXml, "textPath", attributes, values, null);
            attributes = "dy|style";
            values = "-5|text-anchor: middle;font-size:14;font-family:SimSun,Arial";
            xTextPath.AppendChild(CreateXmlElement(layoutXml, "tspan", attributes, values, sdisplay));
            xText.AppendChild(xTextPath);
            gNode.AppendChild(xText);

            layoutRoot.AppendChild(gNode);
            #endregion
            return transitionNode;
        }

        /// <summary>
        /// 创建参与者
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="participantsNodes"></param>
        /// <param name="index"></param>
        private void CreateParticipants(XmlDocument xmlDoc, XmlElement participantsNodes, int index)
        {

            // A new queue per level. CreateParticipant fills it, and CreateActivity for the same
            // level empties it.
            _performerIds = new Queue();			//保存当前Activity下对应的Participant.Id

            string parameter = "activity" + index + "_handlerId";
            string ids = GetParameter(parameter);
            parameter = "activity" + index + "_handler";
            string names = GetParameter(parameter);
            // Spaces and '+' are trimmed from both ends of the handler names before they are
            // split.
            names = names.Trim(' ', '+');
            CreateParticipant(xmlDoc, participantsNodes, index, ids, names);
        }

        /// <summary>
        /// 创建参与者
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <param name="ids"></param>
        /// <param name="names"></param>
        private void CreateParticipant(XmlDocument xmlDoc, XmlNode parent, int index, string ids, string names)
        {
            // Ids and names are comma-separated lists paired by position. Each call takes the
            // first item of both lists and recurses on the rest. Example: ids 'a,b' and names
            // 'X,Y' give participants X/a and Y/b. Recursion stops once either list has no comma
            // left.
            int comma = ids.IndexOf(",");
            string pid;
            if (comma == -1)
                pid = ids;
            else
                pid = ids.Substring(0, comma);
            string name;
            int dcomma = names.IndexOf(",");
            if (dcomma == -1)
                name = names;
            else
                name = names.Substring(0, dcomma);


            string par = "activity" + index + "_handlerType";
            string typeValue = GetParameter(par);
            string partId = Guid.NewGuid().ToString();
            // Each participant gets a new Guid as its Id, queued so that CreateActivity can emit
            // it as a Performer.
            _performerIds.Enqueue(partId);
            string type = GetHandlerType(typeValue, index);

            string attributes = "Name|OrgTypeID|OrgType|ParterId|Id";
            // OrgTypeID and OrgType get empty values from the '|||', and ParterId carries the
            // handler id.
            string values = name + "|||" + pid + "|" + partId;
            XmlElement partNode = CreateXmlElement(xmlDoc, "Participant", attributes, values, null);
            partNode.AppendChild(CreateXmlElement(xmlDoc, "ParticipantType", "Type", type, null));
            // Handler type 5 adds the relation attributes, and type 4 adds the employee's unit and
            // position. Other types add nothing beyond ParticipantType.
            if ("5" == typeValue)
            {
                XmlElement extEleNode = CreateExtendedRalation(xmlDoc, index);
                partNode.AppendChild(extEleNode);
            }
            if ("4" == typeValue)
            {
                XmlElement extEleNode = CreateExtendedHuman(xmlDoc, pid);
                partNode.AppendChild(extEleNode);
            }

            parent.AppendChild(partNode);

            if (comma != -1 && dcomma != -1)
            {
                string remainingIds = ids.Substring(comma + 1, ids.Length - (comma + 1));
                string remainingNames = names.Substring(dcomma + 1, names.Length - (dcomma + 1));
                CreateParticipant(xmlDoc, parent, index, remainingIds, remainingNames);
            }
        }

        /// <summary>
        /// 获取参与者类型
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        private string GetHandlerType(string typeValue, int index)
        {
            // Maps the handler type code from the wizard to the ParticipantType text: 5 is
            // RELATION, 4 is HUMAN and 0 is Position. For 6, one of three organizational unit
            // kinds is chosen by 'activity<index>_RefMen' (0, 1 or 2). Any other code, or 6 with
            // another choice, gives an empty string.
            string config = "";
            switch (typeValue)
            {
                case "5":
                    config = "RELATION";
                    break;
                case "4":
                    config = "HUMAN";
                    break;
                case "0":
                    config = "Position";
                    break;
                case "6":
                    string departmentId = "activity" + index + "_RefMen";
                    string selectType = GetParameter(departmentId);
                    if ("0" == selectType)
                    {
                        config = "OrganizationalUnitPrincipal";
                    }
                    else if ("1" == selectType)
                    {
                        config = "OrganizationalUnit";
                    }
                    else if ("2" == selectType)
                    {
                        config = "OrganizationalUnitNotIncludeSubOrg";
                    }
                    break;
                default:
                    break;
            }
            return config;

        }

        /// <summary>
        /// 创建扩展属性参与者
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private XmlElement CreateExtendedRalation(XmlDocument xmlDoc, int index)
        {
            XmlElement extendedAttributesNode = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);


            // The relation code comes from the level's handler id, and the reference target from
            // 'activity<index>_Ref'.
            string relationType = GetRelationValue(index);
            string parameter = "activity" + index + "_Ref";
            string relevanceId = GetParameter(parameter);
            // The reference value decides the target. '-1' means the process initiator. A value
            // longer than 30 characters is a dynamic field id, looked up in _newDataField.
            // Anything else is a level position used to index _activityIds.
            if (relevanceId != "-1")
            {
                string code = "";
                string type = "";
                if (relevanceId.Length > 30)
                {
                    string[] tmpArr = _newDataField.Split('|');
                    string[] tmpValues;
                    foreach (string tmp in tmpArr)
                    {
                        tmpValues = tmp.Split('~');
                        if (tmpValues[0] == relevanceId)
                        {
                            code = tmpValues[1];
                            // The field counts as a position when its recorded basic type is
                            // position. Otherwise it is a variant.
                            if (tmpValues[3] == "position")
                            {
                                type = "Position";
                            }
                            else
                            {
                                type = "Variant";
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Example: '0' refers to _activityIds[0], the level 1 activity, with type
                    // ActivityPerformer.
                    code = _activityIds[Convert.ToInt32(relevanceId)];
                    type = "ActivityPerformer";
                }
                // referenceObjId carries the SysName or the activity id, and relationType carries
                // the code from GetRelationValue.
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "referenceObjId", code));
                //参考类型
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "name", "referenceType", type));
                //关系
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "relationType", relationType));
            }
            else
            {
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "referenceObjId", "ProcessInitator"));
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "name", "referenceType", "ProcessInitator"));
                extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "relationType", relationType));
            }
            return extendedAttributesNode;
        }

        private XmlElement CreateExtendedHuman(XmlDocument xmlDoc, string empId)
        {
            
            // The handler id of a type 4 participant is parsed as an employee Guid. The employee's
            // unit name and primary position name go into one EmployeeInfo attribute, whose
            // OrgUnitID and PositionID are left empty.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(new Guid(empId));
          
            XmlElement extendedAttributesNode = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);
            string attributes = "Name|OrgUnit|OrgUnitID|Position|PositionID";
            string values = "EmployeeInfo|"+emp.OrgUnitName + "||"+ emp.PrimaryPosition.Name+ "|" ;
            extendedAttributesNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", attributes, values, null));
            return extendedAttributesNode;

        }

        /// <summary>
        /// 创建活动
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private XmlElement CreateActivity(XmlDocument xmlDoc, int index)
        {
            // Level index maps to _activityIds[index - 1], the same id the transitions use.
            string id = _activityIds[index - 1];

            //活动名称
            string parameter = "activity" + index + "_handler";
            string name = GetParameter(parameter);
            //标志
            string attributes = "Id|Name|Type";
            string values = id + "|" + name + "|manpower";
            XmlElement activityNode = CreateXmlElement(xmlDoc, "Activity", attributes, values, null);

            XmlElement implementationNode = CreateXmlElement(xmlDoc, "Implementation", null, null, null);
            attributes = "Id|Type";
            string toolId;
            // Level 1 runs the service-operation application, and every later level runs the fixed
            // approval one. This matches the actual parameters that AddActualParameters builds for
            // each.
            if (1 == index)
            {
                toolId = _applicationIds[0];
            }
            else
            {
                toolId = _applicationIds[1];
            }
            values = toolId + "|APPLICATION";
            XmlElement toolNode = CreateXmlElement(xmlDoc, "Tool", attributes, values, null);
            XmlElement actualParameterNode = AddActualParameters(xmlDoc, index);
            toolNode.AppendChild(actualParameterNode);
            implementationNode.AppendChild(toolNode);
            activityNode.AppendChild(implementationNode);
            activityNode.AppendChild(xmlDoc.CreateElement("Description"));
            activityNode.AppendChild(xmlDoc.CreateElement("Documentation"));

            activityNode.AppendChild(CreateXmlElement(xmlDoc, "Priority", null, null, "1"));
            activityNode.AppendChild(CreateXmlElement(xmlDoc, "Limit", null, null, "0"));
            activityNode.AppendChild(CreateXmlElement(xmlDoc, "Deadline", null, null, "0"));

            XmlElement simulationInfoNode = xmlDoc.CreateElement("SimulationInformation");
            simulationInfoNode.AppendChild(CreateXmlElement(xmlDoc, "Cost", null, null, "0"));
            XmlElement timeEstimationNode = xmlDoc.CreateElement("TimeEstimation");
            timeEstimationNode.AppendChild(CreateXmlElement(xmlDoc, "WorkingTime", null, null, "0"));
            timeEstimationNode.AppendChild(CreateXmlElement(xmlDoc, "WaitingTime", null, null, "0"));
            simulationInfoNode.AppendChild(timeEstimationNode);
            activityNode.AppendChild(simulationInfoNode);
            XmlElement deNode = CreateXmlElement(xmlDoc, "IsAllowEndFlow", null, null, "0");
            activityNode.AppendChild(deNode);
            XmlElement isSheTichn = CreateXmlElement(xmlDoc, "IsAllowChooseParticipant", null, null, "0");
            activityNode.AppendChild(isSheTichn);

            // Build the Activities.Activitity.Performers Element
            // Sub-elements: A variable list of <Performer></Performer> elements
            string handlerIds = GetParameter("activity" + index + "_handlerId");
            // One Performer is written per comma-separated handler id, each taking the next
            // participant id from the queue filled by CreateParticipants for this level.
            string[] performeIds = handlerIds.Split(',');
            for (int i = 0; i < performeIds.Length; i++)
            {
                activityNode.AppendChild(CreateXmlElement(xmlDoc, "Performer", null, null, _performerIds.Dequeue().ToString()));
            }
            XmlElement attributeNode = xmlDoc.CreateElement("ExtendedAttributes");
            attributeNode.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "QueryNextElseOption", "GoToFirst"));
            XmlElement tempNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "ReturnBackCondition", null);
            tempNode.AppendChild(xmlDoc.CreateElement("ConditionVariables"));
            attributeNode.AppendChild(tempNode);

            tempNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "MessageOutputs", null);
            //No:无短信;All:发送短信;AppOnly:不影响已有短信
            tempNode.AppendChild(CreateXmlElement(xmlDoc, "MobileMessageOption", null, null, "All"));
            attributeNode.AppendChild(tempNode);
            tempNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Event", null);
            attributeNode.AppendChild(tempNode);
            tempNode = CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "AcceptAllAssignments", "true");
            attributeNode.AppendChild(tempNode);
            activityNode.AppendChild(attributeNode);
            attributeNode = xmlDoc.CreateElement("TransitionRestrictions");
            tempNode = xmlDoc.CreateElement("TransitionRestriction");

            // Level activities use Xor for both join and split, start manually and finish
            // automatically, while routers start and finish automatically.
            tempNode.AppendChild(CreateXmlElement(xmlDoc, "Join", "Type", "Xor", null));
            tempNode.AppendChild(CreateXmlElement(xmlDoc, "Split", "Type", "Xor", null));
            attributeNode.AppendChild(tempNode);
            activityNode.AppendChild(attributeNode);

            attributeNode = xmlDoc.CreateElement("StartMode");
            attributeNode.AppendChild(CreateXmlElement(xmlDoc, "Manual", null, null, "Manual"));
            activityNode.AppendChild(attributeNode);
            attributeNode = xmlDoc.CreateElement("FinishMode");
            attributeNode.AppendChild(CreateXmlElement(xmlDoc, "Automatic", null, null, "Automatic"));
            activityNode.AppendChild(attributeNode);

            #region "创建Layout"
            double xNext;
            // The cursor moves before drawing: level 1 goes half a step right of the start (20 to
            // 170), later levels a full step (170 to 470). The transitions built afterwards read
            // the moved cursor.
            if (1 == index)
            {
                xNext = previousActivityXY.X + activityXoffset / 2d;
            }
            else
            {
                xNext = previousActivityXY.X + activityXoffset;
            }
            previousActivityXY.X = xNext;
            double yNext = previousActivityXY.Y;
            string ltTransform = "(" + xNext + "," + yNext + ")";

            XmlElement nodeMan = CreatePublicLayout(id, "NodeManpower", ltTransform, name);
            layoutRoot.AppendChild(nodeMan);
            XmlElement gNode = layoutXml.CreateElement("g");
            nodeMan.AppendChild(gNode);
            attributes = "cx|cy|rx|ry|style";
            values = "13|13.5|11|11|stroke:none;stroke-width:1;fill:rgb(41,115,189)";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            attributes = "cx|cy|rx|ry|style";
            values = "13|13.5|9.5|9.5|fill:rgb(41,115,189);stroke:rgb(255,255,255);stroke-width:1";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));

            attributes = "d|style";
            values = "M6.91838 17.972 C6.91838 7.55313 19.0816 7.5646 19.0816 17.972|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:1";
            gNode.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));
            attributes = "cx|cy|rx|ry|style";
            values = "13|9.5|4|4|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:2";
            gNode.AppendChild(CreateXmlElement(layoutXml, "ellipse", attributes, values, null));
            attributes = "d|style";
            values = "|fill:rgb(255,255,255);stroke:rgb(41,115,189);stroke-width:1";
            gNode.AppendChild(CreateXmlElement(layoutXml, "path", attributes, values, null));
            #endregion
            return activityNode;
        }

        /// <summary>
        /// 添加实际参数
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private XmlElement AddActualParameters(XmlDocument xmlDoc, int index)
        {
            XmlElement actualParameterNodes = CreateXmlElement(xmlDoc, "ActualParameters", null, null, null);

            // Index 0 always passes ID. Levels 2 and up add the level 1 '_url' variable at 1 and
            // ApproveResult at 2. Level 1 adds each dynamic field's SysName at 1, 2 and so on, in
            // _newDataField order.
            XmlElement node = CreateXmlElement(xmlDoc, "ActualParameter", "Index", "0", "ID");
            actualParameterNodes.AppendChild(node);
            if (index != 1)
            {
                //绑定申请参数
                string parameter = "activity1_handler";
                string actName = GetParameter(parameter);
                node = CreateXmlElement(xmlDoc, "ActualParameter", "Index", "1", actName + "_url");
                actualParameterNodes.AppendChild(node);
                node = CreateXmlElement(xmlDoc, "ActualParameter", "Index", "2", "ApproveResult");
                actualParameterNodes.AppendChild(node);
            }
            else
            {
                //动态用户申请参数
                if (_newDataField != null)
                {
                    string[] tmpArray = _newDataField.Split('|');
                    string[] tmpValues;
                    for (int i = 0; i < tmpArray.Length; i++)
                    {
                        tmpValues = tmpArray[i].Split('~');
                        node = CreateXmlElement(xmlDoc, "ActualParameter", "Index", (i + 1).ToString(), tmpValues[1]);
                        actualParameterNodes.AppendChild(node);
                    }
                }
            }
            return actualParameterNodes;
        }

        /// <summary>
        /// 创建转向
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="currentLevel"></param>
        /// <param name="index"></param>
        private void CreateTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index)
        {
            // Order per level is send-back, end, then forward. Each step appends its routers to
            // Activities and its transitions to Transitions in that order.
            CreateBackTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index);
            CreateEndTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index);
            CreateNextTransitions(xmlDoc, activitiesNode, parentNode, currentLevel, index);
        }

        /// <summary>
        /// 添加反转条件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="activitiesNode"></param>
        /// <param name="parentNode"></param>
        /// <param name="currentLevel"></param>
        /// <param name="index"></param>
        private void CreateBackTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index)
        {
            XmlElement transitionNode;
            string values, display;
            // Every level after the first gets a send-back router. The activity goes to it when
            // ApproveResult == 0, and the router leads on, unconditionally, to the previous
            // level's activity, _activityIds[index - 2].
            int backRouteKind = PriorActivityInfo(currentLevel);
            if (0 != backRouteKind)
            {
                _backRouteIds.Push(Guid.NewGuid().ToString());
                string joinType = "Xor";
                string splitType = "Xor";
                if (2 == backRouteKind)
                {
                    splitType = "And";
                }
                activitiesNode.AppendChild(CreateRoute(xmlDoc, _backRouteIds.Peek().ToString(), joinType, splitType, 1));

                values = GetParameter("activity" + index + "_handler").Trim();
                display = GetTransitionDisplay(values, 0);
                transitionNode = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _backRouteIds.Peek().ToString(), display, 0, "==", 1);
                parentNode.AppendChild(transitionNode);
                transitionNode = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _backRouteIds.Peek().ToString(), _activityIds[index - 2], 2);
                parentNode.AppendChild(transitionNode);
            }
        }

        /// <summary>
        /// 添加结束条件和反转条件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="activitiesNode"></param>
        /// <param name="parentNode"></param>
        /// <param name="currentLevel"></param>
        /// <param name="index"></param>
        private void CreateEndTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index)
        {
            // Level 1 of a multi-level process gets no end node, while a single-level process gets
            // an unconditional transition to the end. Example for 3 levels: level 2 ends on
            // ApproveResult == -1 (or 2, for services other than the compared one), and level 3
            // ends on ApproveResult != 0.
            if (1 == currentLevel && 1 < this.iStep)
            {
                return;
            }

            XmlElement transitionNode;
            string values, display;
            string endId = Guid.NewGuid().ToString();
            _activityEndIds.Push(endId);
            // The end node is drawn from the current cursor, so it sits above the activity just
            // placed.
            activitiesNode.AppendChild(CreateEnd(xmlDoc, endId));

            //值
            values = GetParameter("activity" + index + "_handler").Trim();

            if (1 == this.iStep)//只有一级时
            {
                transitionNode = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], endId, 3);
                parentNode.AppendChild(transitionNode);
                return;
            }

            if (currentLevel == iStep)
            {
                display = GetTransitionDisplay(values, -2);
                // On the last level, any result other than send-back ends the process, so the
                // condition is '!= 0' with the 'not send back' label.
                transitionNode = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], endId, display, 0, "!=", 3);
                parentNode.AppendChild(transitionNode);
            }
            else
            {
                display = GetTransitionDisplay(values, -1);
                // On middle levels, disagreement (code -1) ends the process, while agreement goes
                // forward through CreateNextTransitions.
                transitionNode = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], endId, display, -1, "==", 3);
                parentNode.AppendChild(transitionNode);
            }
        }

        /// <summary>
        /// 添加正转条件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="activitiesNode"></param>
        /// <param name="parentNode"></param>
        /// <param name="currentLevel"></param>
        /// <param name="index"></param>
        private void CreateNextTransitions(XmlDocument xmlDoc, XmlNode activitiesNode, XmlNode parentNode, int currentLevel, int index)
        {
            XmlElement transitionNode;
            string values, display;
            // Every level but the last gets a forward router to the next level. Level 1 goes to it
            // with no condition, while later levels go only when ApproveResult == 1.
            int nextRouteKind = NextActivityInfo(currentLevel);
            if (0 != nextRouteKind)
            {
                _aheadRouteIds.Push(Guid.NewGuid().ToString());
                string joinType = "Xor";
                string splitType = "Xor";

                activitiesNode.AppendChild(CreateRoute(xmlDoc, _aheadRouteIds.Peek().ToString(), joinType, splitType, 3));

                values = GetParameter("activity" + index + "_handler").Trim();
                display = GetTransitionDisplay(values, 1);
                if (1 == currentLevel)
                {
                    transitionNode = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _aheadRouteIds.Peek().ToString(), 5);
                }
                else
                {
                    transitionNode = AddHasCondition(xmlDoc, Guid.NewGuid().ToString(), _activityIds[index - 1], _aheadRouteIds.Peek().ToString(), display, 1, "==", 5);
                }
                parentNode.AppendChild(transitionNode);
                // The router then leads, without condition, to _activityIds[index], the next
                // level's activity, since the ids are 0-based.
                transitionNode = AddNoCondition(xmlDoc, Guid.NewGuid().ToString(), _aheadRouteIds.Peek().ToString(), _activityIds[index], 6);
                parentNode.AppendChild(transitionNode);
            }
        }
        #endregion

        #region 判断是否转向
        /// <summary>
        /// 是否转向上一环节
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int PriorActivityInfo(int index)
        {
            // Returns 1 for levels 2 to iStep, which need a send-back path, and 0 for level 1 or
            // for anything out of range.
            int next = 0;
            if (index > 1 && index <= iStep)
            {
                next = 1;
            }
            return next;
        }

        /// <summary>
        /// 是否转向下一环节
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int NextActivityInfo(int index)
        {
            // Returns 1 while a later level exists; for 3 levels that is levels 1 and 2.
            int next = 0;
            if (index < iStep)
            {
                next = 1;
            }
            return next;
        }

        #endregion

        /// <summary>
        /// 创建ExtendedAttributes扩充属性结点
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement CreateExtendedAttributes(XmlDocument xmlDoc)
        {
            // Process-level extended attributes: model type, the fixed SystemVersion read back on
            // save, the edited code, an empty BusinessTypeID, the start activity id and the layout
            // markup.
            XmlElement extendedAttributesNodes = CreateXmlElement(xmlDoc, "ExtendedAttributes", null, null, null);

            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "DefinitionModelType", "Wf"));

            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "SystemVersion", "1.1.0.0"));
            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Code", txtProcessCode.Text));
            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "BusinessTypeID", null));
            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "StartActivity", _activityStartId));
            // The layout's OuterXml is '<Root>' + children + '</Root>', so Substring(6, length -
            // 13) keeps only the children, removing 6 and 7 characters. xlinkhref is then turned
            // into xlink:href. Root holds at least the start node by now, so it is never
            // serialized as an empty element.
            extendedAttributesNodes.AppendChild(CreateXmlElement(xmlDoc, "ExtendedAttribute", "Name", "Layout", layoutXml.OuterXml.Substring(6, (layoutXml.OuterXml.Length - 6) - 7).Replace("xlinkhref", "xlink:href")));

            return extendedAttributesNodes;
        }

        /// <summary>
        /// 创建公共的布局
        /// </summary>
        /// <param name="id">布局节点ID</param>
        /// <param name="type">布局节点类型</param>
        /// <param name="transform"></param>
        /// <param name="display">显示名称</param>
        /// <returns></returns>
        private XmlElement CreatePublicLayout(string id, string type, string transform, string display)
        {
            // Every node's layout is a group with the node id, a shared mousedown handler, the
            // node type and a transform such as 'translate(170,260)'. The group holds a hidden
            // rectangle and a caption at (13, 40).
            XmlElement gnode = CreateXmlElement(layoutXml, "g", "id|onmousedown|type|style|transform", id + "|node_onmousedown(evt)|" + type + "|visibility:visible;|translate" + transform, null);
            XmlElement gRNode = CreateXmlElement(layoutXml, "g", "style", "visibility:hidden;", null);
            gRNode.AppendChild(CreateXmlElement(layoutXml, "rect", "style|x|y|width|height", "stroke:black;stroke-width:1;fill:white;opacity:0.9|-27.898|-1|81.6839|45.424", null));
            gnode.AppendChild(gRNode);
            gnode.AppendChild(CreateXmlElement(layoutXml, "text", "x|y|style|text-anchor|startOffset", "13|40|fill:rgb(0,0,0);font-size:14;font-family:SimSun,Arial|middle|0", display));
            return gnode;
        }

        /// <summary>
        /// 构造转向 Activity Name
        /// </summary>
        /// <param name="sdisplay"></param>
        /// <param name="resultCode"></param>
        /// <returns></returns>
        private string GetTransitionDisplay(string sdisplay, int resultCode)
        {
            // The language comes from the session, and only en puts spaces between the parts.
            string language = this.Session["CurrentLanguage"].ToString().ToLower();
            string wordSeparator = "";
            if (language == "en")
                wordSeparator = " ";
            // resultCode picks the suffix: 0 is send back, 1 is agree, -1 is the 'not' text plus
            // agree, and -2 is the 'not' text plus send back. Any other code returns the text
            // unchanged. Example: handler 'Manager' with en and code -1 gives 'Manager', a space,
            // the 'not' text, a space and the agree text.
            switch (resultCode)
            {
                case 0:				//Route = 打回
                    sdisplay = sdisplay + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("打回", "009001024474");
                    break;
                case 1:				//Route = 同意
                    sdisplay = sdisplay + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009001024475");
                    break;
                case -1:
                    sdisplay = sdisplay + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不", "009001024476") + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009001024475");
                    break;
                case -2:
                    sdisplay = sdisplay + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不", "009001024476") + wordSeparator + Kingdee.ERP.HRMS.Common.HRResource.GetResource("打回", "009001024474");
                    break;
            }
            return sdisplay;
        }

        /// <summary>
        /// 获取路由结点名称
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetRouteName(int index)
        {
            //Route显示字段
            string parameter = "activity" + index + "_node";
            //Route显示名称
            string name = GetParameter(parameter).Trim();
            // The route name is a resource word followed by the trimmed 'activity<index>_node'
            // value.
            return Kingdee.ERP.HRMS.Common.HRResource.GetResource("转向", "009001024481") + name;
        }

        /// <summary>
        /// Extended Attribute Relation
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetRelationValue(int index)
        {
            // The level's handler id, with spaces and '+' trimmed, is compared in upper case with
            // five fixed ids, giving relation codes 5 down to 1. An id that matches none gives an
            // empty string.
            string parameter = "activity" + index + "_handlerId";
            string hanlderType = this.GetParameter(parameter);
            string type = hanlderType.Trim(' ', '+');

            if (type.ToUpper() == "2AEC7433-2597-4394-8DF5-417F739F1013")
            {
                return "5";
            }
            else if (type.ToUpper() == "5DB0E580-29A2-443C-BBBC-0AAE3EA11FA3")
            {
                return "4";
            }
            else if (type.ToUpper() == "14B611E3-F589-4302-8DEB-7A381E9E3A47")
            {
                return "3";
            }
            else if (type.ToUpper() == "C9A07D08-CB67-4B46-889F-A87584746B80")
            {
                return "2";
            }
            else if (type.ToUpper() == "25E3E848-464F-4C11-9803-0028C87CD8B7")
                return "1";
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the trimmed session value, or null when the key is absent. htWorkflowInfo must
        /// already be loaded.
        /// </summary>
        protected string GetParameter(string varName)
        {
            if (htWorkflowInfo[varName] != null)
            {
                return htWorkflowInfo[varName].ToString().Trim();
            }
            return null;
        }
        /// <summary>
        /// 上一步，保存修改过的信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_last_1_Click(object sender, EventArgs e)
        {
            SaveEditInfo();
        }

        /// <summary>
        /// 保存修改过的信息
        /// </summary>
        private void SaveEditInfo()
        {
            // Writes only the edited name and code back into the session table, so the next
            // InitPage of this step shows them. Other values stay as the earlier steps left them.
            Hashtable htWorkflowInfos = (Hashtable)Session["workFlowWizardInfo"];
            htWorkflowInfos["ProcessName"] = txtProcessName.Text.Trim();
            htWorkflowInfos["ProcessCode"] = txtProcessCode.Text.Trim();

            Session["workFlowWizardInfo"] = htWorkflowInfos;
        }

        /// <summary>
        /// Mutable drawing cursor for the layout. CreateStart sets it, CreateActivity moves X, and
        /// Y keeps the row height it was created with.
        /// </summary>
        public class previousActivityPoint
        {
            private double x;
            private double y;

            public double X { get { return x; } set { x = value; } }

            public double Y { get { return y; } set { y = value; } }

            public previousActivityPoint(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }

    }



}
