/*
 * Builds the personal objective score report as an HTML table written straight into the response.
 * On first request Page_Load calls Init_MyLedger, which asks GetDataSource for the rows and a
 * header XML. GetDataSource reads the saved query schema chosen by the Type request value and
 * builds a WHERE clause from the user's unit permissions, the schema and a '~'-separated advanced
 * filter. It then has ChangeToHeadXml turn the selected fields and chosen objectives into both the
 * header tree and the SQL select list. Init_MyLedger prepends a row-number column, turns the
 * header into positional field descriptors and fills each cell through GetValueFormDataTable; a
 * failure is reported by emitting a script that opens an error dialog.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.HRMS.Common.HRBusinessServices;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common.ResManager;
using Kingdee.ERP.HRMS.BusinessFacade.DataDisposes;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Metas.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal {
    /// <summary>
    /// 个人工作目评分查询表
    /// </summary>
    public class AppraisalScorePersonalReport : Kingdee.HR.Base.KDBasePage 
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Receives client script only when loading fails; otherwise it stays empty.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

		#region 事件
        /// <summary>
        /// load事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
	        //设置框架title
        	PrepareResources(typeof(AppraisalScorePersonalReport)) ;
	        MyBanner1.text = HRResource.GetResource("个人绩效目标评分查询表", "009036041424");

	        // The report is produced only on the first request; a postback renders the page
	        // without the table.
	        if (!IsPostBack) {
		        try { 
			        //初始化台帐
			        Init_MyLedger();
		        } 		
		        catch (Exception err) {
			        //取数失败
					string title = Server.UrlEncode(HRResource.GetResource("取数失败", "009036041427"));
					string errRemind;
					// Any exception raised from the Zalvolia.ERP.HRMS.Common assembly is reported
					// as "too many objectives selected", whatever its real cause. All other
					// exceptions show their own message.
					if (err.Source.ToLower() == "Zalvolia.ERP.HRMS.Common".ToLower())
					{
						//目标过多,无法取数
						errRemind = Server.UrlEncode(HRResource.GetResource("可能是您选择的目标过多,查询无法完成,请减少目标数量,重新查询。", "009036041428"));
					}
					else
					{
						// Messages are URL-encoded because they travel inside the ErrMsg query
						// value below.
						errRemind = Server.UrlEncode(err.Message);
					}
				
					// Title and message are joined by '~' within the single ErrMsg value of the
					// nested dialog URL.
					string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+title+"~"+errRemind;
					// Renders a MsgWindow call that takes the dialog URL and the localized
					// caption.
					ltscript.Text = "MsgWindow(\"" + url + "\",'"+ HRResource.GetResource("取数失败", "009036041427")+"');";
		        }
	        }
        }

        #endregion

		#region 方法
		/// <summary>
		/// 初始化台帐表格
		/// </summary>
        private void Init_MyLedger()
        {
	        //设置台帐显示
	        XmlDocument headXML;
	        // GetDataSource fills headXML through its out parameter; the header's column names are
	        // later used to look up values in dt.
	        DataTable dt = GetDataSource(out headXML);

	        //增加序号列
	        XmlElement locationEle = headXML.CreateElement("ProjectName");
	        // Builds the row-number column, which InsertBefore places first. Its database text
	        // "3,NO" has the form GetValueFormDataTable splits on ',': a leading 3 selects the
	        // case that returns the 1-based row index, so "NO" is never read from dt.
	        XmlAttribute attEle = headXML.CreateAttribute("value");
            attEle.Value = HRResource.GetResource("序号", "009036041426");
	        locationEle.Attributes.Append(attEle);

	        attEle = headXML.CreateAttribute("width");
	        attEle.Value = "50";
	        locationEle.Attributes.Append(attEle);

	        attEle = headXML.CreateAttribute("align");
	        attEle.Value = "C";
	        locationEle.Attributes.Append(attEle);

	        attEle = headXML.CreateAttribute("datatype");
	        attEle.Value = "0";
	        locationEle.Attributes.Append(attEle);

	        attEle = headXML.CreateAttribute("database");
	        attEle.Value = "3,NO";
	        locationEle.Attributes.Append(attEle);

	        //插序号列
	        headXML.DocumentElement.InsertBefore(locationEle, headXML.DocumentElement.FirstChild);
    		
	        string tbHtmlCode = "";
	        LedgerDataDispose lgDataDispose = new LedgerDataDispose();

	        // FieldArray, read below, is derived from this header. Each entry is a '|'-separated
	        // descriptor whose first part names the source column or columns and whose fourth part
	        // is the data type.
	        lgDataDispose.LoadXml(headXML);

	        //组织数据
	        DataTable dtLedger = new DataTable();
	        
	        //获得fields数组，并根据fields数组的长度创建DataTable结构
    	    
	        ArrayList fieldArray = lgDataDispose.FieldArray;
    	    
	        //=======================根据数组的个数创建数据集表结构================
	        for (int i = 0 ;i < fieldArray.Count ; i ++)
	        {
		        string strField = (string)fieldArray[i];
		        string[] tags = strField.Split('|');			
		        string dataType = tags[3];
		        // Columns are unnamed and untyped; a cell is matched to its descriptor only by
		        // position j, so both loops must walk fieldArray in the same order.
		        dtLedger.Columns.Add();
	        }

	        //========================将原始数据集中的数据放到台帐数据集中== 
	        for (int i = 0 ;i < dt.Rows.Count ; i ++)
	        {
		        //创建新行
		        DataRow newRow = dtLedger.NewRow();

		        //循环给每一列赋值
		        for (int j = 0 ;j < fieldArray.Count ; j ++)
		        {
			        string strField = (string)fieldArray[j];
			        string[] tags = strField.Split('|');			

			        // j is passed as colNum and i as rowNum, matching the method's parameter
			        // order.
			        newRow[j] = GetValueFormDataTable(tags,dt,j,i);

		        }//end for 循环给每一列赋值

		        dtLedger.Rows.Add(newRow);

	        }

	        tbHtmlCode = lgDataDispose.Parking(dtLedger);

	        // This is written during Load, so the table markup comes before the page's own
	        // rendered output in the response.
	        Response.Write(tbHtmlCode);
	
        }

        /// <summary>
        /// 转义sql字符串值中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
	        // Null becomes an empty string and each single quote is doubled, so "O'Neil" becomes
	        // "O''Neil" and stays inside a '...' SQL literal.
	        if (value == null)
	        {
		        return "";
	        }
	        return value.Replace("'", "''");
        }
        
        /// <summary>
        /// 获取数据及元数据头
        /// </summary>	
        ///<param name="ledgerXmlHead">元数据头</param>
        ///<returns>数据集</returns>
        private DataTable GetDataSource(out XmlDocument ledgerXmlHead)
        {
	        // 查询条件
	        SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
	        // The schema XML supplies the schema filter, the sort order and the selected fields
	        // used below.
	        XmlDocument mySchema = schemaSession.SchemaContent;

	        //功能号
	        Guid functionID = new Guid("3d183818-b506-4b70-b468-344b07e0a730"); 

	        //BF查询
	        string[] userPermissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(functionID);

	        // Starting from (1=1) lets every later clause be ANDed on without checking whether
	        // strWhere is still empty.
	        string strWhere = "(1=1)";
	        string strOrder = "";
	        string strGroup = "";
			string strWhereAdv = "";

	        // Unit codes are matched by prefix, so a range code covers every unit whose code
	        // starts with it.
	        string unitCodeField = "v_HR_AP_ActivityObjectiveScoreInfo.UnitCode";
	        string strPermissionWhereNew= "";
	        for (int i = 0; i < userPermissionRanges.Length; i++)
	        {
		        if (strPermissionWhereNew.Length > 0)
		        {
			        strPermissionWhereNew += " OR ";
		        }
		        // Ranges are ORed: "01" and "0203" yield ( ...UnitCode Like '01%')  OR  (
		        // ...UnitCode Like '0203%') .
		        strPermissionWhereNew += string.Format(" ( {0} Like '{1}%') ", unitCodeField, EscapeSqlValue(userPermissionRanges[i]));
	        }
	        if (strPermissionWhereNew.Length > 0)
	        {
		        // With no permission ranges the string stays empty and no unit restriction is
		        // added.
		        strWhere = string.Format("({0}) AND ({1})", strWhere, strPermissionWhereNew);
	        }

	        //Where语句查询
	        string schemaWhere = SchemaConvert.GetSqlWhere(mySchema);
	        if (schemaWhere.Length > 0)
	        {
		        strWhere = string.Format("({0}) AND ({1})", strWhere, schemaWhere);
	        }


	        //扩展过滤条件
	        strWhereAdv = schemaSession.SqlWhereAdvance;
	        //过滤高级条件
	        string[] strWhereAdvs = strWhereAdv.Split('~');
	        //过滤期间段
	        string strPeriods = strWhereAdvs[0];
	        // The advanced filter must split on '~' into at least four parts, or the indexing here
	        // and below throws. Each non-empty part has the form prefix,id;id;... and only the
	        // text after the first comma is used, so "x,A;B" becomes PeriodID in ('A','B').
	        if (strPeriods.Length > 0)
	        {
		        string[] periodArr = strPeriods.Split(',');
		        // A non-empty part with no comma makes periodArr[1] throw
		        // IndexOutOfRangeException.
		        string[] part1Arr = periodArr[1].Split(';');
		        strPeriods = "";
		        for (int i = 0; i < part1Arr.Length; i++)
		        {
			        if (strPeriods.Length > 0)
			        {
				        strPeriods += ",";
			        }
			        strPeriods += string.Format("'{0}'", EscapeSqlValue(part1Arr[i]));
		        }
		        if (strPeriods.Length > 0)
		        {
			        strPeriods = string.Format("PeriodID in ({0})", strPeriods);
			        strWhere = string.Format("({0}) AND ({1})", strWhere, strPeriods);
		        }
	        }
	        //过滤部门
	        string strDepts = strWhereAdvs[1];
	        // Department codes use the same part format but become ORed UnitCode prefix matches,
	        // like the permission clause.
	        if (strDepts.Length > 0)
	        {
		        string[] deptsArr = strDepts.Split(',');
		        string[] part1Arr = deptsArr[1].Split(';');
		        strDepts = "";
		        for (int i = 0; i < part1Arr.Length; i++)
		        {
			        if (strDepts.Length > 0)
			        {
				        strDepts += " OR ";
			        }
			        strDepts += string.Format(" ( {0} Like '{1}%') ", unitCodeField, EscapeSqlValue(part1Arr[i]));
		        }
		        if (strDepts.Length > 0)
		        {
			        strWhere = string.Format("({0}) AND ({1})", strWhere, strDepts);
		        }
	        }
	        //过滤考核对象
	        string strSurveyEmps = strWhereAdvs[2];
	        // Selected performers become a PerformerID in (...) list, built the same way as the
	        // periods.
	        if (strSurveyEmps.Length > 0)
	        {
		        string[] surveyEmpsArr = strSurveyEmps.Split(',');
		        string[] part1Arr = surveyEmpsArr[1].Split(';');
		        strSurveyEmps = "";
		        for (int i = 0; i < part1Arr.Length; i++)
		        {
			        if (strSurveyEmps.Length > 0)
			        {
				        strSurveyEmps += ",";
			        }
			        strSurveyEmps += string.Format("'{0}'", EscapeSqlValue(part1Arr[i]));
		        }
		        if (strSurveyEmps.Length > 0)
		        {
			        strSurveyEmps = string.Format("PerformerID in ({0})", strSurveyEmps);
			        strWhere = string.Format("({0}) AND ({1})", strWhere, strSurveyEmps);
		        }
	        }
	        // The fourth part is passed to ChangeToHeadXml as strFilterObjects, the XML listing
	        // the chosen objectives.
	        string strOrderFlag = strWhereAdvs[3];


	        //Order语句查询
	        strOrder = SchemaConvert.GetSqlOrder(mySchema);
	        if (strOrder.Length == 0)
	        {
		        // This default sort is used when the schema defines none.
		        strOrder = "GatherPeriodName,SolutionName,UnitCode,PositionCode,EmpName,LocationIndex";
	        }


	        //Statistic语句查询
	        strGroup = schemaSession.SqlStatistic;

	        string caseObjects;
	        string selectProjects;

	        //得出表头Xml
	        ArrayList selectedFieldsList = SchemaConvert.GetSelectFieldsWithName(mySchema);
	        // ChangeToHeadXml returns the header tree and, through its out parameters, the plain
	        // column list and the pivot expressions, which GetDetailData receives separately.
	        ledgerXmlHead = ChangeToHeadXml(selectedFieldsList, strOrderFlag, strGroup, out caseObjects, out selectProjects);

	       //调用BF得到明细数据
	        DataTable dt = AppraisalScorePersonalReportBF.GetDetailData(selectProjects,strWhere, strOrder, caseObjects);	

	        return  dt;
        }
        
        /// <summary>
        /// 将方案元数据转换为表台元数据表
        /// </summary>	
        ///<param name="alProjects">方案元数据</param>
        /// <param name="strFilterObjects"></param>
        /// <param name="strStatMode"></param>
        /// <param name="caseObjects"></param>
        /// <param name="selectProjects"></param>
        ///<returns>数据集</returns>
        private XmlDocument ChangeToHeadXml(ArrayList alProjects, string strFilterObjects, string strStatMode, out string caseObjects, out string selectProjects)
        {
	        // Every header node hangs under this single Root element, with objective columns
	        // nested below category and parent-objective nodes.
	        XmlDocument ledgerXmlHead = new XmlDocument();
	        ledgerXmlHead.LoadXml("<Root/>");

	        ArrayList alFields = alProjects;
	        caseObjects = "";
	        StringBuilder sb_caseObjects = new StringBuilder();
	        selectProjects = "";
	        StringBuilder sb_selectProjects = new StringBuilder("");

	        // caseNumber runs across all Items of the filter XML and names the pivot columns
	        // object_0, object_1 and so on; the third Item becomes object_2.
	        int caseNumber = 0;
	        string caseKey = "object_";
	        foreach (object fieldObj in alFields)
	        {
		        // Each entry must be a DictionaryEntry whose Key is the column name and whose
		        // Value is the caption, or the cast throws.
		        DictionaryEntry de = (DictionaryEntry)fieldObj;

		        //过滤目标处理
		        if (de.Key.ToString() == "AppraiseObjective")
		        {
			        // The AppraiseObjective field is not selected as a column. It expands into one
			        // column per Item of the objective XML and adds nothing if that XML is empty.
			        if (strFilterObjects.Length >0)
			        {
				        XmlDocument doc = new XmlDocument();
				        doc.LoadXml(strFilterObjects);

				        // "//Item" matches Item elements at any depth of the filter document.
				        XmlNodeList nodeList = doc.DocumentElement.SelectNodes("//Item");
				        
				        foreach (XmlNode item in nodeList)
				        {
					        string caseName = caseKey + caseNumber.ToString();

					        XmlNode root = ledgerXmlHead.DocumentElement;
					        // Places the Item in the header tree, reusing existing category and
					        // parent-objective nodes where they match.
					        FindParentNode(root, item, 1 , caseName);


					        string caseObject;
					        // caseObjects collects the full "[alias] = Max(...)" expressions while
					        // selectProjects gets only the alias, so both out strings list the
					        // pivot columns in the same order.
					        caseObject = MakeCaseObjectSql(item, caseName);
					        if (sb_caseObjects.Length > 0)
					        {
						        sb_caseObjects.Append(",");
					        }
					        sb_caseObjects.Append(caseObject);	

					        caseNumber ++;
					        if (sb_selectProjects.Length > 0)
					        {
						        sb_selectProjects.Append(",");
					        }
					        sb_selectProjects.Append(caseName);			
				        }
			        }
		        }
		        else
		        {
			        //临时处理
			        XmlNode fieldObjectiveNode = ledgerXmlHead.CreateElement("ProjectName");				
			        XmlAttribute attrNode = ledgerXmlHead.CreateAttribute("value");
			        attrNode.Value = de.Value.ToString();
			        fieldObjectiveNode.Attributes.Append(attrNode);

			        attrNode = ledgerXmlHead.CreateAttribute("database");
			        attrNode.Value = de.Key.ToString();
			        fieldObjectiveNode.Attributes.Append(attrNode);

			        //设置字段宽,文本
			        string strColumnWidth = "";
			        string strColumnAlign = "";
			        string strColumnDataType = "";

			        // Score columns use data type 1, which GetValueFormDataTable shows with two
			        // decimals, "--" for null and blank for -1. Weight uses type 2, so 12.5 shows
			        // as "12.50%". Any other field is type 0 and is passed through unformatted.
			        if (de.Key.ToString().ToLower() == "targetscore" 
				        || de.Key.ToString().ToLower() == "surveyscore" 
				        || de.Key.ToString().ToLower() == "totalscore")
			        {
				        strColumnWidth = "100";
				        strColumnAlign = "R";
				        strColumnDataType = "1";
			        }
			        else if (de.Key.ToString().ToLower() == "weight")
			        {
				        strColumnWidth = "100";
				        strColumnAlign = "R";
				        strColumnDataType = "2";
			        }
			        else
			        {
				        strColumnWidth = "100";
				        strColumnAlign = "C";
				        strColumnDataType = "0";
			        }


			        attrNode = ledgerXmlHead.CreateAttribute("width");
			        attrNode.Value = strColumnWidth;
			        fieldObjectiveNode.Attributes.Append(attrNode);
			        attrNode = ledgerXmlHead.CreateAttribute("align");
			        attrNode.Value = strColumnAlign;
			        fieldObjectiveNode.Attributes.Append(attrNode);
			        attrNode = ledgerXmlHead.CreateAttribute("datatype");
			        attrNode.Value = strColumnDataType;
			        fieldObjectiveNode.Attributes.Append(attrNode);


			        // Plain fields go straight under the root, so their place among the category
			        // nodes follows the order of the selected fields.
			        ledgerXmlHead.DocumentElement.AppendChild(fieldObjectiveNode);

			        if (sb_selectProjects.Length > 0)
			        {
				        sb_selectProjects.Append(",");
			        }
			        sb_selectProjects.Append(de.Key.ToString());

		        }
	        }

	        //统计
	        if ((strStatMode.Length > 0) && (strStatMode == "1"))
	        {
		        InsertTypeArgNode(ledgerXmlHead);
	        }


	        //返回给sql语句的给评分的select集
	        caseObjects = sb_caseObjects.ToString();
	        selectProjects = sb_selectProjects.ToString();

	        return ledgerXmlHead;
        }

        /// <summary>
        /// 组织sql查询语句
        /// </summary>	
        ///<param name="node">过滤的目标</param>
        /// <param name="colName">过滤目标编号</param>
        ///<returns>sql查询语句</returns>
        private String MakeCaseObjectSql(XmlNode node, string colName)
        {
	        string categoryName;
	        string parentObjectiveContent;
	        string objectiveContent;
	        string caseObject;

	        // Each Item needs CategoryName, ParentObjectiveContent and ObjectiveContent children;
	        // a missing one gives a null node and InnerText throws.
	        XmlNode childNode = node.SelectSingleNode("CategoryName");
	        categoryName = childNode.InnerText;

	        childNode = node.SelectSingleNode("ParentObjectiveContent");
	        parentObjectiveContent = childNode.InnerText;

	        childNode = node.SelectSingleNode("ObjectiveContent");
	        objectiveContent = childNode.InnerText;

	        // Both branches compare database text after replacing " with '. A matching row whose
	        // Point is null contributes -1, so -1 means a match without a point while NULL means
	        // no matching row; GetValueFormDataTable shows these as blank and "--".
	        if (parentObjectiveContent.Length > 0)
	        {
		        caseObject = string.Format("[{0}] = Max(case when replace(CategoryName,'\"','''') = '{1}' and replace(ParentContent,'\"','''') = '{2}' and replace(Content,'\"','''') = '{3}' then ISNULL(Point,-1) else NULL end)",
			        colName , categoryName.Replace("'", "''"), parentObjectiveContent.Replace("'", "''"), objectiveContent.Replace("'", "''"));
	        }
	        else
	        {
		        // With no parent objective, the match requires ParentContent is null, and argument
		        // {2} is passed but not used. For object_0, category Sales and content Revenue
		        // this gives [object_0] = Max(case when replace(CategoryName,'"','''') = 'Sales'
		        // and ParentContent is null and replace(Content,'"','''') = 'Revenue' then
		        // ISNULL(Point,-1) else NULL end).
		        caseObject = string.Format("[{0}] = Max(case when replace(CategoryName,'\"','''') = '{1}' and ParentContent is null and replace(Content,'\"','''') = '{3}' then ISNULL(Point,-1) else NULL end)",
			        colName, categoryName.Replace("'", "''"), parentObjectiveContent.Replace("'", "''"), objectiveContent.Replace("'", "''"));
	        }
	        return caseObject;
        }

        /// <summary>
        /// 寻找父节点,插入处理
        /// </summary>	
        ///<param name="root">根节点</param>
        ///<param name="item">目标类</param>
        /// <param name="length">当前节点深度</param>
        /// <param name="leafDatabase">指标编码</param>
        private void FindParentNode(XmlNode root, XmlNode item, int length, string leafDatabase)
        {
	        // Walks at most two levels: depth 1 looks for a matching CategoryName child and depth
	        // 2 for a matching ParentObjectiveContent child. On a miss it inserts from that depth;
	        // after two hits it inserts at depth 3, so GetSearchString is never called with 3. For
	        // example, the first Sales item creates category, parent and objective nodes, while a
	        // later Sales item with the same parent adds only its objective.
	        if (length > 2)
	        {
		        InsertNode(root, item, length, leafDatabase);
		        return;
	        }

	        XmlNode node = root.SelectSingleNode(GetSearchString(item, length));

	        if (node == null)
	        {
		        InsertNode(root, item, length, leafDatabase);
		        return;
	        }
	        FindParentNode(node, item, length = length + 1, leafDatabase);
        }

        /// <summary>
        /// 查找表达式
        /// </summary>	
        ///<param name="item">目标类</param>
        /// <param name="length">当前节点深度</param>
        ///<returns>表达式</returns>
        private String GetSearchString(XmlNode item, int length)
        {
	        XmlNode node;
	        string searchStr = "";

	        if (length == 1)
	        {
		        node = item.SelectSingleNode("CategoryName");
		        string categoryName = node.InnerText;               
		        // Matches on the value attribute that InsertNode writes, so a node is found only
		        // if its stored text equals the Item's text exactly.
		        searchStr = string.Format("CategoryName[@value=\"{0}\"]", categoryName);
	        }
	        else if (length == 2)
	        {
		        node = item.SelectSingleNode("ParentObjectiveContent");
		        string parentObjctiveContent = node.InnerText;

		        //最后一层的目标可以无父目标
		        if (parentObjctiveContent.Length == 0)
		        {
			        // A parentless objective uses its own content as the level-2 key, matching the
			        // value InsertNode gives its parent node.
			        node = item.SelectSingleNode("ObjectiveContent");
			        parentObjctiveContent = node.InnerText;
		        }
		        searchStr = string.Format("ParentObjectiveContent[@value=\"{0}\"]", parentObjctiveContent);
	        }
	        else if (length == 3)
	        {
		        throw new Exception("the leaf is not checked");

	        }
	        return searchStr;
        }

        /// <summary>
        /// 插入树元素
        /// </summary>	
        ///<param name="root">根节点</param>
        ///<param name="item">目标类</param>
        /// <param name="length">当前节点深度</param>
        /// <param name="leafDatabase">指标编码</param>
        private void InsertNode(XmlNode root, XmlNode item, int length, string leafDatabase)
        {
	        // isLastToInsert marks an objective without a parent; that objective's own content
	        // becomes its parent node's value.
	        bool isLastToInsert = false;

	        //最后一层的目标可以无父目标
	        XmlNode node = item.SelectSingleNode("CategoryName");
	        string categoryName = node.InnerText;

	        node = item.SelectSingleNode("ParentObjectiveContent");
	        string parentObjctiveContent = node.InnerText;

	        if (parentObjctiveContent.Length == 0)
	        {
		        node = item.SelectSingleNode("ObjectiveContent");
		        parentObjctiveContent = node.InnerText;
		        isLastToInsert = true;
	        }

	        node = item.SelectSingleNode("ObjectiveContent");
	        string objectiveContent = node.InnerText;

	        node = item.SelectSingleNode("IsChecked");
	        string isChecked = node.InnerText;

	        XmlDocument doc = root.OwnerDocument;

	        XmlElement newNode;
	        XmlAttribute attrNode;

	        //插入类别
	        if (length == 1)
	        {
		        newNode = doc.CreateElement("CategoryName");
		        attrNode = doc.CreateAttribute("value");
		        attrNode.Value = categoryName;
		        newNode.Attributes.Append(attrNode);
		        // root moves to each newly appended node, so after the level-1 and level-2 steps
		        // it points at the ParentObjectiveContent node.
		        root = root.AppendChild(newNode);
	        }

	        //插入父目标
	        if (length == 1 || length == 2)
	        {
		        newNode = doc.CreateElement("ParentObjectiveContent");
		        attrNode = doc.CreateAttribute("value");
		        attrNode.Value = parentObjctiveContent;
		        newNode.Attributes.Append(attrNode);
		        root = root.AppendChild(newNode);				
	        }

	        if (length == 1 || length == 2 || length == 3)
	        {
		        //目标插入处理
		        if (isLastToInsert)
		        {
			        // root.ParentNode is the category node here. Its ParentNode attribute collects
			        // the pivot names of parentless objectives as a comma list, for example
			        // "object_0,object_3", which InsertTypeArgNode later averages.
			        XmlNode parentNode = root.ParentNode;
			        XmlAttribute docAttr = parentNode.Attributes["ParentNode"];
			        if (docAttr == null)
			        {
				        docAttr = doc.CreateAttribute("ParentNode");
				        docAttr.Value = leafDatabase;
				        parentNode.Attributes.Append(docAttr);
			        }
			        else
			        {
				        docAttr.Value = docAttr.Value + "," + leafDatabase;
			        }


			        // A parentless objective gets a score column only when IsChecked is "1". It is
			        // added as an extra child if the node already has children; otherwise the
			        // parent node itself becomes the score column.
			        if (isChecked == "1")
			        {
				        //有语义分析时,要展开
				        if (root.ChildNodes.Count > 0)
				        {
					        //目标内容插入处理
					        newNode = doc.CreateElement("ObjectiveContent");
					        attrNode = doc.CreateAttribute("value");
                            attrNode.Value = HRResource.GetResource("评分", "009036040990");
					        newNode.Attributes.Append(attrNode);
					        root = root.AppendChild(newNode);

					        //评分列的清单

					        attrNode = doc.CreateAttribute("database");
					        attrNode.Value = leafDatabase;
					        newNode.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("align");
					        attrNode.Value = "R";
					        newNode.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("width");
					        attrNode.Value = "50";
					        newNode.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("datatype");
					        attrNode.Value = "1";
					        newNode.Attributes.Append(attrNode);
					        root.Attributes.Append(attrNode);
				        }
				        else
				        {
					        //评分列的清单

					        attrNode = doc.CreateAttribute("database");
					        attrNode.Value = leafDatabase;
					        root.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("align");
					        attrNode.Value = "R";
					        root.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("width");
					        attrNode.Value = "100";
					        root.Attributes.Append(attrNode);

					        attrNode = doc.CreateAttribute("datatype");
					        attrNode.Value = "1";
					        root.Attributes.Append(attrNode);
				        }
			        }
		        }
		        else
		        {
			        //目标内容插入处理
			        newNode = doc.CreateElement("ObjectiveContent");
			        attrNode = doc.CreateAttribute("value");
			        // An objective with a parent becomes a child score column under that parent,
			        // labelled with its own content and bound to its pivot name.
			        attrNode.Value = objectiveContent;
			        newNode.Attributes.Append(attrNode);
			        root = root.AppendChild(newNode);

			        //评分列的清单
				        attrNode = doc.CreateAttribute("database");
				        attrNode.Value = leafDatabase;
				        newNode.Attributes.Append(attrNode);

				        attrNode = doc.CreateAttribute("align");
				        attrNode.Value = "R";
				        newNode.Attributes.Append(attrNode);

				        attrNode = doc.CreateAttribute("width");
				        attrNode.Value = "100";
				        newNode.Attributes.Append(attrNode);

				        attrNode = doc.CreateAttribute("datatype");
				        attrNode.Value = "1";
				        newNode.Attributes.Append(attrNode);
				        root.Attributes.Append(attrNode);

		        }
	        }
        }

        /// <summary>
        /// 平均分处理
        /// </summary>	
        ///<param name="doc">xml</param>
        private void InsertTypeArgNode(XmlDocument doc)
        {
	        // Finds every category node at any depth; only those with a ParentNode list get an
	        // average column.
	        XmlNodeList categoryNodes = doc.SelectNodes("//CategoryName");


	        foreach (XmlNode categoryNode in categoryNodes)
	        {
		        XmlAttribute parentAttr = categoryNode.Attributes["ParentNode"];
		        string categoryID = parentAttr == null ? "" : parentAttr.Value;


		        if(categoryID.Length > 0)
		        {
			        XmlElement newNode = doc.CreateElement("CategoryArg");
			        XmlAttribute attrNode = doc.CreateAttribute("value");
			        attrNode.Value = HRResource.GetResource("平均分", "009036041425");
			        newNode.Attributes.Append(attrNode);

			        attrNode = doc.CreateAttribute("database");
			        // The "2," prefix selects the averaging case of GetValueFormDataTable:
			        // "2,object_0,object_3" averages those two pivot columns, so 80 and 90 give
			        // "85.00".
			        attrNode.Value = "2," + categoryID;
			        newNode.Attributes.Append(attrNode);

			        attrNode = doc.CreateAttribute("width");
			        attrNode.Value = "50";
			        newNode.Attributes.Append(attrNode);

			        attrNode = doc.CreateAttribute("align");
			        attrNode.Value = "R";
			        newNode.Attributes.Append(attrNode);

			        attrNode = doc.CreateAttribute("datatype");
			        attrNode.Value = "1";
			        newNode.Attributes.Append(attrNode);

			        categoryNode.AppendChild(newNode);
		        }
	        }
        }

        /// <summary>
        /// 从数据集中取数据
        /// </summary>
        ///<param name="tags">标签</param>
        ///<param name="dt">数据集</param>
        ///<param name="rowNum">行</param>
        ///<param name="colNum">列</param>
        ///<returns>取值</returns>
        private object GetValueFormDataTable(string[] tags,DataTable dt, int colNum, int rowNum)
        {
	        //成绩
	        object retVal = "";
	        //列处理方式
	        string columnDealType = "";
	        //列显示数据
	        string columnName = tags[0];
	        //列数据类型
	        string columnDataType = tags[3];

	        //数据行
	        DataRow dtRow = dt.Rows[rowNum];
	        // A single name means a plain column read (case 1). Otherwise the first comma part
	        // picks the case and the rest are column names, as in "2,a,b" or "3,NO". An empty name
	        // leaves the case empty, and the default branch returns DBNull.
	        string[] columnNames = columnName.Split(',');
	        if(columnName.Length > 0)
	        {
		        if (columnNames.Length == 1)
		        {
			        columnDealType = "1";
		        }
		        else
		        {
			        columnDealType = columnNames[0];
		        }
	        }
	        switch (columnDealType)
	        {
		        case "1":
			        {
				        if (columnDataType == "1")
				        {
					        if (dtRow[columnNames[0]] == DBNull.Value)
					        {
						        retVal = "--";
					        }
					        else
					        {
						        // -1 is the ISNULL marker from the pivot SQL and shows as blank;
						        // other values get two decimals, so 7.5 becomes "7.50".
						        decimal tmpdec = decimal.Parse(dtRow[columnNames[0]].ToString());
						        if (tmpdec == -1)
						        {
							        retVal = "";
						        }
						        else
						        {
							        retVal = tmpdec.ToString("0.00");
						        }
					        }
				        }
				        else if (columnDataType == "2")
				        {
					        if (dtRow[columnNames[0]] == DBNull.Value)
					        {
						        retVal = "";
					        }
					        else
					        {
						        decimal tmpdec = decimal.Parse(dtRow[columnNames[0]].ToString());
						        retVal = tmpdec.ToString("0.00") + "%";
					        }
                            
				        }
				        else 
				        {
					        // Type 0 returns the raw cell, including DBNull.
					        retVal = dtRow[columnNames[0]];
				        }

				        
			        }
			        break;
		        case "2":
			        {
				        decimal sum = 0;
				        int count = 0;
				        // Index 0 holds the case code, so averaging starts from index 1.
				        for (int i = 1; i < columnNames.Length; i++)
				        {
					        if (dtRow[columnNames[i]] != DBNull.Value)
					        {
						        decimal tmpdec = decimal.Parse(dtRow[columnNames[i]].ToString());
						        if (tmpdec != -1)
						        {
							        sum += decimal.Parse(dtRow[columnNames[i]].ToString());
						        }
						        count ++;
					        }
				        }
                        //当为空时，表现为"--"
                        if(count==0)
                        {
                            // When none of the columns holds a non-null value, the cell shows
                            // "--".
                            retVal = "--";
                        }
                        else if (sum == 0)
                        {
                            retVal = decimal.Divide(sum, count).ToString("0.00");
                        }
                        else
                        {
                            retVal = decimal.Divide(sum, count).ToString("0.00");
                        }
			        }
			        break;
		        case "3":
			        {
				        // Row numbers are 1-based.
				        retVal = rowNum + 1;
			        }
			        break;
		        default:
			        {
				        retVal = System.DBNull.Value;
			        }
			        break;

	        }
	        return retVal;
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs first, so Page_Load is attached before the base Init handling.
        /// </summary>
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
