/*
 * Draws an SVG picture of one workflow process instance's progress and writes it straight to the
 * response in place of normal page output. Page_Load fetches the instance's process definition,
 * copies the layout SVG stored in its Layout extended attribute into _defDoc, and loads a template
 * SVG into _doc, whose canvas group receives the drawing. RebuildLayout appends one group per
 * activity, styled by cloning template groups chosen by node type and run state. ChangeTranStyle
 * then appends the transitions and recolours those the instance has taken. When no definition
 * exists, or any step throws, the canvas holds only a text message instead.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Xml;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Workflow.ServiceDAO;
using Kingdee.Workflow.DAO;
using Kingdee.Erp.Base.Workflow.ServiceAPI;
using Kingdee.Erp.Base.Workflow.Client.Lib;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UIUtils;

namespace Kingdee.Erp.Base.Workflow
{
    public partial class WfProcInsWatchCanvas : KDBasePage
    {
        protected String sProcId = "";
        /// <summary>
        /// Process instance id taken from the request. Page_Load and RebuildLayout both pass it to
        /// the workflow client.
        /// </summary>
        protected String sProcInsId = "";
        /// <summary>
        /// State of the activity RebuildLayout is drawing at the moment. A null or empty state is
        /// stored as not_arrived.
        /// </summary>
        protected String ActInsState = "";
        protected String sActId = "";
        protected String sActInsId = "";
        /// <summary>
        /// Output document: the template SVG. Its canvas group receives the drawn groups, and its
        /// other groups serve as the style templates that get cloned.
        /// </summary>
        protected XmlDocument _doc = new XmlDocument();
        /// <summary>
        /// Parsed process definition. ChangeTranStyle reads it again to get the Transition
        /// elements.
        /// </summary>
        protected XmlDocument xmlLayout = new XmlDocument();
        /// <summary>
        /// Wrapper document whose svg root receives the layout markup. _defNode points at that root
        /// and is searched by element id for activity and transition groups.
        /// </summary>
        protected XmlDocument _defDoc = new XmlDocument();
        protected XmlNode _canvasNode = null;
        protected XmlNode _defNode = null;
        protected System.Web.UI.WebControls.Xml XmlWfProcDef;
        protected Kingdee.Erp.Base.Workflow.Client.WfClientManager clientManager = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();

        protected string user = "sa";
        protected string password = "";
        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfProcInsWatchCanvas), true);
            // A negative expiry marks the response as already expired, so browsers fetch a fresh
            // picture each time.
            Response.Expires = -9;
            Response.ContentType = "image/svg-xml";
            sProcInsId = Request["sProcInsId"];
            string sLayout = "";
            try
            {
			
                // A null result means no definition is found for this instance, and the page draws
                // an error message instead of a layout.
                string xpdlContent = clientManager.Client.GetXpdlDocumentContentByProcInstId(sProcInsId);
                if (xpdlContent == null)
                {
                    _doc.Load(Server.MapPath("ProcInsWatchCanvas200304.svg"));
                    _canvasNode = _doc.SelectSingleNode("/svg/g[@id='canvas']");
                    // The two localised strings are joined into one text element placed at a fixed
                    // position inside the canvas.
                    _canvasNode.InnerXml = "<g transform='translate(55,170)'>\r\n" +
                        "\t\t\t\t\t<text x='15' y='40' style='fill:rgb(0,0,0);font-size:14;font-family:SimSun,Arial' text-anchor='middle'>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("错误","009001025119") + Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前流程实例不存在或已被流程管理员删除！","009001025120") + "</text></g>";
                }
                else
                {
                    xmlLayout.LoadXml(xpdlContent);
                    XmlNode xmlLayoutNode = xmlLayout.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='Layout']");
                    sLayout = xmlLayoutNode.InnerText;

                    _doc.Load(Server.MapPath("ProcInsWatchCanvas200304.svg"));
                    // An empty layout leaves the template canvas untouched, so the response is the
                    // bare template.
                    if (sLayout != null)
                        if (sLayout != "")
                        {
                            _canvasNode = _doc.SelectSingleNode("/svg/g[@id='canvas']");
                            if (_canvasNode != null)
                            {
                                // The layout is parsed inside this svg element so that a fragment
                                // with several top-level groups can be loaded, and so that
                                // xlink-prefixed attributes resolve through the declaration on the
                                // wrapper.
                                _defDoc.InnerXml = 
                                    "<?xml version='1.0' encoding='utf-8' standalone='no'?>\r\n" +
                                    "\t<svg xmlns:xlink='http://www.w3.org/2000/xlink/namespace/' width='100%' height='100%' xml:space='preserve'></svg>";
                                _defNode = _defDoc.SelectSingleNode("/svg");
                                _defNode.InnerXml = sLayout;

                                // Runs only after both _canvasNode and _defNode are set, because
                                // RebuildLayout reads from and writes to both.
                                RebuildLayout();
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                // Loading the template again replaces everything already drawn into _doc, so the
                // response carries only the error text.
                _doc.Load(Server.MapPath("ProcInsWatchCanvas200304.svg"));
                _canvasNode = _doc.SelectSingleNode("/svg/g[@id='canvas']");
                _canvasNode.InnerXml = "<g transform='translate(255,570)'>\r\n" +
                    "\t\t\t\t\t\t\t\t\t\t    <text\tx='15' y='140' \r\n" +
                    "\t\t\t\t\t\t\t\t\t\t\t\t\tstyle='fill:rgb(0,0,0);font-size:14;font-family:SimSun,Arial' \r\n" +
                    "\t\t\t\t\t\t\t\t\t\t\t\t\ttext-anchor='middle'>" +
                    System.Security.SecurityElement.Escape(ex.Message) +@"</text></g>";
				
                ShowException (ex);
            }
			
            //为浏览器返回图片数据
            System.IO.StreamWriter _swriter = new System.IO.StreamWriter (Response.OutputStream);
            _swriter.Write (_doc.OuterXml);
            _swriter.Close ();
            Response.End ();
        }

        /// <summary>
        /// Draws each activity state in the order the client returns them. An open state, or one
        /// with no state, marks its definition id as done, so later entries with that id are
        /// skipped. Closed entries are not recorded. For example, the states A closed.completed, A
        /// open.running, A closed.completed draw A twice, first completed and then running on top.
        /// The third entry is skipped.
        /// </summary>
        private void RebuildLayout()
        {
            ActivityDefState[] activityInstArray = clientManager.Client.GetActivityDefArray(sProcInsId);
            Hashtable activityIdList = new Hashtable();
			
            foreach (ActivityDefState actInsState in activityInstArray)
            {
                sActId = actInsState.ActivityDefId;

                if (!activityIdList.ContainsKey(sActId))
                {
                    // Only a null state or a state without "closed" in it blocks later entries for
                    // the same activity.
                    if (actInsState.State == null || actInsState.State.IndexOf("closed") == -1)
                    {
                        activityIdList.Add(sActId, sActId);
                    }

                    sActInsId = actInsState.ActivityInstId;
                    XmlAttribute _attrId = _doc.CreateAttribute("id");
                    XmlAttribute _attrType = _doc.CreateAttribute("type");
                    XmlAttribute _attrTransform = _doc.CreateAttribute("transform");
                    // An activity that was never started has no instance id, so its group is keyed
                    // by the definition id and typed Activity. Otherwise it is keyed by the
                    // instance id and typed ActivityInstance.
                    if (sActInsId == "" || sActInsId == null)
                    {
                        _attrId.Value = sActId;
                        _attrType.Value = "Activity";
                    }
                    else
                    {
                        _attrId.Value = sActInsId;
                        _attrType.Value = "ActivityInstance";
                    }
                    if (actInsState.State == null || actInsState.State == "")
                    {
                        ActInsState = "not_arrived";
                    }
                    else
                    {
                        ActInsState = actInsState.State;
                    }
					
                    DateTime dtCreationTime = actInsState.CreationTime;

                    // The layout group with the definition's id supplies the node type, the
                    // position transform and the label.
                    XmlNode actDefNode = _defNode.SelectSingleNode("g[@id='" + sActId + "']");
                    string sActDefType = actDefNode.Attributes.GetNamedItem("type").InnerText;

                    string sActStyle = "";

                    string sActType = "";
                    string sActName = "";
                    string sActTransform = "";

                    // Maps the run state to a style suffix, which then picks the template group
                    // named type_suffix. For example, closed.completed on a manpower node picks
                    // manpower_completed.
                    switch (ActInsState)
                    {
                        case "not_arrived":
                            sActStyle = "not_arrived";
                            break;
                        case "open.not_running.not_started":
                            sActStyle = "not_started";
                            break;
                        case "open.not_running.suspended":
                            sActStyle = "suspended";
                            break;
                        case "open.running":
                            sActStyle = "running";
                            break;
                        case "closed.completed":
                            sActStyle = "completed";
                            break;
                        case "closed.aborted":
                            sActStyle = "aborted";
                            break;
                        case "closed.terminated":
                            sActStyle = "terminated";
                            break;
                    }
					
                    //活动的位置
                    sActTransform = actDefNode.Attributes["transform"].Value.ToString();
                    _attrTransform.Value = sActTransform;
					
                    //活动的名称
                    sActName = actDefNode.SelectSingleNode("text") == null ? "" : actDefNode.SelectSingleNode("text").InnerText.ToString(); 

                    // Start, end and router nodes draw only the state-styled group. The other node
                    // types also get an icon group under it.
                    if (sActDefType == "NodeStart" || sActDefType == "NodeEnd" || sActDefType == "NodeRouter")
                    {
                        switch (sActDefType)
                        {
                            case "NodeStart": sActType = "start"; break;
                            case "NodeEnd": sActType = "end"; break;
                            case "NodeRouter": sActType = "router"; break;
                        }
						
                        XmlNode actInsNode = this._doc.CreateElement("g");
                        XmlAttributeCollection attrList = actInsNode.Attributes;

                        attrList.SetNamedItem(_attrId);
                        attrList.SetNamedItem(_attrType);
                        attrList.SetNamedItem(_attrTransform);

                        // For example, a running start node selects
                        // /svg/g[@id='start']/g[@id='start_running'].
                        XmlNode styleNode = _doc.SelectSingleNode("/svg/g[@id='" + sActType + "']/g[@id='" + sActType + "_" + sActStyle + "']");						
                        // Clone makes a deep copy, so the template stays in _doc for later
                        // activities of the same type and state.
                        XmlNode copyStyleNode = styleNode.Clone();
                        XmlNode textNode = copyStyleNode.SelectSingleNode("text");
                        textNode.InnerText = sActName;
						
                        // The copy's id is replaced with the instance id, which is empty for an
                        // activity never started, so the copy does not keep the template group's
                        // id.
                        XmlAttribute _attrCopyId = copyStyleNode.Attributes["id"];
                        _attrCopyId.Value = sActInsId;

                        actInsNode.AppendChild(copyStyleNode);
						
                        _canvasNode.AppendChild(actInsNode);
                    }
                    else
                    {
                        switch (sActDefType)
                        {
                            case "NodeSubflow": sActType = "subflow"; break;
                            case "NodeApplication": sActType = "application"; break;
                            case "NodeManpower": sActType = "manpower"; break;
                        }

                        XmlNode actInsNode = this._doc.CreateElement("g");
                        XmlAttributeCollection attrList = actInsNode.Attributes;
					
                        attrList.SetNamedItem(_attrId);
                        attrList.SetNamedItem(_attrType);
                        attrList.SetNamedItem(_attrTransform);
					
                        // Before the new group is added, an existing canvas group with the
                        // definition id is removed. A group named type_style_definitionId is
                        // removed too, but only when the first group was found.
                        XmlNode elementNode = _canvasNode.SelectSingleNode("g[@id='" + sActId + "']");
                        XmlNode delElementNode = _canvasNode.SelectSingleNode("g[@id='" + sActType + "_" + sActStyle + "_" + sActId + "']");
                        if (elementNode != null)
                        {
                            _canvasNode.RemoveChild(elementNode);
                            if (delElementNode != null)
                            {
                                _canvasNode.RemoveChild(delElementNode);
                            }
                        }

                        // The type_node icon clone is appended first, so the styled group with the
                        // label comes after it and paints over it.
                        XmlNode iconStyleNode = _doc.SelectSingleNode("/svg/g[@id='" + sActType + "']/g[@id='" + sActType + "_node']");
                        XmlNode copyIconStyleNode = iconStyleNode.Clone();						
                        actInsNode.AppendChild(copyIconStyleNode);												
						
                        XmlNode styleNode = _doc.SelectSingleNode("/svg/g[@id='" + sActType + "']/g[@id='" + sActType + "_" + sActStyle + "']");						
                        XmlNode copyStyleNode = styleNode.Clone();						
                        XmlNode textNode = copyStyleNode.SelectSingleNode("text");
                        textNode.InnerText = sActName;
						
                        actInsNode.AppendChild(copyStyleNode);
                        _canvasNode.AppendChild(actInsNode);
                    }
                }
            }
            ChangeTranStyle(activityInstArray);
        }

        /// <summary>
        /// Appends one group per transition in the definition, after all the activity groups. A
        /// transition is highlighted when some activity state names either its own id or the joined
        /// id recorded for its target.
        /// </summary>
        private void ChangeTranStyle(ActivityDefState[] activityInstArray)
        {
            //下一条活动的tranId
            Hashtable activeTranIds = new Hashtable();
			
            // Each taken transition id is recorded whole, so only an exact id match counts as taken.
            foreach (ActivityDefState activityInst in activityInstArray)
            {
                // Null ids are skipped, and each id is stored only once.
                if (activityInst.tranId != null && !activeTranIds.ContainsKey(activityInst.tranId))
                {
                    activeTranIds.Add(activityInst.tranId, activityInst.tranId);
                }
            }
			
            XmlNodeList tranNodeList = xmlLayout.SelectNodes("/Package/WorkflowProcesses/WorkflowProcess/Transitions/Transition");
            // A join records the ids of all its incoming transitions joined in definition order
            // (WfProcess.JoinTransition), so each of them is taken too.
            Hashtable joinedTranIds = new Hashtable();
            foreach (XmlNode tranNode in tranNodeList)
            {
                string sTo = tranNode.Attributes.GetNamedItem("To").InnerText;
                // Adding to a missing entry starts from null, which joins as an empty string. For
                // example, T1 and T2 both going to A5 give A5 the value "T1T2", while T3 alone
                // going to A6 gives "T3".
                joinedTranIds[sTo] = (string)joinedTranIds[sTo] + tranNode.Attributes.GetNamedItem("Id").InnerText;
            }
            for (int i = 0; i < tranNodeList.Count; i++)
            {
                string sTranId = tranNodeList[i].Attributes.GetNamedItem("Id").InnerText.ToString();
                string sJoinedId = (string)joinedTranIds[tranNodeList[i].Attributes.GetNamedItem("To").InnerText];

                // The layout group with this transition's id holds the drawn line and its arrow.
                XmlNode tranDefNode = _defNode.SelectSingleNode("g[@id='" + sTranId + "']");

                XmlNode sTranNode = this._doc.CreateElement("g");
						
                string sTranInnerXml = tranDefNode.InnerXml;
                if (activeTranIds.ContainsKey(sTranId) || activeTranIds.ContainsKey(sJoinedId))
                {
                    // These are plain text replacements across the whole inner markup, so every
                    // occurrence of black or Triangle changes, in attributes as well as in text.
                    sTranInnerXml = sTranInnerXml.Replace("black", "#1AA739");
                    sTranInnerXml = sTranInnerXml.Replace("Triangle", "Triangle1");
                }
                // Only the inner markup is copied, so the new group does not carry the layout
                // group's own attributes, such as its id.
                sTranNode.InnerXml = sTranInnerXml;
					

                _canvasNode.AppendChild(sTranNode);
            }  
        }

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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
