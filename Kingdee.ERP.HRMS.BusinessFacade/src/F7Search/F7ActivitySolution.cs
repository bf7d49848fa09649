/*
 * Supplies an F7 lookup over AP_Solutions rows. Each search builds one SQL statement over a
 * derived table of solutions joined to their AP_Periods rows and owning organization, filters it,
 * orders it by sequence and returns the rows as a DataTable. GetSelectIniString builds that
 * derived table and restricts it to three kinds of solution: those with no company, those of
 * organizations whose code starts with one of the caller's codes, and, where SubordinateView is 1,
 * those of the parent organizations of those codes. Quick and advanced searches read the exam type
 * and status from the pipe-separated conditionParams and pass the rest of the filtering to
 * MakeConditionSql from F7Base.
 */
using System;
using System.Data;
using System.Xml;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.SearchManager;

namespace Kingdee.ERP.HRMS.BusinessFacade.F7Search
{
	/// <summary>
	/// Registered as "activitysolution"; NewInstance gives a fresh lookup, and the key column
	/// SolutionID is an alias defined in the derived table.
	/// </summary>
	public class F7ActivitySolution : F7Base
	{

		private static readonly string TYPE = "activitysolution";

		public F7ActivitySolution()
		{

		}

		#region 成员属性
		/// <summary>
		/// IF7Manager的实例
		/// </summary>
		override public IF7Manager NewInstance
		{
			get { return new F7ActivitySolution(); }
		}

		/// <summary>
		/// F7控件的类型，用于判断生成哪个F7控件
		/// </summary>
		override public string Type
		{
			get { return TYPE; }
		}

		/// <summary>
		/// F7控件的名称，用于显示。
		/// </summary> 
		override public string Name
		{
			get { return ERP.HRMS.Common.HRResource.GetResource("绩效考核方案查询", "009004027424"); }
		}

		/// <summary>
		/// F7控件的主键字段的名称
		/// </summary>
		override public string PrimaryKeyField 
		{
			get { return "SolutionID"; }
		}
		#endregion

		#region 成员方法
		/// <summary>
		/// 快捷查询
		/// </summary>
		/// <param name="conditionField">默认的搜索字段</param>
		/// <param name="conditionValue">输入的搜索条件</param>
		/// <param name="xmlNode">搜索控件的XML配置</param>
		/// <param name="rangs">控制范围</param>
		/// <param name="conditionParams">查询条件的传入的参数集合 如语言等，以|分隔每个值</param>
		/// <param name="strCompare">查询条件的传入的参数集合 如语言等，以|分隔每个值</param>
		/// <returns></returns>
		public override DataTable GetSearchResult(string conditionField, string conditionValue, XmlNode xmlNode, string[] rangs, string conditionParams, string strCompare)
		{
			// Quick search: the derived-table SELECT, then WHERE 1=1 extended by MakeConditionSql
			// with the field, value, comparison and exam-type/status clause, then ORDER BY
			// sequence. A failing query returns an empty DataTable with no columns.
			string sqlString = "";
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			string SelectIni = "";
			SelectIni = GetSelectIniString(rangs);
			stringBuilder.Append(SelectIni);

			string _FromIni = "";

			System.Text.StringBuilder _SqlWhere = new System.Text.StringBuilder();

			_SqlWhere.Append(" where 1=1 ");

			string _ConditionParams = "";

			// conditionParams needs at least two '|' parts, exam type then status, so "1|2" gives
			// ExamType='1' AND Status ='2'. With fewer parts this throws IndexOutOfRangeException
			// outside the try. Single quotes are doubled to keep the values inside the literals.
			string[] parama = conditionParams.Split('|');
			_ConditionParams = " ExamType='" + parama[0].Replace("'", "''") + "' AND Status ='" + parama[1].Replace("'", "''") + "'";

			_SqlWhere = MakeConditionSql(_SqlWhere, conditionField, conditionValue, _FromIni, _ConditionParams, strCompare);

			sqlString = stringBuilder.ToString() + _SqlWhere.ToString();

			sqlString = sqlString + GetOrderString();

			DbInfo db = new DbInfo();
			DataTable dataTable;
			try
			{
				db.RunSelectCommand(sqlString, out dataTable);
			}
			catch
			{
				dataTable = new DataTable();
			}
			return dataTable;
		}

		/// <summary>
		/// 条件查询
		/// </summary>
		/// <param name="conditionSql"></param>
		/// <returns></returns>
		public override DataTable GetLastSearchResult(string conditionSql, XmlNode xmlNode, string[] rangs)
		{
			// Re-reads chosen solutions: conditionSql goes unchanged into SolutionID in (...), so
			// it must already be a SQL list or subquery, and only Status 2 rows are kept. An empty
			// conditionSql gives WHERE 1=2, which returns no rows but the usual columns. Errors
			// are not caught.
			string sqlString = "";

			System.Text.StringBuilder stringBuilder1 = new System.Text.StringBuilder();
			stringBuilder1.Append(GetSelectIniString(rangs));

			System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder();

			stringBuilder2.Append(" WHERE ");
			if (conditionSql != "")
			{
				stringBuilder2.Append(" SolutionID in (" + conditionSql + ") AND Status=2 ");
			}
			else
			{
				stringBuilder2.Append(" 1=2");
			}
			sqlString = stringBuilder1.ToString() + stringBuilder2.ToString();

			sqlString = sqlString + GetOrderString();
			DbInfo db = new DbInfo();
			DataTable dataTable;
			db.RunSelectCommand(sqlString, out dataTable);
			return dataTable;
		}

