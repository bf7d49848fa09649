/*
 * Searches reserve records in HR_MothballManpower for the reservedposition picker and returns them
 * as a DataTable. Every search assembles the same select list and left-join chain from the private
 * helpers, lets the base class's MakeSelectSql and MakeConditionSql append the caller's fields and
 * conditions, and then adds an ascending sort on FPositionOrder. The select list is localised at
 * run time by picking the type-name column that fits the current culture. The three public
 * searches differ only in how they build the where clause and in how they handle query failures.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Resources;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.CodeSet;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
/// <summary>
/// 可接替职位
/// </summary>
	public class F7ReservedPosition : F7Base 
	{	
		/// <summary>
		/// Key returned by Type, so it must stay unique among the registered search types.
		/// </summary>
		private static readonly string TYPE = "reservedposition";

		public F7ReservedPosition()
		{
		}
	
	#region IF7Search 成员

		/// <summary>
		/// Returns a fresh object on every read, so callers never share state through one instance.
		/// </summary>
		public override IF7Manager NewInstance
		{
			get
			{
				return new F7ReservedPosition();
			}
		}

		public override string  Type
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
                return HRResource.GetResource("可接替职位F7查询", "009004027441");
			}
		}

		/// <summary>
		/// Matches the Mo.ID column, which GetSelectIniString always places first in the select
		/// list.
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				return "ID";
			}
		}

		/// <summary>
		/// Builds select, from, where and order in that order and concatenates them, so every
		/// fragment ends with a newline or begins with a space to keep the tokens apart.
		/// </summary>
		public override DataTable GetSearchResult(string conditionField,string conditionValue,System.Xml.XmlNode xmlNode,string[] rangs,string conditionParams,string strCompare)
		{
			string strSql = "";
			//生成查询sql
			StringBuilder sbIniSelect,sbIniFrom,sbIniWhere;
			sbIniSelect = new StringBuilder();
			sbIniFrom=new StringBuilder();
			string strSelectIni = GetSelectIniString();
			sbIniSelect.Append(strSelectIni);			
			//Select语句,forTestF7可以为空
			sbIniSelect = MakeSelectSql(sbIniSelect,xmlNode,conditionField);
			sbIniSelect.Append("\n");

			string strFromIni = GetFromIniString();
			sbIniFrom.Append(strFromIni);
			sbIniFrom.Append("\n");

			//根据范围约束生成子查询
			string strSubQuery="";
			// strSubQuery stays empty, so MakeConditionSql gets no range subquery and the rangs
			// argument has no effect on the result.
			sbIniFrom.Append("\n");
			//Where语句
			sbIniWhere=new StringBuilder();
			//如果条件为空，查出来的数据集为空
			sbIniWhere.Append(" where 1<>2 ");
			//根据当前条件和表达式生成条件语句，参数
			sbIniWhere = MakeConditionSql(sbIniWhere,conditionField,conditionValue,strSubQuery,conditionParams,strCompare);
			// The order clause has to be added after the where clause, because SQL does not accept
			// ORDER BY before WHERE.
			strSql = sbIniSelect.ToString()+sbIniFrom.ToString()+sbIniWhere.ToString();
			//加Order By
			string orderString= GetOrderString();
			strSql+=orderString;


			DataTable dtResult;
			try
			{
				DbUtils.RunSelectCommand(strSql, Isolation.Uncommitted, out dtResult);
			}
			catch(Exception)
			{
				// If the query fails, the method returns an empty table with no columns and does
				// not rethrow the exception.
				dtResult = new DataTable();
			}

			return dtResult;
		}

		/// <summary>
		/// Fetches rows by a list of IDs and does not use per-field conditions; conditionSql is
		/// placed as written inside an IN clause on Mo.ID.
		/// </summary>
		public override System.Data.DataTable GetLastSearchResult(string conditionSql,XmlNode xmlNode,string[] rangs)
		{
			
			string strSql = "";
			//生成查询sql
			StringBuilder sbIniSelect,sbIniFrom,sbIniWhere;
			sbIniSelect = new StringBuilder();
			sbIniFrom=new StringBuilder();		
			sbIniSelect.Append(GetSelectIniString());
			//Select语句,forTestF7可以为空
			sbIniSelect = MakeSelectSql(sbIniSelect,xmlNode,"");
        	sbIniSelect.Append("\n");
			
			sbIniFrom.Append(GetFromIniString());			
			sbIniFrom.Append("\n");
			
			//Where语句
			sbIniWhere=new StringBuilder();
			sbIniWhere.Append(" where  ");
			// An empty conditionSql gives "where 1=2", which returns the column layout with no
			// rows.
			if(conditionSql!="")
			{
				sbIniWhere.Append(" Mo.ID in ("+conditionSql+")");
			}
			else
			{
				sbIniWhere.Append(" 1=2");
			}
			strSql = sbIniSelect.ToString()+sbIniFrom.ToString()+sbIniWhere.ToString();
			strSql+=GetOrderString();
			DataTable dtResult;
			DbUtils.RunSelectCommand(strSql, Isolation.Uncommitted, out dtResult);

			return dtResult;
		}


		/// <summary>
		/// Same assembly as GetSearchResult, but with the multi-field MakeSelectSql overload and a
		/// prebuilt conditionString; there is no catch here, so database errors reach the caller.
		/// </summary>
		public override System.Data.DataTable GetAdvSearchResult(string[] conditionFields,string conditionString,XmlNode xmlNode,string[] rangs,string conditionParams)
		{
			string strSql = "";
			
			//生成查询sql
			StringBuilder sbIniSelect,sbIniFrom,sbIniWhere;
			sbIniSelect = new StringBuilder();
			sbIniFrom=new StringBuilder();
			string strSelectIni = GetSelectIniString();

		    sbIniSelect.Append(strSelectIni);
	      
			//Select语句,forTestF7可以为空
			sbIniSelect = MakeSelectSql(sbIniSelect,xmlNode,conditionFields);
			sbIniSelect.Append("\n");
           	string strFromIni = GetFromIniString();
			sbIniFrom.Append(strFromIni);
			sbIniFrom.Append("\n");
			sbIniWhere=new StringBuilder();
			//如果条件为空，查出来的数据集为空
			sbIniWhere.Append(" where 1<>2 ");
			//根据当前条件和表达式生成条件语句，参数
			sbIniWhere = MakeConditionSql(sbIniWhere,conditionString,conditionParams);
			strSql = sbIniSelect.ToString()+sbIniFrom.ToString()+sbIniWhere.ToString();            
			//加Order By
			string orderString=GetOrderString();
			strSql+=orderString;

			DataTable dt;
			DbUtils.RunSelectCommand(strSql, Isolation.Uncommitted, out dt);

			return dt;
		}


	#endregion

		/// <summary>
		/// The culture name must match exactly: "en" selects FName_EN, but "en-US" falls to the
		/// default and gets FName.
		/// </summary>
		private string GetSelectIniString()
		{
			string strTypeName="pc.FName as TypeName";
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHT" :
					strTypeName="pc.FName_CHT as TypeName";
					break;
                case "en":
					strTypeName="pc.FName_EN as TypeName";
					break;
                default:
					strTypeName="pc.FName as TypeName";
					break;
			}

			 

			// Aliases such as EmployeeName and RelayPositionName are the column names callers
			// read, so renaming them changes the returned table.
			string strIniString="\r\nselect Mo.ID,Mo.Em_ID,EmployeeName=Em.Name,Mo.FTypeID," + strTypeName +",\r\n"+
				"  Mo.FRelayPositionID,RelayPositionName = Po.Name,UnitName=Unit.Name,Unit.FullName,\r\n"+
				"  Mo.FRelayJobID,RelayJobName = Job.Name,CurrPositionName=cp.Name,\r\n"+
				"  Mo.FPositionOrder,Mo.FJobOrder,Mo.FCredenceDate,Mo.FRemark,Mo.IsDefaultSingletonValue\r\n";
			return strIniString;
		}

		private string GetFromIniString()
		{
			// Every join is a left join, so a reserve record still comes back, with null names,
			// when its position, job, employee or type code is missing; pe.IsPrimary=1 limits the
			// current position to the employee's primary one.
			string strIniString =" \r\nfrom HR_MothballManpower Mo\r\nleft join Org_Position Po on Po.ID = Mo.FRelayPositionID\r\n"+
					"Left join Org_Unit Unit on Unit.ID = Po.UnitID\r\n"+
					"left join Org_Job Job on Job.ID = Mo.FRelayJobID\r\n"+
					"left join Hm_employees em on em.em_id = Mo.Em_ID\r\n"+
					"left JOIN ORG_Position_Employee pe ON pe.EmID = em.EM_ID and pe.IsPrimary=1\r\n"+
					"left JOIN ORG_Position cp ON pe.PositionID = cp.ID \r\n"+
					"left join HR_Base_PublicCode pc on pc.FID = Mo.FTypeID\r\n";
			return strIniString;
		}

		private string GetOrderString()
		{
			// Starts with a space so it can be appended straight after the where clause.
			string strIniString =" Order by FPositionOrder Asc ";
			return strIniString;
		}
	}

}
