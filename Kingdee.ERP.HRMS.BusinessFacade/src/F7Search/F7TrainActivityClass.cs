/*
 * Lookup of training activity classes that returns planned hours, planned start and end dates as
 * text, a localized sent or not-sent label, the class name and the class type name. Inner joins to
 * the class, class type, activity and ORG_Unit exclude any row whose link is missing. Each search
 * builds the fixed select plus MakeSelectSql columns, then the fixed FROM, then a WHERE clause. It
 * then sorts newest first by CreateDate and runs the query with read-uncommitted isolation.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    public class F7TrainActivityClass : F7Base
    {
        private static readonly string TYPE = "trainactivityclass";
        
        public F7TrainActivityClass(){}

        public override IF7Manager NewInstance
        {
            get { return new F7TrainActivityClass(); }
        }

        public override string Type
        {
            get{ return TYPE; }
        }

        public override string Name
        {
            get{ return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动课程F7查询", "009004027450"); }
        }

        public override string PrimaryKeyField
        {
            get { return "ID"; }
        }

        /// <summary>
        /// No MakeTableJoinSql call is made, so tblMainName stays empty when it reaches
        /// MakeConditionSql. If the query throws, an empty DataTable with no columns is returned.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select, xmlNode, conditionField);
			select.Append("\n");
							
			string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);
			from.Append("\n");
			string tblMainName = "";
			from.Append("\n");
				
			StringBuilder where = new StringBuilder();				
			where.Append(" where 1<>2 ");			
			where = MakeConditionSql(where, conditionField, conditionValue, tblMainName, conditionParams, strCompare);
            strSql = select.ToString() + from.ToString()+ where.ToString() ;
			
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;
			DataTable retDT;
			try
			{
				DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);	
			}
			catch
			{
				retDT = new DataTable();
			}
			return retDT;
        }

        /// <summary>
        /// Reloads rows whose HR_TR_TrainActivityClass.ID is in conditionSql, which is inserted
        /// inside IN (...) as it stands. An empty string gives 1=2 and no rows. Query errors are
        /// not caught.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select, xmlNode, "");
			select.Append("\n");
							
			string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);
			from.Append("\n");
			from.Append("\n");
			
			StringBuilder where = new StringBuilder();				
			where.Append(" where  ");
			if(conditionSql != "")
			{
				where.Append(" HR_TR_TrainActivityClass.ID in (" + conditionSql + ")");
			}
			else
			{
				where.Append(" 1=2");
			}
			strSql = select.ToString() + from.ToString() + where.ToString();
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;
			
			DataTable objDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out objDT);	
			return objDT;
		}

		/// <summary>
		/// conditionFields only adds select columns here, because the joins are fixed. The filter
		/// follows the always-true 1&lt;&gt;2 seed, and query errors are not caught.
		/// </summary>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string strSql = "";
            StringBuilder select = new StringBuilder();			
			StringBuilder from = new StringBuilder();			
			
			string SelectIniStr = GetSelectIniString();
			select.Append(SelectIniStr);
			select = MakeSelectSql(select, xmlNode, conditionFields);
			select.Append("\n");
			
			string FromIniStr = GetFromIniString();
			from.Append(FromIniStr);
			from.Append("\n");
			from.Append("\n");
				
			StringBuilder where = new StringBuilder();
            where.Append(" where 1<>2 ");			
			where = MakeConditionSql(where, conditionString, conditionParams);
            strSql = select.ToString() + from.ToString()+ where.ToString();
			string OrderByIniStr = GetOrderString();
			strSql += OrderByIniStr;
			DataTable retDT;
			DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out retDT);	
			return retDT;
		}

		/// <summary>
		/// Style 20 formats a datetime as yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
		/// yyyy-mm-dd part. IsSent 1 maps to the localized sent text, and any other value,
		/// including NULL, maps to the not-sent text. The two labels are fetched from resources
		/// each time this string is built.
		/// </summary>
		private string GetSelectIniString()
		{		
			 string strSelect = "SELECT HR_TR_TrainActivityClass.ID,HR_TR_TrainActivityClass.PlanHours,\r\n" +
								"\t\t\t\t\t\tconvert(varchar(10),HR_TR_TrainActivityClass.PlanStartDate,20) as PlanStartDate,\r\n" +
								"\t\t\t\t\t\tconvert(varchar(10),HR_TR_TrainActivityClass.PlanEndDate,20) as PlanEndDate,\r\n" +
								"\t\t\t\t\t\t(case HR_TR_TrainActivityClass.IsSent when 1 then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已发送","009004027451") + 
								"' else '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未发送","009004027452") + "' end ) as IsSentStr, HR_TR_TrainClass.name as ClassName,hr_tr_trainClasstype.name as ClassType";

			return strSelect;
		}

		private string GetFromIniString()
		{
			// No fixed column comes from ORG_Unit, so its join only keeps activities whose UnitID
			// matches a unit row. Each activity class must also have a class, a class type and an
			// activity.
			string strFrom = " FROM HR_TR_TrainActivityClass\r\n" + 
					"\t\t\t\t\t\tINNER JOIN HR_TR_TrainClass ON HR_TR_TrainActivityClass.ClassID = HR_TR_TrainClass.ID\r\n" +
					"\t\t\t\t\t\tINNER JOIN HR_TR_TrainClassType ON HR_TR_TrainClass.ClassTypeID = HR_TR_TrainClassType.ID\r\n" +
					"\t\t\t\t\t\tinner join HR_TR_TrainActivity  on HR_TR_TrainActivity.[ID] = HR_TR_TrainActivityClass.ActivityID\r\n" +
					"\t\t\t\t\t\tinner JOIN ORG_Unit ON HR_TR_TrainActivity.UnitID = ORG_Unit.[ID]";
			return strFrom;
		}

		private string GetOrderString()
		{
			// Descending CreateDate lists the most recently created activity classes first.
			string strOrder = " order by HR_TR_TrainActivityClass.CreateDate desc";
			return strOrder;
		}

    }
}