		/// <summary>
		/// 高级查询
		/// </summary>
		/// <param name="conditionFields">查询条件</param>
		/// <param name="conditionString">查询条件值</param>
		/// <param name="xmlNode"></param>
		/// <param name="rangs">控制范围</param>
		/// <returns></returns>
		public override DataTable GetAdvSearchResult(string[] conditionFields, string conditionString, XmlNode xmlNode, string[] rangs, string conditionParams)
		{
			// Advanced search: the same SELECT and exam-type/status clause as the quick search,
			// with conditionString passed to the two-argument MakeConditionSql overload; errors
			// reach the caller.
			string sqlString = "";

			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

			string SelectIni = GetSelectIniString(rangs);
			stringBuilder.Append(SelectIni);

			System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder();

			stringBuilder2.Append(" where 1=1 ");

			string[] parama = conditionParams.Split('|');
			string _ConditionParams = " ExamType='" + parama[0].Replace("'", "''") + "' AND Status ='" + parama[1].Replace("'", "''") + "'";

			stringBuilder2 = MakeConditionSql(stringBuilder2, conditionString, _ConditionParams);

			sqlString = stringBuilder.ToString() + stringBuilder2.ToString();

			sqlString = sqlString + GetOrderString();
			DbInfo db = new DbInfo();
			DataTable dataTable;
			db.RunSelectCommand(sqlString, out dataTable);
			return dataTable;
		}

		#region SQL语句
        /// <summary>
        /// Builds two organization filters from the caller's dot-separated codes. codes becomes
        /// 1!=1 OR Code Like 'c%' for each code c, which matches that code and every code under it.
        /// secondLevelCompanyCodes collects every proper prefix of each code, so ["01.02.03"] gives
        /// 01 and 01.02, which become Code IN('01','01.02'). A code without a dot adds no prefix,
        /// and with no prefixes at all the filter becomes 1!=1, which matches nothing.
        /// </summary>
        private string GetSelectIniString(string[] companyCodes)
        {
            //组织机构权限控制
            string codes = "1!=1";
            string[] strArry;
            string secondLevelCompanyCodes = "";
            
            for (int i = 0; i < companyCodes.Length; i++)
            {
                codes += " OR Code Like '" + companyCodes[i].Replace("'", "''") + "%' ";

                strArry = companyCodes[i].Split('.');

                for (int j = 0; j < strArry.Length - 1; j++)
                {
                    if (secondLevelCompanyCodes.Length != 0)
                    {
                        string m_str = "";
                        for (int k = 0; k <= j ; k++)
                        {
                            if (m_str.Length != 0)
                                m_str += ".";
                            m_str += strArry[k]; 
                        }

                        // Each later prefix is rebuilt from parts 0..j, so j=1 of "01.02.03"
                        // appends "01.02". A prefix shared by several codes is appended again,
                        // which the IN list tolerates.
                        secondLevelCompanyCodes = secondLevelCompanyCodes + "," + m_str;
                    }
                    else
                    {
                        // Reached only at j=0 of the first code that contains a dot, where the
                        // single part is itself the prefix.
                        secondLevelCompanyCodes = strArry[j];
                    }
                }
            }

            // check secondLevelCompanyCodes
            if (secondLevelCompanyCodes.Length != 0)
            {
                strArry = secondLevelCompanyCodes.Split(',');
                secondLevelCompanyCodes = "";
                
                for(int i=0;i<strArry.Length;i++)
                {
                    if (secondLevelCompanyCodes.Length != 0)
                    {
                        secondLevelCompanyCodes += ",";
                    }

                    secondLevelCompanyCodes = secondLevelCompanyCodes + "'" + strArry[i].Replace("'", "''") + "'" ;
                }

                secondLevelCompanyCodes = " Code IN(" + secondLevelCompanyCodes + ")";
            }


            if (secondLevelCompanyCodes == "")
            {
                secondLevelCompanyCodes = " 1!=1";
            }

			// Aliasing the derived table as ActivitySolution lets the outer WHERE and ORDER BY use
			// SolutionID, Status and sequence. DISTINCT folds the per-period rows of the
			// AP_Periods join into one row per solution and period status. CONVERT style 20 cut to
			// 10 characters yields yyyy-mm-dd.
			string _SelectIni = @"
				SELECT * FROM (
				SELECT Distinct A.Id As SolutionID,A.Name As SolutionName,CONVERT(VARCHAR(10),A.valid_from,20) AS SolutionCreateDate,
				C.Name As OrgName,A.ExamType,A.Company_id,A.sequence,B.Status 
				FROM AP_Solutions A 
				INNER JOIN AP_Periods B ON A.ID = B.Solution_Id
				LEFT JOIN ORG_UNIT C ON A.Company_id=C.ID
				WHERE (A.company_id IS NULL)
						or ((A.company_id in
									(
										SELECT ID FROM ORG_Unit
										WHERE ( " + secondLevelCompanyCodes + @") AND FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}' 
									) and A.SubordinateView = 1
							)
						OR (A.company_id in
									(
									SELECT ID
										FROM ORG_Unit
											WHERE (@Codes) AND 
												(FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}')
											AND StatusID = 1
									)
								))) ActivitySolution 
				";

            // @Codes is replaced as text, not bound as a parameter; this branch also requires
            // StatusID = 1.
            _SelectIni = _SelectIni.Replace("@Codes", codes);

            return _SelectIni;
        }


        /// <summary>
        /// select语句 from 前面的字符串
        /// </summary>
        private string GetFromIniString()
        {
            return "";
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <returns></returns>
        private string GetOrderString()
        {
            // Orders by the sequence column that the derived table carries through.
            return " ORDER BY sequence";
        }
        #endregion

        #endregion

    }
}
