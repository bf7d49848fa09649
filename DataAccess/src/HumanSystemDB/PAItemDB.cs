using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 工资系统的工资项目与类别（HumanSystem.PAItem）：工资项目 t_PAItem（FIsRedeployData 记发数据、FIsManagerVisable
	/// 管理视图显示），用户对项目的权限 t_PaItemRight 与用户组 t_Group（组 1 为管理员），工资系统用户 t_User
	/// （FDataVokeType 数据权限位），工资类别 t_PA_Pama（当前年度、期间、次数，FMulti 多类别）及其机构 t_PA_HrOrg，
	/// 类别的工资项目 t_PAClassItem，类别的职员 t_PA_ItemClsV 与职员 t_PA_Personal（FHrID 为人事的员工），
	/// 工资数据 t_PANewData（每个工资项目一列，列名为项目的 FEmpField），用户的工资方案项目 t_HSSchemeItem。
	/// 人事用户对应的工资系统用户为 HRMS_Users.PayUserID。
	/// </summary>
	public class PAItemDB : EntityDB
	{
		private static PAItemDB s_instance;

		private PAItemDB() : base("t_PAItem", "FItemID")
		{
		}

		public static PAItemDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PAItemDB();
				return s_instance;
			}
		}

		private const string ItemColumns = @"SELECT I.FItemID, I.FItemName, I.FItemName_CHT, I.FItemName_EN, I.FEmpField, I.FDataType,
			I.FFieldType, I.FFieldSize, I.Fweisu, I.Fattrib AS FAttrib, I.FSno, I.FIsPayRollData, CAST(I.FIsRedeployData AS bit) AS FIsRedeployData,
			I.FIsManagerVisable FROM t_PAItem I";

		/// <summary>用户（或其所在的非 0 用户组）有查看权限（FType 0 或 3）的项目（PAIFilterXml 的条件）</summary>
		private const string ItemRight = @" EXISTS (SELECT 1 FROM t_PaItemRight R WHERE R.FItemID = I.FItemID AND (R.FType = 0 OR R.FType = 3)
			AND (R.FUserID IN (SELECT FGroupID FROM t_Group WHERE FGroupID <> 0 AND FUserID = ?) OR R.FUserID = ?))";

		/// <summary>工资类别及其机构（PACategoryDB 的列）</summary>
		private const string ClsColumns = @"SELECT DISTINCT B.FClsID, B.FClsName, COALESCE(C.Name, '') AS UnitName,
			B.FYear, B.FPeriod, B.FPutNo, B.FMulti FROM t_PA_Pama B LEFT JOIN t_PA_HrOrg A ON B.FClsID = A.FClsID
			LEFT JOIN ORG_Unit C ON A.FOrgID = C.ID";

		/// <summary>用户（或其所在的用户组）被授权的类别（对象类型 89、访问位 1，对象 0 为全部类别）</summary>
		private const string ClsRight = @" INNER JOIN t_AccessControl TAC ON (B.FClsID = TAC.FObjectID OR TAC.FObjectID = 0)
			AND TAC.FAccessMask & 1 = 1 AND TAC.FObjectType = 89
			AND (TAC.FUserID IN (SELECT FGroupID FROM t_Group WHERE FGroupID <> 0 AND FUserID = ?) OR TAC.FUserID = ?)";

		private static IDbDataParameter Int(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, prams);
			return dt;
		}

		private static DataTable Items(string where, int userId, bool isUserFun)
		{
			string sql = ItemColumns + " WHERE " + where + (isUserFun ? " AND" + ItemRight : "") + " ORDER BY I.FSno, I.FItemID";
			return isUserFun ? Select(sql, Int("FUserID", userId), Int("FUserID", userId)) : Select(sql);
		}

		/// <summary>以逗号分隔的项目内码（非数字的略去）</summary>
		private static string IdList(string ids)
		{
			var list = new StringBuilder();
			foreach (string id in (ids ?? "").Split(','))
			{
				int value;
				if (int.TryParse(id.Trim(), out value))
					list.Append(list.Length > 0 ? "," : "").Append(value);
			}
			return list.Length > 0 ? list.ToString() : "NULL";
		}

		#region 工资项目

		/// <summary>工资记发数据项目（FIsPayRollData）；isUserFun 时只取用户有权限的</summary>
		public static DataTable GetList(int userId, bool isUserFun)
		{
			return Items("I.FIsPayRollData <> 0", userId, isUserFun);
		}

		/// <summary>可在管理视图显示的项目（EmployeeSalaryViewXmlDoc 的条件：数值项目，去掉制单、审核、复核人）</summary>
		public static DataTable GetManageList(int userId, bool isUserFun)
		{
			return Items(@"I.FDataType IN (3, 5, 6) AND I.FFieldType > 0
				AND UPPER(I.FEmpField) NOT IN ('FPREPARERID', 'FCHECKERID', 'FRECHECKERID')", userId, isUserFun);
		}

		/// <summary>全部项目，FIsChecked 为 True 的是类别的项目（t_PAClassItem）</summary>
		public static DataTable GetPayItemData(int clsId)
		{
			return Select(@"SELECT CASE WHEN C.FItemID IS NULL THEN '' ELSE 'True' END AS FIsChecked, I.FItemID, I.FItemName, I.FItemName_CHT,
				I.FItemName_EN, I.FDataType, I.FFieldSize, I.Fweisu, I.Fattrib AS FAttrib FROM t_PAItem I
				LEFT JOIN t_PAClassItem C ON C.FItemID = I.FItemID AND C.FClsID = ? ORDER BY I.FSno, I.FItemID", Int("FClsID", clsId));
		}

		/// <summary>类别的项目改为 itemIds（逗号分隔）</summary>
		public static void SavePayItemAndCls(int clsId, string itemIds, int userId)
		{
			DbUtils.RunCommand("DELETE FROM t_PAClassItem WHERE FClsID = ?", Int("FClsID", clsId));
			DbUtils.RunCommand("INSERT INTO t_PAClassItem (FClsID, FItemID) SELECT ?, FItemID FROM t_PAItem WHERE FItemID IN (" + IdList(itemIds) + ")",
				Int("FClsID", clsId));
		}

		/// <summary>记发数据项目改为 itemids（逗号分隔）</summary>
		public static void SaveRedeployItems(string itemids)
		{
			DbUtils.RunCommand("UPDATE t_PAItem SET FIsRedeployData = CASE WHEN FItemID IN (" + IdList(itemids) + ") THEN 1 ELSE 0 END");
		}

		/// <summary>管理视图显示的项目改为 itemids（逗号分隔）</summary>
		public static void SaveManagerItems(string itemids)
		{
			DbUtils.RunCommand("UPDATE t_PAItem SET FIsManagerVisable = CASE WHEN FItemID IN (" + IdList(itemids) + ") THEN 1 ELSE 0 END");
		}

		/// <summary>用户工资方案（t_HSSchemeItem）中的项目，按方案中的次序</summary>
		public static DataTable GetSchemeItemData(string userAccount)
		{
			return Select(@"SELECT I.FItemID, I.FEmpField, I.FItemName, I.FItemName_CHT, I.FItemName_EN, I.FDataType FROM t_HSSchemeItem S
				INNER JOIN t_PAItem I ON I.FItemID = S.FItemID INNER JOIN HRMS_Users U ON U.PayUserID = S.FUserID
				WHERE U.Account = ? ORDER BY S.FIndex", DbUtils.MakeNVarCharInParam("Account", userAccount, 50));
		}

		#endregion

		#region 工资类别与期间

		/// <summary>
		/// 工资类别；mutiType 为 0、1 时只取 FMulti 等于它的类别，其他值取全部（推断）；
		/// checkRight（门面对非管理员传 true）时只取用户被授权的类别。
		/// </summary>
		public static DataTable GetClsData(int mutiType, int userId, bool checkRight)
		{
			string sql = ClsColumns + (checkRight ? ClsRight : "") + (mutiType == 0 || mutiType == 1 ? " WHERE B.FMulti = " + mutiType : "")
				+ " ORDER BY B.FClsID";
			return checkRight ? Select(sql, Int("FUserID", userId), Int("FUserID", userId)) : Select(sql);
		}

		public static DataTable GetClsData(int mutiType)
		{
			return GetClsData(mutiType, -1, false);
		}

		/// <summary>供选择的全部工资类别；isUserFun 时只取用户被授权的</summary>
		public static DataTable GetPayItems(int userId, bool isUserFun)
		{
			return GetClsData(-1, userId, isUserFun);
		}

		/// <summary>类别的当前年度、期间与次数</summary>
		public static int GetPayYear(int clsid, out int period, out int putno)
		{
			DataTable dt = Select("SELECT FYear, FPeriod, FPutNo FROM t_PA_Pama WHERE FClsID = ?", Int("FClsID", clsid));
			DataRow row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
			period = row == null ? 0 : DbUtils.GetInt32Value(row["FPeriod"], 0);
			putno = row == null ? 0 : DbUtils.GetInt32Value(row["FPutNo"], 0);
			return row == null ? 0 : DbUtils.GetInt32Value(row["FYear"], 0);
		}

		/// <summary>
		/// 查询的年度与期间范围：startyear 工资数据最早的年度，currentyear、currentperiod、currentputno 首个单一类别的
		/// 当前期间，endyear 当前年度，periodcount 每年的期间数（推断：12）。
		/// </summary>
		public static Hashtable GetPeriodRange()
		{
			var range = new Hashtable();
			DataTable dt = Select("SELECT FYear, FPeriod, FPutNo FROM t_PA_Pama WHERE FMulti = 0 ORDER BY FClsID");
			int year = dt.Rows.Count > 0 ? DbUtils.GetInt32Value(dt.Rows[0]["FYear"], 0) : DateTime.Now.Year;
			range["currentyear"] = year;
			range["endyear"] = year;
			range["currentperiod"] = dt.Rows.Count > 0 ? DbUtils.GetInt32Value(dt.Rows[0]["FPeriod"], 1) : DateTime.Now.Month;
			range["currentputno"] = dt.Rows.Count > 0 ? DbUtils.GetInt32Value(dt.Rows[0]["FPutNo"], 1) : 1;
			range["startyear"] = DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MIN(FYear) FROM t_PANewData"), year);
			range["periodcount"] = 12;
			return range;
		}

		/// <summary>员工工资数据的范围“起始年度,期间,次数,截止年度,期间,次数”；没有工资数据时为空串</summary>
		public static string GetPeriodRange(Guid empId)
		{
			DataTable dt = Select(@"SELECT MIN(P.FYear * 10000 + P.FPeriod * 100 + P.FPutNo) AS FFrom, MAX(P.FYear * 10000 + P.FPeriod * 100 + P.FPutNo) AS FTo
				FROM t_PANewData P INNER JOIN t_PA_Personal E ON E.FItemID = P.FEmpID WHERE E.FHrID = ?", DbUtils.MakeGuidInParam("FHrID", empId));
			if (dt.Rows.Count == 0 || dt.Rows[0]["FFrom"] is DBNull)
				return "";
			int from = DbUtils.GetInt32Value(dt.Rows[0]["FFrom"]), to = DbUtils.GetInt32Value(dt.Rows[0]["FTo"]);
			return string.Format("{0},{1},{2},{3},{4},{5}", from / 10000, from / 100 % 100, from % 100, to / 10000, to / 100 % 100, to % 100);
		}

		#endregion

		#region 工资数据

		/// <summary>员工在类别中的工资系统职员内码；没有时为 -1</summary>
		public static int GetEmployeePayID(int clsid, Guid emid, int userId, bool isUserFun)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(@"SELECT P.FItemID FROM t_PA_Personal P
				INNER JOIN t_PA_ItemClsV C ON C.FItemID = P.FItemID AND C.FItemClassID = 3 AND C.FClsID = ? WHERE P.FHrID = ?",
				Int("FClsID", clsid), DbUtils.MakeGuidInParam("FHrID", emid)), -1);
		}

		private const string CurrentPeriod = @" FROM t_PANewData INNER JOIN t_PA_Pama ON t_PA_Pama.FClsID = t_PANewData.FClsID
			AND t_PA_Pama.FYear = t_PANewData.FYear AND t_PA_Pama.FPeriod = t_PANewData.FPeriod AND t_PA_Pama.FPutNo = t_PANewData.FPutNo
			WHERE t_PANewData.FClsID = ? AND t_PANewData.FEmpID = ?";

		/// <summary>职员在类别当前期间的工资数据；fields 为“t_panewdata.列,”的列表</summary>
		public static DataTable GetPayData(int clsID, int payId, string fields, int userId)
		{
			return Select("SELECT " + fields + " t_PANewData.FEmpID" + CurrentPeriod, Int("FClsID", clsID), Int("FEmpID", payId));
		}

		/// <summary>写职员在类别当前期间的工资数据；strFieldNamesValues 为“列 = 值, …”</summary>
		public static void SaveRedeployItemsData(int clsid, int payId, int userID, string strFieldNamesValues)
		{
			DbUtils.RunCommand(@"UPDATE t_PANewData SET " + strFieldNamesValues + @" WHERE FClsID = ? AND FEmpID = ?
				AND EXISTS (SELECT 1 FROM t_PA_Pama A WHERE A.FClsID = t_PANewData.FClsID AND A.FYear = t_PANewData.FYear
				AND A.FPeriod = t_PANewData.FPeriod AND A.FPutNo = t_PANewData.FPutNo)", Int("FClsID", clsid), Int("FEmpID", payId));
		}

		/// <summary>职员在类别当前期间的工资数据是否已审核</summary>
		public static bool GetPayIsCheck(int clsid, int payid)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT t_PANewData.FChecked" + CurrentPeriod, Int("FClsID", clsid), Int("FEmpID", payid)), 0) != 0;
		}

		#endregion

		#region 工资系统用户与权限

		/// <summary>人事用户对应的工资系统用户；没有时为 -1</summary>
		public static int GetPayUserID(string userAccount)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT PayUserID FROM HRMS_Users WHERE Account = ?",
				DbUtils.MakeNVarCharInParam("Account", userAccount, 50)), -1);
		}

		/// <summary>用户属于管理员组（t_Group.FGroupID 1）</summary>
		public static bool GetUserIsAdmin(int userID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM t_Group WHERE FGroupID = 1 AND FUserID = ?", Int("FUserID", userID)), 0) > 0;
		}

		/// <summary>用户及其所在的用户组（管理员组除外）的数据权限设置 FDataVokeType（016 PARightDB 的查询）</summary>
		public static DataTable GetUserIsCheckRight(int userID)
		{
			return Select(@"SELECT FUserID, FDataVokeType FROM t_User WHERE FUserID = ?
				UNION SELECT U.FUserID, U.FDataVokeType FROM t_User U INNER JOIN t_Group G ON U.FUserID = G.FGroupID
				WHERE G.FGroupID <> 1 AND G.FGroupID <> 0 AND G.FUserID = ?", Int("FUserID", userID), Int("FUserID", userID));
		}

		/// <summary>用户（或其所在的用户组）有权限的项目</summary>
		public static DataTable GetUserIsViewRight(int userID)
		{
			return Select(@"SELECT DISTINCT FItemID FROM t_PaItemRight WHERE FUserID = ?
				OR FUserID IN (SELECT FGroupID FROM t_Group WHERE FGroupID <> 0 AND FUserID = ?)", Int("FUserID", userID), Int("FUserID", userID));
		}

		#endregion
	}
}
