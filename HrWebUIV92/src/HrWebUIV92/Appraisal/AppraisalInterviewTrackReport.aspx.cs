/*
 * Runs a query on objective assignment and interview confirmation for the employees in the user's
 * permitted organizations. It uses the saved query scheme named by the Type request value.
 * GetDataSource turns the scheme's eight-slot, '~'-separated advanced filter into SQL clauses. It
 * then adds one computed column per confirming party, read from each row's FSummary XML. The
 * scheme's own filter and sort are applied in memory afterwards, with DataTable.Select, so they
 * can reach those added columns. GetColumnNames reads the same scheme's Select fields to build the
 * pipe-delimited headers, field names, widths and alignments for the myLedger grid. On a query
 * failure the page shows a message and ends.
 */
namespace HrWebUIV92.Appraisal
{
	#region 
	using System;
	using System.Data;
	using System.Globalization;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;

	using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using System.Text;
	using Kingdee.ERP.HRMS.BusinessFacade;
	using System.Collections;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;
	#endregion
	public class AppraisalInterviewTrackReport : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
		
		
		/// <summary>
		/// 页面初始化参数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(AppraisalInterviewTrackReport));
			this.MyBanner1.text = HRResource.GetResource("目标下达及面谈确认查询","009036041104");

			// Everything is built on the first request only. Postbacks rely on the grid's own
			// state.
			if(! IsPostBack)
			{				
				#region Retrieve DataSource
				HRPrint m_myLedger = this.myLedger; 
				SchemaSession mySchemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);//返回指定ID的方案
				string expMsg;
				DataTable dataSource = this.GetDataSource(mySchemaSession, out expMsg);
				//提示表已经损坏，需多语言处理
				string js = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
				string resultStr;
				// GetDataSource reports any failure through expMsg and returns null. The response
				// is ended here, so the grid never gets the null table.
				if(expMsg!="")
				{
					resultStr = js + Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsgCloseWindow("notice",HRResource.GetResource("系统已经升级到多语言版，您在以前版本设置的查询方案需要重新建立，您可参照原有方案设置的条件，再新建一个同样的查询方案，并把旧版本的查询方案删除。","009036041111"),expMsg);
				
					Response.Write(resultStr);
					Response.End();
				}
				m_myLedger.DataSource = dataSource;
				#endregion

				#region Get column names


				
				XmlDocument schemaContentDoc = mySchemaSession.SchemaContent;

				string columnNames = "";
				string columnItems1 = "";
				string columnItems2 = "";
				string columnItemsAlign="";
				this.GetColumnNames(schemaContentDoc, out columnNames, out columnItems1, out columnItems2,out columnItemsAlign);
				
