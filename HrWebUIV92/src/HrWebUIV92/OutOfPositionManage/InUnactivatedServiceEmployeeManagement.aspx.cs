/*
 * Queries out-of-position employee records and renders them as script data for a client-side grid.
 * On every request Page_Load sets the banner, emits the user's default query schema as a script
 * variable and records in view state which human services use workflow. On the first request it
 * also stores the user's data-range codes, builds the result table and turns it into title,
 * column, alignment and row strings for the page. GetDataSource rewrites the schema SQL held in
 * session, adding fixed columns, joins and a WHERE part from GetAdvanceSql, which also confines
 * rows to the range codes. A query that returns nothing or fails makes the page show an alert and
 * close the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Human;
using Kingdee.HR.Base;

using HRMSUIV92.UserControls;

namespace HrWebUIV92.OutOfPositionManage
{
	/// <summary>
	/// 不在职职员管理
	/// </summary>
	public class InUnactivatedServiceEmployeeManagement : KDBasePage
	{

		protected framebase MyBanner1;
		#region FORNTPAGE数据模型

		/// <summary>
		/// 记录行数
		/// </summary>
		protected int m_rows = 0;

		/// <summary>
		/// 记录列数
		/// </summary>
		protected int m_cols = 0;

		/// <summary>
		/// 报表头信息
		/// </summary>
		protected string m_title = "";

		/// <summary>
		/// Javascript初始化信息
		/// </summary>
		protected string m_javascript = "";

		protected string m_vbscript = "";

		/// <summary>
		/// 数据源
		/// </summary>
		private DataTable m_dtSource;

		/// <summary>
		/// 报表列表设置
		/// </summary>
		protected string m_alignSet = "";

		/// <summary>
		/// ltscript receives the alert-and-close script when no rows come back; ltblob receives the
		/// default schema as a script variable.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal ltblob;


		#region 权限范围标志
		/// <summary>
		/// 范围控制标志
		/// True:有范围控制
		/// False:无范围控制
		/// </summary>
		protected string RangesCode
		{
			get
			{
				// Returns an empty string until Page_Load stores the comma-joined permission codes
				// on the first request; after that the value survives postbacks through view
				// state.
				if(this.ViewState["RangesCode"] != null)
				{
					return this.ViewState["RangesCode"].ToString();
				}	
				else
				{
					return string.Empty;
				}
			}
			set
			{
				this.ViewState["RangesCode"] = value;
			}
		}
		#endregion

		#region  方案内容变量
		/// <summary>
		/// Filled by GetDataSource from the parsed session schema: the raw SQL, plus the
		/// advanced-condition and statistics nodes that GetAdvanceSql reads.
		/// </summary>
		private System.Xml.XmlDocument m_schemaContent = null;
		private string m_sql = "";
		private XmlNode m_advance = null; // 高级条件部分
		private XmlNode m_statMode = null; // 统计方式部分
		#endregion

		#endregion

		#region IsInWorkFlow 是否是入职工作流,在切换单位时需要判断
		protected bool IsInWorkFlow
		{
			get
			{
				// A missing or empty view state entry reads as false. A stored bool round-trips
				// through ToString as True or False, which bool.Parse accepts.
				if(this.ViewState["IsInWorkFlow"]!= null && this.ViewState["IsInWorkFlow"].ToString() != string.Empty)
					return bool.Parse(this.ViewState["IsInWorkFlow"].ToString());
				else
					return false;
			}
			set{this.ViewState["IsInWorkFlow"] = value;}
		}
		#endregion

		#region IsInBoth 是否是入职直接操作也可以调岗,在切换单位时需要判断
		protected bool IsInBoth
		{
			get
			{
				if(this.ViewState["IsInBoth"]!= null && this.ViewState["IsInBoth"].ToString() != string.Empty)
					return bool.Parse(this.ViewState["IsInBoth"].ToString());
				else
					return false;
			}
			set{this.ViewState["IsInBoth"] = value;}
		}
		#endregion

		#region IsInResignationWorkflow 是否离职工作流,在切换单位时需要判断
		protected bool IsInResignationWorkflow
		{
			get
			{
				if(this.ViewState["IsInResignationWorkflow"]!= null && this.ViewState["IsInResignationWorkflow"].ToString() != string.Empty)
					return bool.Parse(this.ViewState["IsInResignationWorkflow"].ToString());
				else
					return false;
			}
			set{this.ViewState["IsInResignationWorkflow"] = value;}
		}
		#endregion

		#region IsInRetireWorkflow 是否退休工作流,在切换单位时需要判断
		protected bool IsInRetireWorkflow
		{
			get
			{
				if(this.ViewState["IsInRetireWorkflow"]!= null && this.ViewState["IsInRetireWorkflow"].ToString() != string.Empty)
					return bool.Parse(this.ViewState["IsInRetireWorkflow"].ToString());
				else
					return false;
			}
			set{this.ViewState["IsInRetireWorkflow"] = value;}
		}
		#endregion

		#region IsInFireWorkflow 是否辞退工作流,在切换单位时需要判断
		protected bool IsInFireWorkflow
		{
			get
			{
				if(this.ViewState["IsInFireWorkflow"]!= null && this.ViewState["IsInFireWorkflow"].ToString() != string.Empty)
					return bool.Parse(this.ViewState["IsInFireWorkflow"].ToString());
				else
					return false;
			}
			set{this.ViewState["IsInFireWorkflow"] = value;}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{

			PrepareResources(typeof(InUnactivatedServiceEmployeeManagement));
            MyBanner1.text = HRResource.GetResource("不在职职员管理", "009019029306");
            string strUserName = System.Web.HttpContext.Current.User.Identity.Name; // 取系统当前登录用户
            User objUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strUserName);
            #region 加载默认方案
            // The default schema is looked up by the owner's ID and this page's full type name, so
            // a schema saved under any other type name is not found.
            string strUserID = objUser.Owner.ID.ToString();
            LedgerSetup ls = new LedgerSetup();
            string strSchemaContent = ls.GetDefaultSchema(strUserID,typeof(InUnactivatedServiceEmployeeManagement).ToString());
            // Exposes the schema text to client script as the variable blobString.
            ltblob.Text = " var blobString = \"" + strSchemaContent + "\";";
            #endregion

            #region 加载入离职工作
            // This block runs on every request, postbacks included. Each recognized service ID
            // sets its flag only when IsUseWorkflow equals 1; for the first ID, a value of 2 sets
            // IsInBoth instead. IDs are compared in upper case, and flags are only ever set to
            // true here, never cleared.
            ServiceCollection strCol = ServiceFactory.Instance.GetHumanServices();
            foreach(Service obj in strCol)
            {
                switch(obj.ID.ToString().ToUpper())
                {
                    case "F2441AB5-E15E-4E2C-844C-FC2E7E28AAAD":
                        if (obj.IsUseWorkflow == 1)
                        {
                            IsInWorkFlow = true;
                        }
                        if (obj.IsUseWorkflow == 2)
                        {
                            IsInBoth = true;
                        }
                        break;
                    case "01BE7EE3-81FA-4542-BB1C-82C2477F428C":
                        if (obj.IsUseWorkflow == 1)
                        {
                            IsInRetireWorkflow = true;
                        }
                        break;
                    case "859816B9-5CB7-4B6D-9D06-63E61AF0F06D":
                        if (obj.IsUseWorkflow == 1)
                        {
                            IsInResignationWorkflow = true;
                        }
                        break;
                    case "E0C8A753-D8E6-4224-AF80-9751D09A2120":
                        if (obj.IsUseWorkflow == 1)
                        {
                            IsInFireWorkflow = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            #endregion


			/*------------------------- 初始化数据源 ------------------*/
			/*--------------------------------------------------------*/
			if(!IsPostBack)
			{
				#region 读取数据范围权限
				// The permission codes for the fixed ID are joined with commas, e.g. {"01","0203"}
				// gives "01,0203". An empty array leaves RangesCode empty.
				string[] row = WebUtils.GetPermissionCode(new Guid("36428A67-FB66-418D-8BC4-69BBC3DF0A63"));
				string strNewRow = string.Empty;
				foreach(string strTmp in row)
				{
					if(strNewRow != string.Empty)
					{
						strNewRow += ",";
					}
					strNewRow += strTmp;
				}
				this.RangesCode = strNewRow;
				#endregion


				#region 主操作
				// The model fields are set only for a non-empty table. Otherwise, including when
				// the query failed and returned null, the client gets an alert and the window
				// closes.
				m_dtSource = GetDataSource();
				if(m_dtSource!=null && m_dtSource.Rows.Count>0 )
				{
					#region Javascript初始化值
					m_title = GetTitleRow(m_dtSource);			// The title string.
					// Both counts are one larger than the table itself: columns add one for the
					// leading sequence column, and rows likewise count one more than the data
					// rows.
					m_cols = m_dtSource.Columns.Count+1;		// The number of columns.
					m_alignSet = GetColAlignString(m_dtSource);	// Data Align Set.
					m_rows = m_dtSource.Rows.Count+1;			// The number of rows.
					m_javascript = GetJavascriptStringData(m_dtSource); // Javascript class init string.
					#endregion
				}
				else
				{
					ltscript.Text  = "alert('"+HRResource.GetResource("没有符合要求的结果，请重新查询！", "009019029286")+"'); " +
						             "window.close();";
				}
				#endregion
			}
		}
		#region 辅助函数



		#region FrontPage数据模型
		/// <summary>
		/// 根据查询后的DataSource设定数据生成Javascript代码
		/// </summary>
		/// <param name="dt">查询后得到的DataSource</param>
		/// <returns>生成的Javascript代码</returns>
		private string GetJavascriptStringData(DataTable dt )
		{
			// Each row i emits two statements; for i = 0 they are document.dict.rowdata[0] =
			// '1|<cells>'; and document.dict.rowid[0] = 0;. The sequence number is 1-based while
			// the index is 0-based. The cell text is JavaScript-string-encoded, so quotes and
			// backslashes cannot end the single-quoted literal early.
			StringBuilder strBuilder = new StringBuilder();
			for(int i = 0 ; i < dt.Rows.Count ; i++)
			{
				strBuilder.Append("document.dict.rowdata["+i.ToString()+"] = '");
				// The first columns.
				strBuilder.Append((i+1).ToString() + "|");
				strBuilder.Append( HttpUtility.JavaScriptStringEncode(GetRowData(i)));
				strBuilder.Append("';");
				strBuilder.Append("\n");
				strBuilder.Append("document.dict.rowid["+i.ToString()+"] = "+i.ToString()+";");
				strBuilder.Append("\n");
			}
			return strBuilder.ToString();
		}
		/// <summary>
		/// 对于每一列的单元格Set它们在对应DataSource中应该采用的Align属性
		/// </summary>
		/// <param name="dt">数据源</param>
		/// <returns>生成的代码</returns>
		private string GetColAlignString(DataTable dt )
		{
			StringBuilder strBuilder = new StringBuilder();
			// The loop runs from 1 to Count+1 inclusive, one line per column including the
			// sequence column. With 3 data columns it emits .col(1) through .col(4), all centered.
			for(int i = 1; i <= dt.Columns.Count+1 ; i++)
			{
				strBuilder.Append(".col("+i.ToString()+").Align = E_LDG_AlignCenter");
				strBuilder.Append("\n");
			}
			return strBuilder.ToString();
		}
		/// <summary>
		/// 根据row得到js初始化值
		/// </summary>
		/// <param name="row">数据行</param>
		/// <returns>js初始化值</returns>
		private string GetRowData(DataRow row)
		{
			string strRow = "";
			for(int i = row.Table.Columns.Count,j=0;j<i;j++)
			{
				strRow +=  ConvertData(row[j]);
			}
			return strRow ;
		}
		/// <summary>
		/// 根据nRow得到js初始化值
		/// </summary>
		/// <param name="nRow">数据行下标</param>
		/// <returns>js初始化值</returns>
		private string GetRowData(int nRow)
		{
			string strRow = "";
			// Reads from m_dtSource, so it must run after Page_Load has assigned that field. Cells
			// are joined by the '|' that ConvertData appends, e.g. "A|B|".
			for(int i = m_dtSource.Columns.Count,j=0;j<i;j++)
			{
				strRow += ConvertData(m_dtSource.Rows[nRow][j]);
			}
			return strRow;
		}
		/// <summary>
		/// 转化值
		/// </summary>
		/// <param name="fieldData"></param>
		/// <returns></returns>
		private string ConvertData(object fieldData)
		{
			string strFieldValue = "";
			string strBool = "";
			#region 转换数据
			// The switch keys on the runtime type name. Dates use the short date pattern of the
			// current culture, and booleans become the localized yes and no words. Everything
			// else, DBNull included, becomes trimmed text with CR and LF removed, so each row
			// stays on one script line.
			switch( fieldData.GetType().ToString() )
			{
				case "System.DateTime" :
					strFieldValue = ((DateTime)fieldData).ToShortDateString();
					break;
				case "System.Boolean":
					strBool = fieldData.ToString().Trim().ToLower();
					if ( strBool == "true" )
					{
						strFieldValue = HRResource.GetResource("是", "009019027833");
						break;
					}
					else if ( strBool == "false" )
					{
						strFieldValue = HRResource.GetResource("否", "009019027834");
						break;
					}
					break;
				default :
					strBool = fieldData.ToString().Trim();
					if(strBool.IndexOf("\n") !=-1)
					{
						strBool = strBool.Replace("\n","");
					}
					if(strBool.IndexOf("\r") !=-1)
					{
						strBool = strBool.Replace("\r","");
					}
					strFieldValue =strBool;
					break;
			}
			#endregion
			// Every value, even an empty one, ends with '|', so cell positions stay aligned with
			// the title columns.
			strFieldValue += "|";

			return strFieldValue;
		}
		/// <summary>
		/// 得到标题栏目
		/// </summary>
		/// <param name="dt">数据源</param>
		/// <returns>标题字符串</returns>
		private string GetTitleRow(DataTable dt)
		{
			string title = "";
			// The title starts with the localized sequence caption, then every column name, each
			// followed by '|'. For example, columns Name and Dept give "<caption>|Name|Dept|".
			title = title + HRResource.GetResource("序号", "009019029283") + "|";
			for(int i = 0 ; i < dt.Columns.Count ; i++)
			{
				title += dt.Columns[i].ColumnName;
				title += "|";
			}
			return title ;
		}
		#endregion
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private string EscapeSql(string value)
		{
			// Doubling single quotes keeps a value inside its SQL string literal, e.g. it's
			// becomes it''s.
			return value.Replace("'", "''");
		}
		/// <summary>
		/// 生成分类汇总表 SQL语句
		/// </summary>
		/// <returns></returns>
		private string GetAdvanceSql(XmlNode advanceNode,XmlNode statNode)
		{
			StringBuilder strAdvanceSql = new StringBuilder();

			#region 统计方式的控制
			// The statistics text and the advanced text are joined with '~' and split, so each
			// field sits at a fixed position. Position 1 is the name fragment, 2 the
			// comma-separated type IDs and 4 the reason IDs. Positions 6 and 7 are the
			// organization flag and unit codes, 9 and 10 the relation-unit flag and name, and 11
			// and 12 the date bounds. A '~' inside the statistics text shifts every position, and
			// fewer than 13 parts throws IndexOutOfRangeException.
			string strStatName = statNode.InnerText + "~" + advanceNode.InnerText;
			string[] StatNameArray;
			StatNameArray = strStatName.Split('~');

			// Every result starts with this status condition, and each later part is appended with
			// AND.
			strAdvanceSql.Append(@"( HR_V_OutOfPosition_Relation.Status = 4)");
			if(StatNameArray[1].Trim() != string.Empty)
			{
				strAdvanceSql.Append(" And HR_V_OutOfPosition_Relation.Name LIKE '%"+EscapeSql(StatNameArray[1].Trim())+"%' ");
			}
			// 不在职类型
			if(StatNameArray[2].Trim() != string.Empty)
			{
				// A list such as a,b is escaped and becomes 'a','b' inside the IN clause.
				string strTmp = EscapeSql(StatNameArray[2].Trim()).Replace(",","','");
				strAdvanceSql.Append(" And WBIT.id in ('"+strTmp+"') ");
			}
			// 不在职原因
			if(StatNameArray[4].Trim() != string.Empty)
			{
				string strTmp = EscapeSql(StatNameArray[4].Trim()).Replace(",","','");
				strAdvanceSql.Append(" And HECI.id in ('"+strTmp+"')");
			}
			// 组织架构：实现组织层次关系（单位）

			if(StatNameArray[6].ToLower().Trim() == "true")
			{
				string[] strSqlUnitArea= StatNameArray[7].Trim().Split(',');
				for (int i = 0;i<strSqlUnitArea.Length; i++)
				{
					if (i== 0)
					{
						strAdvanceSql.Append(" AND (HM_EM_OutOfPositionManageUnit.UnitCode like '"+EscapeSql(strSqlUnitArea[i].Trim())+"%'");
					}
					else
					{
						strAdvanceSql.Append(" OR HM_EM_OutOfPositionManageUnit.UnitCode like '"+EscapeSql(strSqlUnitArea[i].Trim())+"%'");
					}
				}
				strAdvanceSql.Append(") ");
			}
			else if(StatNameArray[9].ToLower().Trim() == "true")
			{
				// 组织关系单位
				strAdvanceSql.Append(" And WBI.UnitName like '%"+EscapeSql(StatNameArray[10].Trim())+"%' ");
			}
			// Both dates give BETWEEN, only the end date gives <=, and only the start date gives
			// >=. When neither is set, no date condition is added.
			if (StatNameArray[11].Trim() != "" && StatNameArray[12].Trim() != "")
			{
				strAdvanceSql.Append(" AND WBI.InUnActivatedServiceDate BETWEEN  '"+EscapeSql(StatNameArray[11].Trim()) + "' AND '" + EscapeSql(StatNameArray[12].Trim())+"'");
			}
			else if(StatNameArray[11].Trim() == "" && StatNameArray[12].Trim() !="")
			{
				strAdvanceSql.Append(" AND WBI.InUnActivatedServiceDate <=  '" + EscapeSql(StatNameArray[12].Trim()) + "'");
			}
			else if(StatNameArray[11].Trim() != "" && StatNameArray[12].Trim() =="")
			{
				strAdvanceSql.Append(" AND WBI.InUnActivatedServiceDate >=  '" + EscapeSql(StatNameArray[11].Trim()) + "'");
			}
			// The codes from RangesCode are always added as a second prefix group. An empty
			// RangesCode splits into one empty code and yields like '%'.
			string[] unitArea = RangesCode.Split(',');
			for (int i = 0;i<unitArea.Length; i++)
			{
				if (i== 0)
				{
					strAdvanceSql.Append(" AND (HM_EM_OutOfPositionManageUnit.UnitCode like '"+EscapeSql(unitArea[i].Trim())+"%'");
				}
				else
				{
					strAdvanceSql.Append(" OR HM_EM_OutOfPositionManageUnit.UnitCode like '"+EscapeSql(unitArea[i].Trim())+"%'");
				}
			}
			strAdvanceSql.Append(") ");
			#endregion
			return strAdvanceSql.ToString();
		}

        private DataTable GetDataSource()
        {
            DataTable dt = null;

            // The schema is read from session under the Type request value, so a schema must
            // already have been stored there for this type.
            m_schemaContent = SchemaSessionFactory.Instance.GetSchemaContentFromSession(Request["Type"]);
            SchemaContentParser parser = new SchemaContentParser(m_schemaContent, true);
            m_sql = parser.Sql;
            m_advance = parser.Advance;
            m_statMode = parser.StatMode;

            // Both checks are case-sensitive and find the first occurrence anywhere in the text,
            // so the SQL is expected to use upper-case WHERE and ORDER.
            bool bfind = (m_sql.IndexOf("WHERE") == -1) ? false : true;
            bool order = (m_sql.IndexOf("ORDER") == -1) ? false : true;
            string insertSql = string.Format(@"HR_V_OutOfPosition_Relation.EM_ID,
                                        HR_V_OutOfPosition_Relation.CompanyCode,
                                        HR_V_OutOfPosition_Relation.DepartmentCode,
                                        HR_V_OutOfPosition_Relation.CompanyOrderCode,
                                        HR_V_OutOfPosition_Relation.DepartmentOrderCode,
                                        HR_V_OutOfPosition_Relation.PositionCode,
                                        HR_V_OutOfPosition_Relation.IsPrimary,
                                        HR_V_OutOfPosition_Relation.PositionName as '{0}',", HRResource.GetResource("原所在职位", "009019056043"));
            // Adding 7 to the position of SELECT puts the extra columns right after "SELECT " and
            // before the existing list. The inserted text ends in a comma, so SELECT a FROM t
            // becomes SELECT <extra columns>,a FROM t.
            string newSelectSql = m_sql.Insert(m_sql.IndexOf("SELECT") + 7, insertSql);

            string joinSql = " INNER join HM_EM_OutOfPositionManageUnit ON HR_V_OutOfPosition_Relation.EM_ID = HM_EM_OutOfPositionManageUnit.EM_ID "
                             + " AND HM_EM_OutOfPositionManageUnit.IsCurStatus = 1\n";
            joinSql += " INNER join Wf_biz_InUnActivatedServiceInfo WBI On WBI.ID = HM_EM_OutOfPositionManageUnit.ProcessID\n";
            joinSql += " LEFT join HM_EM_Code_InUnActServReason HECI On HECI.ID = WBI.InUnActivatedServiceReason\n";
            joinSql += " LEFT join Wf_biz_InUnActivatedServiceType WBIT On WBIT.ID = WBI.InUnActivatedServiceType\n";
            joinSql += " LEFT JOIN ORG_UNIT OU ON OU.ID = HM_EM_OutOfPositionManageUnit.UNITID \n";
            // The statistics view is joined only when the SQL does not already join it. The join
            // is LEFT when the SQL contains LEFT anywhere and INNER otherwise.
            if (m_sql.ToUpper().IndexOf("JOIN V_REPORT_STATINFO") == -1)
            {
                string strTmp = "";
                if (m_sql.IndexOf("LEFT") == -1)
                {
                    strTmp += @" INNER JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = HR_V_OutOfPosition_Relation.EM_ID";
                }
                else
                {
                    strTmp += @" LEFT JOIN v_Report_StatInfo ON v_Report_StatInfo.EM_ID = HR_V_OutOfPosition_Relation.EM_ID";
                }
                strTmp += "\n";
                joinSql += strTmp;
            }
            // The joins must come before the WHERE clause, so they are inserted before WHERE when
            // present, otherwise before ORDER, otherwise at the end.
            if (!bfind)
            {
                if (!order)
                {
                    newSelectSql = newSelectSql.Insert(newSelectSql.Length, joinSql);
                }
                else
                {
                    newSelectSql = newSelectSql.Insert(newSelectSql.IndexOf("ORDER"), joinSql);
                }
            }
            else
            {
                newSelectSql = newSelectSql.Insert(newSelectSql.IndexOf("WHERE"), joinSql);
            }

            string strWhere = GetAdvanceSql(m_advance, m_statMode);

            if (strWhere == string.Empty)
            {
                return null;
            }

            // Excludes every employee that has a record with IsValidStatus = 0 in any of the three
            // workflow tables.
            string strWorkFlow = @" AND ( HR_V_OutOfPosition_Relation.EM_ID NOT IN  
							(SELECT EM_ID FROM Wf_biz_DimissionInfo WHERE IsValidStatus = 0
							UNION 
							SELECT EM_ID FROM wf_biz_fireinfo  WHERE IsValidStatus = 0
							UNION 
							SELECT EM_ID FROM wf_biz_retireinfo WHERE IsValidStatus = 0)
							) ";

            // The conditions start a new WHERE if the SQL had none, or extend the existing one
            // with AND. Either way they go before ORDER so the ordering stays last. ORDER is
            // searched again here because the joins were just inserted ahead of it.
            if (!bfind)
            {
                strWhere = " WHERE " + strWhere;
            }
            else
            {
                strWhere = " AND " + strWhere;
            }
            strWhere += strWorkFlow;
            strWhere += "\n";

            if (!order)
            {
                newSelectSql = newSelectSql.Insert(newSelectSql.Length, strWhere);
            }
            else
            {
                newSelectSql = newSelectSql.Insert(newSelectSql.IndexOf("ORDER"), strWhere);
            }
            // Any query error is swallowed and returns null, which Page_Load handles the same way
            // as an empty result.
            try
            {
                DbUtils.RunSelectCommand(newSelectSql, out dt);
                return dt;
            }
            catch
            {
                return null;
            }
        }


		#endregion
		#region Web 窗体设计器生成的代码


		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// base.OnInit runs only after the Load handler has been wired.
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
