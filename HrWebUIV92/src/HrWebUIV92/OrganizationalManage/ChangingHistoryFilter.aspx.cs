 /*
  * Filter dialog that builds a change-history query in SQL and returns it to the opener through
  * script. The Type query value chooses org-unit, employee or position history; it is checked,
  * stored in view state and decides which panel is visible. The lbRefresh postback calls the
  * matching builder. The builder assembles a SELECT from the text boxes and the two hidden date
  * fields, with single quotes doubled by EscapeSql. It then appends OR-ed LIKE prefix tests over
  * the user's permission range codes, or a condition that is never true when there are none.
  * WindowClose escapes the finished SQL into a script string literal.
  */
 using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;



namespace HrWebUIV92.OrganizationalManage
{
	///<summary>
	///功能描述：变动历史过滤条件界面代码-隐藏类.
	///创建时间： 2005-1-14
	///修改时间： 2005-2-24
	///</summary>
    public class ChangingHistoryFilter : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        protected System.Web.UI.WebControls.Panel panelFromEmployee;
        protected System.Web.UI.WebControls.Panel panelNoFromEmployee;

        protected System.Web.UI.WebControls.TextBox txtEventSource;

        protected System.Web.UI.WebControls.TextBox txtEmName;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtEvent;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.WebControls.TextBox txtPerson;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;


        /// ＜summary＞
		/// 页面类型
		/// ＜/summary＞
		protected int ChangingHistoryType
		{
			// The getter throws ArgumentNullException when no type was stored, for example on a
			// postback after the first load failed.
			get
			{
				if(this.ViewState["ChangingHistoryType"] != null)
					return (int)this.ViewState["ChangingHistoryType"];
					
				throw new ArgumentNullException();
			}
			set
			{
				// Any value other than the three recorder types is rejected, and Page_Load turns
				// that exception into an error redirect.
				if(value != OrgUnitRecoder.Recoder_Type && 
					value != EmployeeRecorder.Recoder_Type && 
					value != PositionRecorder.Recoder_Type	)
				{	
					throw new ArgumentException();
				}
				this.ViewState["ChangingHistoryType"] = value;
			}
		}

