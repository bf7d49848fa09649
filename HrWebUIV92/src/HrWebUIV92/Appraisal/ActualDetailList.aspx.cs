/*
 * Builds an appraisal completion-detail report and feeds it to the myLedger print grid. It can
 * also delete selected rows and redraw the report. Page_Load stores ExamType in ViewState, and
 * every later step reads it from there. Bind_HRPrint calls GetDataSource, which assembles the SQL
 * from the saved query scheme named by the Type request value, the '~'-separated advanced filter
 * and the user's permission ranges. ExamType "1" switches both the queried view and the permission
 * root. lbDelete_Click drops the rows and then reruns the same binding.
 */
namespace HrWebUIV92.Appraisal
{
	#region
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;
	using RS = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ActualDetail;
	#endregion

	public class ActualDetailList : KDBasePage
	{
		
		
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelected;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		
		#region page event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ActualDetailList));
            MyBanner1.text = HRResource.GetResource("业务完成数据明细报表", "009036040873");

			try
			{	
				//ExamType:0=股份个人报表,1=说法人个人统计表	
				this.ViewState["ExamType"] = Request.QueryString["ExamType"].ToString();
			}
			catch 
			{
				this.ViewState["ExamType"] = "0";
			}
			// Binding runs only on the first request. On postbacks the grid is refilled by
			// lbDelete_Click.
			if( !Page.IsPostBack ) 
			{
				this.Bind_HRPrint();
			}
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		private void Bind_HRPrint()
		{			
			HRPrint m_myLedger = this.myLedger;

			DataTable dt = new DataTable();
			string js="";
			try
			{
				dt = this.GetDataSource();
			}
			catch
			{
				// A failed query ends the response here with an alert that closes the window, so
				// the grid is never bound with an empty table.
				js="<script language='javaScript'>alert('"+HRResource.GetResource("数据已经损坏，不能浏览！", "009036040877")+"');window.close();</script>";
				Response.Write(js);
				Response.End();
			}

			m_myLedger.DataSource = dt;

			
			#region item and itemName

			string item="";
			string itemName = "";

			for (int i=0; i<dt.Columns.Count; i++)
			{
				item += dt.Columns[i].ColumnName;
				item +="|";

				// Widths are in the grid's units. Names longer than 5 characters get 100, and
				// shorter ones get 20 per character, so "Id" gets 40 and "EM_ID" gets 5×20 = 100.
				if (dt.Columns[i].ColumnName.Length>5)
				{
					itemName+="100";
				}
				else
				{
					itemName+=(dt.Columns[i].ColumnName.Length*20).ToString();
				}

				itemName +="|";
			}

			// Five matches the number of key view columns GetDataSource puts in front of a
			// non-empty scheme selection.
			m_myLedger.HideColsCount = 5;
			m_myLedger.ShowOrder = true; //显示序号
			m_myLedger.FixedCols = 10;//冻结列数
			m_myLedger.Tag = HRResource.GetResource("业务完成数据明细报表", "009036040873");
			// HeaderText keeps the trailing '|', while FieldText and ItemWidthText have it cut off
			// by Substring.
			m_myLedger.HeaderText = item;
			m_myLedger.FieldText =  item.Substring(0,item.Length-1);
			m_myLedger.ItemWidthText = itemName.Substring(0,itemName.Length-1);
			#endregion
		}

		/// <summary>
		/// 获取报表数据
		/// </summary>
		private DataTable GetDataSource()
		{
			#region get wherestring
			string str_Select;
			string str_Where;
			string str_Order;

			SchemaSession mySchemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);//返回指定ID的方案

			string oldstr_Select = mySchemaSession.SqlSelect;//查询出来的列
			if(oldstr_Select=="")
			{
				str_Select="*";
			}
			else
			{
				// When the scheme selects columns, the five key columns are always put first. An
				// empty selection falls back to "*" instead.
				str_Select=" V_Report_ActualDetail.Id, V_Report_ActualDetail.EM_ID,V_Report_ActualDetail.BusiTypeID,V_Report_ActualDetail.EmpName,V_Report_ActualDetail.PeriodName, ";
				str_Select +=oldstr_Select;
			}

			// "1 <> 2" is always true, so the appended AND clauses still have a WHERE to attach
			// to.
			str_Where =mySchemaSession.SqlWhere == "" ? "1 <> 2" : mySchemaSession.SqlWhere;
           
			str_Order= mySchemaSession.SqlOrder=="" ? " Order By V_Report_ActualDetail.BusiTypeID " : " Order By " +mySchemaSession.SqlOrder;
			  string sqlWhereAdvance = mySchemaSession.SqlWhereAdvance;
			#endregion
			//解析字符串
			ArrayList list = this.GetTablesBySelectItem(oldstr_Select);
			string innerTables = "";
			foreach(string table in list)
			{
				innerTables = innerTables + " LEFT JOIN " + table + " ON " + table + ".ID = AP_ActualDetail.ID ";
			}
			//计划完成时间
			string sqlWhereAdvanceTemp = sqlWhereAdvance;
			// Only slots 1, 3 and 5 of the advanced filter are read: period IDs, business-type IDs
			// and employee IDs. Each slot is a comma-separated list.
			string[] sqlWhereStr = sqlWhereAdvanceTemp.Split('~');;
			string ActualPeriodID = (sqlWhereStr[1]=="" ? "" : " And V_Report_ActualDetail.ActualPeriodID IN(" + QuoteIdList(sqlWhereStr[1]) + ") ");
			string BusiTypeID="";
			BusiTypeID = (sqlWhereStr[3]==""? "" : " and V_Report_ActualDetail.BusiTypeID in (" + QuoteIdList(sqlWhereStr[3])+ ")");
			string EM_ID = (sqlWhereStr[5]=="" ? "" :" And V_Report_ActualDetail.EM_ID IN(" + QuoteIdList(sqlWhereStr[5]) + ") ");

