/*
 * Displays the details of one workflow function operation. Page_Load reads the function id and
 * node type from the request, asks a BOSManager adapter for the operation's XML, and parses it
 * into read-only text boxes and a parameter grid. Function and business object names come from
 * /Operate/Function, and the operation's name, id and static flag come from /Operate. The
 * OperateType's Type attribute chooses which filler builds the grid's row XML into tablePara.
 * Manpower operations list Page parameters and the target URL, Automatic ones list Method
 * parameters and the method name, and Both defers to the actType request value.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

using Kingdee.ERP.Facade.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.WfAdapter;

namespace Kingdee.Erp.Base.Workflow
{
    public class WfTaskList : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblType;
        protected System.Web.UI.WebControls.Label lblOperate;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextName;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextType;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextOperate;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextURL;
        protected System.Web.UI.WebControls.Label lblUrl;

        //BOS业务对象列表
        protected System.Web.UI.WebControls.Label lblParaList;
        /// <summary>
        /// Name and alias of the business object under /Operate/Function/BusinessObject; they stay
        /// empty when that node is absent.
        /// </summary>
        protected string objName = "";
        protected string objDescription = "";
        /// <summary>
        /// Filled from the Id, Name, Alias and IsStatic attributes of the /Operate root.
        /// </summary>
        protected string operateId = "";
        protected string _url = "";
        protected string operateName = "";
        protected string operateAlias = "";
        protected string functionAlias = "";
        protected string functionName = "";
        protected string FunctionIsStatic = "";
        //任务点类型
        protected string _pageType = "";
        //未填写,将不允许进入
        protected string _sMsgTitle = "";
        protected string _sMsgTypeErr = "";

        /// <summary>
        /// Localized captions for the in, out and inout parameter modes, loaded by
        /// InitializeMultiLanguageResource and copied into the grid's mode column.
        /// </summary>
        protected string _modeInString = "";
        protected string _modeOutString = "";
        protected string _modeInOutString = "";

        //方法名
        protected string methodName = "";
        /// <summary>
        /// Id of the function operation, taken from the id request value; when it is empty the page
        /// stops before any XML is read.
        /// </summary>
        protected string functionId = "";
        //节点类型
        protected string actType = "";
        //实例的DoFunciton
        protected Kingdee.Erp.Base.Workflow.WfAdapter.BOSManager bosManager;

        //将解析出来的XML写入该节点
        protected string tablePara;
        protected string tableMethod;

        /// <summary>
        /// Its DataXml receives tablePara at the end of Page_Load; a type with no matching filler
        /// leaves that value empty or unset.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid grid;

        #region 过程：页面初始化

        /// <summary>
        /// Order matters here: resources load before the header captions and before the fillers
        /// that use the mode captions, and the manager and request values must exist before the XML
        /// lookup.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string sName = "";
            string sType = "";
            string sOperate = "";

            string strXml = "";

            XmlDocument optXmlDoc = new XmlDocument();

            this.InitializeMultiLanguageResource();

            // The resource is a '|'-separated list; items 1 to 3 (parameter name, parameter type,
            // mode) caption the grid's three columns, and item 0 is skipped.
            string strHeaders = HRResource.GetResource("ID|参数名|参数类型|模式|是否复杂参数|复杂参数设置Url", "009001025239");
            string[] lObject = strHeaders.Split('|');
            grid.Headers[0].Columns[0].Caption = lObject[1];
            grid.Headers[0].Columns[1].Caption = lObject[2];
            grid.Headers[0].Columns[2].Caption = lObject[3];

            this.InitializeClass();

            //取得链接参数
            this.GetTransferParameter();

            //运行前判断
            if (this.CheckRunCondition() == false)
            {
                // Without a function id the page returns here, leaving the text boxes and grid as
                // the markup set them.
                return;
            }

            //取操作XML
            try
            {
                strXml = bosManager.Adapter.GetOperateXmlStringById(functionId, true);
                // Bare ampersands would make LoadXml fail, so each & is escaped first; for example
                // a&b loads as the text a&b.
                string asXml = strXml.Replace("&", "&amp;");
                // An empty string from the adapter ends the page before parsing.
                if (asXml == null || asXml.Length == 0)
                {
                    return;
                }
                optXmlDoc.LoadXml(asXml); //XML转入
            }
            catch (Exception exc)
            {
                // A load failure is shown through the base page, and the method then carries on
                // with the document as it stands.
                base.ShowException(exc, true);
            }
            // The function node supplies the Alias and Name shown as Alias(Name) in the name box;
            // for example, Alias Approve and Name approve give Approve(approve).
            XmlNode functionNode = optXmlDoc.SelectSingleNode(@"/Operate/Function");//取功能区
            if (functionNode != null)
            {
                //取出功能的原始名和显示名也写入fucntionAlias和functionName
                sName = functionNode.Attributes.GetNamedItem("Alias").InnerText;
                this.functionAlias = sName;
                sOperate = functionNode.Attributes.GetNamedItem("Name").InnerText;
                this.functionName = sOperate;

                this.KDTextName.Text = sName + "(" + sOperate + ")";
                //BOS实体对象
                XmlNode busiObjNode = functionNode.SelectSingleNode("BusinessObject");
                if (busiObjNode != null)
                {
                    this.objName = busiObjNode.Attributes.GetNamedItem("Name").InnerText;
                    this.objDescription = busiObjNode.Attributes.GetNamedItem("Alias").InnerText;
                }
            }//取操作区
            // The operation root supplies the Name for the operation box and the id, alias and
            // static flag kept in fields; sOperate is reused here, so it now holds the operation
            // name instead of the function name.
            XmlNode operateNode = optXmlDoc.SelectSingleNode(@"/Operate");
            if (operateNode != null)
            {
                //取出操作的原始名和显示名也写入operateName和operateAlias
                sOperate = operateNode.Attributes.GetNamedItem("Name").InnerText;
                this.operateName = sOperate;
                this.operateAlias = operateNode.Attributes.GetNamedItem("Alias").InnerText;
                this.operateId = operateNode.Attributes.GetNamedItem("Id").InnerText;
                this.FunctionIsStatic = operateNode.Attributes.GetNamedItem("IsStatic").InnerText;
                this.KDTextOperate.Text = sOperate;
            }
            // The OperateType child's Type attribute is shown as the function type and decides how
            // the parameters are listed.
            XmlNode opTypeNode = operateNode.SelectSingleNode("OperateType");
            if (opTypeNode != null)
            {
                sType = opTypeNode.Attributes.GetNamedItem("Type").InnerText;
                this.KDTextType.Text = sType;
                this._pageType = sType;
                // Matching is exact and case-sensitive: Manpower lists page parameters, Automatic
                // lists method parameters, Both follows actType, and any other type leaves the
                // grid data empty.
                switch (sType)
                {
                    case "Manpower":
                        this.FillUIManpower(operateNode);
                        break;
                    case "Automatic":
                        this.FillUIAutomatic(operateNode);
                        break;
                    case "Both":
                        this.FillUIBoth(operateNode, actType);
                        break;
                    default:
                        StringBuilder strBuilder = new StringBuilder("");
                        tablePara = "";
                        break;
                }
            }
            //写入任务表格
            grid.DataXml = tablePara;
        }
        #endregion

        #region 过程：类初始化：InitializeClass()
        /// 过程名：InitializeClass
        /// 功能：完成类的初始化工作
        /// 输入参数：无
        /// 输出参数：无
        private void InitializeClass()
        {
            // 实例化管理器
            this.bosManager = new BOSManager();
        }
        #endregion

        #region 过程：进行运行前的准备工作：CheckRunCondition()
        //过程名：CheckRunCondition
        //功能：进行运行前的准备工作
        //输入参数：无
        //输出参数：有逻辑性
        private bool CheckRunCondition()
        {
            // A null or empty function id counts as not runnable; GetTransferParameter already
            // turns a missing id into empty.
            if (functionId == "" || functionId == null)
                return false;
            return true;
        }
        #endregion

        #region 填充各权限(页面)

        //过程名：填充“人工型活动”节点树
        //功能：根据xml文档显示任务列表
        //输入参数：无
        //输出参数：无
        private void FillUIManpower(XmlNode OperateNode)
        {
            // Reads Page/Parameters/Parameter under the operation; with none, the grid data holds
            // only the empty row group.
            XmlNodeList parasList = OperateNode.SelectNodes("Page/Parameters/Parameter"); //参数列表
            int sum = parasList.Count;//元素个数
            StringBuilder strBuilder = new StringBuilder("");
            string itemText = "";
            string paraName = "";
            string paraMode = "";
            string paraType = "";
            string id = "";
            string sourceURL = "";
            string complicated = "";
            // Switches the caption beside the URL box from the method label set at load to the URL
            // label.
            this.lblUrl.Text = HRResource.GetResource("URL:", "009001025237");
            //取URL
            XmlNode node = OperateNode.SelectSingleNode(@"Page");
            if (node != null)
            {
                // The Page node's TargetUrl is kept in _url and shown in the URL box; without a
                // Page node both keep their previous values.
                this._url = node.Attributes.GetNamedItem("TargetUrl").InnerText;
                this.KDTextURL.Text = this._url;
            }
            // The grid data is a DATA element holding a ROWGROUP of rows followed by an empty
            // FUNCGROUP.
            strBuilder.Append("<DATA><ROWGROUP>");
            for (int j = 0; j < parasList.Count; j++)//取每个参数
            {
                //属性模式
                itemText = parasList[j].Attributes.GetNamedItem("Alias").InnerText;
                paraName = parasList[j].Attributes.GetNamedItem("Name").InnerText;
                // The mode text is lowercased before it is matched against in, out or inout; any
                // other value leaves paraMode as the previous row set it, or empty on the first
                // row.
                switch (((string)(parasList[j].Attributes.GetNamedItem("Mode").InnerText)).ToLower())
                {
                    case "in":
                        paraMode = this._modeInString;
                        break;
                    case "out":
                        paraMode = this._modeOutString;
                        break;
                    case "inout":
                        paraMode = this._modeInOutString;
                        break;
                }
                // IsComplicated and SourceURL pass through PublicFunction.Convert before they go
                // into the cell values.
                complicated = parasList[j].Attributes.GetNamedItem("IsComplicated").InnerText;
                complicated = PublicFunction.Convert(complicated);
                sourceURL = parasList[j].Attributes.GetNamedItem("SourceURL").InnerText;
                sourceURL = PublicFunction.Convert(sourceURL);
                //变量Id
                id = parasList[j].Attributes.GetNamedItem("Id").InnerText;
                //获取变量类型
                if (parasList[j].SelectSingleNode("DataType/BasicType") != null)
                {
                    // A BasicType child gives its Type attribute, while enumeration, array and
                    // list types get fixed captions; with none of these, paraType keeps the
                    // previous row's value.
                    paraType = parasList[j].SelectSingleNode("DataType/BasicType").Attributes.GetNamedItem("Type").InnerText;
                }
                else if (parasList[j].SelectSingleNode("DataType/EnumerationType") != null)
                {
                    paraType = "枚举类型";
                }
                else if (parasList[j].SelectSingleNode("DataType/ArrayType") != null)
                {
                    paraType = "数组类型";
                }
                else if (parasList[j].SelectSingleNode("DataType/ListType") != null)
                {
                    paraType = "列表类型";
                }
                //读取xml中已经保存的数据
                strBuilder.Append("<row readonly='true'>");
                // Each read-only row has three cells: Alias(Name) with the parameter id as value,
                // the type with the complicated flag, and the mode with the source URL, matching
                // the three captioned columns.
                strBuilder.Append("<CELL text='" + itemText + "(" + paraName + ")" + "' value='" + id + "' tag=''></CELL>");//参数列
                strBuilder.Append("<CELL text='" + paraType + "' value='" + complicated + "' tag=''></CELL>");//数据类型列
                strBuilder.Append("<CELL text='" + paraMode + "' value='" + sourceURL + "' tag=''></CELL>");//输出模式类型列
                strBuilder.Append("</row>");
            }
            strBuilder.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            tablePara = strBuilder.ToString();
        }
        //过程名：填充“自动应用”节点树
        //功能：根据xml文档显示任务列表
        //输入参数：无
        //输出参数：无
        private void FillUIAutomatic(XmlNode OperateNode)
        {
            // Uses the same row layout as the manpower filler, but parameters come from
            // Method/Parameters/Parameter and the URL box shows the method name.
            XmlNodeList parasList = OperateNode.SelectNodes("Method/Parameters/Parameter"); //参数列表
            int sum = parasList.Count;//元素个数
            StringBuilder strBuilder = new StringBuilder("");
            string itemText = "";
            string paraName = "";
            string paraMode = "";
            string paraType = "";
            string id = "";
            string complicated = "";
            string sourceURL = "";
            this.lblUrl.Text = HRResource.GetResource("方法:", "009001025238");
            //取方法名;
            XmlNode node = OperateNode.SelectSingleNode(@"Method");
            if (node != null)
            {
                // Without a Method node, methodName and the box keep their previous values.
                this.methodName = node.Attributes.GetNamedItem("Name").InnerText;
                this.KDTextURL.Text = this.methodName;
            }
            //取填充Table
            strBuilder.Append("<DATA><ROWGROUP>");
            for (int j = 0; j < parasList.Count; j++)//取每个参数
            {
                paraName = parasList[j].Attributes.GetNamedItem("Name").InnerText;
                itemText = parasList[j].Attributes.GetNamedItem("Alias").InnerText;
                //操作模式
                paraMode = parasList[j].Attributes.GetNamedItem("Mode").InnerText;
                // Unlike the manpower filler, a mode other than in, out or inout is shown as the
                // raw attribute text, since paraMode already holds it.
                switch (paraMode.ToString().ToLower())
                {
                    case "in":
                        paraMode = this._modeInString;
                        break;
                    case "out":
                        paraMode = this._modeOutString;
                        break;
                    case "inout":
                        paraMode = this._modeInOutString;
                        break;
                }
                //Id变量
                id = parasList[j].Attributes.GetNamedItem("Id").InnerText;
                complicated = parasList[j].Attributes.GetNamedItem("IsComplicated").InnerText;
                complicated = PublicFunction.Convert(complicated);
                sourceURL = parasList[j].Attributes.GetNamedItem("SourceURL").InnerText;
                sourceURL = PublicFunction.Convert(sourceURL);
                //获取参数类型
                if (parasList[j].SelectSingleNode("DataType/BasicType") != null)
                {
                    // Follows the same type rules as the manpower filler; a parameter with no
                    // known type child keeps the previous row's type.
                    paraType = parasList[j].SelectSingleNode("DataType/BasicType").Attributes.GetNamedItem("Type").InnerText;
                }
                else if (parasList[j].SelectSingleNode("DataType/EnumerationType") != null)
                {
                    paraType = "枚举类型";
                }
                else if (parasList[j].SelectSingleNode("DataType/ArrayType") != null)
                {
                    paraType = "数组类型";
                }
                else if (parasList[j].SelectSingleNode("DataType/ListType") != null)
                {
                    paraType = "列表类型";
                }
                //读取xml中已经保存的数据
                strBuilder.Append("<row readonly='true'>");
                strBuilder.Append("<CELL text='" + itemText + "(" + paraName + ")" + "' value='" + id + "' tag=''></CELL>");//参数列
                strBuilder.Append("<CELL text='" + paraType + "' value='" + complicated + "' tag=''></CELL>");//数据类型列
                strBuilder.Append("<CELL text='" + paraMode + "' value='" + sourceURL + "' tag=''></CELL>");//输出模式列
                strBuilder.Append("</row>");
            }
            strBuilder.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            tablePara = strBuilder.ToString();
        }
        //过程名：填充“人工型活动和自动应用”节点树
        //功能：根据xml文档显示任务列表
        //输入参数：Node:活动节点区
        //输出参数：无
        private void FillUIBoth(XmlNode OperateNode, string NodeType)
        {
            // NodeType is the raw actType request value and matches only in lowercase: manpower or
            // application picks a filler, and anything else, including null, builds nothing, so
            // tablePara stays unset.
            switch (NodeType)
            {
                case "manpower":
                    this.FillUIManpower(OperateNode);
                    break;
                case "application":
                    this.FillUIAutomatic(OperateNode);
                    break;
            }
        }
        #endregion

        #region 过程:初始化资源文件:InitializeMultiLanguageResource()
        /// <summary>
        /// 过程名:InitializeMultiLanguageResource
        /// 功能:进行完成多语言资源文件初始化
        /// 输入参数:
        /// 输出参数:
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            // Must run before Page_Load sets the grid captions, because the mode captions loaded
            // here are copied into each grid row.
            this.PrepareResources(typeof(WfTaskList), true);
            #region resource
            this._sMsgTitle = HRResource.GetResource("任务列表", "009001025230");
            this.lblUrl.Text = HRResource.GetResource("方法:", "009001025238");
            this._sMsgTypeErr = HRResource.GetResource("功能类型与选择节点的类型不匹配,请重新选择!", "009001025240");

            this._modeInString = HRResource.GetResource("输入", "009001025241");
            this._modeOutString = HRResource.GetResource("输出", "009001025242");
            this._modeInOutString = HRResource.GetResource("输入输出", "009001025243");

            #endregion
        }
        #endregion

        #region 过程:外部传输数据获取：GetTransferParameter()
        /// <summary>
        /// 过程名: GetTransferParameter
        /// 功能:外部传输数据获取
        /// 传入参数:
        ///    id  功能Id
        ///    actType 节点类型
        /// </summary>
        private void GetTransferParameter()
        {
            // A missing id becomes empty, so CheckRunCondition stops the page.
            this.functionId = Request["id"] == null ? "" : Request["id"].ToString();
            // actType may be null; it only matters when the operation type is Both.
            this.actType = Request["actType"];
        }
        #endregion

        #region 在选择complicated的时候返回指定的URL
        private string GetComplexParameterUrl(XmlNode OperateRootNode)
        {
            return "";
        }
        #endregion

        #region Web 窗体设计器生成的代码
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
            this.lblName.Text = HRResource.GetResource("功能名称:", "009001025234");
            this.lblType.Text = HRResource.GetResource("功能类型:", "009001025235");
            this.lblOperate.Text = HRResource.GetResource("操作:", "009001025236");
            this.lblParaList.Text = HRResource.GetResource("参数列表", "009001025244");
        }
        #endregion
    }
}
