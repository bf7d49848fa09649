/*
 * Serves the lookup dialog for performance objectives and supplies static helpers that resolve the
 * people around an employee. The three search overrides all build their SQL in the same way.
 * GetSelectIniString and GetFromIniString give fixed column and join text whose aliases must
 * agree, MakeSelectSql and MakeConditionSql from F7Base add the requested columns and conditions,
 * and GetOrderString sorts by objective code and creation time. GetEmpPerformer and
 * senderOfActorSql put employee ids into SQL text with doubled quotes. GetEmployeeList merges the
 * results of both so that each person appears once.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search 
{
	using System;
	using System.Data;
	using System.Text;
	using System.Web.UI.WebControls;
	using System.Xml;

using Kingdee.ERP.HRMS.Data;
	
	using DbOperation = Kingdee.ERP.HRMS.Data.DbUtils;
	
	/// <summary>
	/// 绩效目标F7
	/// </summary>
    public class F7EmployeeObjective : F7Base
	{
		#region ============ =======Static========= ===========
		/// <summary>
		/// 类型
		/// </summary>
		private static readonly string TYPE = "employeeobjective";
		#endregion // Static

		#region ===============Construction============

		public F7EmployeeObjective()
		{
		}
		#endregion //构造函数
		
		#region ====================Property==============
		/// <summary>
		/// 返回一个当前BusinessRule的新实例
		/// </summary>
		public override IF7Manager NewInstance
		{
			get{return  new F7EmployeeObjective(); }
		}

		/// <summary>
		/// 业务类型，  与Metadata.config配置对应
		/// </summary>
		public override string Type
		{
			get{ return TYPE;}
		}

		/// <summary>
		/// 描述
		/// </summary>
		public override string Name
		{
			get{return Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009004026723");}
		}

		/// <summary>
		/// 返回该记录集主键属性的名字
		/// </summary>
		public override string PrimaryKeyField
		{
			get{return "ID";}
		}
		#endregion //属性
		#region =======================Method==========================

		/// <summary>
		/// 获得通过制定查询要素确认的查询结果
		/// </summary>
		/// <param name="conditionField">要素名</param>
		/// <param name="conditionValue">要素值</param>
		/// <param name="xmlNode">结果集要素</param>
		/// <param name="rangs">返回值约束要素</param>
		/// <returns>查询出的DataTable</returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs,string conditionParams,string strCompare)
		{
			string strSql = "";
			StringBuilder selectSqlBuilder = new StringBuilder();
			StringBuilder tableSqlBuilder = new StringBuilder();

			string strSelectIniSql = GetSelectIniString();
			selectSqlBuilder.Append(strSelectIniSql);
			
			selectSqlBuilder = MakeSelectSql(selectSqlBuilder
				,xmlNode
				,conditionField);
			selectSqlBuilder.Append("\n");

			string strFromIniSql = GetFromIniString();
			tableSqlBuilder.Append(strFromIniSql);
			tableSqlBuilder.Append("\n");

			string tempOut = "";

			tableSqlBuilder.Append("\n");

			StringBuilder whereSqlBuilder = new StringBuilder();

			// 1<>2 is always true, so when no condition is appended every joined objective
			// matches.
			whereSqlBuilder.Append(" where 1<>2 ");


			// The two flag columns hold 0 or 1, but the joined flag tables show them as localized
			// yes/no text. A search on either flag is therefore redirected to that text column.
			// For example, searching IsSendDown for the yes text matches rows whose IsSendDown is
			// 1.
			if (conditionField.ToLower() == "ap_objective.issenddown")
			{
				conditionField = "senddownflag.typestring";
			}
			else if (conditionField.ToLower() == "ap_objective.isappraisal")
			{
				conditionField = "appraisalflag.typestring";
			}

			// tempOut is always empty here because no join step fills it, unlike the F7HRBaseItem
			// searches.
			whereSqlBuilder = MakeConditionSql(whereSqlBuilder, conditionField, conditionValue, tempOut, conditionParams, strCompare);
					
			strSql = selectSqlBuilder.ToString()+tableSqlBuilder.ToString()+whereSqlBuilder.ToString();

			string strOrderString = GetOrderString();

			strSql += strOrderString;

			DataTable returnDataTable;
			// Any failure in the simple search is swallowed and gives an empty table with no
			// columns. The other two searches let the error propagate.
			try
			{
				DbUtils.RunSelectCommand(strSql,Isolation.ReadCommitted,out returnDataTable);
			}
			catch
			{
				returnDataTable = new DataTable();
			}

			return returnDataTable;
		}

		/// <summary>
		/// 得到最近搜索条件的结果
		/// </summary>
		/// <param name="conditionSql">查询结果集合SQL</param>
		/// <param name="xmlNode">结果集要素</param>
		/// <param name="rangs">返回值约束要素</param>
		/// <returns></returns>
		public override DataTable GetLastSearchResult(string conditionSql,XmlNode xmlNode,string[] rangs)
		{
			string strSql = "";
			StringBuilder selectSqlBuilder = new StringBuilder();
			StringBuilder tableSqlBuilder = new StringBuilder();

            selectSqlBuilder.Append(GetSelectIniString());
			selectSqlBuilder = MakeSelectSql(selectSqlBuilder
				,xmlNode
				,"");
			selectSqlBuilder.Append("\n");

            tableSqlBuilder.Append(GetFromIniString());
			tableSqlBuilder.Append("\n");
            
			tableSqlBuilder.Append("\n");

			StringBuilder whereSqlBuilder = new StringBuilder();
			whereSqlBuilder.Append(" where  ");
			// conditionSql is placed inside IN (...) as it stands, so it must be a list or
			// subquery of objective ids. Empty text gives 1=2, which returns the column layout
			// with no rows.
			if(conditionSql!="")
			{
				whereSqlBuilder.Append(" AP_Objective.ID in (" + conditionSql + ")");
			}
			else
			{
				whereSqlBuilder.Append(" 1=2");
			}

			strSql = selectSqlBuilder.ToString()+tableSqlBuilder.ToString()+whereSqlBuilder.ToString();

			strSql += GetOrderString();
			
			DataTable returnDataTable;
			DbUtils.RunSelectCommand(strSql,Isolation.ReadCommitted,out returnDataTable);
			return returnDataTable;
		}

		/// <summary>
		/// 高级搜索
		/// </summary>
		/// <param name="conditionFields">指定要素数组形式</param>
		/// <param name="xmlNode">结果集要素</param>
		/// <param name="rangs">返回值约束要素</param>
		/// <returns></returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields,string conditionString,XmlNode xmlNode,string[] rangs,string conditionParams)
		{
			string strSql = "";
			StringBuilder selectSqlBuilder = new StringBuilder();
			StringBuilder tableSqlBuilder = new StringBuilder();

			string strSelectIniSql = GetSelectIniString();
			selectSqlBuilder.Append(strSelectIniSql);

			selectSqlBuilder = MakeSelectSql(selectSqlBuilder
				,xmlNode
				,conditionFields);
			selectSqlBuilder.Append("\n");

			string strFromIniSql = GetFromIniString();
			tableSqlBuilder.Append(strFromIniSql);
			tableSqlBuilder.Append("\n");

			tableSqlBuilder.Append("\n");

			StringBuilder whereSqlBuilder = new StringBuilder();
			whereSqlBuilder.Append(" where 1<>2 ");
			// This overload receives a ready condition string instead of a field and value. The
			// 1<>2 prefix works the same way as in the simple search.
			whereSqlBuilder = MakeConditionSql(whereSqlBuilder, conditionString, conditionParams);

			strSql = selectSqlBuilder.ToString()+tableSqlBuilder.ToString()+whereSqlBuilder.ToString();

			string strOrderString = GetOrderString();

			strSql += strOrderString;

			DataTable returnDataTable;
			DbUtils.RunSelectCommand(strSql,Isolation.ReadCommitted,out returnDataTable);
			return returnDataTable;
		}


		private string GetSelectIniString()
		{
			// Refers to the aliases B, C, D, E, F, SendDownFlag and AppraisalFlag that
			// GetFromIniString declares, so both methods must change together. ObjectiveWeight is
			// text: with ObjectiveWeightType 0 a weight of 30 becomes "30.00%", and otherwise a
			// weight of 30 with score_max 100 becomes "30.00/100.00".
			string strSelectIniSql = "Select AP_Objective.ID,d.name as solutionname,c.name as periodname,F.Fname as gatherPeriodName,\r\n\t\t\t\t\t\t\t\tc.FGatherPeriodID,d.id as solutionid,AP_Objective.*,B.Name AS CategoryName ,B.FullName,\r\n\t\t\t\t\t\t\t\t'ObjectiveWeight' = Case D.ObjectiveWeightType When 0 Then cast(cast(AP_Objective.Weight as numeric(28,2)) as nvarchar(12))+'%' \r\n\t\t\t\t\t\t\t\tElse cast(cast(AP_Objective.Weight as numeric(28,2)) as nvarchar(12))+'/'+cast(cast(D.score_max as numeric(28,2)) as nvarchar(12)) End,\r\n\t\t\t\t\t\t\t\tE.Name As EssentialityName,E.FValue As EssentialityValue,\r\n\t\t\t\t\t\t\t\tSendDownFlag.TypeString as IsSendDownString,AppraisalFlag.TypeString as IsAppraisalString \t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t";

			return strSelectIniSql;
		}

		private string GetFromIniString()
		{
			string yesString = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009004026723");
			string noString = Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009004025588");

			// The inner joins drop objectives that have no category, performer, period, gather
			// period or solution. Only essentiality is optional, so its E columns may be null.
			string strFromIniSql = " From AP_Objective INNER JOIN AP_Objective_Category B ON AP_Objective.ObjectiveCategoryID = B.ID\r\n\t\t\t\t\t\tINNER JOIN HM_Employees on HM_Employees.em_id=AP_Objective.PerformerID \t\t\r\n\t\t\t\t\t\tINNER JOIN AP_Periods C ON AP_Objective.PeriodID = C.ID \r\n\t\t\t\t\t\tINNER JOIN AP_GatherPeriods F ON C.FGatherPeriodID=F.FID \r\n\t\t\t\t\t\tINNER JOIN AP_Solutions D ON C.Solution_ID = D.ID \r\n\t\t\t\t\t\tLEFT JOIN AP_Essentiality E ON AP_Objective.EssentialityId = E.ID \r\n\t\t\t\t\t  ";

			// Each flag table is a two-row inline union that maps 0 to the no text and 1 to the
			// yes text. Because it is an inner join, an objective whose IsSendDown or IsAppraisal
			// is neither 0 nor 1 is left out.
			string strtemp = "\r\n\t\t\t\t\t\t\t\tINNER JOIN \r\n\t\t\t\t\t\t\t\t(\r\n\t\t\t\t\t\t\t\t\tselect 0 as TypeNum,'{0}' as TypeString \r\n\t\t\t\t\t\t\t\t\tunion\r\n\t\t\t\t\t\t\t\t\tselect 1 as TypeNum,'{1}' as TypeString \r\n\t\t\t\t\t\t\t\t) as SendDownFlag ON SendDownFlag.TypeNum=AP_Objective.IsSendDown \r\n\t\t\t\t\t\t\t\tINNER JOIN \r\n\t\t\t\t\t\t\t\t(\r\n\t\t\t\t\t\t\t\t\tselect 0 as TypeNum,'{2}' as TypeString \r\n\t\t\t\t\t\t\t\t\tunion\r\n\t\t\t\t\t\t\t\t\tselect 1 as TypeNum,'{3}' as TypeString \r\n\t\t\t\t\t\t\t\t) as AppraisalFlag ON AppraisalFlag.TypeNum=AP_Objective.IsAppraisal \r\n\t\t\t\t\t\t\t  ";
			// {0} and {2} receive the no text, {1} and {3} the yes text.
			strtemp = string.Format(strtemp, noString, yesString, noString, yesString);
			strFromIniSql += strtemp;
			return strFromIniSql;
		}

		
        /// <summary>
        /// 获得"直接主管"
        /// </summary>
        /// <param name="emid">人员内码</param>
        /// <returns></returns>
        public static DataTable GetEmpPerformer(string emid)
        {
            string strSql="";

            // Null becomes empty text, and each single quote is doubled so the id stays inside one
            // SQL string literal.
            emid = (emid ?? "").Replace("'", "''");

            //职位归档
            string strSql1 = string.Format(@"						
									SELECT distinct B.Name As EName,B.EM_ID As EID, C.Name As PName
									FROM ORG_Position_Employee A
									INNER JOIN hm_employees B ON A.emid=B.em_id 
									INNER JOIN ORG_Position C ON A.PositionID = C.ID
									where B.status=1 AND A.IsPrimary = 1 AND B.em_id='{0}' 
								", emid
				);

            //人员自己归档
            string strSql2 = @"
								SELECT B.Name As EName,B.EM_ID As EID, C.Name As PName
								FROM ORG_Position_Employee A
								INNER JOIN hm_employees B ON A.emid=B.em_id 
								INNER JOIN ORG_Position C ON A.PositionID = C.ID
								where B.status=1 AND A.IsPrimary = 1 AND
								A.PositionID IN 
								(
									select b.position_id
									from AP_Solution_Employee a
									inner join AP_Solution_Performers b on a.FPerformerID=b.id
									where a.FType=1 and b.FObjectType=1
									and a.EM_ID ='{0}'
									
									union
									
									select distinct ORG_Position.id as position_id
									from ORG_Position 
									inner join AP_Solution_Performers on AP_Solution_Performers.position_id=ORG_Position.id and AP_Solution_Performers.FObjectType=1
									where ORG_Position.IsDelete=0 and ORG_Position.ParentID in (
										Select b.ID as postionid
										From ORG_Position_Employee a 
										INNER JOIN ORG_Position b ON b.ID = a.PositionID
										WHERE a.EmID = '{1}'
										AND b.IsDelete=0 
									)
									and not exists
									(
										select a.FperformerID 
										from AP_Solution_Employee a 
										inner join AP_Solution_Performers b on a.FPerformerID=b.id
										where FType=1 and b.position_id=ORG_Position.id and b.solution_id=AP_Solution_Performers.solution_id
									)
								)
								";

            //人员归档
            string strSql3 = @"
								SELECT B.Name As EName,B.EM_ID As EID, C.Name As PName
								FROM ORG_Position_Employee A
								INNER JOIN hm_employees B ON A.emid=B.em_id 
								INNER JOIN ORG_Position C ON A.PositionID = C.ID
								where B.status=1 AND A.IsPrimary = 1 AND
								B.em_id in
								(
									select b.position_id as emid 
									from AP_Solution_Employee a
									inner join AP_Solution_Performers b on a.FPerformerID=b.id
									where a.FType=1	and b.FObjectType=0 
									and a.EM_ID ='{2}'
									
									union
									
									select ORG_Position_Employee.emid 
									From ORG_Position_Employee  
									Inner Join ORG_Position B On ORG_Position_Employee.PositionID = B.ID AND B.IsDelete=0
									inner join AP_Solution_Performers on ORG_Position_Employee.EMID=AP_Solution_Performers.position_id and AP_Solution_Performers.FObjectType=0
									where B.ParentID in
									(
										Select b.ID as postionid
										From ORG_Position_Employee a 
										INNER JOIN ORG_Position b ON b.ID = a.PositionID
										WHERE a.EmID = '{3}'
										AND b.IsDelete=0 
									)   	
									and not exists
									(
										select a.FperformerID 
										from AP_Solution_Employee a 
										inner join AP_Solution_Performers b on a.FPerformerID=b.id
										where FType=1 and b.position_id=ORG_Position_Employee.EMID and b.solution_id=AP_Solution_Performers.solution_id 
									)
								)
								";


            // UNION removes rows repeated across the three parts, and the trailing ORDER BY sorts
            // the whole result by employee name.
            strSql = strSql2 + " union " + strSql3 + " union " + strSql1 + " \r\n order by B.Name";

            // Fills {0} and {1} in the position query and {2} and {3} in the employee query with
            // the same escaped id.
            strSql = string.Format(strSql, emid, emid, emid, emid);

			DataTable returnDataTable;
			DbUtils.RunSelectCommand(strSql,out returnDataTable);

            return returnDataTable;
        }
 
        #region 辅助方法
        /// <summary>
        /// 排序
        /// </summary>
        /// <returns></returns>
        private string GetOrderString()
        {
            string strOrderString = " Order By AP_Objective.Code,AP_Objective.CreateDataTime ";
            return strOrderString;
        }


        /// <summary>
        /// 当前界面，需要根据人选的内码 获得人选的部门+'，'+职位
        /// </summary>
        /// <param name="emid">人选的内码</param>
        /// <returns></returns>
        public static string GetUnitPositionNameByEmid(Guid emid)
        {
            string strResult = "";
            // Top 1 without ORDER BY, so if the employee has several primary positions, which one
            // is used is not fixed. The id is bound through the positional ? parameter.
            string strSql = @"Select Top 1 D.FullName,C.Name from HM_Employees A 
							Inner Join ORG_Position_Employee B ON A.EM_ID = B.EmID and B.IsPrimary=1 
							Inner Join ORG_Position C ON B.PositionID = C.ID 
							Inner Join ORG_Unit D ON C.UnitID = D.ID 
							Where A.EM_ID = ?";

            DataTable dtReuslt;
            DbUtils.RunSelectCommand(strSql, out dtReuslt, DbUtils.MakeGuidInParam("@EM_ID", emid));
            // A hit gives "FullName,Name", for example "Head Office/Sales,Manager". No hit gives
            // the lone separator ",".
            if (dtReuslt.Rows.Count > 0)
            {
                strResult = strResult + dtReuslt.Rows[0]["FullName"].ToString() + "," + dtReuslt.Rows[0]["Name"].ToString();
            }
            else
            {
                strResult += ",";
            }
            return strResult;
        }

        /// <summary>
        /// 按人选内码（em_id） 和 登陆用户所属Position 获得此登陆用户能查看的 所有绩效目标的 人选(姓名)清单
        /// </summary>
        /// <param name="performerId">人选的em_id</param>
        /// <param name="actorId">当前登陆用户</param>
        public static DataTable GetEmployeeList(Guid performerId,string actorId)
        {
            DataTable dtReuslt;

            DataTable dataCopy = new DataTable();

            string strSql;

            //直接主管查询的时候，需要把人选本身也加上
            if (performerId.ToString().ToLower() == actorId.ToLower())
            {
                strSql = senderOfActorSql(actorId);
                DbUtils.RunSelectCommand(strSql, out dtReuslt);
            }
            else
            {
                strSql = senderOfActorSql(actorId);
                DbUtils.RunSelectCommand(strSql, Isolation.ReadCommitted, out dtReuslt);
                // The table created above is replaced here. In this branch the people found by
                // GetEmpPerformer for the actor are added to the sender list.
                dataCopy = GetEmpPerformer(actorId.ToString());
                for (int i = 0; i < dataCopy.Rows.Count; i++)
                {
                    bool dupicateRow = false;
                    for (int j = 0; j < dtReuslt.Rows.Count; j++)
                    {
                        // A row is skipped when its EID already appears as an EM_ID. Column lookup
                        // by name ignores case, so EM_ID finds the em_id column that
                        // senderOfActorSql returns.
                        if (dtReuslt.Rows[j]["EM_ID"].ToString().ToLower() == dataCopy.Rows[i]["EID"].ToString().ToLower())
                        {
                            dupicateRow = true;
                        }
                    }
                    if (!dupicateRow)
                    {
                        // Added rows fill only EM_ID and Name. Other columns, if any, stay null.
                        DataRow row = dtReuslt.NewRow();
                        row["EM_ID"] = dataCopy.Rows[i]["EID"];
                        row["Name"] = dataCopy.Rows[i]["EName"];
                        dtReuslt.Rows.Add(row);
                    }
                }

            }
            return dtReuslt;
        }

        private static string senderOfActorSql(string actorId)
        {
            // The first part lists active employees whose FType=1 assignment points to an
            // employee-type performer record for the actor. The second part lists active holders
            // of the parent position of the actor's primary position, but only while the actor's
            // performer record has no FType=1 assignment. Both {0} and {1} take the same escaped
            // id.
            string strSql = @"
						select distinct a.em_id,c.name
						from AP_Solution_Employee a
						inner join AP_Solution_Performers b on a.FPerformerID=b.id
						inner join hm_employees c on (c.em_id=a.em_id AND c.Status=1)
						where a.FType=1	and b.FObjectType=0 
						and  b.position_id = '{0}' 
						
						union 
						
						select distinct e.em_id,e.name
						from AP_Solution_Performers
						inner join ORG_Position_Employee a on  a.emid = AP_Solution_Performers.position_id 
						inner join ORG_Position b on a.positionid=b.id and a.IsPrimary=1
						inner join ORG_Position c on c.id=b.parentid 
						inner join ORG_Position_Employee d on d.positionid=c.id 
						inner join hm_employees e on (e.em_id=d.emid AND e.Status=1)
						where AP_Solution_Performers.position_id= '{1}' 
						and not exists
						(
							select distinct a.FperformerID 
							from AP_Solution_Employee a 
							inner join AP_Solution_Performers b on a.FPerformerID=b.id
							where a.FType=1 and b.id=AP_Solution_Performers.id 
						)
					";
            string safeActorId = (actorId ?? "").Replace("'", "''");
            return string.Format(strSql, safeActorId, safeActorId);
        }
        #endregion


		#endregion  Method
    }
}