			#region Sql语句
			string myCommand = "Select  "+str_Select+
								" From V_Report_ActualDetail \r\n\t\t\t\t\tInner Join AP_ActualDetail On V_Report_ActualDetail.ID = AP_ActualDetail.ID  "+
								innerTables+
								" Where " +str_Where+ActualPeriodID+BusiTypeID+EM_ID
								+GetRangString()+
								str_Order;

			// The replacement runs after the whole command is built, so it also retargets the
			// permission clause from GetRangString. Both spellings are listed because Replace is
			// case-sensitive.
			if(this.ViewState["ExamType"].ToString() == "1")
			{
                myCommand = myCommand.Replace("V_Report_ActualDetail", "HR_V_AP_Report_ActualUnitDetail"); //控制HR_V_AP_Report_ActualUnitDetail 视图只输出说发人的考核明细
                myCommand = myCommand.Replace("v_Report_ActualDetail", "HR_V_AP_Report_ActualUnitDetail");
			}
                
			DataTable dt;
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(myCommand, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted,out dt);

			return dt;

			#endregion
		}

		/// <summary>
		/// Each comma-separated item is trimmed. Any surrounding quotes are stripped and their
		/// doubled quotes undone, and then the item is quoted again with its quotes doubled. For
		/// example, "a, 'x''y'" becomes "'a','x''y'", so IDs that are already quoted are not quoted
		/// twice.
		/// </summary>
		private static string QuoteIdList(string ids)
		{
			string[] parts = ids.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				string v = parts[i].Trim();
				if (v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'')
				{
					v = v.Substring(1, v.Length - 2).Replace("''", "'");
				}
				parts[i] = "'" + v.Replace("'", "''") + "'";
			}
			return string.Join(",", parts);
		}

		/// <summary>
		/// Returns the prefix before the first '.' of each select item, skipping empty prefixes,
		/// repeats and the three base views. The upper-case compare ignores case for the views, but
		/// the repeat check is case-sensitive.
		/// </summary>
		private ArrayList GetTablesBySelectItem(string items)
		{
			ArrayList tables = new ArrayList();
			string[] strItems = items.Split(',');
			foreach(string selectItem in strItems)
			{
				string[] nameParts = selectItem.Split('.');
				string strUpper = nameParts[0].ToUpper();
				if ((nameParts[0].Trim() != "") && (!tables.Contains(nameParts[0])) && (strUpper != "V_REPORT_ACTUALDETAIL") && (strUpper != "HR_V_AP_REPORT_ACTUALUNITDETAIL") && (strUpper != "AP_ACTUALDETAIL"))
				{
					tables.Add(nameParts[0]);
				}
			}
			return tables;
		}

        

		#region 获取权限
		/// <summary>
		/// 根据权限字符串获取范围方式
		/// </summary>
		/// <returns></returns>
		private string GetRangString()
		{
			return BuildCodeString(GetRanges());
		}
		/// <summary>
		/// 获取范围方式
		/// </summary>
		/// <returns></returns>
		private string[] GetRanges()
		{
			string[] ranger;
			// ExamType "0" reads permissions under one root ID, and any other value reads them
			// under the other.
			if (this.ViewState["ExamType"].ToString() == "0")
			{
				ranger=Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("E789063F-073F-4E0C-9DC2-7EC9C1B7F940"));
			}
			else
			{
				ranger=Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("6612619C-60C2-42B3-B3D3-CB325D61D927"));
			}
			return ranger;
		}

		/// <summary>
		/// 生成权限范围SQL查询语句组
		/// </summary>
		/// <param name="ranges"></param>
		/// <returns></returns>
		private string BuildCodeString(string[] ranges)
		{
			string orgrangers = "";
			for(int i=0; i<ranges.Length; i++)
			{
				if(i==0)
				{
					orgrangers = " AND (";
				}
				else
				{
					orgrangers += " OR ";
				}
				orgrangers = orgrangers + " ( V_Report_ActualDetail.UCode Like '" + ranges[i] + "%') ";
			}	
			if(orgrangers != "")
			{
				orgrangers += ") ";
			}
			else
			{
				orgrangers = " AND (1=2) ";
			}
			return orgrangers;
		}
		#endregion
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
			this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion

		private void lbDelete_Click(object sender, System.EventArgs e)
		{
			string selectedIds = hdSelected.Value;
			#region 删除行
			// hdSelected holds comma-separated row GUIDs. Each one is dropped separately before
			// the grid is rebuilt.
			foreach(string id in selectedIds.Split(','))
			{
				RS.Drop(new Guid(id));
			}
			#endregion

			Bind_HRPrint();

		}
	}
}