				m_myLedger.ShowOrder = true; //显示序号
				m_myLedger.Tag = HRResource.GetResource("目标下达及面谈确认查询","009036041104");
				m_myLedger.HeaderText = columnNames;
				m_myLedger.FieldText =  columnItems1;
				m_myLedger.ItemWidthText = columnItems2;
				m_myLedger.ItemAlignText = columnItemsAlign;
				#endregion
			}
		}
		 
		/// <summary>
		/// 获取方案中的列名称
	    /// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <param name="columnText"></param>
		private void GetColumnNames(XmlDocument schemaContentDoc, out string columnText, out string fieldText, out string itemWidthText, out string itemAlignText)
		{
			StringBuilder sItems0 = new StringBuilder("");//fieldText 要显示的列 以|分隔
			StringBuilder sItems1 = new StringBuilder("");//显示名称 以|分隔
			StringBuilder sItems2 = new StringBuilder("");//列宽度 以|分隔
			StringBuilder sItems3 = new StringBuilder(""); //列布局类型 以|分隔

			string itemName ="";
			string itemSysName="";
			//判断当前语言环境
			bool isEnglish = false;
			if (this.CultureName.ToLower() == "en")
			{
				isEnglish = true;
			}
			//取得每一列的名称(即每个字段的showName属性)
			XmlNodeList XmlItems = schemaContentDoc.SelectNodes("./Schema/Select/Field");

			for(int i=0; i<XmlItems.Count; i++)
			{
				if((XmlItems[i]!= null) && (XmlItems[i].NodeType == XmlNodeType.Element))
				{
					// The separator comes before every item except the first, so the field, width
					// and alignment lists have no trailing '|'. The header list instead adds '|'
					// after every name.
					if(i!=0) 
					{
						sItems0.Append("|");
						sItems2.Append("|");
						sItems3.Append("|");
					}
					
					XmlElement itemElement;
					itemElement = (XmlElement)XmlItems[i];//强制类型转换
					itemName = itemElement.GetAttribute("showName");
					itemSysName = itemElement.GetAttribute("sysName");
					sItems0.Append(itemSysName);
					sItems1.Append(itemName);
					sItems1.Append("|");
					// IsSentDown holds a yes/no text and is centred. The two count columns are
					// right-aligned, and all other columns are left-aligned.
					switch(itemSysName)
					{
						case "IsSentDown":
							sItems3.Append("C"); //正中
							break;
						case "ObjCount":
						case "SentCount":
							sItems3.Append("R");
							break;
						default:
							sItems3.Append("L");
							break;
					}
					// Width follows the display-name length. A 4-character name gives 80, or 40
					// when the culture is "en".
					if(!isEnglish)
					{
						sItems2.Append(Convert.ToString(itemName.Length * 20));
					}
					else
					{
						sItems2.Append(Convert.ToString(itemName.Length * 10));
					}
				}
			}//end for

			//返回查询出的列明
			fieldText = sItems0.ToString();
			itemWidthText = sItems2.ToString();
			itemAlignText = sItems3.ToString(); //列布局类型 以|分隔
			columnText = sItems1.ToString();
		}
		#region 获取报表数据
		/// <summary>
		/// 获取报表数据
		/// </summary>
		/// <param name="schemaSession"></param>
		/// <param name="expMsg"></param>
		/// <returns></returns>
		private DataTable GetDataSource(SchemaSession schemaSession, out string expMsg)
		{
			expMsg = "";
			// A status of "menu" switches to a second permission root. The ranges from that root
			// limit the rows by organization code.
			Guid rootId =new Guid("3d183818-b506-4b70-b468-344b07e0a730");
			if(Request["status"] == "menu")
				rootId =new Guid("edfb04f6-03b4-4e33-9b5e-3e3f6eccfdbc");

			string[] ranger = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(rootId);
			string orgrangers="";//权限
			for(int i=0; i<ranger.Length; i++)
			{
				if(i==0)
				{
					orgrangers = " (";
				}
				else
				{
					orgrangers += " OR ";
				}
				// This clause opens the WHERE with no leading AND, and every later clause begins
				// with AND. No ranges gives " (1=2) ", which returns nothing.
				orgrangers = orgrangers + " ( OrgCode Like '" + ranger[i] + "%') ";
			}	
			if(orgrangers != "")
			{
				orgrangers += ")";
			}
			else
			{
				orgrangers = " (1=2) ";
			}
			// The scheme's own where and order clauses are not sent to the database. They are used
			// later as the DataTable.Select filter and sort.
			string sqlWhere = schemaSession.SqlWhere =="" ? "1 <> 2" :"(" + GetSqlWhere(schemaSession.SchemaContent) + ")";
			string sqlOrder = schemaSession.SqlOrder == ""? "SolutionName,CurrentPeriod,OrgName,PosName,EM_Name "  : GetSqlOrder(schemaSession.SchemaContent);
			// Seven '~' characters give eight empty slots, so indexes 0 to 7 exist even when no
			// advanced filter was saved.
			string sqlWhereAdvance = schemaSession.SqlWhereAdvance == ""? "~~~~~~~" : schemaSession.SqlWhereAdvance;
			string sqlWhereAdvanceTemp = sqlWhereAdvance;
			string[] sqlWhereStr = sqlWhereAdvanceTemp.Split('~');
			#region 高级查询条件
			//考核期间：3个因素用分隔符“,”分开，如果要选几个期间，就用分隔符“；”分开
			string periodName = "";
			string  periodNameStr= "";
			if(sqlWhereStr[0] != "")
			{
				// Slot 0 is read as "x,id1;id2". The part after the comma is split on ';', and
				// each ID becomes a quoted PeriodsID IN entry with its quotes doubled.
				string[] periodNameArray = sqlWhereStr[0].Split(',');
				if (periodNameArray[0]!="")//periodNameTemp是以分隔符“;”分隔的多个字符串序列
				{
					string[] periodIds = periodNameArray[1].Split(';');//分割成多个periodId字符串
					for(int i = 0;i<periodIds.Length;i++)
					{
						if (periodNameStr=="")
							periodNameStr=" ('" +periodIds[i].Replace("'", "''") +"'";
						else
							periodNameStr=periodNameStr + ",'"+periodIds[i].Replace("'", "''") + "'";
					}
					if(periodNameStr != "")
					{
						periodNameStr+=") ";
					}
					
						periodName = " AND PeriodsID In" + periodNameStr ;
				}
			}

			//组织:3个因素用分隔符“,”分开，如果要选几个组织，就用分隔符“；”分开
			string empOrgName="";
			string empOrgNameStr ="";
			if(sqlWhereStr[1] !="")
			{
				empOrgNameStr = sqlWhereStr[1] ;
			}
			if(empOrgNameStr!="")//empOrgNameStr是以分隔符“;”分隔的多个字符串序列
			{
				string[] begindateArray = empOrgNameStr.Split(',');
				if (begindateArray[1]!="")
				{
					// Each organization GUID is looked up, and its code becomes a prefix match.
					// The result covers that unit and every unit whose code begins with it.
					string[] beginId = begindateArray[1].Split(';');
					OrganizationalUnit unit;
					foreach(string strID in beginId)
					{
						unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(strID));
						if(empOrgName =="")
						{
							empOrgName+=" AND (";
						}
						else
						{
							empOrgName += " OR ";
						}
						empOrgName = empOrgName + " ( OrgCode Like '" + unit.Code + "%') ";
					}
					if(empOrgName != "")
					{
						empOrgName+=") ";
					}
					else
					{
						empOrgName = " AND (1=2) ";
					}
				}
			}
			string empName="";//姓名

			//多人选择
			string  empNameStr ="";
			if(sqlWhereStr[2] !="")
			{
				// Slot 2 follows the same "x,id1;id2" layout as slot 0, here for EM_ID.
				string[] strEmpName = sqlWhereStr[2].Split(',');
				if(strEmpName[1] !="")
				{
					string[] Personarr = strEmpName[1].Split(';');
					for(int i = 0;i<Personarr.Length;i++)
					{
						if (empNameStr=="")
							empNameStr=" AND EM_ID In ('" +Personarr[i].Replace("'", "''") +"'";
						else
							empNameStr=empNameStr + ",'"+Personarr[i].Replace("'", "''") + "'";
					}
					if(empNameStr != "")
					{
						empNameStr+=") ";
					}
				}
					empName= empNameStr;
			}

			string isSend = "";//是否发布，0=全部，1=已发布，2=未发布
			if(sqlWhereStr[3] != "")
			{
				// This is the same condition the SELECT uses for IsSentDown. Slot 3 set to "="
				// keeps rows counted as sent down, and any other non-empty value keeps the rest.
				string  isSendValue= "(ObjectiveWeightType=1 and SentWeight = 100) or (ObjectiveWeightType=0 and fweightover=0 and SentWeight = 100) or (ObjectiveWeightType=0 and fweightover=1 and ObjCount=SentCount and ObjCount>0)";
				if (sqlWhereStr[3] == "=")
				{
					isSend = string.Format(" AND ({0})  ",isSendValue);
				}
				else
				{
					isSend = string.Format(" AND (Not ({0}))  ",isSendValue);
				}
			}
			string objCount ="";//目标数
			if(sqlWhereStr[4] != "")
			{	
				string[] whereValueArr = sqlWhereStr[4].Split(',');
				string whereValue = " = ";
				// Operator codes 0 to 5 map to =, >, <, >=, <= and !=, and an unknown code stays
				// "=". For example, "1,3" gives " AND ObjCount  >  3 ". A value that is not a
				// number gives " AND (1=2) ".
				switch(whereValueArr[0])
				{
					case "0":
						whereValue = " = ";
						break;
					case "1":
						whereValue = " > ";
						break;
					case "2":
						whereValue = " < ";
						break;
					case "3":
						whereValue = " >= ";
						break;
					case "4":
						whereValue = " <= ";
						break;
					case "5":
						whereValue = " != ";
						break;
				}
				decimal objCountValue;
				if(decimal.TryParse(whereValueArr[1], NumberStyles.Number, CultureInfo.InvariantCulture, out objCountValue))
				{
					objCount= string.Format(" AND ObjCount {0} {1} ",whereValue,objCountValue.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					objCount = " AND (1=2) ";
				}
			}
			string sentCount ="";//已发布目标数
			if(sqlWhereStr[5] != "")
			{
				string[] whereValue1Arr = sqlWhereStr[5].Split(',');
				string whereValue1 = " = ";
				switch(whereValue1Arr[0])
				{
					case "0":
						whereValue1 = " = ";
						break;
					case "1":
						whereValue1 = " > ";
						break;
					case "2":
						whereValue1 = " < ";
						break;
					case "3":
						whereValue1 = " >= ";
						break;
					case "4":
						whereValue1 = " <= ";
						break;
					case "5":
						whereValue1 = " != ";
						break;
				}
				decimal sentCountValue;
				if(decimal.TryParse(whereValue1Arr[1], NumberStyles.Number, CultureInfo.InvariantCulture, out sentCountValue))
				{
					sentCount = string.Format(" AND SentCount {0} {1} " ,whereValue1 ,sentCountValue.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					sentCount = " AND (1=2) ";
				}
			}


			string monitorIsSure="";
			// Slot 6 is "column,flag". Flag "1" matches the localized confirmed text and any other
			// flag matches the unconfirmed text. The column is one of those added from slot 7, so
			// this clause joins the in-memory filter and not the SQL.
			if(sqlWhereStr[6] != "")
			{
				string[] monitorIsSureArr = sqlWhereStr[6].Split(',');
				if(monitorIsSureArr[1] == "1")
				{
					monitorIsSure = string.Format(" AND [{0}] = '{1}' "
						,monitorIsSureArr[0],HRResource.GetResource("已确认","009036041105"));
				}
				else
				{
					monitorIsSure = string.Format(" AND [{0}] = '{1}' "
						,monitorIsSureArr[0],HRResource.GetResource("未确认","009036041106"));
				}
			}
			#endregion

			#region 生成Sql 语句
			try
			{
				StringBuilder myCommand = new StringBuilder("");
				// CurrentPeriod is built in SQL as the localized "from [Period_From] to
				// [Period_To]" text. The default order sorts on it as a string.
				myCommand.Append(@"SELECT OrgID,OrgCode,OrgName,OrgFullName,PosName,EM_ID,EM_Name,EmpCode,SolutionName,PeriodsID, CurrentPeriod = '");
				myCommand.Append(HRResource.GetResource("从","009036041107"));
				myCommand.Append("[' + Period_From + '] ");
				myCommand.Append(HRResource.GetResource("至","009036041108"));
				myCommand.Append(@" [' + Period_To + ']',ObjCount,SentCount,IsSentDown = case when (ObjectiveWeightType=1 and SentWeight = 100) or (ObjectiveWeightType=0 and fweightover=0 and SentWeight = 100) or (ObjectiveWeightType=0 and fweightover=1 and ObjCount=SentCount and ObjCount>0) then '");
				myCommand.Append(HRResource.GetResource("是","009036040780"));
				myCommand.Append("' else '");
				myCommand.Append(HRResource.GetResource("否","009036040781"));
				myCommand.Append(@"' end, FSummary
				    FROM v_HR_ReportAppraisalInterviewTrack 
				    WHERE ");
				myCommand.Append(orgrangers );
				myCommand.Append(periodName );
				myCommand.Append(empOrgName );
				myCommand.Append(empName );
                myCommand.Append(objCount);
                myCommand.Append(sentCount);              
				myCommand.Append(isSend );
				
				DataTable queryTable = new DataTable("v_HR_ReportAppraisalInterviewTrack");
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand( myCommand.ToString(), Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted,out queryTable);
				
				// Slot 7 is a '|'-separated list of labels. The text before the first ';' of each
				// label becomes a new string column.
				if (sqlWhereStr[7] != "")//出现确认人时
				{
					string[] labelArr = sqlWhereStr[7].Split('|');
					ArrayList columnList = new ArrayList();
					string columnName = "";
					foreach(string str in labelArr)
					{
						columnName =str.Split(';')[0];
						DataColumn dc = new DataColumn(columnName,typeof(string));
						queryTable.Columns.Add(dc);
						columnList.Add(columnName);
					}
					int columnCount = labelArr.Length;
					int rowCount = queryTable.Rows.Count;
					string strSummary = "";
					string isSure = "";
					for(int i=0;i<rowCount;i++)
					{
						// A row without FSummary is marked unconfirmed in every added column.
						if(queryTable.Rows[i]["FSummary"] == System.DBNull.Value)
						{
							for(int j=0;j<columnCount;j++)
							{
								queryTable.Rows[i][columnList[j].ToString()] = HRResource.GetResource("未确认","009036041106");
							}
						}
						else
						{
							strSummary = queryTable.Rows[i]["FSummary"].ToString();
							XmlDocument xmlDoc = new XmlDocument();
							xmlDoc.LoadXml(strSummary);
							XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("Row");
							for(int j=0;j<columnCount;j++)
							{
								// The j-th Row element of FSummary is paired with the j-th label.
								// Its col with id 2 gives the value, and "1" means confirmed.
								isSure = xmlNodeList[j].SelectSingleNode("./col[@id='2']/value").InnerText;
								if(isSure == "1")
								{
									queryTable.Rows[i][columnList[j].ToString()] = HRResource.GetResource("已确认","009036041105");
								}
								else
								{
									queryTable.Rows[i][columnList[j].ToString()] = HRResource.GetResource("未确认","009036041106");
								}
							}
						}
					}
				}

				//添加放置datatable扩充列后的数据
				DataTable returnTable= new DataTable();
				//取出原来的表的源数据
				int initialcolumncount = queryTable.Columns.Count;
				DataColumn dynColumn= new DataColumn();
				for (int dyncount = 0; dyncount < initialcolumncount; dyncount++)
				{
					dynColumn = new DataColumn(queryTable.Columns[dyncount].ColumnName, queryTable.Columns[dyncount].DataType); 
					returnTable.Columns.Add(dynColumn);
				}
				//根据查询结果取出，初始没有的列内容。
				DataRow[] resultRow;
				// The combined filter and sort run in memory over the extended table. Only the
				// matching rows are copied, in sorted order, into a new table with the same
				// columns, so the grid binds to just those rows.
				resultRow = queryTable.Select(sqlWhere + monitorIsSure, sqlOrder );
				foreach (DataRow row in resultRow)
				{
					int dyntempcount = row.ItemArray.Length;
					object[] tempobject = new object[dyntempcount];
					for(int dynrowcount = 0; dynrowcount < dyntempcount; dynrowcount++)
					{
						tempobject[dynrowcount] = row[dynrowcount];
					}
					returnTable.Rows.Add(tempobject);
				}				
				return returnTable;
			}
			catch(Exception e)
			{
				// Any failure while building, querying or parsing FSummary lands here. Page_Load
				// then ends the request with this message.
				expMsg = e.Message;
				return null;
			}
			#endregion
		}
		/// <summary>
		/// 获取排序查询条件
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		private string GetSqlOrder(XmlDocument schemaContentDoc)
		{
			StringBuilder textBuilder = new StringBuilder("");

			XmlNodeList XmlItems = schemaContentDoc.SelectNodes("./Schema/Order/Field");

			for(int i=0; i<XmlItems.Count; i++)
			{
				if((XmlItems[i]!= null) && (XmlItems[i].NodeType == XmlNodeType.Element))
				{
					XmlElement itemElement;
					itemElement = (XmlElement)XmlItems[i];//强制类型转换
					if(i!=0) textBuilder.Append(",");
					textBuilder.Append(itemElement.GetAttribute("sysName") + " "  + itemElement.GetAttribute("sort") );
				}
			}
			
			return textBuilder.ToString();
		}
		/// <summary>
		/// 获取过滤查询条件
		/// </summary>
		/// <param name="schemaContentDoc"></param>
		/// <returns></returns>
		private string GetSqlWhere(XmlDocument schemaContentDoc)
		{
			StringBuilder textBuilder = new StringBuilder("");
            
			XmlNodeList XmlItems = schemaContentDoc.SelectNodes("./Schema/Where/Field");

			for(int i=0; i<XmlItems.Count; i++)
			{
				if((XmlItems[i]!= null) && (XmlItems[i].NodeType == XmlNodeType.Element))
				{
					XmlElement itemElement;
					itemElement = (XmlElement)XmlItems[i];//强制类型转换
					//针对字符类型要处理null的情况
					if (itemElement.GetAttribute("valueType").Trim().ToLower() == "string" ||(itemElement.GetAttribute("valueType").Trim().ToLower() == "text"))
					{
						if ((itemElement.GetAttribute("compare").Trim().ToLower() == "is not null") 
							|| (itemElement.GetAttribute("compare").Trim().ToLower() == "is null"))
						{
							textBuilder.Append("(");
						}
					}		
					textBuilder.Append(itemElement.GetAttribute("left"));  //函数
					textBuilder.Append("[" + itemElement.GetAttribute("sysName") + "] ");
					textBuilder.Append(itemElement.GetAttribute("compare") + " ");
					if (itemElement.GetAttribute("valueType").Trim().ToLower() == "string")
					{
						if (itemElement.GetAttribute("compare").Trim().ToLower() == "is not null")//肯定不为null
						{
							textBuilder.Append("and [" + itemElement.GetAttribute("sysName") + "] <> '') ");
						}
						if(itemElement.GetAttribute("compare").Trim().ToLower() == "is null")//肯定为null
						{
							textBuilder.Append("or [" + itemElement.GetAttribute("sysName") + "] = '') ");
						}
					}
					if (itemElement.GetAttribute("valueType").Trim().ToLower() == "text")
					{
						if (itemElement.GetAttribute("compare").Trim().ToLower() == "is not null")//肯定不为null
						{
							textBuilder.Append("and [" + itemElement.GetAttribute("sysName") + "] not like '') ");
						}
						if(itemElement.GetAttribute("compare").Trim().ToLower() == "is null")//肯定为null
						{
							textBuilder.Append("or [" + itemElement.GetAttribute("sysName") + "] like '') ");
						}
					}
					textBuilder.Append(itemElement.GetAttribute("value"));
					textBuilder.Append(itemElement.GetAttribute("right") + " ");  //函数
					textBuilder.Append(itemElement.GetAttribute("link") + " ");
				}
			}
			
			return textBuilder.ToString();
		}
		#endregion
        	


		#region Web 窗体设计器生成的代码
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
