/*
 * Builds and runs two picker queries: one over objectives (AP_Objective rows) assigned to
 * organization units, and one over items of a training category class. Both classes follow the
 * F7Base pattern. Private helpers return the fixed select, from and order text, and the base
 * helpers add requested columns and the user condition. The pieces are then concatenated in
 * select, from, where, order sequence. Quick search turns a query failure into an empty table,
 * while the reload and advanced paths let the error reach the caller. F7TrainType takes its item
 * class from conditionParams and keeps it in an instance field that its where clauses read.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;

//注意1：业务数据查询和基本资料查询的区别，前者的ConditionParams可以为空，后者不为空
//注意2：业务数据查询的PrimaryKeyField为更改明细主键 ID

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
    /// <summary>
    /// F7UnitObjective 的摘要说明。
    /// </summary>
    public class F7UnitObjective : F7Base
    {
        /// <summary>
        /// Type key that identifies this picker; Type returns it.
        /// </summary>
        private static readonly string TYPE = "unitobjective";
		
		public F7UnitObjective()
		{
		}

        /// <summary>
        /// A fresh instance each time, so separate pickers do not share state.
        /// </summary>
        public override IF7Manager NewInstance
        {
            get
            {
                return new F7UnitObjective();
            }
        }

        public override string Type
        {
            get { return  TYPE; }
        }
        public override string Name
        {
            get 
            {
                return Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009004026723");
            }
        }

        /// <summary>
        /// Matches AP_Objective.ID, the first selected column and the key GetLastSearchResult
        /// filters on.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "ID"; }
        }

        public override DataTable GetSearchResult(string conditionField, string conditionValue,XmlNode xmlNode,string[] rangs,string conditionParams,string strCompare)
		{
			string sql="";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();
            // Fixed columns come first; MakeSelectSql then appends the columns xmlNode requests
            // for conditionField.
            string selectIni = GetSelectIniString();
            strsql.Append(selectIni);
            strsql = MakeSelectSql(strsql, xmlNode, conditionField);

            strsql.Append("\n");

            string fromIni = GetFromIniString();
            strsql1.Append(fromIni);
            strsql1.Append("\n");

            // An empty string is passed to MakeConditionSql as its table argument; this picker
            // builds no extra joins.
            string strSqlwhere = "";
            strsql1.Append("\n");
            
            //拼出where语句
            StringBuilder whereStr = new StringBuilder();
            // 1<>2 is always true and gives the condition helper an existing where clause to
            // append to.
            whereStr.Append(" where 1<>2 ");

            whereStr = MakeConditionSql(whereStr, conditionField, conditionValue, strSqlwhere, conditionParams,strCompare);

            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();
            string orderSql = GetOrderString();
            sql += orderSql;
			
			DataTable dt;
			// Only the query execution is guarded: if it fails, the result is an empty DataTable
			// without columns.
			try
			{
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);
			}
			catch
			{
				dt= new DataTable();
			}
			
			return dt;
		}
		/// <summary>
		/// Reloads previously chosen objectives; conditionSql is a list of id literals placed
		/// directly inside IN (...).
		/// </summary>
		public override DataTable GetLastSearchResult(string conditionSql,XmlNode xmlNode,string[] rangs)
		{
			string sql="";

            //查询SQL开始    
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();
            strsql.Append(GetSelectIniString());
            strsql = MakeSelectSql(strsql, xmlNode, "");

            strsql.Append("\n");

            strsql1.Append(GetFromIniString());
            strsql1.Append("\n");
            strsql1.Append("\n");

          
            //开始拼出where语句
            StringBuilder whereStr = new StringBuilder();
            whereStr.Append(" where  ");

            //如果是默认的则直接判断相应的值
            if (conditionSql != "")
            {
                whereStr.Append(" AP_Objective.ID in (" + conditionSql + ")");
            }
            else
            {
                whereStr.Append(" 1=2");
            }        
            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();

            sql += GetOrderString();
			
			DataTable dt;
            // No try/catch here, so a database error reaches the caller, unlike in
            // GetSearchResult.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);
			return dt;
		}
        /// <summary>
        /// Advanced search. conditionString is a prebuilt condition that the base helper appends
        /// after 1&lt;&gt;2.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();


            string selectIni = GetSelectIniString();
            strsql.Append(selectIni);

            //Select后增加对于检索出来的字段：值，Text
            strsql = MakeSelectSql(strsql, xmlNode, conditionFields);

            strsql.Append("\n");

            string fromIni = GetFromIniString();
            strsql1.Append(fromIni);
            strsql1.Append("\n");
            strsql1.Append("\n");
            //开始拼出where语句

            StringBuilder whereStr = new StringBuilder();
            whereStr.Append(" where 1<>2 ");

            whereStr = MakeConditionSql(whereStr, conditionString, conditionParams);

            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();
            string orderSql = GetOrderString();
            sql += orderSql;

            //创建DATATABLE

            DataTable dt;

            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            return dt;
        }
        /// <summary>
        /// 拼下Select开始部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetSelectIniString()
        {
            // For ObjectiveWeight, period status 3 takes the weight type and max score from
            // APD_SolutionPeriod (G), and status 1 or 2 takes them from the solution (D). Any
            // other status, or a type other than 0 or 1, gives NULL. Type 0 renders as a
            // percentage and type 1 as weight over maximum. Example: Weight 85 with max 100 gives
            // "85.00%" or "85.00/100.00". G is a left join, so status 3 with no G row also gives
            // NULL.
            string sql = @"Select AP_Objective.ID,d.name as solutionname,c.name as periodname,F.Fname as gatherPeriodName,org_unit.Name as UnitName,org_unit.FullName as UnitFullName,org_unit.code as UnitCode,org_unit.id as UnitID,
								org_unit.K3UnitCode,c.FGatherPeriodID,d.id as solutionid,AP_Objective.*,B.Name AS CategoryName ,B.FullName,
								CASE WHEN C.status = 3 THEN
									CASE G.ObjectiveWeightType WHEN 0 THEN CAST(CAST(AP_Objective.Weight AS numeric(28,2)) AS nvarchar(12))+'%' 
										WHEN 1 THEN CAST(CAST(AP_Objective.Weight AS numeric(28,2)) AS nvarchar(12))+'/'+CAST(CAST(G.ObjectiveMaxScore AS numeric(28,2)) AS nvarchar(12)) END 
								WHEN (C.status = 1 OR C.status = 2) THEN
									CASE D.ObjectiveWeightType WHEN 0 THEN CAST(CAST(AP_Objective.Weight AS numeric(28,2)) AS nvarchar(12))+'%' 
										WHEN 1 Then CAST(CAST(AP_Objective.Weight AS numeric(28,2)) AS nvarchar(12))+'/'+CAST(CAST(D.score_max AS numeric(28,2)) AS nvarchar(12)) END 
								END AS ObjectiveWeight,
								E.Name As EssentialityName,E.FValue As EssentialityValue,
								SendDownFlag.TypeString as IsSendDownString,AppraisalFlag.TypeString as IsAppraisalString 								
							";
            return sql;
        }
        /// <summary>
        /// 拼下From开始部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetFromIniString()
        {
            // Localized yes and no texts, used below as the display values of the two flag
            // columns.
            string yes = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009004026723");
            string no = Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009004025588");

            // The inner joins drop objectives missing a category, performer unit, period, gather
            // period or solution; essentiality and solution period are optional. If
            // APD_SolutionPeriod has more than one row for a period, each objective in that period
            // is returned once per row.
            string sql =  @" From AP_Objective INNER JOIN AP_Objective_Category B ON AP_Objective.ObjectiveCategoryID = B.ID
						inner join org_unit on org_unit.id=AP_Objective.PerformerID 	
						INNER JOIN AP_Periods C ON AP_Objective.PeriodID = C.ID 
						INNER JOIN AP_GatherPeriods F ON C.FGatherPeriodID=F.FID 
						INNER JOIN AP_Solutions D ON C.Solution_ID = D.ID 
						LEFT JOIN AP_Essentiality E ON AP_Objective.EssentialityId = E.ID 
						LEFT JOIN APD_SolutionPeriod G ON AP_Objective.PeriodID = G.PeriodID
					  "; 
            // Each flag is mapped through an inline two-row table: 0 maps to the no text and 1 to
            // the yes text. Because these are inner joins, they also drop objectives whose
            // IsSendDown or IsAppraisal is anything other than 0 or 1, including NULL.
            string append =String.Format(@" 
								INNER JOIN 
								(
									select 0 as TypeNum,'{0}' as TypeString 
									union
									select 1 as TypeNum,'{1}' as TypeString 
								) as SendDownFlag ON SendDownFlag.TypeNum=AP_Objective.IsSendDown 
								INNER JOIN 
								(
									select 0 as TypeNum,'{2}' as TypeString 
									union
									select 1 as TypeNum,'{3}' as TypeString 
								) as AppraisalFlag ON AppraisalFlag.TypeNum=AP_Objective.IsAppraisal 
							  ",
                        no, yes,
                        no, yes);
            sql+=append;
            return sql;
        }
        /// <summary>
        /// 拼排序部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetOrderString()
        {
            // Sorted by objective code, with creation time breaking ties.
            string sql = " Order By AP_Objective.Code,AP_Objective.CreateDataTime ";
            return sql;
        }
	}

    /// <summary>
    /// F7 培训类别F7
    /// </summary>
    public class F7TrainType : F7Base
	{
        private static readonly string TYPE = "traintype";
        /// <summary>
        /// Set from conditionParams by each search and kept on this instance until the next search
        /// sets it again; starts empty.
        /// </summary>
        private string m_itemClassID = "";//培训类别 FItemClassID

		public F7TrainType()
		{
		}

        public override IF7Manager NewInstance
        {
            get
            {
                return new F7TrainType();
            }
        }

        public override string Type
        {
            get { return TYPE; }
        }
        public override string Name
        {
            //培训类别查询
            get { return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训类别查询", "009004027453"); }
        }

        /// <summary>
        /// FItemID is both the first selected column and the key GetLastSearchResult filters on.
        /// </summary>
        public override string PrimaryKeyField
        {
            get { return "FItemID"; }
        }

        /// <summary>
        /// 培训类别 FItemClassID
        /// </summary>
        public string FItemClassID
        {
            get { return m_itemClassID; }
            set { m_itemClassID = value; }
        }

        /// <summary>
        /// For this picker conditionParams carries the item class id, not a condition.
        /// </summary>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {
            string sql = "";

            // Stored in the field so the where clause below can read it through FItemClassID.
            FItemClassID = conditionParams;

            //默认情况不做条件控制
            conditionParams = "";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();

            // The select list here is exactly the fixed columns; no columns are added from xmlNode
            // on this path.
            string selectIni = GetSelectIniString();
            strsql.Append(selectIni);

            strsql.Append("\n");

            string fromIni = GetFromIniString();
            strsql1.Append(fromIni);
            strsql1.Append("\n");

            // An empty string is passed to MakeConditionSql as its table argument; no extra joins
            // are built for this picker.
            string strSqlwhere = "";
            strsql1.Append("\n");
            //拼出where语句
            StringBuilder whereStr = new StringBuilder();

            // Limits items to the requested class. A null id is treated as the empty string, and
            // quotes are doubled so the value stays inside the literal.
            whereStr.Append(" where 1<>2 And T2.FItemclassID='" + (FItemClassID ?? "").Replace("'", "''") + "'");

            whereStr = MakeConditionSql(whereStr, conditionField, conditionValue, strSqlwhere, conditionParams, strCompare);
            
            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();
            string orderSql = GetOrderString();
            sql += orderSql;

            DataTable dt;
            // Only query execution is guarded: if it fails, the result is an empty DataTable.
            try
            {
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            }
            catch
            {
                dt = new DataTable();
            }

            return dt;
        }
        /// <summary>
        /// Reloads by a list of FItemID literals. This path does not read FItemClassID, so items of
        /// any class in the list are returned.
        /// </summary>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string sql = "";

            //查询SQL开始    
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();
            strsql.Append(GetSelectIniString());
            strsql = MakeSelectSql(strsql, xmlNode, "");
            strsql.Append("\n");

            strsql1.Append(GetFromIniString());
            strsql1.Append("\n");
            strsql1.Append("\n");

         
            //开始拼出where语句

            StringBuilder whereStr = new StringBuilder();
            whereStr.Append(" where  ");

            //如果是默认的则直接判断相应的值
            if (conditionSql != "")
            {
                whereStr.Append(" T1.FItemID in (" + conditionSql + ")");
            }
            else
            {
                whereStr.Append(" 1=2");
            }


            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();

            sql += GetOrderString();

            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            return dt;
        }
        /// <summary>
        /// Takes the class id from conditionParams the same way GetSearchResult does;
        /// conditionString carries the advanced condition.
        /// </summary>
        public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
        {
            string sql = "";

            FItemClassID = conditionParams;

            //默认情况不做条件控制
            conditionParams = "";

            //查询SQL开始
            StringBuilder strsql = new StringBuilder();
            StringBuilder strsql1 = new StringBuilder();

            string selectIni = GetSelectIniString();
            strsql.Append(selectIni);

            //Select后增加对于检索出来的字段：值，Text
            strsql = MakeSelectSql(strsql, xmlNode, conditionFields);

            strsql.Append("\n");

            string fromIni = GetFromIniString();
            strsql1.Append(fromIni);
            strsql1.Append("\n");
            strsql1.Append("\n");
            //开始拼出where语句
            StringBuilder whereStr = new StringBuilder();
            // Same class filter as quick search; the advanced condition is appended after it.
            whereStr.Append(" where 1<>2 And T2.FItemclassID='" + (FItemClassID ?? "").Replace("'", "''") + "'");

            whereStr = MakeConditionSql(whereStr, conditionString, conditionParams);

            //拼出整条Sql
            sql = strsql.ToString() + strsql1.ToString() + whereStr.ToString();
            string orderSql = GetOrderString();
            sql += orderSql;
          
            DataTable dt;

            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.ReadCommitted, out dt);

            return dt;
        }

        /// <summary>
        /// 拼下Select开始部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetSelectIniString()
        {
            // Fixed columns that every path returns, with FItemID first to match PrimaryKeyField.
            string strsql = @"select T1.FItemID,T1.FItemclassID,T1.FName,T1.FName_CHT,T1.FName_EN,T1.FNumber  ";

            return strsql;
        }

        /// <summary>
        /// 拼下From开始部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetFromIniString()
        {
            // An inner join, so items whose class row is missing are excluded; T2 is the alias the
            // class filter refers to.
            string strsql =@"  from HR_Base_Item T1 
						  join HR_Base_Itemclass T2 on T1.FItemClassID=T2.FItemclassID ";
            return strsql;
        }

        /// <summary>
        /// 拼排序部分的字串
        /// </summary>
        /// <returns></returns>
        private string GetOrderString()
        {
            // Sorted by item number.
            string strsql = " order by T1.FNumber ";
            return strsql;

        }

	}

}
