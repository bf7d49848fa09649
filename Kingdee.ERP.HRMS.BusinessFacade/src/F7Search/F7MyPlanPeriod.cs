/*
 * Serves the F7 lookup for plan periods from hm_em_myplanperiod, keyed by FID. All three searches
 * share the fixed SELECT, FROM and ORDER BY fragments from the private helpers, run
 * read-uncommitted through DbUtils, and swallow any database error. The FROM fragment joins each
 * period to its interval code and keeps only rows whose FState is 1, and results come by
 * descending sequence, then latest end time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 我的计划期间。
	/// </summary>
	public class F7MyPlanPeriod : F7Base
	{
		private static readonly string TYPE = "myplanperiod";
		public F7MyPlanPeriod()
		{
			
		}
		#region IF7Manager 成员

		public override IF7Manager NewInstance
		{
			get
			{
				return new F7MyPlanPeriod();
			}	
		}

		public override string Type
		{
			get
			{
				return TYPE;
			}
		}

		public override string Name
		{
			get
			{
                return HRResource.GetResource("我的计划期间F7查询", "009004027436");
			}
		}

		public override string PrimaryKeyField
		{
			get
			{
				// Matches T1.FID, the first column of the fixed SELECT.
				return "FID";
			}
		}

		public override System.Data.DataTable GetSearchResult(string conditionField, string conditionValue, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams,string strCompare)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
			
			//SELECT部分只取出需要的字段
			string selectstr = GetSelectIniString();
			// Unlike the other two searches, this one adds no XML-configured columns or joins, so
			// only the fixed columns come back.
			sqlSelect.Append(selectstr);
			sqlSelect.Append("\n");
            //FROM部分及JOIN部分的拼出
			string fromstr = GetFromIniString();
			sqlFrom.Append(fromstr);
			sqlFrom.Append("\n");
			// jointablename stays empty because no extra join is built, so MakeConditionSql
			// receives no joined table name.
			string jointablename = "";
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			sqlWhere.Append(" where 1<>2 ");
			sqlWhere = MakeConditionSql(sqlWhere,conditionField,conditionValue,jointablename,conditionParams,strCompare);
			
			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			string orderByStr = GetOrderString();
			sqlStr += orderByStr;
			
			DataTable dt;
			
			try
			{
				// On failure the error is dropped and an empty table is returned.
				DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			}
			catch
			{
				dt = new DataTable();
			}
			return dt;
		}

		public override System.Data.DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
			sqlSelect.Append(GetSelectIniString());
			sqlSelect = MakeSelectSql(sqlSelect,xmlNode,"");
			sqlSelect.Append("\n");
			sqlFrom.Append(GetFromIniString());
			sqlFrom.Append("\n");
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			sqlWhere.Append(" where ");
			// conditionSql is spliced into IN (...) as text and must hold FID values or a
			// subquery. An empty input becomes 1=2, which returns no rows.
			if(conditionSql!="")
			{
				sqlWhere.Append(" T1.FID IN (" + conditionSql + ")");
			}
			else
			{
				sqlWhere.Append(" 1=2");
			}
			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			string orderByStr = GetOrderString();
			sqlStr += orderByStr;
			
			// dt starts as an empty table, and the exception below is dropped.
			DataTable dt = new DataTable();
			
			try
			{
				DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			}
			catch
			{}
			
			return dt;
		}

		public override System.Data.DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string sqlStr = "";
			StringBuilder sqlSelect = new StringBuilder();
			StringBuilder sqlFrom = new StringBuilder();
            //按用户构建和修改SELECT部分只取出需要的字段
			string selectdb = GetSelectIniString();
			sqlSelect.Append(selectdb);
			// MakeSelectSql appends the columns configured in xmlNode for conditionFields after
			// the fixed ones.
			sqlSelect = MakeSelectSql(sqlSelect,xmlNode,conditionFields);
			sqlSelect.Append("\n");
            //FROM部分及JOIN部分的拼出
			string fromstr = GetFromIniString();
			sqlFrom.Append(fromstr);
			sqlFrom.Append("\n");
			sqlFrom.Append("\n");
			//WHERE部分
			StringBuilder sqlWhere = new StringBuilder();
			sqlWhere.Append(" where 1<>2 ");
			sqlWhere = MakeConditionSql(sqlWhere,conditionString,conditionParams);
			
			sqlStr = sqlSelect.ToString() + sqlFrom.ToString() + sqlWhere.ToString();
			//排序部分
			string orderByStr = GetOrderString();
			sqlStr += orderByStr;
			
			DataTable dt = new DataTable();
			
			try
			{
				DbUtils.RunSelectCommand(sqlStr,Isolation.ReadUncommitted,out dt);
			}
			catch
			{
				
			}
			return dt;
		}

		#endregion
		private string GetSelectIniString()
		{
            // Style 126 renders dates as ISO 8601 text, and varchar(10) keeps only the yyyy-mm-dd
            // part. The three FName columns come from the interval code table.
            string strSql = "Select T1.FID,T1.FplanName,convert(varchar(10),T1.FStartTime,126) as FStartTime,convert(varchar(10),T1.FEndTime,126) as FEndTime,T2.FName,T2.FName_CHT,T2.FName_EN ";
			
			return strSql;
		}
		private string GetFromIniString()
		{
            // FState=1 sits in the inner join's condition, so it filters periods exactly as a
            // where clause would.
            string strSql = @"  from hm_em_myplanperiod T1 
						  join hm_em_manageintervalcode T2 on T1.FWeekPlanInterval = T2.FID and T1.FState=1 ";

			return strSql;
		}
		private string GetOrderString()
		{
			// The highest FSequence comes first, and ties are broken by the latest end time.
			string strSql= @" order by T1.FSequence DESC,T1.FEndTime DESC";
			return strSql;
		}
	}
}
