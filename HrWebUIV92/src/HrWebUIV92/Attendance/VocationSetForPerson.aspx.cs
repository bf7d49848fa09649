/*
 * Shows one employee's leave quotas per period in a grid that raises GetDataSource whenever it
 * binds. The handler runs GetSqlString's query, which joins the quota rows with their period and
 * leave type. The built SQL is cached in ViewState, so later binds on postbacks reuse the same
 * filter; the refresh link clears the cache so the filter is rebuilt. The filter comes from, in
 * order: the hidden condition field, then BeginDate and EndDate in the query string, then the last
 * twelve months.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.Attendance
{
	public class VocationSetForPerson : Kingdee.HR.Base.KDBasePage
	{
		protected string EM_ID = "";
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden emp_id;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected string sqlWhere;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region properties

		/// <summary>
		/// Null until GetSqlString first runs; kept in ViewState so it survives postbacks.
		/// </summary>
		protected string SqlString
		{
			get
			{
				return (string)this.ViewState["SqlString"];
			}
			set
			{
				this.ViewState["SqlString"] = value;
			}
		}

		#endregion
		
		/// <summary>
		/// Columns 1 to 5 are renamed and column 0 is left as defined, so the grid must have at
		/// least six columns.
		/// </summary>
		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("假期期间","009019033197");
			dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请假类别","009019033113");
			dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("额定时间","009019033198");
			dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已请时间","009019033199");
			dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("剩余时间","009019033200");
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(VocationSetForPerson));
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource( "我的假期列表","009019033196");
	
			ltscript.Text="";
			if (!IsPostBack )
			{
				// Set only on first load; on later postbacks emp_id keeps its posted value, which
				// the default branch of GetSqlString reads.
				EM_ID = Request.QueryString["EM_ID"];
				emp_id.Value = EM_ID;
				if (!IsPostBack) 
				{
					InitialGrid();
					dgItemList.DataBind();
				}
			}
		}

		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			// Clearing the cache forces GetSqlString to rebuild from the current condition value
			// during this bind.
			SqlString = null;
			dgItemList.DataBind();
		}

		private static string EscapeSql(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// Returns the cached SQL when present; otherwise builds it, stores it in SqlString and
		/// returns it.
		/// </summary>
		private string GetSqlString()
		{
			if (SqlString != null)
				return SqlString;
			
			string sqlWhere = "";

			if ((condition.Value != null) && (condition.Value != string.Empty))
			{
				string AllCondition = condition.Value;
				string[] sarray = AllCondition.Split(',');
				// Only parts 0, 1 and 3 of condition are read; a value with fewer than four parts
				// throws.
				string BeginDate = EscapeSql(sarray[0]);    //开始日期
				string EndDate = EscapeSql(sarray[1]);      //结束日期
				string sDateWhere1 = "";

				// Overlap test: a quota period is kept when it starts on or before End and ends on
				// or after Begin. With only one bound, just that side is tested; with neither,
				// only EM_ID filters.
				if((BeginDate != "")&&(EndDate != ""))      //开始日期、结束日期都不为空
					sDateWhere1 = sDateWhere1 + " AND (a.BeginDate <= '" + EndDate
					+ "') AND (a.EndDate >= '" + BeginDate + "')";
				else if((BeginDate != "")&&(EndDate == ""))
					sDateWhere1 = sDateWhere1 + " AND a.EndDate >= '" + BeginDate +"'";
				else if((BeginDate == "")&&(EndDate != ""))
					sDateWhere1 = sDateWhere1 + " AND a.BeginDate <= '" + EndDate +"'";

				sqlWhere = " a.EM_ID = '"+EscapeSql(sarray[3])+"' " +
					sDateWhere1;
				
			}
			else
			{
				// This branch takes the employee from the EM_ID query string rather than from
				// emp_id.
				if (((Request.QueryString["BeginDate"]!=null)&&(Request.QueryString["BeginDate"]!= string.Empty)) || ((Request.QueryString["EndDate"]!=null)&&(Request.QueryString["EndDate"] != string.Empty))) 
				{ 
					string BeginDate = "";
					if ((Request.QueryString["BeginDate"]!=null)&&(Request.QueryString["BeginDate"]!= string.Empty))
						BeginDate = EscapeSql(Request.QueryString["BeginDate"]);  //开始日期

					string EndDate = "";
					if ((Request.QueryString["EndDate"]!=null)&&(Request.QueryString["EndDate"] != string.Empty)) 
						EndDate = EscapeSql(Request.QueryString["EndDate"]);      //结束日期

					string sDateWhere1 = "";
			

					if((BeginDate != "")&&(EndDate != ""))      //开始日期、结束日期都不为空
						sDateWhere1 = sDateWhere1 + " AND (a.BeginDate <= '" + EndDate
							+ "') AND (a.EndDate >= '" + BeginDate + "')";
					else if((BeginDate != "")&&(EndDate == ""))
						sDateWhere1 = sDateWhere1 + " AND a.EndDate >= '" + BeginDate +"'";
					else if((BeginDate == "")&&(EndDate != ""))
						sDateWhere1 = sDateWhere1 + " AND a.BeginDate <= '" + EndDate +"'";

					sqlWhere =  " a.EM_ID = '"+EscapeSql(Request.QueryString["EM_ID"])+"'" +
						sDateWhere1 ;						

				}
				else
				{
					// Default filter: quotas that start or end within the last twelve months, for
					// the employee in emp_id.
					sqlWhere = " a.EM_ID = '"+EscapeSql(emp_id.Value)+"' and ((a.BeginDate between '"+System.DateTime.Now.AddMonths(-12).ToShortDateString()+"' and '"+System.DateTime.Now.ToShortDateString()+"' ) or (a.EndDate between'"+System.DateTime.Now.AddMonths(-12).ToShortDateString()+"' and '"+System.DateTime.Now.ToShortDateString()+"' )) ";
				}
			}




			// lostDays is the quota minus the remaining days. The inner join needs a period whose
			// begin and end dates equal the quota's, so quotas without such a period are left out.
			// Rows are ordered by BeginDate.
			string strSql="select a.id,a.em_id,b.periodname,c.name,a.VocationTypeQuota,a.VocationTypeQuota-a.VocationTypeRemainDays as lostDays,a.VocationTypeRemainDays from hrms_vocationtypequota a\r\n\t                            join HRMS_VocationPeriod b on a.beginDate = b.BeginDate and a.endDate = b.enddate\r\n\t                            join hrms_vocationtypes c on a.vocationTypeID = c.vocationTypeId where " + sqlWhere + " order by a.BeginDate";

			SqlString = strSql;
			return strSql;
			
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid Grdata = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			System.Data.DataTable dat = dgItemList_DataSource();
			if (dat != null)
			{
				try 
				{
					Grdata.DataSource = dat;
				}
				catch (Exception) 
				{
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
			
			// The key is set even when no data was returned.
			Grdata.DataKeyField = "ID";
		}
		private System.Data.DataTable dgItemList_DataSource()
		{
			System.Data.DataTable ds ;
			// The result table is returned through the out parameter.
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(GetSqlString(), out ds);	 
	
			return ds;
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);

		}
		#endregion
	}
}
