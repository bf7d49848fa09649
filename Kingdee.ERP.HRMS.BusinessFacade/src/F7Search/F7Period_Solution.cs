/*
 * Supplies the F7 lookup for periods and their assessment solutions. It builds one SQL SELECT over
 * a derived table named HistoryPeriodSolution and runs it with DbUtils.RunSelectCommand at
 * ReadCommitted. Every search starts from GetSelectIniString, which limits rows to the
 * organisation codes passed in rangs. The plain and advanced searches add an ExamType filter taken
 * from conditionParams, while the last-result search reloads rows by a PeriodID list. All results
 * are ordered by SolutionCreateDate.
 */
using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	public class F7Period_Solution : F7Base
	{
		/// <summary>
		/// Key returned by Type for this lookup.
		/// </summary>
		private static readonly string TYPE="historyperiodsolution";

		#region override methods
		public override IF7Manager NewInstance
		{
			get
			{
				return new F7Period_Solution();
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
				return HRResource.GetResource("考核周期_考核方案查询", "009004027437");
			}
		}

		/// <summary>
		/// PeriodID is also the column GetLastSearchResult filters with its IN list.
		/// </summary>
		public override string PrimaryKeyField
		{
			get
			{
				return "PeriodID";
			}
		}

		public override DataTable GetSearchResult(string conditionField, string conditionValue,
			System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			string sqlString="";
			string cQuery="";
			
			StringBuilder sb_Query=new StringBuilder();
			// conditionParams is split on '~'. Element 0 is the ExamType, with quotes doubled.
			// Example: "A~360Statistic" gives " ExamType='A'" plus the FMethod 2, 3 or null
			// filter.
			string[] paramList=conditionParams.Split('~');
			cQuery=" ExamType='" + paramList[0].Replace("'","''") + "'";
			if(paramList.Length>1 && paramList[1]=="360Statistic")
			{
				cQuery+=" AND (FMethod = 2 or FMethod=3  or FMethod is null) ";
			}
			//获得一个初始化String
			string iniString=GetSelectIniString(rangs);
			//获得基本的select字符串
			sb_Query.Append(iniString);
 
			string selectString="";
			StringBuilder sb_Condition=new StringBuilder();
			
			// Starts the WHERE with an always-true test that the built conditions follow.
			sb_Condition.Append(" where 1=1 ");
			//获得完整的Where语句
			sb_Condition=MakeConditionSql(sb_Condition,conditionField,conditionValue, selectString, cQuery,strCompare);
			sqlString=sb_Query.ToString() + sb_Condition.ToString();
			sqlString+=GetOrderString();
			
			DataTable dt;
			try
			{
				// Only this search swallows query errors, returning an empty column-less table;
				// the other two let exceptions propagate.
				DbUtils.RunSelectCommand(sqlString,Isolation.ReadCommitted,out dt);
			}
			catch 
			{
				dt=new DataTable();
			}
			return dt;
		}
		
		public override DataTable GetLastSearchResult(string conditionSql, System.Xml.XmlNode xmlNode, string[] rangs)
		{
			string sqlString="";

			StringBuilder sb_Query=new StringBuilder();
			sb_Query.Append(GetSelectIniString(rangs));

			StringBuilder sb_Condition=new StringBuilder();
			
			sb_Condition.Append(" where ");
			// conditionSql goes in verbatim as an IN list. An empty string becomes 1=2, which
			// returns no rows.
			if(conditionSql!="")
			{
				sb_Condition.Append(" PeriodID in (" + conditionSql + ")");
			}
			else
			{
				sb_Condition.Append(" 1=2");
			}
			//获得完整的Where语句
			sqlString=sb_Query.ToString() + sb_Condition.ToString();

			sqlString+=GetOrderString();
			
			DataTable dt;
			DbUtils.RunSelectCommand(sqlString,Isolation.ReadCommitted,out dt);

			return dt;
		}
		
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, 
			System.Xml.XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string sqlString="";
			//获得一个初始化String
			StringBuilder sb_Query=new StringBuilder();
			string iniString=GetSelectIniString(rangs);
			sb_Query.Append(iniString);
			
			StringBuilder sb_Condition=new StringBuilder();
			string[] paramList=conditionParams.Split('~');
			string cQuery=" ExamType='" + paramList[0].Replace("'","''") + "'";
			if(paramList.Length>1 && paramList[1]=="360Statistic")
			{
				cQuery+=" AND (FMethod = 2 or FMethod=3 or FMethod is null) ";
			}
			sb_Condition.Append(" where 1=1 ");

			sb_Condition=MakeConditionSql(sb_Condition,conditionString,cQuery);
			sqlString=sb_Query.ToString() + sb_Condition.ToString();

			sqlString+=GetOrderString();

			DataTable dt;
			DbUtils.RunSelectCommand(sqlString,Isolation.ReadCommitted,out dt);

			return dt;
		}
		#endregion
		
		#region 私有方法
		
		/// <summary>
		/// Builds the base SELECT for the given codes. query matches units whose Code starts with
		/// any code, with quotes doubled. tempID collects each dotted code's ancestors: "01.02.03"
		/// adds '01' and '01.02', so a unit list becomes " Code IN('01','01.02')" plus a
		/// SubordinateView=1 test. Codes without dots add no ancestors, leaving " 1!=1". No codes
		/// at all leave query as "1!=1".
		/// </summary>
		private string GetSelectIniString(string[] companyCodes)
		{
			string query="1!=1";
			string[] tempCodes;
			string tempID="";
			string tempSubID="";
			for(int i=0;i<companyCodes.Length;i++)
			{
				string code=companyCodes[i].Replace("'","''");
				query+=" OR Code Like '"+code+"%' ";
				tempCodes=code.Split('.');
				for(int j=0;j<tempCodes.Length-1;j++)
				{
					if(tempID.Length!=0)
					{
						string parentCode="";
						for(int k=0;k<=j;k++)
						{
							if(parentCode.Length!=0)
								parentCode+=".";
							parentCode+=tempCodes[k];
						}
						tempID+=","+parentCode;
					}
					else
						tempID=tempCodes[j];
				}
			}
			if(tempID.Length!=0)
			{
				tempCodes=tempID.Split(',');
				tempID="";
				for(int i=0;i<tempCodes.Length;i++)
				{
					if(tempID.Length!=0)
						tempID+=",";
					tempID+="'"+tempCodes[i]+"'";
				}
				tempID=" Code IN("+tempID+")";
				tempSubID=" AND SubordinateView=1";
			}
			if(tempID=="")
				tempID=" 1!=1";
			// The first branch merges APD_SolutionPeriod rows with AP_CollectSolution rows, which
			// reuse their ID as both PeriodID and SolutionID and have a null FMethod. It keeps
			// rows with no company or a company matching the codes under one fixed FrameworkID.
			// The second branch adds periods of the ancestor units. CONVERT style 20 cuts dates to
			// yyyy-mm-dd, and PeriodFromTo joins them with two localized words.
			string strSql=@"SELECT * FROM (SELECT A.PeriodID,A.SolutionID,A.SolutionName,A.SolutionCreateDate,A.ExamType,
							B.Name AS OrgName,A.PeriodName, A.PeriodFromTo,A.FGatherPeriodId,A.FMethod 
							FROM 
							(SELECT Distinct PeriodID,SolutionID,SolutionName,CONVERT(VARCHAR(10),SolutionCreateDate,20) AS SolutionCreateDate,
							ExamType,Company_id,PeriodName,
							'" + HRResource.GetResource("从", "009004027429") + @"' + convert(varchar(10),PeriodFrom,20) + 
							'" + HRResource.GetResource("到", "009004027438") + @"' + convert(varchar(10),PeriodTo,20) as PeriodFromTo,FGatherPeriodId,FMethod 
							FROM APD_SolutionPeriod
							UNION 
							SELECT ID As PeriodID,ID AS SolutionID,Name AS SolutionName,CONVERT(VARCHAR(10),ValidFrom,20) AS SolutionCreateDate,
							ExamType,UnitID AS Company_id,Name As PeriodFrom,
							'" + HRResource.GetResource("从", "009004027429") + @"' + convert(varchar(10),ValidFrom,20) + 
							'" + HRResource.GetResource("到", "009004027438") + @"' + convert(varchar(10),ValidTo,20) as PeriodFromTo,FGatherPeriodId,null as FMethod 
							FROM AP_CollectSolution) A 
							LEFT JOIN ORG_UNIT B ON A.Company_id=B.ID
							WHERE (A.company_id IS NULL)
							OR (A.company_id in
							(
							SELECT ID
							FROM ORG_Unit
							WHERE (@Codes) AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' 
							)
							)
							Union 
							SELECT A.PeriodID,A.SolutionID,A.SolutionName,CONVERT(VARCHAR(10),A.SolutionCreateDate,20) AS SolutionCreateDate,
							A.ExamType,B.Name AS OrgName,A.PeriodName,
							'" + HRResource.GetResource("从", "009004027429") + @"' + convert(varchar(10),A.PeriodFrom,20) + 
							'" + HRResource.GetResource("到", "009004027438") + @"' + convert(varchar(10),A.PeriodTo,20) as PeriodFromTo,A.FGatherPeriodId,FMethod 
							FROM APD_SolutionPeriod A 
							INNER JOIN ORG_UNIT B ON A.Company_id=B.ID
							WHERE (company_id IS NULL) OR (company_id in
							(
							SELECT ID
							FROM ORG_Unit
							WHERE " + tempID + @" AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' 
							)
							) " + tempSubID + @") HistoryPeriodSolution";
			// @Codes is replaced as text, not bound as a SQL parameter, so the code list becomes
			// part of the query string.
			strSql=strSql.Replace("@Codes",query);

			return strSql;
		}

		private string GetOrderString()
		{
			// SolutionCreateDate is a yyyy-mm-dd string, so sorting it as text gives date order.
			return " ORDER BY SolutionCreateDate";
		}
	
		#endregion
	}
}
