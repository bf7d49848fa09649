/*
 * Answers picker searches for appraisal solution periods, one result row per period of a solution.
 * Each query method joins the shared SELECT and WHERE prefix built by GetSelectIniString from the
 * company code ranges, an empty FROM suffix, a condition clause that starts with "and", and a
 * fixed ORDER BY. It then runs the text at read-uncommitted isolation through DbUtils.
 * GetSearchResult and GetAdvSearchResult also turn a pipe-separated filter string into extra
 * predicates and pass them to base-class MakeConditionSql overloads. Only GetSearchResult turns a
 * failed query into an empty table.
 */
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using System.Text;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// F7Solution 的摘要说明。
	/// </summary>
    public class F7Solution : F7Base
    {
        /// <summary>
        /// F7查询类型标识
        /// </summary>
        private static readonly string TYPE = "appraisalsolution";
        public F7Solution()
        {

        }
        /// <summary>
		/// 返回实例
		/// </summary>
		public override Kingdee.ERP.HRMS.BusinessFacade.F7Search.IF7Manager NewInstance
		{
			// Each call returns a new instance; the only field is static and read-only, so
			// instances share no changing state.
			get { return new F7Solution(); }
		}
		/// <summary>
		/// F7查询类型
		/// </summary>
		public override string Type
		{
			get { return F7Solution.TYPE; }
		}
		/// <summary>
		/// F7查询名称
		/// </summary>
		public override string Name
		{
			get { return HRResource.GetResource("绩效方案查询", "009004027445"); }
		}
        /// <summary>
        /// 主键
        /// </summary>
        public override string PrimaryKeyField
        {
            // Matches the PeriodID alias (T2.[ID]) in the select, so one solution can appear in
            // several rows, once per period.
            get { return "PeriodID"; }
        }

		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="conditionField">查询字段</param>
		/// <param name="conditionValue">查询值</param>
		/// <param name="xmlNode">xml节点</param>
		/// <param name="rangs">公司编码范围</param>
		/// <param name="conditionParams">过滤条件</param>
		/// <returns></returns>
        public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
        {

            string strSql = "";
            StringBuilder stbSqlIni = new StringBuilder();
            StringBuilder stbFromIni = new StringBuilder();
            
            // The company ranges must not be null, because GetSelectIniString reads their Length.
            string selectIni = GetSelectIniString(rangs);

            stbSqlIni.Append(selectIni);
            stbSqlIni.Append("\n");

            string fromIni = GetFromIniString();
            stbFromIni.Append(fromIni);
            stbFromIni.Append("\n");
            string strSource = "";

            stbFromIni.Append("\n");

            StringBuilder stbSqlCondition = new StringBuilder();
            // The prefix's WHERE ends with a closing parenthesis, so every condition appended here
            // must begin with "and"; 1<>2 is always true.
            stbSqlCondition.Append(" and 1<>2 ");

            //对Param参数字符串拆分成几个几个逻辑表达式
            string[] paramArray = conditionParams.Split('|');

            //传什么过滤条件,之后添加什么Sql语句 固定写法
            string addConSql = "";

            // Split always returns at least one element, so index 0 exists; for example "A|1,2"
            // gives ExamType='A' and status in ('1','2'). When the first part is blank, "1 = 1"
            // stands in so later " and ..." parts still follow a predicate.
            if (paramArray[0].Trim() != "")
            {
                addConSql = " T1.ExamType='" + paramArray[0].Replace("'", "''") + "'";
            }
            else
            {
                addConSql = "1 = 1";
            }
            // Only two-part and four-part strings add more filters; three parts, or more than
            // four, keep just the exam type.
            if (paramArray.Length == 2)
            {
                if (paramArray[1].Trim() != "")
                {
                    // Quotes are doubled first and commas then become ',', so "1,3" becomes
                    // ('1','3') and each item stays one literal.
                    addConSql = addConSql + " and T2.status in ('" + paramArray[1].Replace("'", "''").Replace(",", "','") + "')";
                }
            }
            else if(paramArray.Length ==4)
            {
                // In the four-part form, status, method and FCustomSequence lists are each added
                // only when their part is not blank.
                if (paramArray[1].Trim() != "")
                {
                    addConSql = addConSql + " and T2.status in ('" + paramArray[1].Replace("'", "''").Replace(",", "','") + "')";
                }
                if (paramArray[2].Trim() != "")
                {
                    addConSql = addConSql + " and T1.method in ('" + paramArray[2].Replace("'", "''").Replace(",", "','") + "')";
                }
                if (paramArray[3].Trim() != "")
                {
                    addConSql = addConSql + " and T1.FCustomSequence in ('" + paramArray[3].Replace("'", "''").Replace(",", "','") + "')";
                }
            }
            // Status is shown to users as a label, so typed text is mapped back to the stored code
            // that the PeriodStatus CASE uses. The labels are tested in the order 2, 3, 1, and the
            // first label containing the text wins. An empty value matches the first label and
            // becomes "2". Text found in no label is left as typed.
            if (conditionField.ToLower().IndexOf("t2.status") >= 0)
            {
                if (HRResource.GetResource("考核中", "009004027446").IndexOf(conditionValue) >= 0)
                {
                    conditionValue = "2";
                }
                else if (HRResource.GetResource("考核完成", "009004027447").IndexOf(conditionValue) >= 0)
                {
                    conditionValue = "3";
                }
                else if (HRResource.GetResource("未考核", "009004027448").IndexOf(conditionValue) >= 0)
                {
                    conditionValue = "1";
                }
            }

            stbSqlCondition = MakeConditionSql(stbSqlCondition, conditionField, conditionValue, strSource, addConSql, strCompare);
            strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
            string strOrder = GetOrderString();
            strSql = strSql + strOrder;
            DataTable dt;
            // A failed query gives an empty table here, so callers cannot tell an error from no
            // matches.
            try
            {
                DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
            }
            catch
            {
                dt = new DataTable();
            }
            return dt;
        }

        /// <summary>
        /// 按当前条件查询
        /// </summary>
        /// <param name="conditionSql">ID查询条件</param>
        /// <param name="xmlNode">xml节点</param>
        /// <param name="rangs">公司编码范围</param>
        /// <returns></returns>
        public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
        {
            string strSql = "";
            StringBuilder stbSqlIni = new StringBuilder();
            StringBuilder stbFromIni = new StringBuilder();
           
            stbSqlIni.Append(GetSelectIniString(rangs));
            stbSqlIni.Append("\n");


            stbFromIni.Append(GetFromIniString());
            stbFromIni.Append("\n");

            stbFromIni.Append("\n");

            StringBuilder stbSqlCondition = new StringBuilder();
            stbSqlCondition.Append(" and  ");
            // conditionSql is placed as written inside IN (...) as a list of period IDs; an empty
            // string gives "1=2" and no rows.
            if (conditionSql != "")
            {
                stbSqlCondition.Append(" T2.[ID] in (" + conditionSql + ")");
            }
            else
            {
                stbSqlCondition.Append(" 1=2");
            }
            strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
            string strOrder = GetOrderString();
            strSql = strSql + strOrder;
            DataTable dt;
            // Unlike GetSearchResult, a database error here is not caught and reaches the caller.
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
            return dt;
        }
		/// <summary>
		/// //根据条件查询
		/// </summary>
		/// <param name="conditionFields">查询字段集合</param>
		/// <param name="conditionString">查询条件</param>
        /// <param name="xmlNode">xml节点</param>
		/// <param name="rangs">公司编码范围</param>
		/// <param name="conditionParams">过滤条件</param>
		/// <returns></returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			string strSql = "";
			StringBuilder stbSqlIni = new StringBuilder();
			StringBuilder stbFromIni = new StringBuilder();

			string selectIni = GetSelectIniString(rangs);

			stbSqlIni.Append(selectIni);
			stbSqlIni.Append("\n");

			string fromIni = GetFromIniString();
			stbFromIni.Append(fromIni);
			stbFromIni.Append("\n");

			stbFromIni.Append("\n");

			StringBuilder stbSqlCondition = new StringBuilder();
			stbSqlCondition.Append(" and 1<>2 ");

			//对Param参数字符串拆分成几个几个逻辑表达式
			string[] paramArray = conditionParams.Split('|');

			//传什么过滤条件,之后添加什么Sql语句 固定写法
			string addConSql = "";

			if (paramArray[0].Trim() != "")
			{
				addConSql = " T1.ExamType='" + paramArray[0].Replace("'", "''") + "'";
			}
			else
			{
				addConSql = "1 = 1";
			}
			// Only the two-part form adds a status filter here; four-part strings keep just the
			// exam type.
			if (paramArray.Length == 2)
			{
				if (paramArray[1].Trim() != "")
				{
					addConSql = addConSql + " and T2.status in ('" + paramArray[1].Replace("'", "''").Replace(",", "','") + "')";
				}
			}

			// This overload takes the condition string whole instead of a field, value and
			// comparison.
			stbSqlCondition = MakeConditionSql(stbSqlCondition, conditionString, addConSql);
			strSql = stbSqlIni.ToString() + stbFromIni.ToString() + stbSqlCondition.ToString();
            string strOrder = GetOrderString();
            strSql = strSql + strOrder;
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, Isolation.ReadUnCommitted, out dt);
			return dt;
		}

		/// <summary>
		/// 得到公司
		/// </summary>
		/// <param name="companyCodes"></param>
		/// <returns></returns>
		private string GetSelectIniString(string[] companyCodes)
		{
			// Starts false so each range can be added with OR; for a range "01" the clause matches
			// code 01 and every code beginning with it. An empty array leaves both clauses false,
			// so only solutions with no company remain.
			string wheresql = "1!=1";

			string[] comids ;
			string comidlist = "";
			for (int i = 0;i < companyCodes.Length ; i++)
			{
				wheresql = wheresql + " OR Code Like '" + companyCodes[i].Replace("'", "''") + "%' ";
				// Collects every proper dotted prefix of each code, meaning the ancestors of the
				// range's unit. For "01.02.03", j=0 gives "01" and j=1 gives "01.02"; the last
				// segment is skipped. A one-segment code adds nothing. Duplicates across ranges
				// can occur, which IN tolerates.
				comids = companyCodes[i].Split('.');

				for (int j = 0;j < comids.Length - 1 ;j++ )
				{
					if (comidlist.Length != 0)
					{
						string childid = "";
						for(int m = 0;m <= j; m++)
						{
							if(childid.Length != 0)
							{
								childid = childid + ".";
							}
							childid = childid + comids[m];
						}

						comidlist = comidlist + "," + childid;
					}
					else
					{
						comidlist =comids[j];
					}
				}


			}
			if(comidlist.Length != 0)
			{
				// Rebuilds the comma list as quoted literals, for example " Code
				// IN('01','01.02')".
				comids = comidlist.Split(',');
				comidlist = "";
				for(int k = 0; k < comids.Length ; k ++)
				{
					if(comidlist.Length !=0)
					{
						comidlist = comidlist + ",";
					}
					comidlist = comidlist + "'"+ comids[k].Replace("'", "''") + "'";
				}
				comidlist = " Code IN(" + comidlist + ")";
			}
			if ( comidlist == "")
			{
				comidlist = " 1!=1";
			}
			// Ancestor companies' solutions appear only when the solution allows subordinate
			// viewing, or when the period allows it and has status 3. Companies in or below a
			// range need no such flag. The inner joins drop solutions without periods and periods
			// without a gathering period. convert with style 20 cut to varchar(10) yields
			// yyyy-mm-dd text.
			string selectIni = @"
							select T1.[ID] as SolutionID,T1.[name] as SolutionName,T2.[ID] as PeriodID,
								'" + HRResource.GetResource("从","009004027429") + @"' + convert(varchar(10),T3.FStartDate,20) + 
								'" + HRResource.GetResource("到","009004027430") + @"' + convert(varchar(10),T3.FEndDate,20) as PeriodFromTo,
								convert(varchar(10),T1.valid_from,20) as ValidFrom,T4.[Name] as CompanyName,
								case T1.status when 1 then '" + HRResource.GetResource("使用中","009004027433") + @"' 
												when 2 then '" + HRResource.GetResource("已关闭","009004027127") + @"' else '" + HRResource.GetResource("计划中","009004027434") + @"' end as Status,
								(case T2.status when 2 then '" + HRResource.GetResource("考核中","009004027446") + @"' 
												when 3 then '" + HRResource.GetResource("考核完成","009004027447") + @"' 
												else '" + HRResource.GetResource("未考核","009004027448") + @"' end) as PeriodStatus
							from AP_Solutions T1
							inner join AP_Periods T2 on T2.solution_id = T1.[ID]
							inner join AP_GatherPeriods T3 on T3.FID = T2.FGatherPeriodID
							left join org_unit T4 on T4.[ID] = T1.company_id
							LEFT JOIN APD_SolutionPeriod AS sp ON sp.PeriodID = T2.ID AND sp.SolutionID = T1.ID 
							WHERE (T1.company_id IS NULL) 
								or ((T1.company_id in
									(
										SELECT ID FROM ORG_Unit
										WHERE ( " + comidlist + @") AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' 
									) and (T1.SubordinateView = 1 OR (sp.SubordinateView = 1 AND T2.status = 3))
								)
								OR (T1.company_id in
									(
										SELECT ID FROM ORG_Unit
										WHERE (" + wheresql + @") AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' 
									) 
									))";

			return selectIni;
		}

		private string GetFromIniString()
		{
			// Empty because all joins are already inside the select prefix.
			string fromIni = @"";
			return fromIni;
		}
		private string GetOrderString()
		{
			// ValidFrom is yyyy-mm-dd text, so sorting the text also sorts by date, newest first.
			string strCtrl = " order by ValidFrom desc";
			return strCtrl;
		}
	}
}