		/// <summary>
		/// 页面功能:初始化界面
		/// 开始时间:2005-01-16
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ChangingHistoryFilter));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				try
				{
					WebUtils.AssertExist(this.Request.QueryString["Type"],HRResource.GetResource("输入的参数Type不能为空!", "009019029421"));
					// int.Parse throws a FormatException on non-numeric input, which the catch
					// below also handles.
					this.ChangingHistoryType = int.Parse(this.Request.QueryString["Type"]);

					if(this.ChangingHistoryType == OrgUnitRecoder.Recoder_Type)
					{					
						panelFromEmployee.Visible = false;
						panelNoFromEmployee.Visible = true;
						
					}
					else if(this.ChangingHistoryType == EmployeeRecorder.Recoder_Type)
					{
						panelFromEmployee.Visible = true;
						panelNoFromEmployee.Visible = false;
					}
					else if(this.ChangingHistoryType == PositionRecorder.Recoder_Type)
					{
						panelFromEmployee.Visible = false;
						panelNoFromEmployee.Visible = true;
					}
				}
				catch (System.Exception exc)
				{
					string urlLong = this.Server.UrlEncode(HRResource.GetResource("输入的参数不正确！", "009019029422"));
                    string urlShort = exc.Message;
					// The message sent is the URL-encoded resource text and the raw exception
					// message joined by "~".
					string addressUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + urlLong + "~" + urlShort;
					Response.Redirect(addressUrl);
				}				
			}
		}
		

		#region Web 窗体设计器生成的代码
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
            lbRefresh.Click += new EventHandler(this.imgBtnSure_Click);
			Load	+= new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
		#endregion

		/// <summary>
		/// 页面功能:过滤条件设置
		/// 开始时间:2004-12-22
		/// 完成时间:2004-12-22
		/// </summary>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string sqlString = null;
			string permissionString = "";
            string permissionString2 = "";
			if(this.ChangingHistoryType == Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.OrgUnitRecoder.Recoder_Type)
			{
				// 如果类型是单位类型的话
				permissionString = "8E4941BA-0346-4BBE-BDD6-50AA6539311B";//组织单位历史记录查看权限

				// This column's code is matched against the range prefixes below.
				permissionString2 = "ORG_Unit.Code";//数据权限包含

				sqlString = this.GetOrgSql();				
			}
			else if(this.ChangingHistoryType == Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.EmployeeRecorder.Recoder_Type)
			{
				permissionString = "37FEF6C8-E846-4A06-8521-F8B7D537A8D1";//职员历史记录查看权限
				
				permissionString2 = "ORG_Position.Code";//数据权限包含

				sqlString = this.GetEmployeeSql();
			}
			else if(this.ChangingHistoryType == Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.PositionRecorder.Recoder_Type)
			{
				permissionString = "A3A13D3E-762A-4C0A-AFEE-AB71FEC8FC43";//职位历史记录查看权限
				
				permissionString2 = "ORG_Position.Code"; //数据权限包含
 
				sqlString = this.GetPositionSql();
			}
			else
			{
				string urlLong = this.Server.UrlEncode(HRResource.GetResource("输入的参数不正确！", "009019029422"));
                string urlShort = HRResource.GetResource("输入的参数不正确！", "009019029422");
				string addressUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + urlLong + "~" + urlShort;
				// Response.Redirect ends the response, so the permission lookup below does not run
				// with an empty id.
				Response.Redirect(addressUrl);
			}

			// These are the range codes the user holds for the chosen history permission.
			string[] codes = WebUtils.GetUserPermissionRanges(new Guid(permissionString));
            
			
			System.Text.StringBuilder whereStr = new System.Text.StringBuilder();
			// The codes {"01","0203"} give " AND (ORG_Unit.Code LIKE '01%' OR ORG_Unit.Code LIKE
			// '0203%')".
			for(int i = 0; i < codes.Length; i++)
			{
				if(i == 0)
				{
					whereStr.Append(" AND (");
				}

				whereStr.Append(permissionString2 + " LIKE '" + codes[i] + "%'");
				
				if(i == codes.Length-1)
					whereStr.Append(")");				
				else
					whereStr.Append(" OR ");				
			}
			
			// 如果没有任何权限范围
			if(whereStr.ToString().Length == 0)
			{
				// With no range codes the appended condition is never true, so the query returns
				// no rows instead of every row.
				whereStr.Append(" AND (1=2)");
			}

			// The permission condition is appended after whatever the builder returned.
			sqlString += whereStr.ToString();
			
			WindowClose(sqlString);
		}

		/// <summary>
		/// 页面功能:关闭窗口
		/// 开始时间:2005-01-16
		/// </summary>
		private void WindowClose(string sqlString)
		{				
			// Backslashes are doubled before quotes are escaped. The reverse order would double
			// the backslash just added in front of each quote. For example a"b\c becomes a\"b\\c.
			string scriptValue = sqlString == null ? null : sqlString.Replace("\\", "\\\\").Replace("\"", "\\\"");
			ltscript.Text = "m_dictReturn =\"" + scriptValue + "\";"
							   + "window.close();";			
		}

		/// <summary>
		/// 页面功能:得到组织历史记录查询条件的SQL
		/// 开始时间:2005-01-16
		/// </summary>
		private string GetOrgSql()
		{
			return GetSql("ORG_Unit", "ID", Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.OrgUnitRecoder.Recoder_Type);			
		}
		
		/// <summary>
		/// 页面功能:得到职员历史记录查询条件的SQL
		/// 开始时间:2005-01-16
		/// </summary>
		private string GetEmployeeSql()
		{
			// The LEFT JOIN keeps history rows whose position no longer matches an ORG_Position
			// row.
			string sqlTables = " select distinct HM_Em_positionhistory.EM_ID as ID,HM_Em_positionhistory.EmployeeName  As Name "
							+  "From HM_Em_positionhistory "
							+  "inner Join HM_Employees on HM_Em_positionhistory.EM_ID=HM_Employees.EM_ID "
							+  "LEFT JOIN ORG_Position ON HM_Em_positionhistory.PositionID = ORG_Position.ID";

			string sqlCondition = null;

			// The name and position conditions are joined with "and" when both are given.
			if(this.AssertExist(this.txtEmName.Text))
			{
				sqlCondition = "EmployeeName like '%" + this.EscapeSql(this.txtEmName.Text) + "%'";	
			}

			if(this.AssertExist(this.txtPositionName.Text))
			{
				// 如果同时输入两个过滤条件
				if(sqlCondition != null)
				{
					sqlCondition = sqlCondition + " and PositionName like '%" + this.EscapeSql(this.txtPositionName.Text.Trim()) + "%'";	
				}
				else
				{
					sqlCondition = "PositionName like '%" + this.EscapeSql(this.txtPositionName.Text.Trim()) + "%'";	
				}			
			}

			// 如果sqlWhere不为null,则表示加过过滤条件,也就是要用where语句
			if(sqlCondition != null)
			{
				return sqlTables + " where " + sqlCondition;
			}
			
			return sqlTables;			
			
		}

		/// <summary>
		/// 页面功能:得到职位历史记录查询条件的SQL
		/// 开始时间:2005-01-16
		/// </summary>
		private string GetPositionSql()
		{
			return GetSql("ORG_Position", "ID", Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.PositionRecorder.Recoder_Type);
		}

		/// <summary>
		/// 页面功能:根据参数生成SQL语句
		/// 开始时间:2005-01-16
		/// </summary>
		private string GetSql(string tabeName , string idString , int type)
		{
			string recordTableName = "ORG_Record_Info";
			string userTableName = "HRMS_Users";
		
			ArrayList whereClauses = new ArrayList(10);

			// type is an int, so it is concatenated without quotes.
			whereClauses.Add(recordTableName + ".Type = "+ type);
				
			//两个表的关联条件
			whereClauses.Add(tabeName+"."+ idString + " = " + recordTableName +".SourceID");

			// 按事件源过滤
			if (this.AssertExist(this.txtEventSource.Text))
			{					
				whereClauses.Add(recordTableName + ".SourceName like '%" + this.EscapeSql(this.txtEventSource.Text.Trim()) + "%'");					
			}

			// 类型为3或按操作员过滤时与HRMS_Users表进行关联
			if(type == 3 || this.AssertExist(this.txtPerson.Text))
			{
				// HRMS_Users is always in the FROM list. When this condition is not added, the
				// user table stays unjoined, and DISTINCT collapses the repeated rows.
				whereClauses.Add(recordTableName + ".Operator = " + userTableName + ".ID");
			}

			// 按操作员名称过滤
			if (this.AssertExist(this.txtPerson.Text))
			{					
				// The operator filter is an exact match on Account, not a LIKE.
				whereClauses.Add(userTableName + ".Account = '" + this.EscapeSql(this.txtPerson.Text.Trim()) + "'");					
			}
			
			// 按日期过滤
			if(this.AssertExist(this.hdDate.Value))
			{
				// The date bounds are compared as quoted strings taken from the hidden fields, and
				// both bounds are inclusive.
				whereClauses.Add(recordTableName + ".CreateDate >= '" + this.EscapeSql(this.hdDate.Value) + "'");
			}
			
			// 按日期过滤
			if(this.AssertExist(this.hdDate1.Value))
			{
				whereClauses.Add(recordTableName + ".CreateDate <= '" + this.EscapeSql(this.hdDate1.Value) + "'");
			}
			
			// The tables are listed comma-separated, and they are joined only through the where
			// clauses built above.
			string sqlString = "   select distinct " 
							+ tabeName + "."+ idString+" as ID," 
							+ tabeName +".Name as  Name  from " 
							+ recordTableName + "," +
								userTableName + "," +
							    tabeName +
						" where " + this.GenerateWhereClause(whereClauses);
				
			return sqlString;
		}

		/// <summary>
		/// 页面功能:生成SQL语句中的where字句
		/// 开始时间:2005-01-16
		/// </summary>
		private string GenerateWhereClause(System.Collections.ArrayList whereClauses)
		{
			System.Text.StringBuilder sbWhereClause = new System.Text.StringBuilder();
			string endString = " and ";
			foreach (string clause in whereClauses)
			{
				sbWhereClause.Append(clause);
				sbWhereClause.Append(endString);
			}
							
			// The final " and " is cut off. GetSql always passes at least two clauses, so the
			// computed length is never negative.
			return sbWhereClause.ToString(0, sbWhereClause.Length - endString.Length);
		}

		/// <summary>
		/// 页面功能:判断字符串是否为null或empty
		/// 开始时间:2005-01-16
		/// </summary>
		private bool AssertExist(string param)
		{
            // A string that is only whitespace counts as absent.
            if (param != null && param.Trim() != String.Empty)
                return true;
			
			return false;
		}

		/// <summary>
		/// 页面功能:转义SQL字符串中的单引号
		/// </summary>
		private string EscapeSql(string param)
		{
			if (param == null)
				return param;

			// Single quotes are doubled for SQL literals, so O'Neil becomes O''Neil.
			return param.Replace("'", "''");
		}
	}
}
