/*
 * Edits one workflow operation definition and its parameter list. On first load the operation id
 * comes from the query string. The BOS adapter returns the operation as XML, and its function,
 * operation and type nodes fill the form. FillUIManpower or FillUIAutomatic turn the parameter
 * nodes into grid XML in tablePara, which is bound to the KDXGrid. On postback the hidden fields
 * carry the ids back: if tbParent holds delete, the operation, its method and their parameters are
 * removed; otherwise SaveData inserts or updates them and rewrites the parameters from the grid,
 * all inside one COM+ transaction.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.Erp.Base;
using Kingdee.Erp.Base.Workflow;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessEntity;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.WfAdapter;
using System.EnterpriseServices;


namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 主要完成活动任务的设置等功能
    /// </summary>
    public class WfTaskMaintainList : KDBasePage
    {
        #region "control"
        protected Label lblName;
        protected Label lblType;
        protected Label lblOperate;
        protected KDTextBox KDTextName;
        protected KDTextBox KDTextOperate;
        protected KDTextBox KDTextURL;
        protected Label lblUrl;
        protected Label lblParaList;
        protected KDIcon iconDelete;
        protected KDTextBox tbAlias;
        protected KDTextBox tbDescription;
        protected KDDropDownList ddlType;
        protected KDIcon iconMovePrior;
        protected KDIcon iconMoveNext;
        protected KDIcon iconInsert;
        protected KDFloatMask tbSequence;
        protected CheckBox chkStatic;
        protected KDFloatMask KDFloatMask1;
        /// <summary>
        /// These strings are filled from the operation XML on first load only; on a postback they
        /// keep their empty initial values.
        /// </summary>
        protected string objName = "";
        protected string objDescription = "";
        protected string operateId = "";
        protected string _url = "";
        protected string operateName = "";
        protected string operateAlias = "";
        protected string functionAlias = "";
        protected string functionName = "";
        protected string FunctionIsStatic = "";
        protected string _pageType = "";
        protected string _sMsgTitle = "";
        protected string _sMsgTypeErr = "";

        /// <summary>
        /// Localized mode labels set by InitializeMultiLanguageResource on every request; the Fill
        /// methods copy them into the grid's mode column.
        /// </summary>
        protected string _modeInString = "";
        protected string _modeOutString = "";
        protected string _modeInOutString = "";

        protected string methodName = "";

        /// <summary>
        /// Created in InitializeClass on every load; its adapter returns the operation XML by id.
        /// </summary>
        protected BOSManager bosManager;
        /// <summary>
        /// Grid XML built by FillUIManpower or FillUIAutomatic and assigned to grid.DataXml at the
        /// end of the first load.
        /// </summary>
        protected string tablePara;
        protected string tableMethod;

        /// <summary>
        /// Hidden field with two roles: the value delete marks a delete postback, and on the insert
        /// path of SaveData its value is stored as the business object id.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden tbParent;
        /// <summary>
        /// Hidden fields that keep the operation id and method id across postbacks; an empty
        /// functionId sends SaveData down its insert branch.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden functionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden methodId;
        protected KDXGrid grid;
        /// <summary>
        /// Result text of the last postback: a success message or the escaped exception message.
        /// </summary>
        protected string State = "";

        #endregion

        /// <summary>
        /// Sets the grid captions, the choice lists of the type and mode columns and the toolbar
        /// icon texts. The column order here is the cell order that the Fill methods write and
        /// SaveParameter reads.
        /// </summary>
        private void InitialXGrid()
        {
            grid.Headers[0].Columns[0].Caption = HRResource.GetResource("名称", "009001024346");
            grid.Headers[0].Columns[1].Caption = HRResource.GetResource("别名", "009001024347");

            grid.Headers[0].Columns[2].Caption = HRResource.GetResource("参数类型", "009001025277");
            // Labels before the $ pair by position with the codes after it, so 整数 has code 2, the
            // same codes ConvertToChinese returns.
            grid.Headers[0].Columns[2].Param = HRResource.GetResource("字符|,小数|,整数|,连接|,日期|,布尔$,0|,1|,2|,3|,4|,5", "009001025278");

            grid.Headers[0].Columns[3].Caption = HRResource.GetResource("参数模式", "009001025279");
            // Mode choices 输入, 输出 and 输入输出 map to 0, 1 and 2, the codes the Fill methods store for
            // in, out and inout.
            grid.Headers[0].Columns[3].Param = HRResource.GetResource("输入|,输出|,输入输出$,0|,1|,2", "009001025280");

            grid.Headers[0].Columns[4].Caption = HRResource.GetResource("初始值", "009001025281");
            this.iconMovePrior.Text = HRResource.GetResource("上移", "009001025275");
            this.iconMovePrior.ToolTip = HRResource.GetResource("上移", "009001025275");
            this.iconMoveNext.Text = HRResource.GetResource("下移", "009001025276");
            this.iconMoveNext.ToolTip = HRResource.GetResource("下移", "009001025276");
            this.iconInsert.Text = HRResource.GetResource("增加", "009001024893");
            this.iconInsert.ToolTip = HRResource.GetResource("增加", "009001024893");
            this.iconDelete.Text = HRResource.GetResource("删除", "009001024894");
            this.iconDelete.ToolTip = HRResource.GetResource("删除", "009001024894");
        }

        #region "事件处理函数"

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfTaskMaintainList));

            string sName = "";
            string sOperateAlias = "";
            string sOperateName = "";
            string sOperatorType = "";



            InitializeMultiLanguageResource();

            InitializeClass();

            XmlDocument xmlDoc = new XmlDocument();

            if (!IsPostBack)
            {
                InitDropDown();
                this.InitialXGrid();
                this.GetTransferParameter();

                // Without an id the XML is not fetched and no field is filled, so the form stays
                // empty; a later save then takes the insert branch of SaveData.
                if (!CheckRunCondition())
                {
                    return;
                }

                #region "解析xml文档"
                try
                {
                    string sXml = bosManager.Adapter.GetOperateXmlStringById(functionId.Value.ToString(), false);
                    // Raw ampersands in the returned XML are escaped before parsing; an empty
                    // result ends the load with the form unfilled.
                    string sTmp = sXml.Replace("&", "&amp;");
                    if (sTmp == null || sTmp.Length == 0)
                        return;
                    xmlDoc.LoadXml(sTmp);
                }
                catch (System.Exception ex)
                {
                    // A fetch or parse error is reported, and execution continues with the
                    // document still empty.
                    ShowException(ex, true);
                }
                #endregion

                //填充功能基本信息          
                XmlNode xnFunc = xmlDoc.SelectSingleNode("/Operate/Function");
                if (xnFunc != null)
                {
                    // The function name and alias go both to the text boxes and to the page
                    // fields; the optional BusinessObject child supplies objName and
                    // objDescription.
                    sOperateAlias = xnFunc.Attributes.GetNamedItem("Alias").InnerText;
                    this.functionAlias = sOperateAlias;
                    sName = xnFunc.Attributes.GetNamedItem("Name").InnerText;
                    this.functionName = sName;
                    KDTextName.Text = sName;
                    tbAlias.Text = sOperateAlias;

                    XmlNode objXMLNode = xnFunc.SelectSingleNode("BusinessObject");
                    if (objXMLNode != null)
                    {
                        objName = objXMLNode.Attributes.GetNamedItem("Name").InnerText;
                        objDescription = objXMLNode.Attributes.GetNamedItem("Alias").InnerText;
                    }
                }

                XmlNode xnOperate = xmlDoc.SelectSingleNode("/Operate");
                if (xnOperate != null)
                {
                    sOperateName = xnOperate.Attributes.GetNamedItem("Name").InnerText;
                    operateName = sOperateName;
                    operateAlias = xnOperate.Attributes.GetNamedItem("Alias").InnerText;
                    operateId = xnOperate.Attributes.GetNamedItem("Id").InnerText;

                    // IsStatic is stored as text, and only the exact text True checks the box.
                    FunctionIsStatic = xnOperate.Attributes.GetNamedItem("IsStatic").InnerText;
                    chkStatic.Checked = FunctionIsStatic == "True" ? true : false;
                    tbSequence.Text = xnOperate.Attributes.GetNamedItem("Sequence").InnerText;
                }

                //填充功能及方法详细信息
                XmlNode OperateTypeNode = xnOperate.SelectSingleNode("OperateType");
                if (OperateTypeNode != null)
                {
                    sOperatorType = OperateTypeNode.Attributes.GetNamedItem("Type").InnerText;
                    _pageType = sOperatorType;
                    // The operation type sets the type drop-down and chooses where the parameters
                    // are read from: Manpower reads Page parameters and selects 0, Automatic reads
                    // Method parameters and selects 1, and Both goes through FillUIBoth and
                    // selects 2. Any other type leaves the grid XML empty.
                    switch (sOperatorType)
                    {
                        case "Manpower":
                            FillUIManpower(xnOperate);
                            ddlType.Value = "0";
                            break;
                        case "Automatic":
                            FillUIAutomatic(xnOperate);
                            ddlType.Value = "1";
                            break;
                        case "Both":
                            FillUIBoth(xnOperate, sOperatorType);
                            ddlType.Value = "2";
                            break;
                        default:
                            StringBuilder sbDataSource = new StringBuilder("");
                            tablePara = "";
                            break;
                    }
                }
                grid.DataXml = tablePara;
            }
            else
            {
                // Postback work shares one COM+ transaction. SetComplete commits all the deletes
                // or writes together, and SetAbort undoes all of them.
                using (COMPlusTransaction tran = new COMPlusTransaction())
                {
                    try
                    {
                        if (tbParent.Value == "delete")
                        {
                            string functionId = this.functionId.Value;
                            if (functionId != null && functionId != "")
                            {
                                // Parameters keyed by the operation id are deleted before the
                                // operation itself; the method below follows the same order.
                                Parameter.Delete(base.ConnectionInfo, functionId, tran.Transaction);
                                Operate.Delete(base.ConnectionInfo, functionId, tran.Transaction);
                            }
                            else
                            {
                                // A delete without an operation id throws, which aborts the
                                // transaction and puts this message into State.
                                throw new Exception(HRResource.GetResource("找不到操作！", "009001025282"));
                            }

                            string MethodId = this.methodId.Value;
                            // An empty method id, as for a manpower operation, skips the method
                            // delete.
                            if (MethodId != null && MethodId != "")
                            {
                                Parameter.Delete(base.ConnectionInfo, MethodId, tran.Transaction);
                                Method.Delete(base.ConnectionInfo, MethodId, tran.Transaction);
                            }
                            this.State = HRResource.GetResource("删除成功！", "009001024962");
                        }
                        else
                        {
                            // SaveData decides between insert and update from whether functionId
                            // already holds an id.
                            SaveData(tran.Transaction);
                            this.State = HRResource.GetResource("保存成功！", "009001025147");
                        }
                        tran.SetComplete();
                    }
                    catch (Exception ex)
                    {
                        tran.SetAbort();
                        // Any failure, including a non-numeric sequence in SaveData, rolls back
                        // every change and leaves the escaped message as the result text.
                        this.State = EscapeString(ex.Message);
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// 填充操作类型下拉控件
        /// </summary>
        private void InitDropDown()
        {
            // The localized text and value strings are split on the pipe character and paired by
            // index, giving 人工型 = 0 and 自动型 = 1. Both strings must split into the same number of
            // parts.
            this.ddlType.Items.Clear();
            string sText = HRResource.GetResource("人工型|自动型", "009001025269");
            string sValue = HRResource.GetResource("0|1", "009001025270");

            string[] arr = sText.Split('|');
            string[] arr1 = sValue.Split('|');
            for (int i = 0; i < arr.Length; i++)
            {
                this.ddlType.Items.Add(arr[i], arr1[i]);
            }
        }
        #region "保存方法"
        /// <summary>
        /// Writes the operation, its method when the type is not manpower, and the parameter rows,
        /// all on the given transaction. SelectedIndex 0 (manpower) stores Guid.Empty as BOMethodId
        /// and hangs the parameters on the operation id; any other index stores a method record and
        /// hangs the parameters on the method id.
        /// </summary>
        private void SaveData(ITransaction tran)
        {
            if ((this.functionId.Value == null) || (this.functionId.Value == ""))
            {
                // A new operation gets fresh GUIDs for both hidden ids. Writing them back into the
                // hidden fields sends later postbacks down the update branch.
                this.functionId.Value = Guid.NewGuid().ToString();
                Operate oper = new Operate();
                oper.ID = this.functionId.Value;
                oper.Name = this.KDTextName.Text;
                // OperateType is simply the drop-down index, so 0 is manpower and 1 is automatic.
                oper.OperateType = int.Parse(this.ddlType.SelectedIndex.ToString());
                oper.Url = this.KDTextURL.Text;
                // int.Parse throws on an empty or non-numeric sequence, which aborts the whole
                // save.
                oper.Sequence = int.Parse(this.tbSequence.Text);
                oper.Description = this.tbDescription.Text;
                oper.Alias = tbAlias.Text;
                oper.BizObjId = this.tbParent.Value;

                // The method id is generated even for a manpower operation; in that case no record
                // here uses it.
                this.methodId.Value = Guid.NewGuid().ToString();

                string sParentId;
                if (this.ddlType.SelectedIndex != 0)
                {
                    // The method record is added before the operation that refers to it through
                    // BOMethodId.
                    oper.BOMethodId = this.methodId.Value;
                    Method method = new Method();
                    method.ID = this.methodId.Value;
                    method.Name = this.KDTextOperate.Text;
                    method.Sequence = int.Parse(this.tbSequence.Text);
                    method.IsStatic = chkStatic.Checked ? 1 : 0;
                    method.Alias = this.tbAlias.Text;
                    method.Description = this.tbDescription.Text;
                    method.Add(base.ConnectionInfo, tran);
                    sParentId = this.methodId.Value;
                }
                else
                {
                    oper.BOMethodId = Guid.Empty.ToString();
                    sParentId = this.functionId.Value;
                }
                // The parameters are added last, under the method id or the operation id chosen
                // above.
                oper.Add(base.ConnectionInfo, tran);
                SaveParameter(sParentId, tran);
            }
            else
            {
                // On update, BizObjId is not set, unlike on the insert branch.
                Operate oper = new Operate();
                oper.ID = this.functionId.Value;
                oper.Name = this.KDTextName.Text;
                oper.OperateType = int.Parse(this.ddlType.SelectedIndex.ToString());
                oper.Url = this.KDTextURL.Text;
                oper.Sequence = int.Parse(this.tbSequence.Text);
                oper.Description = this.tbDescription.Text;
                oper.Alias = tbAlias.Text;

                string sParentId;
                if (this.ddlType.SelectedIndex != 0)
                {
                    // Switching to an automatic type on an operation that has no method creates
                    // one; otherwise the stored method is updated with the current form values.
                    if (this.methodId.Value == null || this.methodId.Value.Length == 0)
                    {
                        this.methodId.Value = Guid.NewGuid().ToString();
                        Method method = new Method();
                        method.ID = this.methodId.Value;
                        method.Name = this.KDTextOperate.Text;
                        method.Sequence = int.Parse(this.tbSequence.Text);
                        method.IsStatic = chkStatic.Checked ? 1 : 0;
                        method.Alias = this.tbAlias.Text;
                        method.Description = this.tbDescription.Text;
                        method.Add(base.ConnectionInfo, tran);
                    }
                    else
                    {
                        Method method = new Method();
                        method.ID = this.methodId.Value;
                        method.Name = this.KDTextOperate.Text;
                        method.Sequence = int.Parse(this.tbSequence.Text);
                        method.IsStatic = chkStatic.Checked ? 1 : 0;
                        method.Alias = this.tbAlias.Text;
                        method.Description = this.tbDescription.Text;
                        method.Update(base.ConnectionInfo, tran);
                    }
                    oper.BOMethodId = this.methodId.Value;
                    sParentId = this.methodId.Value;
                }
                else
                {
                    oper.BOMethodId = Guid.Empty.ToString();
                    sParentId = this.functionId.Value;
                }

                // When the type is manpower but a method id is still present, that method record
                // is deleted.
                if (this.ddlType.SelectedIndex == 0 && this.methodId.Value.Length > 0)
                {
                    Method.Delete(base.ConnectionInfo, this.methodId.Value, tran);
                }

                oper.Update(base.ConnectionInfo, tran);
                // All existing parameters of the parent are deleted and every grid row is added
                // again, so each save gives the rows new ids and sequences 0, 1, 2 and so on.
                Parameter.Delete(base.ConnectionInfo, sParentId, tran);
                SaveParameter(sParentId, tran);
            }
        }

        /// <summary>
        /// Reads the grid's current XML and adds one Parameter for each DATA/ROWGROUP/ROW element
        /// under parentId. Cells are read by position: the first cell's text is the name, the
        /// second's text the alias, the third's value the data type code, the fourth's value the
        /// mode code and the fifth's text the initial value.
        /// </summary>
        private void SaveParameter(string parentId, ITransaction tran)
        {
            string strXml = this.grid.DataXml;

            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(strXml);

            XmlNodeList xnl = xdoc.SelectNodes("DATA/ROWGROUP/ROW");
            // One Parameter object is reused for every row. ID and Sequence are reset for each
            // row, but name, alias, type, mode and initial value change only when the row has that
            // cell; a missing cell keeps the previous row's value.
            Parameter para = new Parameter();
            int i = 0;
            para.ParentId = parentId;
            foreach (XmlNode xn in xnl)
            {
                para.ID = Guid.NewGuid().ToString();
                para.Sequence = i++;
                XmlNode xn1 = xn.FirstChild;
                if (xn1 != null)
                {
                    para.Name = xn1.Attributes.GetNamedItem("text").InnerText;
                    xn1 = xn1.NextSibling;
                    if (xn1 != null)
                    {
                        para.Alias = xn1.Attributes.GetNamedItem("text").InnerText;
                        xn1 = xn1.NextSibling;
                        if (xn1 != null)
                        {
                            // int.Parse throws if the type or mode cell value is empty or
                            // non-numeric, and that aborts the save.
                            para.DataType = int.Parse(xn1.Attributes.GetNamedItem("value").InnerText);
                            xn1 = xn1.NextSibling;
                            if (xn1 != null)
                            {
                                para.Mode = int.Parse(xn1.Attributes.GetNamedItem("value").InnerText);
                                xn1 = xn1.NextSibling;
                                if (xn1 != null)
                                {
                                    para.InitialValue = xn1.Attributes.GetNamedItem("text").InnerText;
                                }
                            }
                        }
                    }
                }

                para.Add(base.ConnectionInfo, tran);
            }


        }
        #endregion

        private void InitializeClass()
        {
            //实例化与BOS框架技术交互的接口
            bosManager = new BOSManager();
        }

        /// <summary>
        /// 判断是否已传入操作标识，以判断后续操作是否可以进行
        /// </summary>
        private bool CheckRunCondition()
        {
            // An empty or missing id makes Page_Load skip loading the operation.
            if (this.functionId.Value == "" || this.functionId.Value == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 填充方法及功能的参数信息，人工型
        /// </summary>
        private void FillUIManpower(XmlNode OperateNode)
        {
            // Builds grid XML for a manpower operation from the Page/Parameters/Parameter nodes
            // and copies the Page TargetUrl into the URL box. Each parameter becomes a row of five
            // cells: the name with the parameter id as its value, the alias, the type label with
            // its type code, the mode label with its mode code, and the initial value.
            XmlNodeList xnl;
            StringBuilder sbDataSource = new StringBuilder("");

            string sPath, sAlias, sMode, sComplicated;
            string sName, sClass, sSourceURL, sBasicType;
            string sType, sTemp;
            string strPara;

            sPath = sMode = sComplicated = "";
            sName = sClass = sSourceURL = sBasicType = "";
            sType = sTemp = strPara = "";
            string sMode_value = "";
            string sInitialValue = "";

            XmlNode xn = OperateNode.SelectSingleNode("Page");
            if (xn != null)
            {
                _url = xn.Attributes.GetNamedItem("TargetUrl").InnerText;
                KDTextURL.Text = _url;
            }
            xnl = OperateNode.SelectNodes("Page/Parameters/Parameter");
            int Rowsum = xnl.Count;
            sbDataSource.Append("<DATA><ROWGROUP>");
            for (int i = 0; i < xnl.Count; i++)
            {

                sAlias = xnl[i].Attributes.GetNamedItem("Alias").InnerText;
                sName = xnl[i].Attributes.GetNamedItem("Name").InnerText;

                sMode = xnl[i].Attributes.GetNamedItem("Mode").InnerText;
                // The mode is matched case-insensitively; an unrecognised mode keeps the label and
                // code of the previous parameter, or empty strings for the first one.
                switch (sMode.ToString().ToLower())
                {
                    case "in":
                        sTemp = this._modeInString;
                        sMode_value = "0";
                        break;
                    case "out":
                        sTemp = this._modeOutString;
                        sMode_value = "1";
                        break;
                    case "inout":
                        sTemp = this._modeInOutString;
                        sMode_value = "2";
                        break;
                }
                sComplicated = xnl[i].Attributes.GetNamedItem("IsComplicated").InnerText;
                sComplicated = PublicFunction.Convert(sComplicated);
                sSourceURL = xnl[i].Attributes.GetNamedItem("SourceURL").InnerText;
                sSourceURL = PublicFunction.Convert(sSourceURL);

                strPara = xnl[i].Attributes.GetNamedItem("Id").InnerText;
                sInitialValue = xnl[i].Attributes.GetNamedItem("InitialValue").InnerText;
                // Type label and code are cleared for each row. A basic type yields both;
                // enumeration, array and list types give only a label and an empty code.
                sPath = sType = "";

                if (xnl[i].SelectSingleNode("DataType/BasicType") != null)
                {
                    sBasicType = xnl[i].SelectSingleNode("DataType/BasicType").Attributes.GetNamedItem("Type").InnerText;

                    sType = ConvertToChinese(sBasicType, out sPath);
                }
                else
                    if (xnl[i].SelectSingleNode("DataType/EnumerationType") != null)
                    {
                        sType = HRResource.GetResource("枚举类型", "009001025283");
                    }
                    else if (xnl[i].SelectSingleNode("DataType/ArrayType") != null)
                    {
                        sType = HRResource.GetResource("数组类型", "009001025284");
                    }
                    else if (xnl[i].SelectSingleNode("DataType/ListType") != null)
                    {
                        sType = HRResource.GetResource("列表类型", "009001025285");
                    }

                // Each row is appended to the DATA/ROWGROUP wrapper, and the finished string
                // replaces tablePara.
                sbDataSource.Append("<row readonly='false'>");
                sbDataSource.Append("<CELL text='" + sName + "' value='" + strPara + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sAlias + "' value='' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sType + "' value='" + sPath + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sTemp + "' value='" + sMode_value + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sInitialValue + "' value='' tag=''></CELL>");
                sbDataSource.Append("</row>");
            }
            sbDataSource.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            tablePara = sbDataSource.ToString();
        }


        /// <summary>
        /// Maps a BasicType code to its localized label and returns the matching grid type code
        /// through typeValue. For example, INTEGER gives 整数 and 2; REFERENCE and OBJECT both give
        /// 3; any other code gives -1 with the unknown-type label.
        /// </summary>
        private string ConvertToChinese(string parameterType, out string typeValue)
        {
            switch (parameterType)
            {
                case "STRING":
                    typeValue = "0";
                    return HRResource.GetResource("字符", "009001025286");
                case "FLOAT":
                    typeValue = "1";
                    return HRResource.GetResource("小数", "009001025287");
                case "INTEGER":
                    typeValue = "2";
                    return HRResource.GetResource("整数", "009001025288");
                case "REFERENCE":
                case "OBJECT":
                    typeValue = "3";
                    return HRResource.GetResource("连接", "009001025289");
                case "DATETIME":
                    typeValue = "4";
                    return HRResource.GetResource("日期", "009001025290");
                case "BOOLEAN":
                    typeValue = "5";
                    return HRResource.GetResource("布尔", "009001025291");
                default:
                    typeValue = "-1";
                    return HRResource.GetResource("未知类型", "009001025292");
            }
        }

        /// <summary>
        /// 填充方法及功能的参数信息，自动型
        /// </summary>
        private void FillUIAutomatic(XmlNode OperateNode)
        {
            // Uses the same five-cell grid layout as FillUIManpower but reads
            // Method/Parameters/Parameter. The Method node's name fills the method text box, and
            // its id goes into the methodId hidden field, so a later SaveData updates that method
            // instead of creating one.
            XmlNodeList xnl = OperateNode.SelectNodes("Method/Parameters/Parameter");
            int Rowsum = xnl.Count;
            StringBuilder sbDataSource = new StringBuilder("");

            string sPath, sAlias, sMode, sComplicated;
            string sName, sClass, sSourceURL, sBasicType;
            string sType, sTemp;
            string strPara;
            string sMode_value = "";

            sPath = sMode = sComplicated = "";
            sName = sClass = sSourceURL = sBasicType = "";
            sType = sTemp = strPara = "";
            XmlNode xn = OperateNode.SelectSingleNode("Method");
            if (xn != null)
            {
                this.methodName = xn.Attributes.GetNamedItem("Name").InnerText;
                this.methodId.Value = xn.Attributes.GetNamedItem("Id").InnerText;
                KDTextOperate.Text = methodName;
            }


            sbDataSource.Append("<DATA><ROWGROUP>");
            for (int i = 0; i < xnl.Count; i++)
            {
                sName = xnl[i].Attributes.GetNamedItem("Name").InnerText;
                sAlias = xnl[i].Attributes.GetNamedItem("Alias").InnerText;

                sMode = xnl[i].Attributes.GetNamedItem("Mode").InnerText;
                // Here the mode text is replaced in place by its label, so an unrecognised mode is
                // shown as it was read, while its code keeps the previous parameter's value.
                switch (sMode.ToString().ToLower())
                {
                    case "in":
                        sMode = this._modeInString;
                        sMode_value = "0";
                        break;
                    case "out":
                        sMode = this._modeOutString;
                        sMode_value = "1";
                        break;
                    case "inout":
                        sMode = this._modeInOutString;
                        sMode_value = "2";
                        break;
                }

                strPara = xnl[i].Attributes.GetNamedItem("Id").InnerText;
                sComplicated = xnl[i].Attributes.GetNamedItem("IsComplicated").InnerText;
                sComplicated = PublicFunction.Convert(sComplicated);
                sSourceURL = xnl[i].Attributes.GetNamedItem("SourceURL").InnerText;
                sSourceURL = PublicFunction.Convert(sSourceURL);
                // In this method sTemp holds the initial value, not the mode label.
                sTemp = xnl[i].Attributes.GetNamedItem("InitialValue").InnerText;
                sPath = sType = "";

                if (xnl[i].SelectSingleNode("DataType/BasicType") != null)
                {
                    sBasicType = xnl[i].SelectSingleNode("DataType/BasicType").Attributes.GetNamedItem("Type").InnerText;

                    sType = ConvertToChinese(sBasicType, out sPath);
                }
                else if (xnl[i].SelectSingleNode("DataType/EnumerationType") != null)
                {
                    sType = HRResource.GetResource("枚举类型", "009001025283");
                }
                else if (xnl[i].SelectSingleNode("DataType/ArrayType") != null)
                {
                    sType = HRResource.GetResource("数组类型", "009001025284");
                }
                else if (xnl[i].SelectSingleNode("DataType/ListType") != null)
                {
                    sType = HRResource.GetResource("列表类型", "009001025285");
                }

                sbDataSource.Append("<row readonly='false'>");
                sbDataSource.Append("<CELL text='" + sName + "' value='" + strPara + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sAlias + "' value='' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sType + "' value='" + sPath + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sMode + "' value='" + sMode_value + "' tag=''></CELL>");
                sbDataSource.Append("<CELL text='" + sTemp + "' value='' tag=''></CELL>");
                sbDataSource.Append("</row>");
            }
            sbDataSource.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
            tablePara = sbDataSource.ToString();
        }

        /// <summary>
        /// 填充方法及功能的参数信息，人工型或自动型
        /// </summary>
        private void FillUIBoth(XmlNode OperateNode, string NodeType)
        {
            // Dispatches only on the lowercase names manpower and application; any other value
            // fills nothing and leaves tablePara as it was.
            switch (NodeType)
            {
                case "manpower":
                    FillUIManpower(OperateNode);
                    break;
                case "application":
                    FillUIAutomatic(OperateNode);
                    break;
            }
        }

        /// <summary>
        /// 初始化页面资源
        /// </summary>
        private void InitializeMultiLanguageResource()
        {
            // Runs on every request, postbacks included, so the mode labels and the static check
            // box caption are always set before use.
            _modeInString = HRResource.GetResource("输入", "009001025241");
            _modeOutString = HRResource.GetResource("输出", "009001025242");
            _modeInOutString = HRResource.GetResource("输入输出", "009001025243");
            chkStatic.Text = HRResource.GetResource("静态方法", "009001025271");
        }

        /// <summary>
        /// 获取由上一页面传输来的参数，并保存
        /// </summary>
        private void GetTransferParameter()
        {
            // The id query value is copied into the hidden field only on first load; after that,
            // the hidden field carries it across postbacks.
            functionId.Value = (Request["id"] == null) ? "" : Request["id"].ToString();
        }

        #region 此处的代码是Web 窗体设计器所必需的。
        /// <summary>
        /// InitializeComponent attaches the Load handler before base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
