using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// 考核汇总期间F7查询（AP_GatherPeriods）。
	/// </summary>
	public class F7GatherPeriod : F7Base
	{
		private static readonly string TYPE = "gatherperiod";

		public override IF7Manager NewInstance
		{
			get { return new F7GatherPeriod(); }
		}

		public override string Type
		{
			get { return TYPE; }
		}

		public override string Name
		{
			get { return HRResource.GetResource("考核汇总期间F7查询", ""); }
		}

		public override string PrimaryKeyField
		{
			get { return "FID"; }
		}

		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			StringBuilder where = new StringBuilder(" where 1<>2 ");
			where = MakeConditionSql(where, conditionField, conditionValue, "", conditionParams, strCompare);
			return Run(SelectSql + where.ToString() + OrderSql);
		}

		public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string where = conditionSql != "" ? " where T1.FID IN (" + conditionSql + ")" : " where 1=2";
			return Run(SelectSql + where + OrderSql);
		}

		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			StringBuilder where = new StringBuilder(" where 1<>2 ");
			where = MakeConditionSql(where, conditionString, conditionParams);
			return Run(SelectSql + where.ToString() + OrderSql);
		}

		private const string SelectSql = "Select T1.FID,T1.FCode,T1.FName,convert(varchar(10),T1.FStartDate,126) as FStartDate,convert(varchar(10),T1.FEndDate,126) as FEndDate from AP_GatherPeriods T1 ";

		private const string OrderSql = " order by T1.FStartDate DESC, T1.FCode";

		private static DataTable Run(string sql)
		{
			DataTable dt;
			try
			{
				DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);
			}
			catch
			{
				dt = new DataTable();
			}
			return dt;
		}
	}
}
